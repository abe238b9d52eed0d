/*
 * Runs one installation on a background thread. The constructor hooks the installing state's
 * cancel event and hands RunInstallation to the process starter. RunInstallation installs or
 * upgrades SQL Server if the settings ask for it, then runs Windows Installer for the product.
 * Installer messages come back through OnInstallerMessage, which updates ActionText, forwards
 * questions as UserInputRequested events, and answers Cancel once the user has confirmed a cancel.
 * The outcome goes into the installation settings, and the result state is entered through
 * RunOnUiThread.
 */
namespace EasyDirectpH_Panel.Modules.ViewModels
{
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Reflection;
    using System.Threading;
    using Microsoft.Deployment.WindowsInstaller;
    using ExternalUI_Panels.Infrastructure;
    using EasyDirectpH_Common.Enum;
    using Data;
    using Infrastructure;
    using Infrastructure.Helpers;
    using Modules.States;
    using Properties;
    using Services;

    /// <summary>
    /// The installing page: installs or upgrades SQL Server when needed, then installs (or, in maintenance,
    /// removes) EasyDirect pH through Windows Installer with the wizard's settings, shows the progress and
    /// ends on the success, failed or cancelled page.
    /// </summary>
    public class InstallingViewModel : LocalizeService, INotifyPropertyChanged
    {
        private readonly INavigationService navigationService;
        private readonly IInstallationSettings installationSettings;
        private readonly IDatabaseSettings databaseSettings;
        private readonly Prism.Events.IEventAggregator eventAggregator;
        private readonly IInstallerHelper installerHelper;
        private readonly IExternalComponentInstaller externalComponentInstaller;
        private readonly IEasyDirectConfigurationHelper easyDirectConfigurationHelper;
        private readonly InstallingState installingState;
        /// <summary>
        /// This context is captured from the thread that builds the view model. Navigation from the
        /// installation thread is sent back through it. It is null if that thread had no context.
        /// </summary>
        private readonly SynchronizationContext uiContext;
        private string installingText;
        private string actionText;

