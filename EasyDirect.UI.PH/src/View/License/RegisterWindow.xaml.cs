/*
 * Code-behind of the registration window: a DevExpress DXWindow whose constructor only builds the
 * layout declared in its XAML.
 */
namespace EasyDirect.UI.PH.View.License
{
    #region References

    using DevExpress.Xpf.Core;

    #endregion

    /// <summary>
    /// Interaction logic for RegisterWindow.xaml
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public partial class RegisterWindow : DXWindow
    {
        public RegisterWindow()
        {
            InitializeComponent();
        }
    }
}
