/*
 * Code-behind for a tree-list grid tab in a dock layout, whose handlers pass grid and dock events
 * to a TabViewHelper keyed "ConductivityCalibration". Once the grid loads, the view model's layout
 * selector gets that same helper, and each layout pass feeds it the view model's search text. Any
 * property change on the localization service refreshes the helper's filter string and data, and
 * selection changes are sent out as messages.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Docking.Base;
using DevExpress.Xpf.Grid.TreeList;
using EasyDirect.UI.PH.Helpers;
using EasyDirect.UI.CyreNia.Localization;

namespace EasyDirect.UI.PH.View.Calibration
{
    [ExcludeFromCodeCoverage]
    public partial class Seven2GoProConductivityCalibrationsTabView : UserControl
    {
        private readonly TabViewHelper tabViewHelper;

        public Seven2GoProConductivityCalibrationsTabView()
        {
            InitializeComponent();
            tabViewHelper = new TabViewHelper("ConductivityCalibration");
            LocalizationService.Instance.PropertyChanged += LocalizationChanged ;
        }

        private void LocalizationChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            tabViewHelper.RefreshFilterString();
            tabViewHelper.RefreshData();
        }

        private void OnGridControlUnLoaded(object sender, RoutedEventArgs e)
        {
            LocalizationService.Instance.PropertyChanged -= LocalizationChanged;
        }

        private void OnShowingDockHints(object sender, ShowingDockHintsEventArgs e)
        {
            tabViewHelper.OnShowingDockHints(sender, e);
        }

        private void OnGridControlLoaded(object sender, RoutedEventArgs e)
        {
            tabViewHelper.OnGridControlLoaded(sender, e);
            // Removing before adding keeps a single handler: it replaces the constructor's
            // subscription, and after OnGridControlUnLoaded the removal does nothing and the add
            // reconnects the view.
            LocalizationService.Instance.PropertyChanged -= LocalizationChanged;
            LocalizationService.Instance.PropertyChanged += LocalizationChanged;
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
            // Layout passes that run while the DataContext is not a BaseTabViewModal send no
            // search text to the helper.
            if (DataContext is ViewModel.BaseTabViewModal baseTabViewModal)
            {
                tabViewHelper.OnGridControlLayoutUpdated(baseTabViewModal.SearchText);
            }
        }

        private void OnTreeListControlSelectionChanged(object sender, TreeListSelectionChangedEventArgs args)
        {
            // The event args themselves are the message, so only recipients registered for
            // TreeListSelectionChangedEventArgs receive them.
            WeakReferenceMessenger.Default.Send(args);
        }
    }
}
