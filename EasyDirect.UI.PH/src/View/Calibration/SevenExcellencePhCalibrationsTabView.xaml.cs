/*
 * Code-behind for a pH calibration tab built the same way as the other pH calibration tabs. A
 * TabViewHelper named "PhCalibration" drives grid layout, dock hints and filtering, and it is
 * handed to the view model's layout selector when the grid loads. Localization changes refresh the
 * filter string and data, then refit columns, while "tabChanged" messages and new items sources
 * only refit. Selection changes in the tree list are forwarded through the weak-reference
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
    public partial class SevenExcellencePhCalibrationsTabView : UserControl
    {
        private readonly TabViewHelper tabViewHelper;

        #region Constructor

        public SevenExcellencePhCalibrationsTabView()
        {
            this.InitializeComponent();
            this.tabViewHelper = new TabViewHelper("PhCalibration");
            LocalizationService.Instance.PropertyChanged += this.LocalizationServiceInstance_PropertyChanged;
            // Registered with this view as the recipient, so every string message lands in
            // OnTabViewChnaged.
            Messenger.Default.Register<string>(this, this.OnTabViewChnaged);
        }

        #endregion

        #region Control Event Handlers

        private void OnGridControlUnLoaded(object sender, RoutedEventArgs e)
        {
            // Without this, the localization singleton's event keeps referring to this view after
            // it unloads.
            LocalizationService.Instance.PropertyChanged -= this.LocalizationServiceInstance_PropertyChanged;
        }

        private void OnShowingDockHints(object sender, ShowingDockHintsEventArgs e)
        {
            this.tabViewHelper.OnShowingDockHints(sender, e);
        }

        private void OnGridControlLoaded(object sender, RoutedEventArgs e)
        {
            this.tabViewHelper.OnGridControlLoaded(sender, e);
            // Detach-then-attach leaves exactly one subscription, whether load follows the
            // constructor or a previous unload.
            LocalizationService.Instance.PropertyChanged -= this.LocalizationServiceInstance_PropertyChanged;
            LocalizationService.Instance.PropertyChanged += this.LocalizationServiceInstance_PropertyChanged;

            if (this.DataContext is BaseTabViewModal viewModel)
            {
                // Only a BaseTabViewModal DataContext receives the helper; with any other type the
                // layout selector stays unlinked from this view.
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
            WeakReferenceMessenger.Default.Send(args);
        }

        private void DataControlBase_OnItemsSourceChanged(object sender, ItemsSourceChangedEventArgs e)
        {
            // Each new items source resizes columns to fit the loaded rows.
            this.tableView1.BestFitColumns();
        }

        private void OnTabViewChnaged(string obj)
        {
            if (string.Compare(obj, "tabChanged", System.StringComparison.OrdinalIgnoreCase) == 0)
            {
                this.tableView1.BestFitColumns();
            }
        }

        private void LocalizationServiceInstance_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Filter text is rebuilt before the data reload, and columns are fitted last so widths
            // match the newly localized content.
            this.tabViewHelper.RefreshFilterString();
            this.tabViewHelper.RefreshData();
            this.tableView1.BestFitColumns();
        }

        #endregion
    }
}
