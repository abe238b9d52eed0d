namespace EasyDirectpH_Panel.Modules.States
{
    using System;

    using Infrastructure;

    using Infrastructure.State;
    using Services;
    using Modules.Views;

    /// <summary>
    /// Represents cancel state of the application
    /// </summary>
    public class CancelInstallState : InstallationState
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CancelInstallState"/> class.
        /// </summary>
        /// <param name="viewActivatorService">The view activator service.</param>
        /// <param name="navigationService">The navigation service.</param>
        public CancelInstallState(IViewActivatorService viewActivatorService, INavigationService navigationService) : base(viewActivatorService, navigationService)
        {
        }

        /// <summary>
        /// Activates this corresponding view cancel state
        /// </summary>
        public override void Activate()
        {
            // Cancel, success and failure all share InstallationResultView. Each differs only by
            // its header text.
            this.ViewActivatorService.Activate(typeof(InstallationResultView));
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
            // This is a final page, with no next or previous step. All Can* methods return false,
            // so navigation never reaches this call.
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
            // Every navigation check returns false, so the only way out is the cancel button,
            // whose text changes below.
            return false;
        }

        /// <summary>
        /// Determine to allow go to back page in view
        /// </summary>
        /// <returns></returns>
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
            return Resources.Resource0018;
        }

        /// <summary>
        /// This replaces the Cancel button text, since on this page it only closes the wizard.
        /// </summary>
        public override string UpdateTextCancel()
        {
            return Resources.Resource0005;
        }
    }
}
