/*
 * Code-behind for a "DoCalibration" tab. Its grid and dock handlers delegate to one TabViewHelper,
 * which is passed to the view model's layout selector on grid load and given the search text on
 * each layout update. Column widths of tableView1 are best-fitted when the items source changes,
 * when the localization service reports a change, and when a "tabChanged" string message arrives.
 * Tree-list selection changes are sent on through WeakReferenceMessenger.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Mvvm;
using DevExpress.Xpf.Docking.Base;
using DevExpress.Xpf.Grid.TreeList;
using EasyDirect.UI.PH.Helpers;
using EasyDirect.UI.CyreNia.Localization;

namespace EasyDirect.UI.PH.View.Calibration
{
    [ExcludeFromCodeCoverage]
    public partial class SevenExcellenceDoCalibrationsTabView : UserControl
    {
        private readonly TabViewHelper tabViewHelper;

        public SevenExcellenceDoCalibrationsTabView()
        {
            InitializeComponent();
            tabViewHelper = new TabViewHelper("DoCalibration");
            // This early subscription is later replaced, not duplicated, by the remove-and-add in
            // OnGridControlLoaded.
            LocalizationService.Instance.PropertyChanged += LocalizationServiceInstance_PropertyChanged;
            Messenger.Default.Register<string>(this, OnTabViewChnaged);
        }

        private void OnGridControlUnLoaded(object sender, RoutedEventArgs e)
        {
            LocalizationService.Instance.PropertyChanged -= LocalizationServiceInstance_PropertyChanged;
        }

        private void OnShowingDockHints(object sender, ShowingDockHintsEventArgs e)
        {
            tabViewHelper.OnShowingDockHints(sender, e);
        }

        private void OnGridControlLoaded(object sender, RoutedEventArgs e)
        {
            tabViewHelper.OnGridControlLoaded(sender, e);
            LocalizationService.Instance.PropertyChanged -= LocalizationServiceInstance_PropertyChanged;
            LocalizationService.Instance.PropertyChanged += LocalizationServiceInstance_PropertyChanged;
            if (DataContext is ViewModel.BaseTabViewModal baseTabViewModal)
            {
                baseTabViewModal.GridLayoutSelectorViewModel.LayoutTabViewHelper = tabViewHelper;
            }
        }

        private void DockLayoutManager_Loaded(object sender, RoutedEventArgs e)
        {
            tabViewHelper.OnDockLayoutManagerLoaded(sender, e);
        }

        private void OnGridControlLayoutUpdated(object sender, EventArgs e)
        {
            if (DataContext is ViewModel.BaseTabViewModal baseTabViewModal)
            {
                tabViewHelper.OnGridControlLayoutUpdated(baseTabViewModal.SearchText);
            }
        }

        private void OnTreeListControlSelectionChanged(object sender, TreeListSelectionChangedEventArgs args)
        {
            // Any recipient registered with WeakReferenceMessenger for
            // TreeListSelectionChangedEventArgs gets these same args.
            WeakReferenceMessenger.Default.Send(args);
        }

        private void DataControlBase_OnItemsSourceChanged(object sender, DevExpress.Xpf.Grid.ItemsSourceChangedEventArgs e)
        {
            // A new source can hold values of different widths, so the columns are refit each time
            // it changes.
            tableView1.BestFitColumns();
        }

        private void OnTabViewChnaged(string obj)
        {
            // string.Compare returns 0 only on an ordinal, case-insensitive match, so "tabchanged"
            // counts and null does not.
            if (string.Compare(obj, "tabChanged", StringComparison.OrdinalIgnoreCase) == 0)
            {
                tableView1.BestFitColumns();
            }
        }

        private void LocalizationServiceInstance_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            tabViewHelper.RefreshFilterString();
            tabViewHelper.RefreshData();
            // Best fit runs last, after the helper has refreshed the data the columns display.
            tableView1.BestFitColumns();
        }
    }
}
