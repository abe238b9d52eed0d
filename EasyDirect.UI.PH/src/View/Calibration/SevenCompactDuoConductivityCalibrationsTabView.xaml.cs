/*
 * Code-behind for a conductivity calibration grid tab whose docking, grid loading and
 * layout/search handling go through a TabViewHelper. Its LocalizationService handler is attached
 * in the constructor, attached again on each grid load and detached on grid unload. Each run
 * refreshes the helper's filter string and data and then best-fits the columns. Columns are also
 * best-fitted when the items source changes or a "tabChanged" string message arrives on the
 * default Messenger. Tree-list selection changes are forwarded through WeakReferenceMessenger.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Mvvm;
using DevExpress.Xpf.Docking.Base;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.TreeList;
using EasyDirect.UI.PH.Helpers;
using EasyDirect.UI.PH.Messages;
using EasyDirect.UI.PH.ViewModel;
using EasyDirect.UI.CyreNia.Localization;

namespace EasyDirect.UI.PH.View.Calibration
{
    [ExcludeFromCodeCoverage]
    public partial class SevenCompactDuoConductivityCalibrationsTabView
    {
        private readonly TabViewHelper tabViewHelper;

        public SevenCompactDuoConductivityCalibrationsTabView()
        {
            InitializeComponent();
            // Uses the "ConductivityCalibration" key, so this tab shares its stored layout with
            // the conductivity calibration tabs.
            tabViewHelper = new TabViewHelper("ConductivityCalibration");
            LocalizationService.Instance.PropertyChanged +=
                LocalizationServiceInstance_PropertyChanged;
            // Every string message on the default Messenger is delivered here, and
            // OnTabViewChnaged filters for "tabChanged".
            Messenger.Default.Register<string>(this, this.OnTabViewChnaged);
        }

        private void OnGridControlUnLoaded(object sender, RoutedEventArgs e)
        {
            // This stops the long-lived singleton from calling into, or holding on to, this view
            // once its grid is unloaded.
            LocalizationService.Instance.PropertyChanged -=
                LocalizationServiceInstance_PropertyChanged;
        }

        private void OnShowingDockHints(object sender, ShowingDockHintsEventArgs e)
        {
            tabViewHelper.OnShowingDockHints(sender, e);
        }

        private void OnGridControlLoaded(object sender, RoutedEventArgs e)
        {
            tabViewHelper.OnGridControlLoaded(sender, e);
            // Remove-then-add leaves exactly one handler. After the constructor's subscription, a
            // plain += would double each refresh; after an unload, the -= does nothing and the +=
            // reattaches.
            LocalizationService.Instance.PropertyChanged -= LocalizationServiceInstance_PropertyChanged;
            LocalizationService.Instance.PropertyChanged += LocalizationServiceInstance_PropertyChanged;
            // A null or differently typed DataContext skips the hand-off, so the layout selector
            // keeps whatever helper it already had.
            if (DataContext is BaseTabViewModal vm)
            {
                vm.GridLayoutSelectorViewModel.LayoutTabViewHelper = tabViewHelper;
            }
        }

        private void DockLayoutManager_Loaded(object sender, RoutedEventArgs e)
        {
            tabViewHelper.OnDockLayoutManagerLoaded(sender, e);
        }

        private void OnGridControlLayoutUpdated(object sender, EventArgs e)
        {
            if (DataContext is BaseTabViewModal vm)
            {
                // The view model's current search text is forwarded on every layout pass.
                tabViewHelper.OnGridControlLayoutUpdated(vm.SearchText);
            }
        }

        private void OnTreeListControlSelectionChanged(object sender,
            TreeListSelectionChangedEventArgs args)
        {
            WeakReferenceMessenger.Default.Send(args);
        }

        private void DataControlBase_OnItemsSourceChanged(object sender, ItemsSourceChangedEventArgs e)
        {
            // New rows can hold wider values, so columns are refitted whenever the grid gets a new
            // items source.
            tableView1.BestFitColumns();
        }

        private void OnTabViewChnaged(string message)
        {
            // The comparison is ordinal and ignores case, so "TABCHANGED" matches, while null or
            // any other text is ignored.
            if (String.Compare(message, "tabChanged", StringComparison.OrdinalIgnoreCase) == 0)
            {
                tableView1.BestFitColumns();
            }
        }

        private void LocalizationServiceInstance_PropertyChanged(object s, PropertyChangedEventArgs e)
        {
            // Filter text and data are refreshed before the refit so that widths are measured on
            // the newly translated content.
            tabViewHelper.RefreshFilterString();
            tabViewHelper.RefreshData();
            tableView1.BestFitColumns();
        }
    }
}
