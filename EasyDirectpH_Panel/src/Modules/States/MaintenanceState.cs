namespace EasyDirectpH_Panel.Modules.States
{
    using System;

    using Infrastructure;

    using Infrastructure.State;
    using Services;

    using Modules.Views;

    using EasyDirectpH_Common.Enum;

    /// <summary>
    /// Represents maintenance state of the product
    /// </summary>
    public class MaintenanceState : InstallationState
    {
        /// <summary>
        /// Gets or sets a value indicating whether [the application is running].
        /// </summary>
        /// <value><c>true</c> if [the application is running]; otherwise, <c>false</c>.</value>
        public bool IsApplicationRunning { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="MaintenanceState"/> class.
        /// </summary>
        /// <param name="viewActivatorService">The view activator service.</param>
        /// <param name="navigationService">The navigation service.</param>
        public MaintenanceState(IViewActivatorService viewActivatorService, INavigationService navigationService)
            : base(viewActivatorService, navigationService)
        {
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
        /// Active this corresponding view
        /// </summary>
        public override void Activate()
        {
            this.ViewActivatorService.Activate(typeof(MaintenanceModeView));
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
        /// <returns>Installation State</returns>
        public override InstallationState NextStep()
        {
            // Handlers run synchronously and set IsApplicationRunning before it is read below.
            this.OnNextClick?.Invoke(this, EventArgs.Empty);

            // A fresh InstallingState is created here instead of being taken from the navigation
            // service. Returning this keeps the user on the maintenance page.
            return this.IsApplicationRunning ? this : new InstallingState(this.ViewActivatorService, this.NavigationService);
        }

        /// <summary>
        /// Return previous state
        /// </summary>
        /// <returns>Installation State</returns>
        /// <exception cref="System.NotImplementedException">throws not implemeted exception</exception>
        public override InstallationState PreviousStep()
        {
            throw new NotImplementedException();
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
            // CanShowNext is not overridden here, so the base class decides whether Next is shown.
            return Resources.Resource0019; // Maintenance Mode page
        }

        public override string UpdateTextNext()
        {
            return Resources.Resource0020;
        }
    }
}
