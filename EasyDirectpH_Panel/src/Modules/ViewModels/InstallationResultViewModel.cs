namespace EasyDirectpH_Panel.Modules.ViewModels
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using EasyDirectpH_Common.Enum;
    using Data;
    using Infrastructure;
    using Modules.States;
    using Services;

    /// <summary>
    /// The result page (success, failure or cancel): the outcome, the error, the log and the restart choice.
    /// Finish closes the wizard and restarts the computer when that was chosen.
    /// </summary>
    public class InstallationResultViewModel : LocalizeService, INotifyPropertyChanged
    {
        private readonly IInstallationSettings installationSettings;
        private readonly Prism.Events.IEventAggregator eventAggregator;

        public InstallationResultViewModel(INavigationService navigationService, IInstallationSettings installationSettings, Prism.Events.IEventAggregator eventAggregator)
        {
            this.installationSettings = installationSettings;
            this.eventAggregator = eventAggregator;
            this.ShowLog = new Prism.Commands.DelegateCommand(() => Process.Start(installationSettings.LogFilePath), () => this.HasLogFile);
            var state = navigationService.CurrentState;
            if (state is SuccessInstallState)
            {
                ((SuccessInstallState)state).OnCancelWizard += this.OnFinish;
                this.ResultText = this.Resources.Resource0036;
            }
            else if (state is CancelInstallState)
            {
                ((CancelInstallState)state).OnCancelWizard += this.OnFinish;
                this.ResultText = this.Resources.Resource0037;
            }
            else
            {
                ((FailedInstallState)state).OnCancelWizard += this.OnFinish;
                this.ResultText = this.Resources.Resource0038;
                this.ErrorText = installationSettings.LastInstallError;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The outcome.
        /// </summary>
        public string ResultText { get; }

        /// <summary>
        /// The error of a failed installation (may hold a link).
        /// </summary>
        public string ErrorText { get; } = string.Empty;

        /// <summary>
        /// Whether SQL Server setup asked for a restart.
        /// </summary>
        public bool IsRebootRequired => this.installationSettings.IsRebootRequired;

        /// <summary>
        /// Restart when the wizard closes.
        /// </summary>
        public bool ShouldRebootNow
        {
            get { return this.installationSettings.ShouldRebootNow; }
            set
            {
                this.installationSettings.ShouldRebootNow = value;
                this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("ShouldRebootNow"));
            }
        }

        /// <summary>
        /// Whether the installation log is there to view.
        /// </summary>
        public bool HasLogFile => this.installationSettings.HasLogFile;

        /// <summary>
        /// Opens the installation log.
        /// </summary>
        public Prism.Commands.DelegateCommand ShowLog { get; }

        private void OnFinish(object sender, EventArgs e)
        {
            if (this.IsRebootRequired && this.ShouldRebootNow)
            {
                Process.Start("shutdown", "/r /t 0");
            }
            this.eventAggregator.GetEvent<CancelEvent>().Publish(EventArgs.Empty);
        }
    }
}
