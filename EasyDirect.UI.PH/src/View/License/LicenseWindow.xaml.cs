namespace EasyDirect.UI.PH.View.License
{
    #region References

    using DevExpress.Xpf.Core;
    using EasyDirect.UI.PH.ViewModel.License;

    #endregion

    /// <summary>
    /// Interaction logic for LicenseWindow.xaml
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public partial class LicenseWindow : DXWindow
    {
        public LicenseWindow()
        {
            InitializeComponent();
            // The view model re-evaluates its commands when the window has loaded.
            Loaded += (sender, e) => (DataContext as LicenseViewModel)?.WindowLoadedCommand.Execute(null);
        }
    }
}
