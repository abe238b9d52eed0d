/*
 * Backs the About dialog. It shows the running assembly version, closes through an OK command, and
 * checks for software updates both on demand and from a one-day timer. Both check paths ask
 * IUpdateHelper with the current version, the splash screen's release version and the selected
 * language. On a Yes answer they open the shared download window and hand it the update data. Each
 * path stops the shared timer while it works and restarts it afterwards, and the timer path
 * prompts only when the stored last-check date is before today.
 */
using System;
using System.Timers;
using System.Windows;

using CommunityToolkit.Mvvm.DependencyInjection;

using DevExpress.Mvvm;

using EasyDirect.Common.SanityChecks;
using EasyDirect.CheckUpdate;
using EasyDirect.UI.Common.Commands;
using EasyDirect.UI.Common.Configuration;
using EasyDirect.UI.Common.ViewModel;
using EasyDirect.UI.DialogService;
using EasyDirect.UI.PH.ViewModel.DXSplashScreen;
using EasyDirect.UI.PH.View;
using EasyDirect.UI.PH.View.DXSplashScreen;

using TransientAttribute = EasyDirect.UI.Common.ViewModel.TransientAttribute;

namespace EasyDirect.UI.PH.ViewModel
{
    [Transient]
    public class AboutWindowViewModel : EasyDirectPhViewModelBase, IModalDialogViewModel, IDisposable
    {
        private readonly IDialogService dialogService;
        private readonly DownloadUpdateFileViewModel downloadUpdateFileViewModel;
        /// <summary>
        /// Shared by the manual command and StartDownload. Both stop it while working and restart
        /// it on every exit path, so the countdown starts again from the end of the latest check.
        /// </summary>
        private readonly System.Timers.Timer updateTimer;
        private string versionNumber;
        private bool? dialogResult;
        private bool disposed;

        public RelayCommand OkCommand { get; set; }
        public RelayCommand CheckUpdateCommand { get; private set; }

        public string VersionNumber
        {
            get
            {
                return versionNumber;
            }

            set
            {
                versionNumber = value;
                OnPropertyChanged("VersionNumber");
            }
        }

        public AboutWindowViewModel(IDialogService dialogService)
        {
            ContractChecks.Requires<EasyDirect.Common.Exceptions.EasyDirectFatalException>(dialogService != null, "dialogService is null");
            this.dialogService = dialogService;
            VersionNumber = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            // OK only sets DialogResult to true, which raises the DialogResult change
            // notification.
            OkCommand = new RelayCommand(() => DialogResult = true);
            CheckUpdateCommand = new RelayCommand(ExecuteCheckUpdateCommand, CanCheckForUpdates);
            // Resolved once and reused by both check paths. GetService returns null when nothing
            // is registered, which CanCheckForUpdates guards against.
            downloadUpdateFileViewModel = Ioc.Default.GetService<DownloadUpdateFileViewModel>();
            updateTimer = new System.Timers.Timer();
            // Elapsed runs on a thread-pool thread, and the check is handed to a task so the
            // handler returns at once.
            updateTimer.Elapsed += delegate (object sender, ElapsedEventArgs args)
            {
                Logger.LogError("Calling StartDownload from Checker class");
                System.Threading.Tasks.Task.Run(StartDownload);
            };
            // The first automatic check comes one day after construction.
            RestartTheTimer();
        }

        /// <summary>
        /// Disables the manual check while the download window is visible, so a second download
        /// cannot be started from here.
        /// </summary>
        private bool CanCheckForUpdates()
        {
            return downloadUpdateFileViewModel != null && !downloadUpdateFileViewModel.IsVisible;
        }

