namespace EasyDirect.UI.PH.View
{
    #region References

    using DevExpress.Xpf.Core;
    using EasyDirect.UI.PH.ViewModel;

    #endregion

    /// <summary>
    /// Interaction logic for OptionsWindow.xaml
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public partial class OptionsWindow : DXWindow
    {
        public OptionsWindow()
        {
            InitializeComponent();
            // The view model fills its lists when the window has loaded.
            Loaded += (sender, e) => (DataContext as OptionsViewModel)?.WindowLoadedCommand.Execute(null);
        }
    }
}
