/*
 * Opens the windows of view models and the framework dialogs. Window requests go through
 * FindOwnerWindow, which looks for the open window whose DataContext is the owner view model.
 * CreateWindow then builds the window and sets its Owner and DataContext. Modal requests end in
 * ShowModal, which watches the view model's DialogResult while the window is open. Settings
 * objects carry the start values in and get the chosen path back only when the user confirms.
 */
namespace EasyDirect.UI.DialogService
{
    #region References

    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using EasyDirect.UI.Common.ViewModel;
    using EasyDirect.UI.Controls.EasyDirectMsgBox;
    using EasyDirect.UI.DialogService.FrameworkDialogs.FolderBrowser;
    using EasyDirect.UI.DialogService.FrameworkDialogs.SaveFile;
    using Microsoft.Win32;

    #endregion

    /// <summary>
    /// Opens the windows of view models: the new window gets the view model as its DataContext and
    /// is owned by the window whose DataContext is the owner view model; a modal window closes when
    /// its view model sets <see cref="IModalDialogViewModel.DialogResult"/>.
    /// </summary>
    public class DialogService : IDialogService
    {
        /// <inheritdoc />
        public void Show<T>(INotifyPropertyChanged ownerViewModel, INotifyPropertyChanged viewModel) where T : Window
        {
            // Show returns at once; the modeless window stays open on its own and gets no
            // DialogResult handling.
            Window window = CreateWindow<T>(FindOwnerWindow(ownerViewModel), viewModel);
            window.Show();
        }

        /// <inheritdoc />
        public bool? ShowDialog<T>(INotifyPropertyChanged ownerViewModel, IModalDialogViewModel viewModel) where T : Window
        {
            // When no owner window is found, the window is still shown, just without an Owner.
            return ShowModal(CreateWindow<T>(FindOwnerWindow(ownerViewModel), viewModel), viewModel);
        }

        /// <inheritdoc />
        public bool? ShowParentDialog<T>(IModalDialogViewModel viewModel) where T : Window
        {
            // A null owner makes CreateWindow skip setting Owner, so this dialog belongs to no
            // other window.
            return ShowModal(CreateWindow<T>(null, viewModel), viewModel);
        }

        /// <inheritdoc />
        public MessageBoxResult ShowMessageBox(INotifyPropertyChanged ownerViewModel, string messageBoxText, string caption = "", MessageBoxButton button = MessageBoxButton.OK, MessageBoxImage icon = MessageBoxImage.None, MessageBoxResult defaultResult = MessageBoxResult.None)
        {
            // The owner-less overload is used when the view model has no open window, so a missing
            // owner never stops the message box.
            Window owner = FindOwnerWindow(ownerViewModel);
            return owner != null
                ? EasyDirectMessageBox.Show(owner, messageBoxText, caption, button, icon, defaultResult)
                : EasyDirectMessageBox.Show(messageBoxText, caption, button, icon, defaultResult);
        }

        /// <inheritdoc />
        public MessageBoxResult ShowMessageBoxFromTray(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult)
        {
            return EasyDirectMessageBox.Show(messageBoxText, caption, button, icon, defaultResult);
        }

        /// <inheritdoc />
        public bool? ShowSaveFileDialog(INotifyPropertyChanged ownerViewModel, SaveFileDialogSettings settings)
        {
            var dialog = new SaveFileDialog
            {
                AddExtension = settings.AddExtension,
                CheckFileExists = settings.CheckFileExists,
                CreatePrompt = settings.CreatePrompt,
                DefaultExt = settings.DefaultExt,
                FileName = settings.FileName,
                Filter = settings.Filter,
                OverwritePrompt = settings.OverwritePrompt,
                RestoreDirectory = settings.RestoreDirectory
            };

            // FindOwnerWindow may return null here, e.g. when the owner view model has no open
            // window.
            bool? result = dialog.ShowDialog(FindOwnerWindow(ownerViewModel));
            if (result == true)
            {
                // The chosen name is written back only when the user confirms; on false or null
                // the caller's FileName stays as it was.
                settings.FileName = dialog.FileName;
            }

            return result;
        }

        /// <inheritdoc />
        public bool? ShowFolderBrowserDialog(INotifyPropertyChanged ownerViewModel, FolderBrowserDialogSettings settings)
        {
            using (var dialog = new System.Windows.Forms.FolderBrowserDialog
            {
                SelectedPath = settings.SelectedPath,
                ShowNewFolderButton = settings.ShowNewFolderButton
            })
            {
                // No owner window is passed to this dialog. Any result but OK, such as Cancel,
                // returns false and leaves SelectedPath untouched.
                if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    return false;
                }

                settings.SelectedPath = dialog.SelectedPath;
                return true;
            }
        }

        /// <summary>
        /// Finds the open window whose DataContext is the given view model.
        /// </summary>
        private static Window FindOwnerWindow(INotifyPropertyChanged ownerViewModel)
        {
            // With no view model or no running WPF application, there are no windows to search.
            if (ownerViewModel == null || Application.Current == null)
            {
                return null;
            }

            // The match is by reference, not by Equals, so a copy of a view model does not match;
            // if several windows share it, the first one wins.
            return Application.Current.Windows.OfType<Window>().FirstOrDefault(window => ReferenceEquals(window.DataContext, ownerViewModel));
        }

        /// <summary>
        /// Creates the window and hands it its view model.
        /// </summary>
        private static Window CreateWindow<T>(Window owner, INotifyPropertyChanged viewModel) where T : Window
        {
            Window window = Activator.CreateInstance<T>();
            // A window cannot own itself; WPF throws if Owner is set to the window itself.
            if (owner != null && !ReferenceEquals(owner, window))
            {
                window.Owner = owner;
            }

            // The DataContext is set before the window is shown, so bindings see the view model
            // from the start.
            window.DataContext = viewModel;
            return window;
        }

        /// <summary>
        /// Shows the window modally and closes it as soon as the view model sets its DialogResult.
        /// </summary>
        private static bool? ShowModal(Window window, IModalDialogViewModel viewModel)
        {
            PropertyChangedEventHandler handler = (sender, e) =>
            {
                // Only a change to a non-null DialogResult closes the window, so resetting it to
                // null is ignored. The IsVisible check matters because setting Window.DialogResult
                // on a window that is not showing throws.
                if (e.PropertyName == nameof(IModalDialogViewModel.DialogResult) && viewModel.DialogResult.HasValue && window.IsVisible)
                {
                    window.DialogResult = viewModel.DialogResult;
                }
            };

            // The handler is attached before ShowDialog blocks, so a result set while the window
            // is open closes it.
            viewModel.PropertyChanged += handler;
            try
            {
                return window.ShowDialog();
            }
            finally
            {
                // Removing the handler in finally, even if ShowDialog throws, keeps the view model
                // from holding the closed window.
                viewModel.PropertyChanged -= handler;
            }
        }
    }
}
