/*
 * Contract exposing a localization service and localized resources, both read-only.
 */
using EasyDirectpH_Panel.Localization;

namespace EasyDirectpH_Panel.Services
{
    public interface ILocalizeService
    {
        LocalizationService LocalizationService { get;}
        LocalizedResources Resources { get; }
    }
}
