namespace EasyDirectpH_Panel.Modules.States
{
    using System;

    using Infrastructure;

    using Infrastructure.State;
    using Services;
    using Modules.Views;

    /// <summary>
    /// Represents Welcome state of the panel
    /// </summary>
    public class WelcomeState : InstallationState
    {
        private readonly INavigationService navigationService;

        /// <summary>
        /// Initializes a new instance of the <see cref="WelcomeState"/> class.
        /// </summary>
        /// <param name="viewActivatorService">The view activator service.</param>
        /// <param name="navigationService">The navigation service.</param>
        public WelcomeState(IViewActivatorService viewActivatorService, INavigationService navigationService) : base(viewActivatorService, navigationService)
        {
            this.navigationService = navigationService;
        }

        /// <summary>
        /// Activates this corresponding state
        /// </summary>
        public override void Activate()
        {
            this.ViewActivatorService.Activate(typeof(WelcomeView));
        }

        /// <summary>
        /// Return previous state
        /// </summary>
        /// <returns>Installation State</returns>
        /// <exception cref="System.NotImplementedException">not implemeted</exception>
        public override InstallationState PreviousStep()
        {
            // The welcome page is the first page. CanPrevious returns false, so this is not
            // reached through normal navigation.
            throw new NotImplementedException();
        }

        /// <summary>
        /// Occurs when [on cancel wizard].
        /// </summary>
        public event EventHandler<EventArgs> OnCancelWizard;

        /// <summary>
        /// Cancel the panel installation
        /// </summary>
        public override void CancelWizard()
        {
            this.OnCancelWizard?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Return next state
        /// </summary>
        /// <returns>Installation state</returns>
        public override InstallationState NextStep()
        {
            // Next always goes to the licence page.
            return base.NavigationService.GetInstallationState<EULAState>();
        }

        /// <summary>
        /// Determine to allow go to next page in view
        /// </summary>
        public override bool CanNext()
        {
            return true;
        }

        /// <summary>
        /// Determine to allow go to back page in view
        /// </summary>
        public override bool CanPrevious()
        {
            return false;
        }

        /// <summary>
        /// Determine to allow go to next page in next button tool bar
        /// </summary>
        public override bool CanShowNext()
        {
            return true;
        }

        /// <summary>
        /// Determine to allow go to previous page in previous button tool bar
        /// </summary>
        public override bool CanShowPrevious()
        {
            // The first page has no back button.
            return false;
        }

        /// <summary>
        /// Gets header text based on state
        /// </summary>
        public override string PageHeaderText()
        {
            return Resources.Resource0006; // Welcome page 
        }

        public override string UpdateTextNext()
        {
            return Resources.Resource0004;
        }
    }
}
