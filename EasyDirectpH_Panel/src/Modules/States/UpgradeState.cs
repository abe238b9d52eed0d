namespace EasyDirectpH_Panel.Modules.States
{
    using System;

    using Infrastructure;

    using Services;
    using Infrastructure.State;
    using Modules.Views;

    /// <summary>
    /// Represents Upgrade state
    /// </summary>
    public class UpgradeState : InstallationState
    {
        private readonly INavigationService navigationService;

        /// <summary>
        /// Initializes a new instance of the <see cref="UpgradeState"/> class.
        /// </summary>
        /// <param name="viewActivatorService">The view activator service.</param>
        /// <param name="navigationService">The navigation service.</param>
        public UpgradeState(IViewActivatorService viewActivatorService, INavigationService navigationService)
            : base(viewActivatorService, navigationService)
        {
            this.navigationService = navigationService;
        }

        /// <summary>
        /// Activate this corresponding view 
        /// </summary>
        public override void Activate()
        {
            this.ViewActivatorService.Activate(typeof(UpgradeView));
        }

        /// <summary>
        /// Return previous state
        /// </summary>
        /// <returns></returns>
        /// <exception cref="System.NotImplementedException">NotImplementedException</exception>
        public override InstallationState PreviousStep()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Occurs when [on cancel wizard].
        /// </summary>
        public event EventHandler<EventArgs> OnCancelWizard;

        /// <summary>
        /// Occurs when [on next click].
        /// </summary>
        public event EventHandler<EventArgs> OnNextClick;

        /// <summary>
        /// Gets or sets a value indicating whether [the application is running].
        /// </summary>
        /// <value><c>true</c> if [the application is running]; otherwise, <c>false</c>.</value>
        public bool IsApplicationRunning { get; set; }

        /// <summary>
        /// Cancel the panel Installation
        /// </summary>
        public override void CancelWizard()
        {
            this.OnCancelWizard?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Return next state
        /// </summary>
        /// <returns></returns>
        public override InstallationState NextStep()
        {
            // Handlers run synchronously and set IsApplicationRunning before it is read on the
            // next line.
            this.OnNextClick?.Invoke(this, EventArgs.Empty);

            // Returning this keeps the upgrade page while the application runs. Unlike
            // MaintenanceState, the installing state comes from the navigation service.
            return this.IsApplicationRunning ? this : this.NavigationService.GetInstallationState<InstallingState>();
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
            return false;
        }

        /// <summary>
        /// Gets header text based on state
        /// </summary>
        public override string PageHeaderText()
        {
            // This shares its header with the welcome page.
            return Resources.Resource0006; // Welcome page 
        }

        public override string UpdateTextNext()
        {
            return Resources.Resource0061;
        }
    }
}
