/*
 * Code-behind for a conductivity measurement grid tab that delegates grid behaviour to a
 * TabViewHelper keyed "ConductivityMeasurement". The localization handler is attached in the
 * constructor, removed on Unloaded and restored on Loaded, so each language change refreshes the
 * helper's filter string and data only while the grid is loaded. On load the helper is also shared
 * with the data context's layout selector. Selection changes are forwarded as messages through the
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
    /// SevenExcellenceConductivityMeasurementsTabView.xaml basic grid layout tab view.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class SevenExcellenceConductivityMeasurementsTabView : UserControl
    {
        /// <summary>
        /// The view creates and owns this helper; after load, the layout selector view model points
        /// to the same instance.
        /// </summary>
        private readonly TabViewHelper tabViewHelper;

        /// <summary>
        /// Initializes a new instance of the <see cref="SevenExcellenceConductivityMeasurementsTabView"/> class.
        /// </summary>
        public SevenExcellenceConductivityMeasurementsTabView()
        {
            this.InitializeComponent();
            this.tabViewHelper = new TabViewHelper("ConductivityMeasurement");
            LocalizationService.Instance.PropertyChanged += this.LocalizationChanged;
        }

        private void LocalizationChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            this.tabViewHelper.RefreshFilterString();
            // This step follows the filter refresh, so the reload sees the rebuilt filter string.
            this.tabViewHelper.RefreshData();
        }

        private void OnGridControlUnLoaded(object sender, RoutedEventArgs e)
        {
            // Keeping the subscription after unload would let the singleton service keep the view
            // alive and refresh a detached grid.
            LocalizationService.Instance.PropertyChanged -= this.LocalizationChanged;
        }

        private void OnGridControlLoaded(object sender, RoutedEventArgs e)
        {
            this.tabViewHelper.OnGridControlLoaded(sender, e);
            // Removing first prevents a double subscription that would make each localization
            // change refresh the grid twice.
            LocalizationService.Instance.PropertyChanged -= this.LocalizationChanged;
            LocalizationService.Instance.PropertyChanged += this.LocalizationChanged;
            if (this.DataContext is BaseTabViewModal viewModal)
            {
                // When the data context is not a BaseTabViewModal, no helper is assigned.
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
            WeakReferenceMessenger.Default.Send(args);
        }
    }
}
