namespace EasyDirect.UI.PH.View
{
    #region References

    using System.Windows;
    using EasyDirect.UI.PH.ViewModel;

    #endregion

    /// <summary>
    /// Interaction logic for DataTemplates.xaml: the loaded hooks of the instrument and
    /// measurement views start their view models' loading.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public partial class DataTemplates : ResourceDictionary
    {
        public DataTemplates()
        {
            InitializeComponent();
        }

        private void OnInstrumentListLoaded(object sender, RoutedEventArgs e)
        {
            (((FrameworkElement)sender).DataContext as AssetViewModel)?.InstrumentWindowLoadedCommand.Execute(null);
        }

        private void OnMeasurementViewLoaded(object sender, RoutedEventArgs e)
        {
            (((FrameworkElement)sender).DataContext as MeasurementViewModel)?.LoadedCommand.Execute(null);
        }
    }
}
