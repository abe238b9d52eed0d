/*
 * Code-behind of the friendly name window: a DevExpress DXWindow whose constructor only builds the
 * layout declared in its XAML.
 */
namespace EasyDirect.UI.PH.View
{
    #region References

    using DevExpress.Xpf.Core;

    #endregion

    /// <summary>
    /// Interaction logic for FriendlyNameWindow.xaml
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public partial class FriendlyNameWindow : DXWindow
    {
        public FriendlyNameWindow()
        {
            InitializeComponent();
        }
    }
}
