/*
 * Code-behind of the print selection window: a DevExpress DXWindow whose constructor only builds
 * the layout declared in its XAML.
 */
namespace EasyDirect.UI.PH.View
{
    #region References

    using DevExpress.Xpf.Core;

    #endregion

    /// <summary>
    /// Interaction logic for PrintSelectionWindow.xaml
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public partial class PrintSelectionWindow : DXWindow
    {
        public PrintSelectionWindow()
        {
            InitializeComponent();
        }
    }
}