        public InstallingViewModel(INavigationService navigationService, IInstallationSettings installationSettings, IDatabaseSettings databaseSettings,
            Prism.Events.IEventAggregator eventAggregator, IInstallerHelper installerHelper, IExternalComponentInstaller externalComponentInstaller,
            IEasyDirectConfigurationHelper easyDirectConfigurationHelper, IAsyncProcessStarter asyncProcessStarter)
        {
            this.navigationService = navigationService;
            this.installationSettings = installationSettings;
            this.databaseSettings = databaseSettings;
            this.eventAggregator = eventAggregator;
            this.installerHelper = installerHelper;
            this.externalComponentInstaller = externalComponentInstaller;
            this.easyDirectConfigurationHelper = easyDirectConfigurationHelper;
            this.uiContext = SynchronizationContext.Current;
            // The cast requires the installing state to be current when this view model is built.
            // The state receives InstallingText and raises the cancel event.
            this.installingState = (InstallingState)this.navigationService.CurrentState;
            this.installingState.OnCancelWizard += this.OnCancelWizard;
            // The helper's flag lives on after earlier runs. Clearing it here keeps a leftover
            // true from making the first installer message answer Cancel.
            this.easyDirectConfigurationHelper.RequestInstallationCancel = false;

            // The run starts on another thread, so the constructor returns at once. Because of
            // this, every navigation in RunInstallation has to go through RunOnUiThread.
            asyncProcessStarter.Start(this.RunInstallation);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// What is being done (also the page header).
        /// </summary>
        public string InstallingText
        {
            get { return this.installingText; }
            private set
            {
                this.installingText = value;
                // The text is also stored on the state. The published PageHeaderUpdateEvent is
                // what makes PageHeaderViewModel show it as the page header.
                this.installingState.InstallingText = value;
                this.OnPropertyChanged("InstallingText");
                this.eventAggregator.GetEvent<PageHeaderUpdateEvent>().Publish(value);
            }
        }

        /// <summary>
        /// The installer action running now.
        /// </summary>
        public string ActionText
        {
            get { return this.actionText; }
            private set
            {
                this.actionText = value;
                this.OnPropertyChanged("ActionText");
            }
        }

        public void OnPropertyChanged(string propertyName)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// The installation sequence; ends by navigating to the result page.
        /// </summary>
        public void RunInstallation()
        {
            InstallationMode mode = this.installationSettings.InstallationMode;
            // The log goes into the user's temp folder, and each run overwrites the log of the
            // last one.
            this.installationSettings.LogFilePath = Path.Combine(Path.GetTempPath(), "EasyDirectpHInstaller.log");
            // Verbose logging is enabled before any installer call, so SQL Server and product
            // steps of this run are logged.
            Installer.EnableLog(InstallLogModes.Verbose, this.installationSettings.LogFilePath);
            // Setting HasLogFile here, before anything can fail, enables the result page's ShowLog
            // command even after a failure.
            this.installationSettings.HasLogFile = true;
            // Messages of the listed kinds go to OnInstallerMessage instead of the installer's own
            // dialogs. The previous handler is kept so the finally block can restore it.
            ExternalUIHandler previousHandler = Installer.SetExternalUI(this.OnInstallerMessage,
                InstallLogModes.ActionStart | InstallLogModes.Progress | InstallLogModes.Error | InstallLogModes.Warning | InstallLogModes.User);
            try
            {
                if (mode == InstallationMode.Repair)
                {
                    // Maintenance removes the installed product (see the maintenance page's "Remove").
                    this.InstallingText = this.Resources.Resource0012;
                    // Install level 0 together with InstallState.Absent asks Windows Installer to
                    // remove the product identified by ProductId.
                    this.installerHelper.ConfigureProduct(this.installationSettings.ProductId, 0, InstallState.Absent,
                        CommandLineBuilder.BuildPropertyCommandLineParameter(false, this.installationSettings, this.databaseSettings));
                }
                else
                {
                    // An SQL Server install takes precedence over an upgrade, so at most one of
                    // them runs.
                    if (this.installationSettings.ShouldInstallSqlServer())
                    {
                        this.InstallingText = this.Resources.Resource0010;
                        if (!this.externalComponentInstaller.InstallSqlServer(false))
                        {
                            // If SQL Server fails, the product is not installed and the failed
                            // page is shown.
                            this.Finish(InstallUninstallSequence.None);
                            return;
                        }
                    }
                    else if (this.installationSettings.ShouldUpgradeSqlServer())
                    {
                        this.InstallingText = this.Resources.Resource0065;
                        if (!this.externalComponentInstaller.UpgradeSqlServer())
                        {
                            this.Finish(InstallUninstallSequence.None);
                            return;
                        }
                    }

                    // Upgrade mode gets its own header text. Every other non-repair mode uses the
                    // install text.
                    this.InstallingText = mode == InstallationMode.Upgrade ? this.Resources.Resource0060 : this.Resources.Resource0011;
                    // The installer command line is the install parameters, a single space, and
                    // then the property parameters.
                    this.installerHelper.InstallProduct(GetInstallationPackagePath(),
                        CommandLineBuilder.BuildInstallCommandLineParameter(this.installationSettings) + " " +
                        CommandLineBuilder.BuildPropertyCommandLineParameter(true, this.installationSettings, this.databaseSettings));
                }
                // Success is reached only if no installer call threw. This covers removal in
                // Repair mode as well.
                this.Finish(InstallUninstallSequence.InstallComplete);
            }
            catch (InstallCanceledException)
            {
                this.installationSettings.LastInstallError = this.Resources.Resource0037;
                // A confirmed cancel ends on the cancelled page directly rather than through
                // Finish. The stored text is the same one the result page shows for a cancel.
                this.RunOnUiThread(this.navigationService.InstallCancelled);
            }
            catch (InstallerException ex)
            {
                // This message becomes ErrorText on the failed page.
                this.installationSettings.LastInstallError = ex.Message;
                this.Finish(InstallUninstallSequence.None);
            }
            catch (ArgumentException ex)
            {
                // The product to change is not installed.
                this.installationSettings.LastInstallError = ex.Message;
                this.Finish(InstallUninstallSequence.None);
            }
            finally
            {
                // The earlier handler is restored on every path, including a cancel or a failure.
                Installer.SetExternalUI(previousHandler, InstallLogModes.None);
            }
        }

        private static string GetInstallationPackagePath()
        {
            var location = new Uri(Assembly.GetExecutingAssembly().CodeBase);
            return Path.Combine(Path.GetDirectoryName(location.LocalPath), Settings.Default.EasyDirectInstallation);
        }

        private void Finish(InstallUninstallSequence sequence)
        {
            // The mode is set on the target state before navigating, so that result page knows
            // whether an install, upgrade or repair finished.
            if (sequence == InstallUninstallSequence.InstallComplete)
            {
                ((SuccessInstallState)this.navigationService.GetInstallationState<SuccessInstallState>()).InstallMode = this.installationSettings.InstallationMode;
                this.RunOnUiThread(this.navigationService.InstallSuccess);
            }
            else
            {
                ((FailedInstallState)this.navigationService.GetInstallationState<FailedInstallState>()).InstallMode = this.installationSettings.InstallationMode;
                this.RunOnUiThread(this.navigationService.InstallFailed);
            }
        }

        private void RunOnUiThread(Action action)
        {
            if (this.uiContext != null)
            {
                // Send blocks the installation thread until the UI thread has run the action.
                this.uiContext.Send(_ => action(), null);
            }
            else
            {
                // With no captured context, the action runs on the calling thread.
                action();
            }
        }

        /// <summary>
        /// Messages of Windows Installer: progress and action names are shown, questions go to the user,
        /// and a requested cancel is answered with Cancel.
        /// </summary>
        private MessageResult OnInstallerMessage(InstallMessage messageType, string message, MessageButtons buttons, MessageIcon icon, MessageDefaultButton defaultButton)
        {
            // The flag is checked before the message type. After a confirmed cancel, the very next
            // message of any kind, progress included, is answered with Cancel.
            if (this.easyDirectConfigurationHelper.RequestInstallationCancel)
            {
                return MessageResult.Cancel;
            }
            switch (messageType)
            {
                case InstallMessage.ActionStart:
                    // ActionStart texts become ActionText. Progress messages and all other
                    // unhandled kinds get OK.
                    this.ActionText = message;
                    return MessageResult.OK;
                case InstallMessage.Error:
                case InstallMessage.Warning:
                case InstallMessage.User:
                    var request = new UserInputRequestedEventArgs(message, buttons, icon, defaultButton);
                    this.eventAggregator.GetEvent<UserInputRequested>().Publish(request);
                    // Result is read right after Publish. It therefore holds whatever a subscriber
                    // set during Publish, and the installer waits for that answer.
                    return request.Result;
                default:
                    return MessageResult.OK;
            }
        }

        /// <summary>
        /// Cancel while installing: after the user confirms, the installer is answered with Cancel and rolls back.
        /// </summary>
        private void OnCancelWizard(object sender, EventArgs e)
        {
            // Button2 is No, so pressing Enter keeps the installation running.
            var request = new UserInputRequestedEventArgs(this.Resources.Resource0021, MessageButtons.YesNo, MessageIcon.Warning, MessageDefaultButton.Button2);
            this.eventAggregator.GetEvent<UserInputRequested>().Publish(request);
            if (request.Result == MessageResult.Yes)
            {
                // Only the flag is set here. The installer stops and rolls back when
                // OnInstallerMessage answers its next message with Cancel, and the resulting
                // InstallCanceledException leads to the cancelled page.
                this.easyDirectConfigurationHelper.RequestInstallationCancel = true;
            }
        }
    }
}
