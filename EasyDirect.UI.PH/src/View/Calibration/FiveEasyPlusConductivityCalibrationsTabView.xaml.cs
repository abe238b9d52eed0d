/*
 * Code-behind for a conductivity calibration tab that hosts both a dock layout and a tree-list
 * grid, and routes their events to one TabViewHelper built for "ConductivityCalibration". The
 * helper handles grid load, layout updates, dock hints and dock-manager load. LocalizationService
 * changes trigger a filter and data refresh while the grid is loaded, because the handler is
 * removed on unload and re-added on load. Selection changes are forwarded through the
 * weak-reference messenger.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Docking.Base;
using DevExpress.Xpf.Grid.TreeList;
using EasyDirect.UI.PH.Helpers;
using EasyDirect.UI.PH.ViewModel;
using EasyDirect.UI.CyreNia.Localization;

namespace EasyDirect.UI.PH.View.Calibration
{
    [ExcludeFromCodeCoverage]
    public partial class FiveEasyPlusConductivityCalibrationsTabView : UserControl
    {
        private readonly TabViewHelper tabViewHelper;

        public FiveEasyPlusConductivityCalibrationsTabView()
        {
            InitializeComponent();
            this.tabViewHelper = new TabViewHelper("ConductivityCalibration");
            // Subscribed in the constructor, removed on grid Unloaded and restored on grid Loaded,
            // so a grid reloaded after unloading still follows language changes.
            LocalizationService.Instance.PropertyChanged += LocalizationChanged;
        }
        /// <summary>
        /// Fires for any property change on the service; the filter string is rebuilt first and the
        /// data refreshed after it.
        /// </summary>
        private void LocalizationChanged(object sender, PropertyChangedEventArgs e)
        {
            this.tabViewHelper.RefreshFilterString();
            this.tabViewHelper.RefreshData();
        }

        private void OnGridControlUnLoaded(object sender, RoutedEventArgs e)
        {
            LocalizationService.Instance.PropertyChanged -= LocalizationChanged;
        }

        /// <summary>
        /// Passes the drag's dock-hint event to the helper, so the helper decides which dock hints
        /// appear for this layout.
        /// </summary>
        private void OnShowingDockHints(object sender, ShowingDockHintsEventArgs e)
        {
            this.tabViewHelper.OnShowingDockHints(sender, e);
        }

        private void OnGridControlLoaded(object sender, RoutedEventArgs e)
        {
            this.tabViewHelper.OnGridControlLoaded(sender, e);
            // Removing before adding keeps one subscription, because the constructor already added
            // the handler; without this, each change would refresh twice.
            LocalizationService.Instance.PropertyChanged -= LocalizationChanged;
            LocalizationService.Instance.PropertyChanged += LocalizationChanged;
            // The helper reaches the layout selector only when the DataContext is a
            // BaseTabViewModal.
            if (this.DataContext is BaseTabViewModal viewModal)
                viewModal.GridLayoutSelectorViewModel.LayoutTabViewHelper = this.tabViewHelper;
        }

        private void DockLayoutManager_Loaded(object sender, RoutedEventArgs e)
        {
            this.tabViewHelper.OnDockLayoutManagerLoaded(sender, e);
        }

        private void OnGridControlLayoutUpdated(object sender, System.EventArgs e)
        {
            if (this.DataContext is BaseTabViewModal viewModal)
                this.tabViewHelper.OnGridControlLayoutUpdated(viewModal.SearchText);
        }

        private void OnTreeListControlSelectionChanged(object sender, TreeListSelectionChangedEventArgs args)
        {
            WeakReferenceMessenger.Default.Send(args);
        }
    }
}
