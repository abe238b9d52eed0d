/*
 * Drives a tree-list tab view through a TabViewHelper keyed "Verification". The constructor
 * creates the helper and subscribes to localization changes. Loaded shares the helper with the
 * view model's layout selector and renews that subscription, Unloaded drops it, layout updates
 * forward the search text, and selection changes are published on the default weak-reference
 * messenger.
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
/// Interaction logic for SevenDirectPhVerificationTabView.xaml
/// </summary>
[ExcludeFromCodeCoverage]
public partial class SevenDirectPhVerificationTabView : UserControl
{
    #region Fields

    private readonly TabViewHelper tabViewHelper;

    #endregion Fields

    #region Constructors

    public SevenDirectPhVerificationTabView()
    {
        this.InitializeComponent();

        tabViewHelper = new TabViewHelper("Verification");
        LocalizationService.Instance.PropertyChanged += LocalizationChanged;
    }

    #endregion Constructors

    #region Methods

    /// <summary>
    /// Reacts to any localization property change without checking its name, rebuilding the
    /// helper's filter string before refreshing its data.
    /// </summary>
    private void LocalizationChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        this.tabViewHelper.RefreshFilterString();
        this.tabViewHelper.RefreshData();
    }

    private void OnGridControlUnLoaded(object sender, RoutedEventArgs e)
    {
        // Removes the handler added in the constructor. Loaded adds it again if the grid reloads.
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

    /// <summary>
    /// WPF raises LayoutUpdated on every layout pass. The helper is called each time, but only when
    /// the DataContext is a BaseTabViewModal supplying SearchText.
    /// </summary>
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