        private void ExecuteCheckUpdateCommand()
        {
            try
            {
                // Stopping first keeps the automatic check from prompting alongside this manual
                // one.
                updateTimer.Stop();
                IsBusy = true;
                BusyMessage = Resources.Resource0394;
                //do an update check  
                IUpdateHelper updateHelper = Ioc.Default.GetService<IUpdateHelper>();
                SplashWindowViewModel splashWindowViewModel = Ioc.Default.GetService<SplashWindowViewModel>();
                string culture = EasyDirectpHUsersConfiguration.Instance.OptionsConfiguration.SelectedLanguage;
                // Waits for the helper's answer, and IsBusy is cleared only after it returns.
                UpdateData data = updateHelper.IsUpdateAvailable(VersionNumber, splashWindowViewModel.ReleaseVersion, culture);
                IsBusy = false;
                if (data.IsSoftwareUpdateAvailable)
                {
                    if (dialogService.ShowMessageBox(this, data.UpdateMessage, Resources.Resource0001, MessageBoxButton.YesNo, MessageBoxImage.Asterisk) == MessageBoxResult.Yes)
                    {
                        // Opens the shared download window under the main window rather than this
                        // dialog, then starts the download with the data just fetched.
                        dialogService.Show<DownloadUpdateFile>(Ioc.Default.GetService<MainWindowViewModel>(), downloadUpdateFileViewModel);
                        downloadUpdateFileViewModel.StartDownload(data);
                    }
                }
                else
                {
                    dialogService.ShowMessageBox(this, Resources.Resource0395,
                        Resources.Resource0001,
                        MessageBoxButton.OK,
                        MessageBoxImage.Asterisk);
                }
            }
            catch (Exception exception)
            {
                // Any failure in the check clears the busy state and shows a general message
                // instead of propagating.
                Logger.LogError(exception);
                IsBusy = false;
                dialogService.ShowMessageBox(this, Resources.Resource0392, Resources.Resource0001, MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }

            // Reached on every path, so the next automatic check is a full day after this manual
            // one.
            RestartTheTimer();
        }

        /// <summary>
        /// Automatic check, called from the timer's task on a background thread.
        /// </summary>
        public void StartDownload()
        {
            updateTimer.Stop();
            try
            {
                IUpdateHelper updateHelper = Ioc.Default.GetService<IUpdateHelper>();
                SplashWindowViewModel splashWindowViewModel = Ioc.Default.GetService<SplashWindowViewModel>();
                string culture = EasyDirectpHUsersConfiguration.Instance.OptionsConfiguration.SelectedLanguage;

                var data = updateHelper.IsUpdateAvailable(VersionNumber, splashWindowViewModel.ReleaseVersion, culture);
                // Example: a stored date of yesterday passes and a stored date of today fails. The
                // prompt is also skipped when there is no update or the download window is already
                // open.
                if (data.IsSoftwareUpdateAvailable && EasyDirectpHUsersConfiguration.Instance.OptionsConfiguration.LastUpdateCheckDateTime < DateTime.Today && !downloadUpdateFileViewModel.IsVisible)
                {
                    // Show dialog as a child window
                    DispatcherHelperInstance.CheckBeginInvokeOnUI(() =>
                    {
                        // Runs later on the UI thread, since dialogs must be shown there; this
                        // method does not wait for the user's answer.
                        if (dialogService.ShowMessageBox(Ioc.Default.GetService<MainWindowViewModel>(), data.UpdateMessage,
                                Resources.Resource0001,
                                MessageBoxButton.YesNo,
                                MessageBoxImage.Asterisk) == MessageBoxResult.Yes)
                        {
                            dialogService.Show<DownloadUpdateFile>(Ioc.Default.GetService<MainWindowViewModel>(), downloadUpdateFileViewModel);
                            downloadUpdateFileViewModel.StartDownload(data);
                        }

                        // Today's date is stored and saved whatever the answer, so declining also
                        // suppresses automatic prompts until the next day.
                        EasyDirectpHUsersConfiguration.Instance.OptionsConfiguration.LastUpdateCheckDateTime = DateTime.Today;
                        EasyDirectpHUsersConfiguration.SerializeConfig();
                    }
                    );
                }
            }
            catch (Exception exception)
            {
                // Background failures are only logged, and no message is shown.
                Logger.LogError(exception);
            }

            // The timer restarts right after the prompt is queued, not after the user answers.
            RestartTheTimer();
        }

        public bool? DialogResult
        {
            get
            {
                return dialogResult;
            }

            private set
            {
                this.dialogResult = value;
                OnPropertyChanged("DialogResult");
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the managed timer is released, and the flag makes repeated Dispose calls do
        /// nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    if (updateTimer != null)
                    {
                        updateTimer.Dispose();
                    }
                    disposed = true;
                }
            }
        }

        private void RestartTheTimer()
        {
            // One day is 86,400,000 ms.
            updateTimer.Interval = TimeSpan.FromDays(1).TotalMilliseconds;
            updateTimer.Start();
        }
    }
}
