/*
 * Stands in for the user at the tray's message boxes. The one tray call is recorded into a
 * thread-safe queue and answered with None. Every other dialog call throws NotSupportedException,
 * so a test fails at once if the view model reaches one of them.
 */
namespace Tray.Tests
{
    using System;
    using System.Collections.Concurrent;
    using System.ComponentModel;
    using System.Windows;
    using EasyDirect.UI.Common.ViewModel;
    using EasyDirect.UI.DialogService;
    using EasyDirect.UI.DialogService.FrameworkDialogs.FolderBrowser;
    using EasyDirect.UI.DialogService.FrameworkDialogs.SaveFile;

    /// <summary>
    /// The user at the tray's message boxes: records each box and closes it unanswered.
    /// </summary>
    internal sealed class FakeDialogService : IDialogService
    {
        /// <summary>
        /// Each entry pairs the box text with its icon. A BlockingCollection lets a service
        /// callback thread add entries while the test thread reads or counts them.
        /// </summary>
        public BlockingCollection<Tuple<string, MessageBoxImage>> TrayBoxes { get; } = new BlockingCollection<Tuple<string, MessageBoxImage>>();

        public MessageBoxResult ShowMessageBoxFromTray(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult)
        {
            this.TrayBoxes.Add(Tuple.Create(messageBoxText, icon));
            // None, not the defaultResult passed in, so the caller goes on as if no button had
            // been chosen.
            return MessageBoxResult.None;
        }

        public void Show<T>(INotifyPropertyChanged ownerViewModel, INotifyPropertyChanged viewModel) where T : Window => throw new NotSupportedException();

        public bool? ShowDialog<T>(INotifyPropertyChanged ownerViewModel, IModalDialogViewModel viewModel) where T : Window => throw new NotSupportedException();

        public bool? ShowParentDialog<T>(IModalDialogViewModel viewModel) where T : Window => throw new NotSupportedException();

        public MessageBoxResult ShowMessageBox(INotifyPropertyChanged ownerViewModel, string messageBoxText, string caption = "", MessageBoxButton button = MessageBoxButton.OK, MessageBoxImage icon = MessageBoxImage.None, MessageBoxResult defaultResult = MessageBoxResult.None) => throw new NotSupportedException();

        public bool? ShowSaveFileDialog(INotifyPropertyChanged ownerViewModel, SaveFileDialogSettings settings) => throw new NotSupportedException();

        public bool? ShowFolderBrowserDialog(INotifyPropertyChanged ownerViewModel, FolderBrowserDialogSettings settings) => throw new NotSupportedException();
    }
}
