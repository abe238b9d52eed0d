namespace EasyDirect.UI.PH.View
{
    #region References

    using System.Windows;
    using System.Windows.Controls;
    using DevExpress.Xpf.Core;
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

        /// <summary>
        /// Hands the newly selected instrument tab to the measurement view model's selection command.
        /// </summary>
        private void OnInstrumentTabChanged(object sender, SelectionChangedEventArgs e)
        {
            // Selection changes of the nested tab controls bubble up to here too.
            if (ReferenceEquals(e.OriginalSource, sender))
            {
                (((TabControl)sender).DataContext as MeasurementViewModel)?.OnSelectionChangedCommand.Execute(new TabControlSelectionChangedEventArgs(((TabControl)sender).SelectedItem));
            }
        }

        /// <summary>
        /// Hands the newly selected measurement tab to the instrument tab's selection command.
        /// </summary>
        private void OnMeasurementTabChanged(object sender, SelectionChangedEventArgs e)
        {
            if (ReferenceEquals(e.OriginalSource, sender))
            {
                (((TabControl)sender).DataContext as InstrumentsTabViewModel)?.OnSelectionChangedCommand.Execute(new TabControlSelectionChangedEventArgs(((TabControl)sender).SelectedItem));
            }
        }
    }
}
