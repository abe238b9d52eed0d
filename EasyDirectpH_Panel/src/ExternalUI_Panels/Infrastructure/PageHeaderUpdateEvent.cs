/*
 * Prism publish-subscribe event whose payload is a page header string.
 */
using Prism.Events;

namespace ExternalUI_Panels.Infrastructure
{
    public class PageHeaderUpdateEvent : PubSubEvent<string>
    {
    }
}
