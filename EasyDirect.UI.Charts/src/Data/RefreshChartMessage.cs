/*
 * Carries no data; only the type itself is the message content.
 */
namespace EasyDirect.UI.Charts.Data
{
    public class RefreshChartMessage
    {
    }
}
