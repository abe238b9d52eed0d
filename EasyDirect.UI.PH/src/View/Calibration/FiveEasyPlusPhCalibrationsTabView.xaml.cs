/*
 * Code-behind for a pH calibration tab that hands grid layout, dock hints and filtering to a
 * TabViewHelper created with the name "PhCalibration". When the grid loads, the same helper
 * instance is given to the view model's layout selector. A localization change re-reads the filter
 * string, reloads data and refits columns, while a "tabChanged" string message or a new items
 * source only refits columns. Tree list selection changes are passed on through the weak-reference
 * messenger.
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
    public partial class FiveEasyPlusPhCalibrationsTabView : UserControl
    {
        private readonly TabViewHelper tabViewHelper;

        #region Constructor

        public FiveEasyPlusPhCalibrationsTabView()
        {
            this.InitializeComponent();
            this.tabViewHelper = new TabViewHelper("PhCalibration");
            LocalizationService.Instance.PropertyChanged += this.LocalizationServiceInstance_PropertyChanged;
            // Every string message reaches OnTabViewChnaged, which ignores all but "tabChanged".
            Messenger.Default.Register<string>(this, this.OnTabViewChnaged);
        }

        #endregion

        #region Control Event Handlers

        private void OnGridControlUnLoaded(object sender, RoutedEventArgs e)
        {
            // Detaches from the application-wide localization singleton so it stops refreshing a
            // grid that is off screen; OnGridControlLoaded attaches again.
            LocalizationService.Instance.PropertyChanged -= this.LocalizationServiceInstance_PropertyChanged;
        }

        private void OnShowingDockHints(object sender, ShowingDockHintsEventArgs e)
        {
            this.tabViewHelper.OnShowingDockHints(sender, e);
        }

        private void OnGridControlLoaded(object sender, RoutedEventArgs e)
        {
            this.tabViewHelper.OnGridControlLoaded(sender, e);
            // Removing before adding keeps one subscription: the constructor already added the
            // handler, so adding again on first load would run every refresh twice.
            LocalizationService.Instance.PropertyChanged -= this.LocalizationServiceInstance_PropertyChanged;
            LocalizationService.Instance.PropertyChanged += this.LocalizationServiceInstance_PropertyChanged;

            // When the DataContext is not a BaseTabViewModal, the layout selector never gets this
            // helper.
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
                this.tabViewHelper.OnGridControlLayoutUpdated(baseTabViewModel.SearchText);
            }
        }

        private void OnTreeListControlSelectionChanged(object sender, TreeListSelectionChangedEventArgs args)
        {
            // Rebroadcast to any recipient registered for TreeListSelectionChangedEventArgs.
            WeakReferenceMessenger.Default.Send(args);
        }

        private void DataControlBase_OnItemsSourceChanged(object sender, ItemsSourceChangedEventArgs e)
        {
            this.tableView1.BestFitColumns();
        }

        private void OnTabViewChnaged(string obj)
        {
            // Ordinal and case-insensitive, so "TabChanged" also matches.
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
