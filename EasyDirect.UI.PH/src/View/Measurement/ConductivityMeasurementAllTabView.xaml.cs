/*
 * Connects a tree-list grid to a TabViewHelper keyed "ConductivityMeasurement", created once per
 * view. On grid load the helper is attached to the view model's layout selector. Each layout
 * update passes it the search text, each localization change makes it refresh filter and data, and
 * each selection change is published on the default weak-reference messenger.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid.TreeList;
using System.Diagnostics.CodeAnalysis;
using CommunityToolkit.Mvvm.Messaging;
using EasyDirect.UI.PH.Helpers;
using EasyDirect.UI.PH.ViewModel;
using EasyDirect.UI.CyreNia.Localization;

namespace EasyDirect.UI.PH.View.Measurement;

/// <summary>
/// Interaction logic for ConductivityMeasurementAllTabView.xaml
/// </summary>
[ExcludeFromCodeCoverage]
public partial class ConductivityMeasurementAllTabView : UserControl
{
    #region Fields

    private readonly TabViewHelper tabViewHelper;

    #endregion Fields

    #region Constructors

    public ConductivityMeasurementAllTabView()
    {
        this.InitializeComponent();

        tabViewHelper = new TabViewHelper("ConductivityMeasurement");
        LocalizationService.Instance.PropertyChanged += LocalizationChanged;
    }

    #endregion Constructors

    #region Methods

    private void LocalizationChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        this.tabViewHelper.RefreshFilterString();
        this.tabViewHelper.RefreshData();
    }

    /// <summary>
    /// Detaching here keeps the static localization service from holding this view through its
    /// handler, and from refreshing a grid that is off screen.
    /// </summary>
    private void OnGridControlUnLoaded(object sender, RoutedEventArgs e)
    {
        LocalizationService.Instance.PropertyChanged -= LocalizationChanged;
    }

    private void OnGridControlLoaded(object sender, RoutedEventArgs e)
    {
        this.tabViewHelper.OnGridControlLoaded(sender, e);
        LocalizationService.Instance.PropertyChanged -= LocalizationChanged;
        LocalizationService.Instance.PropertyChanged += LocalizationChanged;
        if (this.DataContext is BaseTabViewModal vm)
        {
            vm.GridLayoutSelectorViewModel.LayoutTabViewHelper = this.tabViewHelper;
        }
    }

    private void OnGridControlLayoutUpdated(object sender, System.EventArgs e)
    {
        // Skipped entirely when the DataContext is not a BaseTabViewModal, including when it is
        // null.
        if (this.DataContext is BaseTabViewModal vm)
        {
            this.tabViewHelper.OnGridControlLayoutUpdated(vm.SearchText);
        }
    }

    private void OnTreeListControlSelectionChanged(object sender, TreeListSelectionChangedEventArgs args)
    {
        WeakReferenceMessenger.Default.Send(args);
    }
    #endregion Methods
}
