namespace EasyDirectpH_Panel.Modules.States
{
    using System;

    using Infrastructure;

    using Infrastructure.State;
    using Services;
    using Modules.Views;

    /// <summary>
    /// Represents Summary state of the product
    /// </summary>
    public class SummaryState : InstallationState
    {
        /// <summary>
        /// Gets or sets a value indicating whether [the next state is shown].
        /// </summary>
        /// <value><c>true</c> if [the next state is shown]; otherwise, <c>false</c>.</value>
        public bool ShowNextState { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="SummaryState"/> class.
        /// </summary>
        /// <param name="viewActivatorService">The view activator service.</param>
        /// <param name="navigationService">The navigation service.</param>
        public SummaryState(IViewActivatorService viewActivatorService, INavigationService navigationService) : base(viewActivatorService, navigationService)
        {
        }

        /// <summary>
        /// Occurs when [on next clicked].
        /// </summary>
        public event EventHandler<EventArgs> OnNextClicked;

        /// <summary>
        /// Occurs when [on cancel wizard].
        /// </summary>
        public event EventHandler<EventArgs> OnCancelWizard;

        /// <summary>
        /// Occurs when [on view activated].
        /// </summary>
        public event EventHandler<EventArgs> OnViewActivated;

        /// <summary>
        /// Actives this corresponding view 
        /// </summary>
        public override void Activate()
        {
            this.ViewActivatorService.Activate(typeof(SummaryView));
            // The event fires after the view is shown. The view model uses it to start the
            // database check, so every visit reruns the check.
            this.OnViewActivated?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Return previous state
        /// </summary>
        /// <returns>InstallationState</returns>
        public override InstallationState PreviousStep()
        {
            return this.NavigationService.GetInstallationState<EULAState>();
        }

        /// <summary>
        /// Cancels the wizard.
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
            // Handlers run synchronously; the disk space check sets ShowNextState before it is
            // read below.
            this.OnNextClicked?.Invoke(this, EventArgs.Empty);

            // While ShowNextState is false the summary page stays. The user may have declined to
            // continue with too little disk space.
            return this.ShowNextState ? this.NavigationService.GetInstallationState<InstallingState>() : this;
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
        /// Gets the header text based on state
        /// </summary>
        public override string PageHeaderText()
        {
             return Resources.Resource0008; // summary page
        }

        public override string UpdateTextNext()
        {
            return Resources.Resource0009;
        }
    }
}
