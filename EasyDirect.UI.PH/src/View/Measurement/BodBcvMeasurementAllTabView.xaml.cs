/*
 * Wires a tree-list grid's events to a TabViewHelper keyed "BodBcvMeasurement". The helper is
 * created once, handed to the view model's layout selector on Loaded and given the search text on
 * each layout pass. Localization changes make it rebuild its filter and reload, and selection
 * changes go out through the default weak-reference messenger.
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
/// Interaction logic for BodBcvMeasurementAllTabView.xaml
/// </summary>
[ExcludeFromCodeCoverage]
public partial class BodBcvMeasurementAllTabView : UserControl
{
    #region Fields

    private readonly TabViewHelper tabViewHelper;

    #endregion Fields

    #region Constructors

    public BodBcvMeasurementAllTabView()
    {
        this.InitializeComponent();

        tabViewHelper = new TabViewHelper("BodBcvMeasurement");
        LocalizationService.Instance.PropertyChanged += LocalizationChanged;
    }

    #endregion Constructors

    #region Methods

    /// <summary>
    /// Runs for every property change on the localization service, whatever e.PropertyName holds.
    /// </summary>
    private void LocalizationChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        this.tabViewHelper.RefreshFilterString();
        this.tabViewHelper.RefreshData();
    }

    private void OnGridControlUnLoaded(object sender, RoutedEventArgs e)
    {
        LocalizationService.Instance.PropertyChanged -= LocalizationChanged;
    }

    private void OnGridControlLoaded(object sender, RoutedEventArgs e)
    {
        this.tabViewHelper.OnGridControlLoaded(sender, e);
        // Removing first makes the pair idempotent. Removing an absent handler is a no-op, so one
        // subscription remains whether or not Unloaded ran before, and reloads never double the
        // refresh.
        LocalizationService.Instance.PropertyChanged -= LocalizationChanged;
        LocalizationService.Instance.PropertyChanged += LocalizationChanged;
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
