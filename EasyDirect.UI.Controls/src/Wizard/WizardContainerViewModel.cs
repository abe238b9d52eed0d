/*
 * View model for the wizard window that only exposes the navigation service passed to its
 * constructor, so the window can hand that service its frame and itself.
 */
using EasyDirect.UI.Common.ViewModel;

namespace EasyDirect.UI.Controls.Wizard
{
    public class WizardContainerViewModel : EasyDirectViewModelBase
    {
        private readonly INavigationService navigationService;

        public WizardContainerViewModel(INavigationService navigationService)
        {
            this.navigationService = navigationService;
        }

        public INavigationService NavigationService
        {
            get
            {
                return navigationService;
            }
        }
    }
}
