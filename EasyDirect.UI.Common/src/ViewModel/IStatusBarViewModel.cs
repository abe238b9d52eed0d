using EasyDirect.PH.ServiceContracts.DataContracts;

namespace EasyDirect.UI.Common.ViewModel
{
    /// <summary>
    /// Interface defines the user interface of the status bar view
    /// </summary>
    public interface IStatusBarViewModel
    {
        /// <summary>
        /// Gets or sets the update checker text.
        /// </summary>
        /// <value>
        /// The update checker text.
        /// </value>
        string StatusBarUpdateStatus { get; set; }

        /// <summary>
        /// Gets or sets the status bar message.
        /// </summary>
        /// <value>
        /// The status bar message.
        /// </value>
        string StatusBarMessage { get; set; }

        /// <summary>
        /// Gets or sets the width of the status bar message.
        /// </summary>
        /// <value>
        /// The width of the status bar message.
        /// </value>
        double StatusBarMessageWidth { get; set; }

        /// <summary>
        /// Gets or sets the latest auto export status.
        /// </summary>
        /// <value>
        /// The latest auto export status.
        /// </value>
        AutoExportStatusDataDto AutoExportLatestStatus { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the progress bar should be visible
        /// </summary>
        bool ShouldShowProgressBar { get; set; }

        /// <summary>
        /// Gets or sets the progress bar message.
        /// </summary>
        /// <value>
        /// The progress bar message.
        /// </value>
        string ProgressBarMessage { get; set; }

        /// <summary>
        /// Displays the progress bar in the user interface.
        /// </summary>
        /// <param name="message">The Message</param>
        void ShowProgressBar(string message);

        /// <summary>
        /// Hides the progress bar in the user interface.
        /// </summary>
        void HideProgressBar();
    }
}
