namespace EasyDirectpH_Panel.Modules.States
{
    using System;

    using Infrastructure;

    using Infrastructure.State;
    using Services;

    using Modules.Views;

    using EasyDirectpH_Common.Enum;

    /// <summary>
    /// Represents success install state
    /// </summary>
    public class SuccessInstallState : InstallationState
    {
        private InstallationMode installationMode;

        /// <summary>
        /// Occurs when [on view activated].
        /// </summary>
        public event EventHandler<EventArgs> OnViewActivated;

        /// <summary>
        /// Get the installation mode.
        /// </summary>
        public InstallationMode InstallMode
        {
            get
            {
                return this.installationMode;
            }
            set
            {
                this.installationMode = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SuccessInstallState"/> class.
        /// </summary>
        /// <param name="viewActivatorService">The view activator service.</param>
        /// <param name="navigationService">The navigation service.</param>
        public SuccessInstallState(IViewActivatorService viewActivatorService, INavigationService navigationService)
            : base(viewActivatorService, navigationService)
        {
        }

        /// <summary>
        /// Activates this corresponding view state
        /// </summary>
        public override void Activate()
        {
            this.ViewActivatorService.Activate(typeof(InstallationResultView));
            // The event fires after the view is activated, so subscribers find the result view
            // already in place.
            this.OnViewActivated?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Occurs when [on cancel wizard].
        /// </summary>
        public event EventHandler<EventArgs> OnCancelWizard;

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
        /// <exception cref="System.NotImplementedException">throws not implemeted exception</exception>
        public override InstallationState NextStep()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Return previous state
        /// </summary>
        /// <returns>InstallationState</returns>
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
            return false;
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
            // Repair gets its own success header. Every other mode gets the install header.
            return this.InstallMode != InstallationMode.Repair ? Resources.Resource0013 : Resources.Resource0014;
        }

        /// <summary>
        /// This replaces the Cancel button text, since it only closes the wizard on this page.
        /// </summary>
        public override string UpdateTextCancel()
        {
            return Resources.Resource0005;
        }
    }
}
