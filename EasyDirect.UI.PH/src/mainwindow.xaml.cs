using System.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Core;

namespace EasyDirect.UI.PH
{
    /// <summary>
    ///     Interaction logic for MainWindow.xaml
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public partial class MainWindow : DXWindow
    {
        public MainWindow()
        {
            InitializeComponent();
            // The view model reads the latest auto export status once the window is shown.
            Loaded += (sender, e) => (DataContext as ViewModel.MainWindowViewModel)?.WindowLoadedCommand.Execute(null);
        }

        protected override void OnClosing(CancelEventArgs eventArgs)
        {
            base.OnClosing(eventArgs);
            // Sent after the base handler so listeners receive the same CancelEventArgs and can
            // still set Cancel to keep the window open.
            WeakReferenceMessenger.Default.Send(eventArgs);
        }
    }
}
