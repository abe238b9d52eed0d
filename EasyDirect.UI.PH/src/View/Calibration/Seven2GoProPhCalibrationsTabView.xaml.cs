/*
 * Code-behind for a pH calibration tab that delegates grid layout, dock hints and filtering to a
 * TabViewHelper created with the name "PhCalibration", the same name the other pH calibration tabs
 * use. Once the grid loads, that helper is also given to the view model's layout selector. Columns
 * are refitted after a new items source, a "tabChanged" string message or a localization change; a
 * localization change also refreshes the filter string and data. The dock layout manager's
 * document selector is switched off.
 */
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Mvvm;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Docking.Base;
using DevExpress.Xpf.Grid.TreeList;
using EasyDirect.UI.PH.Helpers;
using EasyDirect.UI.PH.ViewModel;
using EasyDirect.UI.CyreNia.Localization;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;

namespace EasyDirect.UI.PH.View.Calibration
{
    [ExcludeFromCodeCoverage]
    public partial class Seven2GoProPhCalibrationsTabView : UserControl
    {
        private readonly TabViewHelper tabViewHelper;

        #region Constructor

        public Seven2GoProPhCalibrationsTabView()
        {
            this.InitializeComponent();
            this.tabViewHelper = new TabViewHelper("PhCalibration");
            LocalizationService.Instance.PropertyChanged += this.LocalizationServiceInstance_PropertyChanged;
            Messenger.Default.Register<string>(this, this.OnTabViewChnaged);
            // Must follow InitializeComponent, which creates the DockLayoutManager element this
            // line configures.
            this.DockLayoutManager.AllowDocumentSelector = false;
        }

        #endregion

        #region Control Event Handlers

        private void OnGridControlUnLoaded(object sender, RoutedEventArgs e)
        {
            // Pairs with the re-subscription in OnGridControlLoaded; without it the localization
            // singleton keeps this view reachable and refreshing after unload.
            LocalizationService.Instance.PropertyChanged -= this.LocalizationServiceInstance_PropertyChanged;
        }

        private void OnShowingDockHints(object sender, ShowingDockHintsEventArgs e)
        {
            this.tabViewHelper.OnShowingDockHints(sender, e);
        }

        private void OnGridControlLoaded(object sender, RoutedEventArgs e)
        {
            this.tabViewHelper.OnGridControlLoaded(sender, e);
            // Removing first makes the add idempotent, so a handler already attached by the
            // constructor fires once per change, not twice.
            LocalizationService.Instance.PropertyChanged -= this.LocalizationServiceInstance_PropertyChanged;
            LocalizationService.Instance.PropertyChanged += this.LocalizationServiceInstance_PropertyChanged;

            if (this.DataContext is BaseTabViewModal viewModel)
            {
                viewModel.GridLayoutSelectorViewModel.LayoutTabViewHelper = this.tabViewHelper;
            }
        }

        private void DockLayoutManager_Loaded(object sender, RoutedEventArgs e)
        {
            this.tabViewHelper.OnDockLayoutManagerLoaded(sender, e);
        }

        private void OnGridControlLayoutUpdated(object sender, System.EventArgs e)
        {
            if (this.DataContext is BaseTabViewModal baseTabViewModel)
            {
                // Skipped unless the DataContext is a BaseTabViewModal; otherwise the view model's
                // search text is handed to the helper.
                this.tabViewHelper.OnGridControlLayoutUpdated(baseTabViewModel.SearchText);
            }
        }

        private void OnTreeListControlSelectionChanged(object sender, TreeListSelectionChangedEventArgs args)
        {
            WeakReferenceMessenger.Default.Send(args);
        }

        private void DataControlBase_OnItemsSourceChanged(object sender, ItemsSourceChangedEventArgs e)
        {
            this.tableView1.BestFitColumns();
        }

        private void OnTabViewChnaged(string obj)
        {
            // Case is ignored, so "TABCHANGED" matches too; any other string message is dropped.
            if (string.Compare(obj, "tabChanged", System.StringComparison.OrdinalIgnoreCase) == 0)
            {
                this.tableView1.BestFitColumns();
            }
        }

        private void LocalizationServiceInstance_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            this.tabViewHelper.RefreshFilterString();
            this.tabViewHelper.RefreshData();
            this.tableView1.BestFitColumns();
        }
        
        #endregion
    }
}
