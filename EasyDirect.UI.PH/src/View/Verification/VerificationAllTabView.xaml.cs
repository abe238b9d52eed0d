/*
 * Ties a tree-list grid to a TabViewHelper keyed "Verification", created once per view instance.
 * Grid load hands the helper to the view model's layout selector, and each layout update gives it
 * the search text. A localization change makes it refresh filter and data, and tree-list selection
 * changes are broadcast on the default weak-reference messenger.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid.TreeList;
using System.Diagnostics.CodeAnalysis;
using CommunityToolkit.Mvvm.Messaging;
using EasyDirect.UI.PH.Helpers;
using EasyDirect.UI.PH.ViewModel;
using EasyDirect.UI.CyreNia.Localization;

namespace EasyDirect.UI.PH.View.Verification;

/// <summary>
/// Interaction logic for VerificationAllTabView.xaml
/// </summary>
[ExcludeFromCodeCoverage]
public partial class VerificationAllTabView : UserControl
{
    #region Fields

    private readonly TabViewHelper tabViewHelper;

    #endregion Fields

    #region Constructors

    public VerificationAllTabView()
    {
        this.InitializeComponent();

        tabViewHelper = new TabViewHelper("Verification");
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
    /// Without this, the static localization service would keep this view reachable through its
    /// handler after the grid is unloaded.
    /// </summary>
    private void OnGridControlUnLoaded(object sender, RoutedEventArgs e)
    {
        LocalizationService.Instance.PropertyChanged -= LocalizationChanged;
    }

    private void OnGridControlLoaded(object sender, RoutedEventArgs e)
    {
        this.tabViewHelper.OnGridControlLoaded(sender, e);
        // Removal before adding prevents a second subscription when Loaded follows the
        // constructor's own subscription.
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
    /// Messages go to recipients registered for TreeListSelectionChangedEventArgs.
    /// </summary>
    private void OnTreeListControlSelectionChanged(object sender, TreeListSelectionChangedEventArgs args)
    {
        WeakReferenceMessenger.Default.Send(args);
    }
    #endregion Methods
}
