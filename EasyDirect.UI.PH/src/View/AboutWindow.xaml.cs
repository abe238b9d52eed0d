namespace EasyDirect.UI.PH.View
{
    #region References

    using System.Windows;
    using DevExpress.Xpf.Core;

    #endregion

    /// <summary>
    /// Interaction logic for AboutWindow.xaml
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public partial class AboutWindow : DXWindow
    {
        public AboutWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the licence agreement.
        /// </summary>
        private void OnShowEula(object sender, RoutedEventArgs e)
        {
            new ShowEULA { Owner = this }.ShowDialog();
        }
    }
}
