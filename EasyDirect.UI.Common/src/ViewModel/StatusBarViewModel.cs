using System.Collections.Generic;
using CommunityToolkit.Mvvm.DependencyInjection;
using EasyDirect.Common.Enums;
using EasyDirect.PH.ServiceContracts.DataContracts;

namespace EasyDirect.UI.Common.ViewModel
{
    /// <summary>
    /// class holds  the view properties of the status bar view
    /// </summary>
    public class StatusBarViewModel : EasyDirectViewModelBase, IStatusBarViewModel
    {
        /// <summary>
        /// Backing fields only; every setter raises its change notification unconditionally, even
        /// when the value is unchanged.
        /// </summary>
        private string statusBarMessage;

        private double statusBarMessageWidth;

        private string statusBarUpdateStatus;

        private AutoExportStatusDataDto autoExportLatestStatus;

        private bool shouldShowProgressBar;

        private string progressBarMessage;

        /// <summary>
        /// Initializes a new instance of the <see cref="StatusBarViewModel"/> class.
        /// </summary>
        public StatusBarViewModel()
        {
            StatusBarMessage = string.Empty;
            // Starts with an empty message list and no-info status so bindings never see a null
            // status object.
            AutoExportLatestStatus = new AutoExportStatusDataDto()
                                         {
                                             AutoExportStatus = AutoExportStatus.Off,
                                             StatusMessageList = new List<AutoExportStatusMessageDetail>()
                                         };
        }

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>
        /// The instance.
        /// </value>
        public static IStatusBarViewModel Instance
        {
            get
            {
                // Looked up from the container on each access, so it returns whatever instance is
                // registered there, or null if nothing is registered.
                return Ioc.Default.GetService<IStatusBarViewModel>();
            }
        }

        /// <summary>
        /// Gets or sets the update checker text.
        /// </summary>
        /// <value>
        /// The update checker text.
        /// </value>
        public string StatusBarUpdateStatus
        {
            get { return statusBarUpdateStatus; }
            set
            {
                statusBarUpdateStatus = value;
                OnPropertyChanged("StatusBarUpdateStatus");
            }
        }

        /// <summary>
        /// Gets or sets the status bar message.
        /// </summary>
        /// <value>
        /// The status bar message.
        /// </value>
        public string StatusBarMessage
        {
            get { return statusBarMessage; }
            set
            {
                statusBarMessage = value;
                OnPropertyChanged("StatusBarMessage");
            }
        }

        /// <summary>
        /// Gets or sets the width of the status bar message.
        /// </summary>
        /// <value>
        /// The width of the status bar message.
        /// </value>
        public double StatusBarMessageWidth
        {
            get { return statusBarMessageWidth; }
            set
            {
                statusBarMessageWidth = value;
                OnPropertyChanged("StatusBarMessageWidth");
            }
        }

        /// <summary>
        /// Gets or sets the latest auto export status.
        /// </summary>
        /// <value>
        /// The latest auto export status.
        /// </value>
        public AutoExportStatusDataDto AutoExportLatestStatus
        {
            get { return autoExportLatestStatus; }
            set
            {
                autoExportLatestStatus = value;
                OnPropertyChanged("AutoExportLatestStatus");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the progress bar should be visible
        /// </summary>
        public bool ShouldShowProgressBar
        {
            get
            {
                return shouldShowProgressBar;
            }

            set
            {
                shouldShowProgressBar = value;
                OnPropertyChanged("ShouldShowProgressBar");
            }
        }

        /// <summary>
        /// Gets or sets the progress bar message.
        /// </summary>
        /// <value>
        /// The progress bar message.
        /// </value>
        public string ProgressBarMessage
        {
            get
            {
                return progressBarMessage;
            }

            set
            {
                progressBarMessage = value;
                OnPropertyChanged("ProgressBarMessage");
            }
        }

        /// <summary>
        /// Displays the progress bar in the user interface.
        /// </summary>
        /// <param name="message">The Message</param>
        public void ShowProgressBar(string message)
        {
            // Message is set before the bar is shown so the bar never appears with a stale
            // message.
            ProgressBarMessage = message;
            ShouldShowProgressBar = true;
        }

        /// <summary>
        /// Hides the progress bar in the user interface.
        /// </summary>
        public void HideProgressBar()
        {
            // Reverse order of ShowProgressBar: the bar is hidden first, then its message is
            // cleared.
            ShouldShowProgressBar = false;
            ProgressBarMessage = string.Empty;
        }
    }
}
