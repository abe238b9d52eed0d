/*
 * Code-behind for a conductivity calibration grid tab that hands docking, grid loading and
 * layout/search updates to a TabViewHelper keyed "ConductivityCalibration". A LocalizationService
 * handler is attached in the constructor, attached again on grid load and detached when the grid
 * unloads. When it runs, it refreshes the helper's filter string and data. Tree-list selection
 * changes are rebroadcast through WeakReferenceMessenger.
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
    public partial class SevenCompactConductivityCalibrationsTabView
    {
        private readonly TabViewHelper tabViewHelper;

        public SevenCompactConductivityCalibrationsTabView()
        {
            InitializeComponent();
            tabViewHelper = new TabViewHelper("ConductivityCalibration");
            LocalizationService.Instance.PropertyChanged +=
                LocalizationChanged;
        }

        /// <summary>
        /// This fires for any property change on the service. It reloads the filter text and rows
        /// but leaves column widths as they are.
        /// </summary>
        private void LocalizationChanged(object sender, PropertyChangedEventArgs e)
        {
            tabViewHelper.RefreshFilterString();
            tabViewHelper.RefreshData();
        }

        private void OnGridControlUnLoaded(object sender, RoutedEventArgs e)
        {
            // Detaching from the singleton stops refreshes for an unloaded grid and removes the
            // singleton's reference to this view.
            LocalizationService.Instance.PropertyChanged -=
                LocalizationChanged;
        }

        private void OnShowingDockHints(object sender, ShowingDockHintsEventArgs e)
        {
            tabViewHelper.OnShowingDockHints(sender, e);
        }

        private void OnGridControlLoaded(object sender, RoutedEventArgs e)
        {
            tabViewHelper.OnGridControlLoaded(sender, e);
            // Doing -= before += keeps a single subscription whether or not an earlier handler is
            // still attached, so each language change refreshes only once.
            LocalizationService.Instance.PropertyChanged -= LocalizationChanged;
            LocalizationService.Instance.PropertyChanged += LocalizationChanged;
            // Only a BaseTabViewModal data context receives the helper; otherwise the layout
            // selector is left unchanged.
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
            // The type argument is inferred as TreeListSelectionChangedEventArgs, so recipients
            // registered for that type receive the grid's event args as they are.
            WeakReferenceMessenger.Default.Send(args);
        }
    }
}
