namespace EasyDirect.UI.DialogService
{
    #region References

    using System.ComponentModel;
    using System.Windows;
    using EasyDirect.UI.Common.ViewModel;
    using EasyDirect.UI.DialogService.FrameworkDialogs.FolderBrowser;
    using EasyDirect.UI.DialogService.FrameworkDialogs.SaveFile;

    #endregion

    /// <summary>
    /// Opens windows, message boxes and the framework dialogs for view models, so that a view
    /// model never names a view's owner window itself.
    /// </summary>
    public interface IDialogService
    {
        /// <summary>
        /// Shows a modeless window of type <typeparamref name="T"/> owned by the window of <paramref name="ownerViewModel"/>.
        /// </summary>
        void Show<T>(INotifyPropertyChanged ownerViewModel, INotifyPropertyChanged viewModel) where T : Window;

        /// <summary>
        /// Shows a modal window of type <typeparamref name="T"/> owned by the window of <paramref name="ownerViewModel"/>.
        /// </summary>
        bool? ShowDialog<T>(INotifyPropertyChanged ownerViewModel, IModalDialogViewModel viewModel) where T : Window;

        /// <summary>
        /// Shows a modal window of type <typeparamref name="T"/> without an owner (before the main window exists).
        /// </summary>
        bool? ShowParentDialog<T>(IModalDialogViewModel viewModel) where T : Window;

        /// <summary>
        /// Shows a message box owned by the window of <paramref name="ownerViewModel"/>.
        /// </summary>
        MessageBoxResult ShowMessageBox(INotifyPropertyChanged ownerViewModel, string messageBoxText, string caption = "", MessageBoxButton button = MessageBoxButton.OK, MessageBoxImage icon = MessageBoxImage.None, MessageBoxResult defaultResult = MessageBoxResult.None);

        /// <summary>
        /// Shows a message box from the tray application, which has no owner window.
        /// </summary>
        MessageBoxResult ShowMessageBoxFromTray(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult);

        /// <summary>
        /// Shows the save file dialog; the chosen file is written back to <paramref name="settings"/>.
        /// </summary>
        bool? ShowSaveFileDialog(INotifyPropertyChanged ownerViewModel, SaveFileDialogSettings settings);

        /// <summary>
        /// Shows the folder browser dialog; the chosen folder is written back to <paramref name="settings"/>.
        /// </summary>
        bool? ShowFolderBrowserDialog(INotifyPropertyChanged ownerViewModel, FolderBrowserDialogSettings settings);
    }
}
