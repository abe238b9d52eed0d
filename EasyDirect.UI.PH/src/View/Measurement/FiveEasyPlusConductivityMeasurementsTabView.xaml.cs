/*
 * Connects a tree-list grid to a TabViewHelper keyed "ConductivityMeasurement", built once in the
 * constructor. When the grid loads, the helper is set on the view model's layout selector and the
 * localization subscription is renewed. Layout updates pass it the search text, localization
 * changes make it refresh its filter string and data, and selection changes are forwarded through
 * the default weak-reference messenger.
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
/// Interaction logic for FiveEasyPlusConductivityMeasurementsTabView.xaml
/// </summary>
[ExcludeFromCodeCoverage]
public partial class FiveEasyPlusConductivityMeasurementsTabView : UserControl
{
    #region Fields

    private readonly TabViewHelper tabViewHelper;

    #endregion Fields

    #region Constructors

    public FiveEasyPlusConductivityMeasurementsTabView()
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

    private void OnGridControlUnLoaded(object sender, RoutedEventArgs e)
    {
        // Undoes the constructor subscription. A later Loaded subscribes again.
        LocalizationService.Instance.PropertyChanged -= LocalizationChanged;
    }

    private void OnGridControlLoaded(object sender, RoutedEventArgs e)
    {
        this.tabViewHelper.OnGridControlLoaded(sender, e);
        // The remove-then-add pair leaves exactly one subscription. If the constructor's handler
        // is still attached it is dropped and re-added; if Unloaded already removed it, the
        // removal does nothing.
        LocalizationService.Instance.PropertyChanged -= LocalizationChanged;
        LocalizationService.Instance.PropertyChanged += LocalizationChanged;
        // With no BaseTabViewModal DataContext the layout selector never receives this helper.
        if (this.DataContext is BaseTabViewModal vm)
        {
            vm.GridLayoutSelectorViewModel.LayoutTabViewHelper = this.tabViewHelper;
        }
    }

    private void OnGridControlLayoutUpdated(object sender, System.EventArgs e)
    {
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
