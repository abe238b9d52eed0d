/*
 * Answers the app's dialogs in the UI tests without opening any window. Message boxes are appended
 * to Boxes and answered with Answer, modal windows go to the User delegate, and the folder browser
 * returns FolderToPick. Tests count Boxes before an action and read the new entries after it. They
 * set Answer, User and FolderToPick before the code under test opens a dialog. Every other kind of
 * dialog throws NotSupportedException, so a test fails at once if the app opens one.
 */
namespace UI.Tests
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows;
    using EasyDirect.UI.Common.ViewModel;
    using EasyDirect.UI.DialogService;
    using EasyDirect.UI.DialogService.FrameworkDialogs.FolderBrowser;
    using EasyDirect.UI.DialogService.FrameworkDialogs.SaveFile;

    /// <summary>
    /// The user at the app's dialogs, in place of DialogService where it would open a window:
    /// records each message box and answers it with <see cref="Answer"/>.
    /// </summary>
    internal sealed class DialogDouble : IDialogService
    {
        /// <summary>
        /// Holds the text of each message box in the order shown. ShowMessageBox locks on this list
        /// itself, so anything that reads it while the app runs should take the same lock.
        /// </summary>
        public readonly List<string> Boxes = new List<string>();

        public MessageBoxResult Answer = MessageBoxResult.Yes;

        /// <summary>
        /// When this is null, the folder browser sets SelectedPath to null and reports false, as a
        /// cancelled dialog does.
        /// </summary>
        public string FolderToPick;

        /// <summary>What the user does in a modal window the app opens (none: the window is not expected).</summary>
        public Func<IModalDialogViewModel, bool?> User;

        public bool? ShowDialog<T>(INotifyPropertyChanged ownerViewModel, IModalDialogViewModel viewModel) where T : Window
        {
            // If no User is set, any modal window throws an exception named after the window type
            // T, which fails the test.
            var user = User ?? throw new NotSupportedException(typeof(T).Name);
            return user(viewModel);
        }

        public MessageBoxResult ShowMessageBox(INotifyPropertyChanged ownerViewModel, string messageBoxText, string caption = "", MessageBoxButton button = MessageBoxButton.OK, MessageBoxImage icon = MessageBoxImage.None, MessageBoxResult defaultResult = MessageBoxResult.None)
        {
            lock (Boxes)
            {
                Boxes.Add(messageBoxText);
            }
            return Answer;
        }

        public bool? ShowFolderBrowserDialog(INotifyPropertyChanged ownerViewModel, FolderBrowserDialogSettings settings)
        {
            // The picked folder is written into the caller's settings object, where the view model
            // reads SelectedPath after the call returns.
            settings.SelectedPath = FolderToPick;
            return FolderToPick != null;
        }

        public void Show<T>(INotifyPropertyChanged ownerViewModel, INotifyPropertyChanged viewModel) where T : Window => throw new NotSupportedException();

        public bool? ShowParentDialog<T>(IModalDialogViewModel viewModel) where T : Window => throw new NotSupportedException();

        public MessageBoxResult ShowMessageBoxFromTray(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult) => throw new NotSupportedException();

        public bool? ShowSaveFileDialog(INotifyPropertyChanged ownerViewModel, SaveFileDialogSettings settings) => throw new NotSupportedException();
    }
}
