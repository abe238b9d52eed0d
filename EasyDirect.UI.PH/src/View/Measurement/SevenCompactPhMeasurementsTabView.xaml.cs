/*
 * Code-behind for a pH measurement grid tab that delegates to a TabViewHelper keyed
 * "PhMeasurement". Localization changes refresh the helper's filter string and then its data. The
 * subscription is made in the constructor, dropped on Unloaded and restored on Loaded. On load the
 * helper is also assigned to the data context's layout selector view model, and grid selection
 * changes are sent through the default weak-reference messenger.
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
    /// SevenCompactPhMeasurementsTabView.xaml basic grid layout tab view.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class SevenCompactPhMeasurementsTabView : UserControl
    {
        private readonly TabViewHelper tabViewHelper;

        /// <summary>
        /// Initializes a new instance of the <see cref="SevenCompactPhMeasurementsTabView"/> class.
        /// </summary>
        public SevenCompactPhMeasurementsTabView()
        {
            this.InitializeComponent();
            this.tabViewHelper = new TabViewHelper("PhMeasurement");
            LocalizationService.Instance.PropertyChanged += this.LocalizationChanged;
        }

        private void LocalizationChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // No property name is checked, so every property change raised by the localization
            // service triggers both refreshes.
            this.tabViewHelper.RefreshFilterString();
            this.tabViewHelper.RefreshData();
        }

        private void OnGridControlUnLoaded(object sender, RoutedEventArgs e)
        {
            LocalizationService.Instance.PropertyChanged -= this.LocalizationChanged;
        }

        private void OnGridControlLoaded(object sender, RoutedEventArgs e)
        {
            this.tabViewHelper.OnGridControlLoaded(sender, e);
            // Removing before adding keeps a single handler whether this is the first load or a
            // reload after Unloaded detached it.
            LocalizationService.Instance.PropertyChanged -= this.LocalizationChanged;
            LocalizationService.Instance.PropertyChanged += this.LocalizationChanged;
            if (this.DataContext is BaseTabViewModal viewModal)
            {
                // The layout selector receives this view's own helper, so both act on the same
                // helper instance.
                viewModal.GridLayoutSelectorViewModel.LayoutTabViewHelper = this.tabViewHelper;
            }
        }

        private void OnGridControlLayoutUpdated(object sender, System.EventArgs e)
        {
            if (this.DataContext is BaseTabViewModal viewModal)
            {
                // This is skipped while DataContext is not a BaseTabViewModal, for example before
                // the data context is set.
                this.tabViewHelper.OnGridControlLayoutUpdated(viewModal.SearchText);
            }
        }

        private void OnTreeListControlSelectionChanged(object sender, TreeListSelectionChangedEventArgs args)
        {
            WeakReferenceMessenger.Default.Send(args);
        }
    }
}
