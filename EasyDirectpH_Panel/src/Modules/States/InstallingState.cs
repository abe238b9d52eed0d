namespace EasyDirectpH_Panel.Modules.States
{
    using System;

    using Infrastructure;

    using Infrastructure.State;
    using Services;
    using Modules.Views;

    /// <summary>
    /// Represents Install State of the panel
    /// </summary>
    public class InstallingState : InstallationState
    {
        /// <summary>
        /// Gets or sets the installing text.
        /// </summary>
        /// <value>The installing text.</value>
        public string InstallingText { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="InstallingState" /> class.
        /// </summary>
        /// <param name="viewActivatorService">The view activator service.</param>
        /// <param name="navigationService">The navigation service.</param>
        public InstallingState(IViewActivatorService viewActivatorService, INavigationService navigationService)
            : base(viewActivatorService, navigationService)
        {
        }

        /// <summary>
        /// Actives this installing view
        /// </summary>
        public override void Activate()
        {
            // Installing is a pass-through page; it allows neither back nor forward navigation.
            this.ViewActivatorService.Activate(typeof(InstallingView));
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
            // Navigation stays disabled while installing, so the process cannot be left halfway.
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
        /// Gets header text based on state
        /// </summary>
        public override string PageHeaderText()
        {
            // The header is whatever was last assigned to InstallingText, and null until someone
            // sets it.
            return this.InstallingText;
        }

        public override string UpdateTextNext()
        {
            return Resources.Resource0004;
        }
    }
}
