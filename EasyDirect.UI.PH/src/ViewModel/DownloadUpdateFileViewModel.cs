/*
 * Drives the window that downloads a software update and shows its progress. StartDownload
 * subscribes to the downloader's progress event and runs the download on a background task.
 * Progress events then update ProgressPercentage. A Completed or Failed state ends the flow with a
 * dialog and a CloseDownloadUpdateFileWindow message. The close command and the progress handler
 * share the downloadInProgress flag, so each final dialog appears only while the flag is still
 * set. Dialogs are shown on the UI dispatcher while the background caller waits for the user's
 * answer.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using System.Windows;
using System.IO;
using CommunityToolkit.Mvvm.Messaging;
using EasyDirect.CheckUpdate;
using EasyDirect.CheckUpdate.EventArguments;
using EasyDirect.CheckUpdate.Enums;
using EasyDirect.Common.Exceptions;
using EasyDirect.Common.Logging;
using EasyDirect.Common.SanityChecks;
using EasyDirect.UI.Common.Commands;
using EasyDirect.UI.Common.Helper;
using EasyDirect.UI.Common.ViewModel;
using EasyDirect.UI.DialogService;
using System.Threading.Tasks;
using System.Globalization;

namespace EasyDirect.UI.PH.ViewModel
{
    public class DownloadUpdateFileViewModel : EasyDirectPhViewModelBase
    {
        #region Properties
        private readonly IDialogService dialogService;
        private readonly IDownloadUpdate downloadUpdate;
        /// <summary>
        /// Set by StartDownload and handed to the background download task.
        /// </summary>
        private UpdateData updateData;

        public string VersionNumber { get; }

        private long progressPercentage;

        /// <summary>
        /// Set by StartDownload. It is cleared on completion, on failure, when the user confirms
        /// cancelling, or when the window closes with no download running.
        /// </summary>
        private bool downloadInProgress;

        /// <summary>
        /// Path returned by the downloader. Later it is either started as a process, shown to the
        /// user, or deleted after a failure.
        /// </summary>
        private string softwareFile;

        public string DownloadTitle
        {
            get { return downloadTitle; }
            set
            {
                downloadTitle = value;
                OnPropertyChanged("DownloadTitle");
            }
        }

        public long ProgressPercentage
        {
            get { return this.progressPercentage; }
            set
            {
                this.progressPercentage = value;
                OnPropertyChanged("ProgressPercentage");
            }
        }

        /// <summary>
        /// True only while both this view model and the downloader consider a download to be
        /// running.
        /// </summary>
        public bool IsVisible
        {
            get { return this.downloadInProgress && downloadUpdate.IsDownloadInProgress(); }
        }

        public RelayCommand<CancelEventArgs> CloseCommand { get; private set; }

        private string downloadTitle;

        #endregion

        #region Constructors

        public DownloadUpdateFileViewModel(IDialogService dialogService, IDownloadUpdate downloadUpdateFile)
        {
            ContractChecks.Requires<EasyDirectFatalException>(dialogService != null, "dialogService is null");
            ContractChecks.Requires<EasyDirectFatalException>(downloadUpdateFile != null, "checker is null"); 
            this.CloseCommand = new RelayCommand<CancelEventArgs>(ExecuteCloseCommand);
            this.downloadUpdate = downloadUpdateFile;
            this.dialogService = dialogService;
            // Version of the executing assembly, kept for display.
            this.VersionNumber = Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        #endregion

        #region Implementation

        /// <summary>
        /// Resets progress and sets the running flag before subscribing and starting the task, so
        /// the first progress events already find the flag set. Cleanup removes the subscription.
        /// </summary>
        public void StartDownload(UpdateData updatedata)
        {
            ProgressPercentage = 0;
            downloadInProgress = true;
            this.updateData = updatedata;
            this.DownloadTitle = Resources.Resource0330;
            this.downloadUpdate.OnDownloadProgressChanged += DownloadProgressChangedEvent;
            var downloadTask = new Task(() => DownloadSoftwareUpdate(this.updateData));
            downloadTask.Start();
        }

        public void Cleanup()
        {
            this.downloadUpdate.OnDownloadProgressChanged -= DownloadProgressChangedEvent;
            this.OnDeactivated();
        }

        /// <summary>
        /// While a download runs, this asks on the UI thread whether to cancel, treating the answer
        /// as No until the user replies. Yes cancels the download and clears the flag. In this
        /// branch the close is always cancelled, so this request never closes the window. With no
        /// download running, the close goes ahead and Cleanup detaches from the downloader.
        /// </summary>
        private void ExecuteCloseCommand(CancelEventArgs eventArgs)
        {
            MessageBoxResult messageResult;
            if (this.downloadInProgress)
            {
                messageResult = MessageBoxResult.No;
                DispatcherHelper.UIDispatcher.BeginInvoke(new Action(() =>
                    {
                        messageResult = this.dialogService.ShowMessageBox(this,
                        Resources.Resource0389, Resources.Resource0001, MessageBoxButton.YesNo,
                            MessageBoxImage.Exclamation, MessageBoxResult.No);
                    })).Wait();

                if (messageResult == MessageBoxResult.Yes)
                {
                    this.downloadUpdate.CancelFileDownload();
                    this.downloadInProgress = false;
                }
                eventArgs.Cancel = true;

            }
            else
            {
                downloadInProgress = false;
                Cleanup();
            }
        }

        /// <summary>
        /// Runs on a background task and waits for the user's Yes or No. Yes starts the downloaded
        /// file as a process and shuts the application down on the UI thread. Any other answer
        /// shows a message formatted with the file path and then asks for the window to close.
        /// </summary>
        private void DownloadCompletedMessage()
        {
            MessageBoxResult messageResult = MessageBoxResult.No;

            DispatcherHelper.UIDispatcher.BeginInvoke(new Action(() =>
                {
                    messageResult = this.dialogService.ShowMessageBox(this, Resources.Resource0390, Resources.Resource0001,
                            MessageBoxButton.YesNo, MessageBoxImage.Information, MessageBoxResult.None);
                })).Wait();

            if (messageResult == MessageBoxResult.Yes)
            {
                Task.Run(() => Process.Start(softwareFile));
                this.DispatcherHelperInstance.CheckBeginInvokeOnUI(() => System.Windows.Application.Current.Shutdown());
            }
            else
            {
                DispatcherHelper.UIDispatcher.BeginInvoke(new Action(() =>
                        this.dialogService.ShowMessageBox(this,
                        string.Format(CultureInfo.InvariantCulture, Resources.Resource0391, softwareFile),
                        Resources.Resource0001, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.None))
                ).Wait();
                
                this.MessengerInstance.Send("CloseDownloadUpdateFileWindow");
            }
        }

        private void DownloadProgressChangedEvent(object sender, FileDownloadProgressChangedEventArgs e)
        {
            if (e.DownloadState == DownloadStates.InProgress)
            {
                // The float division avoids integer truncation. For example, 3,000,000 of
                // 12,000,000 bytes gives 0.25 * 100 = 25.
                ProgressPercentage = (long)(((float)e.BytesReceived / (float)e.TotalBytesToReceive) * 100);
            }
            else if (e.DownloadState == DownloadStates.Failed)
            {
                // Any file at the stored path is deleted before the failure is reported.
                if (File.Exists(this.softwareFile))
                {
                    File.Delete(softwareFile);
                }

                // The dialog appears only if the flag was still set. If a confirmed cancel already
                // cleared it, the window is asked to close without a message.
                if (this.downloadInProgress)
                {
                    this.downloadInProgress = false;
                    DispatcherHelper.UIDispatcher.BeginInvoke(new Action(() =>
                        this.dialogService.ShowMessageBox(this, Resources.Resource0392, Resources.Resource0001,
                                MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.None))).Wait();
                }
                this.MessengerInstance.Send("CloseDownloadUpdateFileWindow");
            }
            else if (e.DownloadState == DownloadStates.Completed)
            {
                // Clearing the flag first prevents a second completion prompt. The prompt runs on
                // its own task because it blocks until the dialog is answered.
                if (this.downloadInProgress)
                {
                    this.downloadInProgress = false;
                    Task.Run(() => DownloadCompletedMessage());
                }
            }
        }

        /// <summary>
        /// Runs on the task started by StartDownload. Nothing is downloaded or reported unless the
        /// update is flagged available and has a non-empty link. Any exception is logged, reported
        /// in a dialog and followed by a close request.
        /// </summary>
        private void DownloadSoftwareUpdate(UpdateData updatedata)
        {
            try
            {
                // Cleared before the download, so a skipped or throwing run leaves the path empty.
                softwareFile = string.Empty;
                this.BusyMessage = Resources.Resource0393;
                if (updatedata.IsSoftwareUpdateAvailable &&
                    !string.IsNullOrEmpty(updatedata.SoftwareLink))
                {
                    this.softwareFile = this.downloadUpdate.DownloadSoftwareUpdate(updatedata);
                }
            }
            catch (Exception e)
            {
                Logger.LogError(e);
                DispatcherHelper.UIDispatcher.BeginInvoke(new Action(() =>
                    this.dialogService.ShowMessageBox(this, Resources.Resource0392, Resources.Resource0001,
                            MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.None))).Wait();
                this.MessengerInstance.Send("CloseDownloadUpdateFileWindow");
            }
        }

        #endregion
    }
}
