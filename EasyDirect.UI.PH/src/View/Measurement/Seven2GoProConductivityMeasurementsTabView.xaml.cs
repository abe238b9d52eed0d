/*
 * Code-behind for a conductivity measurement grid tab that hands its grid work to a TabViewHelper
 * keyed "ConductivityMeasurement". Between Loaded and Unloaded it stays subscribed to the
 * localization service, and each change there refreshes the helper's filter string and then its
 * data. On load it also shares the helper with the data context's layout selector, and it
 * broadcasts tree list selection changes through the default weak-reference messenger.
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
    /// Seven2GoProConductivityMeasurementsTabView.xaml basic grid layout tab view.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class Seven2GoProConductivityMeasurementsTabView : UserControl
    {
        private readonly TabViewHelper tabViewHelper;

        /// <summary>
        /// Initializes a new instance of the <see cref="Seven2GoProConductivityMeasurementsTabView"/> class.
        /// </summary>
        public Seven2GoProConductivityMeasurementsTabView()
        {
            this.InitializeComponent();
            this.tabViewHelper = new TabViewHelper("ConductivityMeasurement");
            LocalizationService.Instance.PropertyChanged += this.LocalizationChanged;
        }

        private void LocalizationChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // This runs for any property change on the localization service, not only a culture
            // change, because the event args are never inspected.
            this.tabViewHelper.RefreshFilterString();
            this.tabViewHelper.RefreshData();
        }

        private void OnGridControlUnLoaded(object sender, RoutedEventArgs e)
        {
            // Detaching stops the singleton localization service from keeping this view alive
            // through the delegate and refreshing a grid that is no longer shown.
            LocalizationService.Instance.PropertyChanged -= this.LocalizationChanged;
        }

        private void OnGridControlLoaded(object sender, RoutedEventArgs e)
        {
            this.tabViewHelper.OnGridControlLoaded(sender, e);
            // Removing before adding leaves one subscription whether or not Unloaded ran first,
            // since removing a handler that is not attached does nothing.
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
            // Sends the raw event args; only recipients registered for this args type receive
            // them.
            WeakReferenceMessenger.Default.Send(args);
        }
    }
}
