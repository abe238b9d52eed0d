/*
 * Code-behind of the filter window: a DevExpress DXWindow whose constructor only builds the layout
 * declared in the matching XAML.
 */
namespace EasyDirect.UI.PH.View
{
    #region References

    using DevExpress.Xpf.Core;

    #endregion

    /// <summary>
    /// Interaction logic for FilterView.xaml
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public partial class FilterView : DXWindow
    {
        public FilterView()
        {
            InitializeComponent();
        }
    }
}
