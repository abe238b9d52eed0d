/*
 * Binds a tree-list grid's lifecycle to one TabViewHelper keyed "DoMeasurement". Loaded attaches
 * the helper to the view model's layout selector and resubscribes to localization changes,
 * Unloaded unsubscribes, and layout passes hand the helper the current search text. A localization
 * change triggers a filter rebuild followed by a data refresh, while selection changes are
 * broadcast as messages.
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
/// Interaction logic for DOMeasurementAllTabView.xaml
/// </summary>
[ExcludeFromCodeCoverage]
public partial class DOMeasurementAllTabView : UserControl
{
    #region Fields

    private readonly TabViewHelper tabViewHelper;

    #endregion Fields

    #region Constructors

    public DOMeasurementAllTabView()
    {
        this.InitializeComponent();
        // The helper exists from construction, before Loaded, so the localization handler
        // subscribed next can call it at any time.
        tabViewHelper = new TabViewHelper("DoMeasurement");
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
        if (this.DataContext is BaseTabViewModal vm)
        {
            this.tabViewHelper.OnGridControlLayoutUpdated(vm.SearchText);
        }
    }

    /// <summary>
    /// Sends the raw event args. Every recipient registered for TreeListSelectionChangedEventArgs
    /// receives them, and with none the send does nothing.
    /// </summary>
    private void OnTreeListControlSelectionChanged(object sender, TreeListSelectionChangedEventArgs args)
    {
        WeakReferenceMessenger.Default.Send(args);
    }
    #endregion Methods
}
