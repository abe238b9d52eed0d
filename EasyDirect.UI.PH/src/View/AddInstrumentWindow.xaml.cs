/*
 * Connects the add-instrument window to its AddInstrumentViewModel: the port combo is loaded once
 * the content has rendered, and the view model is cleaned up when the window starts closing.
 */
using System.ComponentModel;
using System.Windows;
using EasyDirect.UI.PH.ViewModel;
using DevExpress.Xpf.Core;

namespace EasyDirect.UI.PH.View
{
    /// <summary>
    /// Interaction logic for AddInstrumentWindow.xaml
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public partial class AddInstrumentWindow : DXWindow
    {
        public AddInstrumentWindow()
        {
            InitializeComponent();
            this.Closing += AddInstrumentWindowClosing;
        }
        protected override void OnContentRendered(System.EventArgs e)
        {
            base.OnContentRendered(e);
            // The as cast combined with ?. means a window whose data context is not an
            // AddInstrumentViewModel skips the call.
            var vm = this.DataContext as AddInstrumentViewModel;
            vm?.LoadAvailablePortCombo();
        }

        private void AddInstrumentWindowClosing(object sender, CancelEventArgs e)
        {
            var vm = this.DataContext as AddInstrumentViewModel;
            vm?.Cleanup();
        }
    }
}
