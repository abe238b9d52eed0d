namespace EasyDirectpH_Panel.Modules.States
{   
    using System;

    using Infrastructure;

    using Infrastructure.State;
    using Services;
    using Modules.Views;

    /// <summary>
    /// Represents EULA state of the application
    /// </summary>
    public class EULAState : InstallationState
    {
        private bool enableNextButton;

        /// <summary>
        /// Occurs when [on cancel wizard].
        /// </summary>
        public event EventHandler<EventArgs> OnCancelWizard;

        /// <summary>
        /// Initializes a new instance of the <see cref="EULAState"/> class.
        /// </summary>
        /// <param name="viewActivatorService">The view activator service.</param>
        /// <param name="navigationService">The navigation service.</param>
        public EULAState(IViewActivatorService viewActivatorService, INavigationService navigationService)
            : base(viewActivatorService, navigationService)
        {
        }

        /// <summary>
        /// Gets a value indicating whether [enable next button].
        /// </summary>
        /// <value><c>true</c> if [enable next button]; otherwise, <c>false</c>.</value>
        public bool EnableNextButton
        {
            get
            {
                return this.enableNextButton;
            }

            set
            {
                // The setter does not raise a change notification. Callers must make the wizard
                // query CanNext again themselves.
                this.enableNextButton = value;
            }
        }

        /// <summary>
        /// Active this corresponding view
        /// </summary>
        public override void Activate()
        {
            this.ViewActivatorService.Activate(typeof(EULAView));
        }

        /// <summary>
        /// Return previous state
        /// </summary>
        /// <returns>InstallationState</returns>
        public override InstallationState PreviousStep()
        {
            // Back always returns to the welcome page.
            return this.NavigationService.GetInstallationState<WelcomeState>();
        }

        /// <summary>
        /// Cancel the panel
        /// </summary>
        public override void CancelWizard()
        {
            this.OnCancelWizard?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Return next state
        /// </summary>
        /// <returns>InstallationState</returns>
        public override InstallationState NextStep()
        {
            // Next always goes to the summary page, with no other check here.
            return this.NavigationService.GetInstallationState<SummaryState>();
        }

        /// <summary>
        /// Determine to allow go to next page in view
        /// </summary>
        public override bool CanNext()
        {
            // Next stays disabled until EnableNextButton is set true, typically when the licence
            // is accepted.
            if (this.enableNextButton)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Determine to allow go to back page in view
        /// </summary>
        public override bool CanPrevious()
        {
            return true;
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
            return true;
        }

        /// <summary>
        /// Gets header text based on state
        /// </summary>
        public override string PageHeaderText()
        {
            return Resources.Resource0007;
        }

        public override string UpdateTextNext()
        {
            return Resources.Resource0004;
        }
    }
}
