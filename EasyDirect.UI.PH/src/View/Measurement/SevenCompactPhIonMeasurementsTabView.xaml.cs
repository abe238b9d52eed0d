/*
 * Code-behind for a pH/ion measurement grid tab whose grid logic lives in a TabViewHelper keyed
 * "PhMeasurement". While the grid is loaded it listens to the localization service and refreshes
 * the helper's filter string and then its data on each change. When it loads, it shares the helper
 * with the data context's layout selector. It also relays tree list selection changes to the
 * weak-reference messenger.
 */
namespace EasyDirect.UI.PH.View.Measurement
{
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Controls;
    using CommunityToolkit.Mvvm.Messaging;
    using DevExpress.Xpf.Grid.TreeList;
    using EasyDirect.UI.PH.Helpers;
    using EasyDirect.UI.PH.ViewModel;
    using EasyDirect.UI.CyreNia.Localization;

    /// <summary>
    /// SevenCompactPhIonMeasurementsTabView.xaml basic grid layout tab view.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class SevenCompactPhIonMeasurementsTabView : UserControl
    {
        private readonly TabViewHelper tabViewHelper;

        /// <summary>
        /// Initializes a new instance of the <see cref="SevenCompactPhIonMeasurementsTabView"/> class.
        /// </summary>
        public SevenCompactPhIonMeasurementsTabView()
        {
            this.InitializeComponent();
            // The key string is the only per-view input to the helper; the two other pH tabs pass
            // the same key.
            this.tabViewHelper = new TabViewHelper("PhMeasurement");
            LocalizationService.Instance.PropertyChanged += this.LocalizationChanged;
        }

        private void LocalizationChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            this.tabViewHelper.RefreshFilterString();
            // Data is reloaded only after the filter string has been rebuilt.
            this.tabViewHelper.RefreshData();
        }

        private void OnGridControlUnLoaded(object sender, RoutedEventArgs e)
        {
            // Without this line, the singleton service would hold a reference to this view after
            // the grid is unloaded.
            LocalizationService.Instance.PropertyChanged -= this.LocalizationChanged;
        }

        private void OnGridControlLoaded(object sender, RoutedEventArgs e)
        {
            this.tabViewHelper.OnGridControlLoaded(sender, e);
            // Calling -= first makes the += below idempotent, so repeated Loaded events still
            // leave a single subscription.
            LocalizationService.Instance.PropertyChanged -= this.LocalizationChanged;
            LocalizationService.Instance.PropertyChanged += this.LocalizationChanged;
            if (this.DataContext is BaseTabViewModal viewModal)
            {
                viewModal.GridLayoutSelectorViewModel.LayoutTabViewHelper = this.tabViewHelper;
            }
        }

        private void OnGridControlLayoutUpdated(object sender, System.EventArgs e)
        {
            if (this.DataContext is BaseTabViewModal viewModal)
            {
                this.tabViewHelper.OnGridControlLayoutUpdated(viewModal.SearchText);
            }
        }

        private void OnTreeListControlSelectionChanged(object sender, TreeListSelectionChangedEventArgs args)
        {
            // If no recipient is registered for TreeListSelectionChangedEventArgs, this send has
            // no effect.
            WeakReferenceMessenger.Default.Send(args);
        }
    }
}
