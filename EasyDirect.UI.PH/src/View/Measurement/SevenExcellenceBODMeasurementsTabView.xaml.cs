/*
 * Code-behind for a BOD measurement grid tab that hands grid handling to a TabViewHelper keyed
 * "BODMeasurement". Its handler on the localization service refreshes the helper's filter string
 * and data; it is attached in the constructor and on Loaded, and detached on Unloaded. Loading
 * also passes the helper to the layout selector of a BaseTabViewModal data context. Selection
 * changes in the tree list are broadcast through the weak-reference messenger.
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
    /// SevenExcellenceBODMeasurementsTabView.xaml basic grid layout tab view.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class SevenExcellenceBODMeasurementsTabView : UserControl
    {
        private readonly TabViewHelper tabViewHelper;

        /// <summary>
        /// Initializes a new instance of the <see cref="SevenExcellenceBODMeasurementsTabView"/> class.
        /// </summary>
        public SevenExcellenceBODMeasurementsTabView()
        {
            this.InitializeComponent();
            // The key is fixed here and is what distinguishes this tab's helper from the pH and
            // conductivity tabs.
            this.tabViewHelper = new TabViewHelper("BODMeasurement");
            LocalizationService.Instance.PropertyChanged += this.LocalizationChanged;
        }

        private void LocalizationChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            this.tabViewHelper.RefreshFilterString();
            this.tabViewHelper.RefreshData();
        }

        private void OnGridControlUnLoaded(object sender, RoutedEventArgs e)
        {
            // Detaching releases the reference the singleton service would otherwise keep to this
            // view.
            LocalizationService.Instance.PropertyChanged -= this.LocalizationChanged;
        }

        private void OnGridControlLoaded(object sender, RoutedEventArgs e)
        {
            this.tabViewHelper.OnGridControlLoaded(sender, e);
            // Calling -= first leaves exactly one subscription, because the constructor's
            // subscription may still be attached on first load.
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
                // The helper receives the search text current at this layout pass, not a stored
                // copy.
                this.tabViewHelper.OnGridControlLayoutUpdated(viewModal.SearchText);
            }
        }

        private void OnTreeListControlSelectionChanged(object sender, TreeListSelectionChangedEventArgs args)
        {
            // Broadcasting the args lets listeners react to selection without a reference to this
            // view.
            WeakReferenceMessenger.Default.Send(args);
        }
    }
}
