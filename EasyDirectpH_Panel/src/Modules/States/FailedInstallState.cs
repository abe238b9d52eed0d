namespace EasyDirectpH_Panel.Modules.States
{
    using System;

    using Infrastructure;

    using Infrastructure.State;
    using Services;

    using Modules.Views;

    using EasyDirectpH_Common.Enum;

    /// <summary>
    /// Represents failed installation state
    /// </summary>
    public class FailedInstallState : InstallationState
    {
        private InstallationMode installationMode;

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
        /// Initializes a new instance of the <see cref="FailedInstallState"/> class.
        /// </summary>
        /// <param name="viewActivatorService">The view activator service.</param>
        /// <param name="navigationService">The navigation service.</param>
        public FailedInstallState(IViewActivatorService viewActivatorService, INavigationService navigationService) : base(viewActivatorService, navigationService)
        {
        }

        /// <summary>
        /// Actives this corresponding view 
        /// </summary>
        public override void Activate()
        {
            this.ViewActivatorService.Activate(typeof(InstallationResultView));
        }

        /// <summary>
        /// Occurs when [on cancel wizard].
        /// </summary>
        public event EventHandler<EventArgs> OnCancelWizard;

        /// <summary>
        /// Cancels this failed installation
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
            // This is a final page; every Can* method returns false, so navigation does not call
            // this.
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
            // Repair gets its own failure header. Every other mode, including the default value,
            // gets the install header.
            return this.InstallMode != InstallationMode.Repair ? Resources.Resource0016 : Resources.Resource0017;
        }

        /// <summary>
        /// This replaces the Cancel button text, since it only closes the wizard from here.
        /// </summary>
        public override string UpdateTextCancel()
        {
            return Resources.Resource0005;
        }
    }
}
