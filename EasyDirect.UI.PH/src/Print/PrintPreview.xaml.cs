/*
 * Code-behind for the print preview page. Once the page has loaded, it hands the header and footer
 * data templates from its resources to the PrintPreviewViewModel in its DataContext. When the
 * embedded document preview loads, it turns off the toolbar's customization, collapse and drag
 * features.
 */
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Printing;
using EasyDirect.Common.Logging;
using EasyDirect.UI.Controls.EasyDirectMsgBox;
using System.Windows;

namespace EasyDirect.UI.PH.Print
{
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public partial class PrintPage
    {
        public PrintPage()
        {
            InitializeComponent();
            Loaded += OnLoaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Any other DataContext leaves the view model without templates, so its rebuilt
            // documents keep null header and footer templates.
            var viewModel = DataContext as PrintPreviewViewModel;
            if (viewModel != null)
            {
                viewModel.SetHeaderAndFoooterTemplates(FindResource("HeaderTemplate") as DataTemplate,
                    FindResource("FooterTemplate") as DataTemplate);
            }
        }

        private void OnDocumentPreviewControlLoaded(object sender, RoutedEventArgs e)
        {
            var preview = sender as DocumentPreviewControl;
            if (preview != null)
            {
                // Searches the preview's visual tree for its toolbar; nothing changes when none is
                // found.
                var tools = LayoutHelper.FindElementByType(preview, typeof(DevExpress.Xpf.Bars.ToolBarControl)) as DevExpress.Xpf.Bars.ToolBarControl;
                if (tools != null)
                {
                    tools.AllowCustomizationMenu = false;
                    tools.AllowQuickCustomization = false;
                    tools.AllowCollapse = false;
                    tools.ShowDragWidget = false;
                }
            }
        }
    }
}
