/*
 * Code-behind for a pH calibration grid tab that uses a TabViewHelper keyed "PhCalibration", the
 * same key as Pro2GoPhCalibrationsTabView. Its LocalizationService handler is attached in the
 * constructor, attached again on grid load without a duplicate, and removed on grid unload. Each
 * language change refreshes the helper's filter string and data and refits the columns. Columns
 * are also refitted on a new items source or a "tabChanged" string message. Tree-list selection
 * changes go out through WeakReferenceMessenger.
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
    public partial class SevenCompactDuoPhCalibrationsTabView
    {
        private readonly TabViewHelper tabViewHelper;

        public SevenCompactDuoPhCalibrationsTabView()
        {
            InitializeComponent();
            tabViewHelper = new TabViewHelper("PhCalibration");
            LocalizationService.Instance.PropertyChanged += LocalizationServiceInstance_PropertyChanged;
            // This registers for all string messages, but only "tabChanged" is acted on.
            Messenger.Default.Register<string>(this, this.OnTabViewChnaged);
        }

        private void OnGridControlUnLoaded(object sender, RoutedEventArgs e)
        {
            // Detaching ends refreshes for an unloaded grid and releases the singleton's reference
            // to this view.
            LocalizationService.Instance.PropertyChanged -= LocalizationServiceInstance_PropertyChanged;
        }

        private void OnShowingDockHints(object sender, ShowingDockHintsEventArgs e)
        {
            tabViewHelper.OnShowingDockHints(sender, e);
        }

        private void OnGridControlLoaded(object sender, RoutedEventArgs e)
        {
            tabViewHelper.OnGridControlLoaded(sender, e);
            // The -= stops a second copy of the handler from being added; a second copy would run
            // each language refresh twice.
            LocalizationService.Instance.PropertyChanged -= LocalizationServiceInstance_PropertyChanged;
            LocalizationService.Instance.PropertyChanged += LocalizationServiceInstance_PropertyChanged;
            // The pattern match yields vm only for a BaseTabViewModal, so a null or other data
            // context skips the assignment.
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
                // This is called on each layout pass with the view model's current search text.
                tabViewHelper.OnGridControlLayoutUpdated(vm.SearchText);
            }
        }

        private void OnTreeListControlSelectionChanged(object sender, TreeListSelectionChangedEventArgs args)
        {
            // The raw selection event args are broadcast to every recipient registered for
            // TreeListSelectionChangedEventArgs.
            WeakReferenceMessenger.Default.Send<TreeListSelectionChangedEventArgs>(args);
        }

        private void DataControlBase_OnItemsSourceChanged(object sender, ItemsSourceChangedEventArgs e)
        {
            // Columns are refitted to the contents of the newly assigned items source.
            tableView1.BestFitColumns();
        }
        private void OnTabViewChnaged(string message)
        {
            // The match ignores case; a null message gives a non-zero comparison and is ignored.
            if (String.Compare(message, "tabChanged", StringComparison.OrdinalIgnoreCase) == 0)
            {
                tableView1.BestFitColumns();
            }
        }

        private void LocalizationServiceInstance_PropertyChanged(object s, PropertyChangedEventArgs e)
        {
            // This reacts to any property change on the service. The refresh comes before the
            // refit so that widths fit the translated text.
            tabViewHelper.RefreshFilterString();
            tabViewHelper.RefreshData();
            tableView1.BestFitColumns();
        }
    }
}
