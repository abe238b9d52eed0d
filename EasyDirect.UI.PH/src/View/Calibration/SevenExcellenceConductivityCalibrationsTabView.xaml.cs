/*
 * Code-behind for a conductivity calibration tab whose tree-list grid and dock layout events go to
 * a TabViewHelper created with the key "ConductivityCalibration". The helper is given to the view
 * model's layout selector when the grid loads, and it receives the search text on layout updates.
 * Column widths in tableView1 are refit on a new items source, on a localization change after the
 * helper refreshes filter and data, and on a "tabChanged" message. Selection changes are
 * republished.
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
    public partial class SevenExcellenceConductivityCalibrationsTabView : UserControl
    {
        /// <summary>
        /// Every handler here uses this helper, and after the grid loads the view model's layout
        /// selector uses it too.
        /// </summary>
        private readonly TabViewHelper tabViewHelper;

        public SevenExcellenceConductivityCalibrationsTabView()
        {
            InitializeComponent();
            tabViewHelper = new TabViewHelper("ConductivityCalibration");
            LocalizationService.Instance.PropertyChanged += LocalizationServiceInstance_PropertyChanged;
            // This registration feeds OnTabViewChnaged, which ignores every string except
            // "tabChanged".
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
            // Detaching first keeps the constructor's handler from being added twice; after an
            // unload the detach does nothing and the attach restores it.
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
                // Called on each layout update, so the helper sees the current search text;
                // skipped when the DataContext is not a BaseTabViewModal.
                tabViewHelper.OnGridControlLayoutUpdated(baseTabViewModal.SearchText);
            }
        }

        private void OnTreeListControlSelectionChanged(object sender, TreeListSelectionChangedEventArgs args)
        {
            WeakReferenceMessenger.Default.Send(args);
        }

        private void DataControlBase_OnItemsSourceChanged(object sender, DevExpress.Xpf.Grid.ItemsSourceChangedEventArgs e)
        {
            tableView1.BestFitColumns();
        }

        private void OnTabViewChnaged(string obj)
        {
            // For example, "TABCHANGED" matches under OrdinalIgnoreCase and triggers a refit,
            // while a null or different string leaves the columns as they are.
            if (string.Compare(obj, "tabChanged", StringComparison.OrdinalIgnoreCase) == 0)
            {
                tableView1.BestFitColumns();
            }
        }

        private void LocalizationServiceInstance_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            tabViewHelper.RefreshFilterString();
            tabViewHelper.RefreshData();
            tableView1.BestFitColumns();
        }
    }
}
