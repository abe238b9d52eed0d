/*
 * Code-behind for a calibration grid tab that routes grid and dock-layout events to a
 * TabViewHelper created with the key "ConductivityCalibration". Localization changes make the
 * helper rebuild its filter string and reload data. That handler is attached in the constructor,
 * removed on grid unload and attached again on grid load. When the DataContext is a
 * BaseTabViewModal, grid load hands the helper to the layout selector view model, and each grid
 * layout update passes the current search text to it.
 */
using CommunityToolkit.Mvvm.Messaging;

using DevExpress.Xpf.Docking.Base;
using DevExpress.Xpf.Grid.TreeList;

using EasyDirect.UI.PH.Helpers;
using EasyDirect.UI.PH.ViewModel;
using EasyDirect.UI.CyreNia.Localization;

using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

namespace EasyDirect.UI.PH.View.Calibration;

/// <summary>
/// Interaction logic for SevenDirectConductivityCalibrationsTabView.xaml
/// </summary>
[ExcludeFromCodeCoverage]
public partial class SevenDirectConductivityCalibrationsTabView : UserControl
{
    private readonly TabViewHelper tabViewHelper;

    public SevenDirectConductivityCalibrationsTabView()
    {
        InitializeComponent();
        tabViewHelper = new TabViewHelper("ConductivityCalibration");
        LocalizationService.Instance.PropertyChanged += LocalizationChanged;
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
        // Remove-then-add leaves one subscription whether or not the unload handler ran, so a
        // single localization change does not refresh twice.
        LocalizationService.Instance.PropertyChanged -= LocalizationChanged;
        LocalizationService.Instance.PropertyChanged += LocalizationChanged;
        
        if (this.DataContext is BaseTabViewModal baseTabVm)
        {
            baseTabVm.GridLayoutSelectorViewModel.LayoutTabViewHelper = tabViewHelper;
        }
    }

    private void DockLayoutManager_Loaded(object sender, RoutedEventArgs e)
    {
        tabViewHelper.OnDockLayoutManagerLoaded(sender, e);
    }

    private void OnGridControlLayoutUpdated(object sender, EventArgs e)
    {
        // If the DataContext is not a BaseTabViewModal, the layout update is ignored and the
        // helper gets no search text.
        if (this.DataContext is BaseTabViewModal baseTabVm)
        {
            tabViewHelper.OnGridControlLayoutUpdated(baseTabVm.SearchText);
        }
    }

    private void OnTreeListControlSelectionChanged(object sender, TreeListSelectionChangedEventArgs args)
    {
        // This forwards the selection change to WeakReferenceMessenger recipients of this argument
        // type; the view itself does not act on it.
        WeakReferenceMessenger.Default.Send(args);
    }
}
