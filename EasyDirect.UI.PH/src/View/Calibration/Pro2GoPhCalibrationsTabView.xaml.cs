/*
 * Code-behind for a calibration grid tab that passes docking, grid loading, layout and search
 * handling to a TabViewHelper keyed "PhCalibration". The grid stays in step with the shared
 * LocalizationService. Its handler is attached in the constructor, attached again on grid load and
 * removed on grid unload. Each time it runs, it refreshes the helper's filter string and data and
 * then refits the columns. Columns are also refitted when the items source changes or a
 * "tabChanged" string message arrives. Tree-list selection changes are rebroadcast through
 * WeakReferenceMessenger.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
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
    public partial class Pro2GoPhCalibrationsTabView
    {
        private readonly TabViewHelper tabViewHelper;

        public Pro2GoPhCalibrationsTabView()
        {
            InitializeComponent();
            // SevenCompactDuoPhCalibrationsTabView passes the same "PhCalibration" key.
            tabViewHelper = new TabViewHelper("PhCalibration");
            LocalizationService.Instance.PropertyChanged += LocalizationServiceInstance_PropertyChanged;
            // Every string sent on the default Messenger reaches OnTabViewChnaged, and only
            // "tabChanged" has any effect.
            Messenger.Default.Register<string>(this, this.OnTabViewChnaged);
        }

        private void OnGridControlUnLoaded(object sender, RoutedEventArgs e)
        {
            // Detaching from the long-lived singleton stops language changes from refreshing a
            // grid that is no longer loaded. It also drops the singleton's reference to this view.
            LocalizationService.Instance.PropertyChanged -= LocalizationServiceInstance_PropertyChanged;
        }

        private void OnShowingDockHints(object sender, ShowingDockHintsEventArgs e)
        {
            tabViewHelper.OnShowingDockHints(sender, e);
        }

        private void OnGridControlLoaded(object sender, RoutedEventArgs e)
        {
            tabViewHelper.OnGridControlLoaded(sender, e);
            // Removing before adding keeps exactly one subscription. The constructor already added
            // the handler, so a plain += would make each language change refresh twice; after an
            // unload the -= does nothing and the += reattaches it.
            LocalizationService.Instance.PropertyChanged -= LocalizationServiceInstance_PropertyChanged;
            LocalizationService.Instance.PropertyChanged += LocalizationServiceInstance_PropertyChanged;
            // This is skipped when DataContext is null or not a BaseTabViewModal, and the layout
            // selector then does not get the helper.
            if (DataContext is BaseTabViewModal vm)
            {
                vm.GridLayoutSelectorViewModel.LayoutTabViewHelper = tabViewHelper;
            }
        }

        private void DataControlBase_OnItemsSourceChanged(object sender, ItemsSourceChangedEventArgs e)
        {
            tableView1.BestFitColumns();
        }

        private void DockLayoutManager_Loaded(object sender, RoutedEventArgs e)
        {
            tabViewHelper.OnDockLayoutManagerLoaded(sender, e);
        }

        private void OnGridControlLayoutUpdated(object sender, EventArgs e)
        {
            if (DataContext is BaseTabViewModal vm)
            {
                // LayoutUpdated can fire repeatedly, and each time the view model's current search
                // text is passed on.
                tabViewHelper.OnGridControlLayoutUpdated(vm.SearchText);
            }
        }

        private void OnTreeListControlSelectionChanged(object sender, TreeListSelectionChangedEventArgs args)
        {
            WeakReferenceMessenger.Default.Send<TreeListSelectionChangedEventArgs>(args);
        }

        private void OnTabViewChnaged(string message)
        {
            // The match is ordinal and ignores case, so "TabChanged" also triggers a refit. A null
            // message compares unequal and is ignored.
            if (String.Compare(message, "tabChanged", StringComparison.OrdinalIgnoreCase) == 0)
            {
                tableView1.BestFitColumns();
            }
        }

        /// <summary>
        /// This runs for any property change on the service, whatever its name. Columns are
        /// refitted last so that widths follow the refreshed, translated text.
        /// </summary>
        private void LocalizationServiceInstance_PropertyChanged(object s, PropertyChangedEventArgs e)
        {
            tabViewHelper.RefreshFilterString();
            tabViewHelper.RefreshData();
            tableView1.BestFitColumns();
        }
    }
}
