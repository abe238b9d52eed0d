/*
 * Wraps LocalizationService.Instance, captured once at construction, and exposes it and its
 * LocalizedResources through ILocalizeService.
 */
using EasyDirectpH_Panel.Localization;

namespace EasyDirectpH_Panel.Services
{
    public class LocalizeService : ILocalizeService
    {
        private readonly LocalizationService localizationService;

        public LocalizeService()
        {
            localizationService = LocalizationService.Instance;
        }

        /// <summary>
        /// Evaluated on every read rather than cached, so it returns whatever Resources the held
        /// service currently has.
        /// </summary>
        public LocalizedResources Resources => localizationService.Resources;
        public LocalizationService LocalizationService => localizationService;
    }
}
