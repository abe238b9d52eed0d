/*
 * Base for the PH view models: it exposes the shared LocalizationService instance and its current
 * LocalizedResources, read on each access rather than cached.
 */
using EasyDirect.UI.Common.ViewModel;
using EasyDirect.UI.CyreNia;
using EasyDirect.UI.CyreNia.Localization;

namespace EasyDirect.UI.PH.ViewModel
{
    public class EasyDirectPhViewModelBase : EasyDirectViewModelBase
    {
        private readonly LocalizationService localizationService;

        public EasyDirectPhViewModelBase()
        {
            localizationService = LocalizationService.Instance;
        }

        public LocalizedResources Resources
        {
            get { return localizationService.Resources; }
        }

        public LocalizationService LocalizationService
        { get { return localizationService; } }
    }
}
