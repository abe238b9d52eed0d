/*
 * Wizard window that reads a WizardContainerViewModel from its DataContext and hands itself and
 * its ContentFrame to that view model's navigation service.
 */
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using DevExpress.Xpf.Core;

namespace EasyDirect.UI.Controls.Wizard
{
    /// <summary>
    /// Interaction logic for WizardContainer.xaml
    /// </summary>
    public partial class WizardContainer : DXWindow
    {
        public WizardContainerViewModel ViewModel { get; private set; }

        [ExcludeFromCodeCoverage]
        public WizardContainer()
        {
            InitializeComponent();

            // DataContext is read after InitializeComponent so that anything the markup assigns is
            // present; if it is not a WizardContainerViewModel, ViewModel stays null and no
            // navigation is wired.
            ViewModel = DataContext as WizardContainerViewModel;

            if (ViewModel != null)
            {
                // MainWindow is set first; its setter clears the navigation variables before the
                // frame is attached.
                ViewModel.NavigationService.MainWindow = this;
                ViewModel.NavigationService.MainFrame = ContentFrame;
            }
        }
    }
}
