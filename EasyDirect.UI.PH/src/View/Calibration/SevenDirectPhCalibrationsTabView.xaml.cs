/*
 * Code-behind for a calibration grid tab that wires grid and dock-layout events to a TabViewHelper
 * created with the key "PhCalibration" and keeps TableView1's columns fitted to content.
 * Localization changes refresh the helper's filter string and data and then refit the columns.
 * That handler is attached in the constructor, detached on grid unload and reattached on grid
 * load. A DevExpress messenger string equal to "tabChanged", ignoring case, also refits the
 * columns. When the DataContext is a BaseTabViewModal, the helper is handed to the layout selector
 * on load and gets the view model's search text on each grid layout update.
 */
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Mvvm;

using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Docking.Base;
using DevExpress.Xpf.Grid;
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
/// Interaction logic for SevenDirectPhCalibrationsTabView.xaml
/// </summary>
[ExcludeFromCodeCoverage]
public partial class SevenDirectPhCalibrationsTabView : UserControl
{
    /// <summary>
    /// Created once in the constructor and shared by every handler, so grid and dock events all
    /// work through the same helper.
    /// </summary>
    private readonly TabViewHelper tabViewHelper;

    public SevenDirectPhCalibrationsTabView()
    {
        InitializeComponent();
        tabViewHelper = new TabViewHelper("PhCalibration");
        LocalizationService.Instance.PropertyChanged += LocalizationServiceInstance_PropertyChanged;

        Messenger.Default.Register<string>(this, this.OnTabViewChnaged);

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
        // Removing first means a load after an unload restores the handler, while a load with it
        // still attached does not add a duplicate.
        LocalizationService.Instance.PropertyChanged += LocalizationServiceInstance_PropertyChanged;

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
        if (this.DataContext is BaseTabViewModal baseTabVm)
        {
            tabViewHelper.OnGridControlLayoutUpdated(baseTabVm.SearchText);
        }
    }

    private void OnTreeListControlSelectionChanged(object sender, TreeListSelectionChangedEventArgs args)
    {
        WeakReferenceMessenger.Default.Send(args);
    }

    private void DataControlBase_OnItemsSourceChanged(object sender, ItemsSourceChangedEventArgs e)
    {
        this.TableView1.BestFitColumns();
    }

    private void OnTabViewChnaged(string obj)
    {
        // The comparison is ordinal and case-insensitive, so "TabChanged" matches and other
        // strings are ignored.
        if (string.Compare(obj, "tabChanged", StringComparison.OrdinalIgnoreCase) == 0)
        {
            this.TableView1.BestFitColumns();
        }
    }

    private void LocalizationServiceInstance_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        tabViewHelper.RefreshFilterString();
        tabViewHelper.RefreshData();
        // The refit comes after the refresh so that column widths match the reloaded, localized
        // values.
        this.TableView1.BestFitColumns();
    }
}
