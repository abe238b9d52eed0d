using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Grid.TreeList;
using EasyDirect.UI.PH.Controls;
using EasyDirect.UI.PH.Helpers;
using EasyDirect.UI.PH.ViewModel;
using Localization = EasyDirect.UI.CyreNia.Localization;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using Application = System.Windows.Application;

namespace EasyDirect.UI.PH.View.Measurement;

/// <summary>
/// Interaction logic for SevenExcellenceDoMeasurementsTabView.xaml.
/// </summary>
[ExcludeFromCodeCoverage]
public partial class SevenExcellenceDoMeasurementsTabView : UserControl
{
    #region Fields

    /// <summary>
    /// The tab view helper.
    /// </summary>
    private readonly TabViewHelper tabViewHelper;

    #endregion

    #region Constructor 

    /// <summary>
    /// Initializes a new instance of the <see cref="SevenExcellenceDoMeasurementsTabView"/> class.
    /// </summary>
    public SevenExcellenceDoMeasurementsTabView()
    {
        this.InitializeComponent();
        // Both dissolved-oxygen tabs pass the same "DoMeasurement" key, so they share whatever the
        // helper derives from it.
        this.tabViewHelper = new TabViewHelper("DoMeasurement");

        // The service is a shared singleton, so this subscription keeps the tab reachable until
        // OnGridControlUnLoaded detaches it. OnGridControlLoaded attaches it again, so a tab that
        // is unloaded and then loaded again still follows language changes.
        Localization.LocalizationService.Instance.PropertyChanged += this.LocalizationChanged;
    }
    #endregion

    #region Event handler

    /// <summary>
    /// Invoked if localization is changed.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The event arguments.</param>
    private void LocalizationChanged(object sender, PropertyChangedEventArgs e)
    {
        // This runs for every property change raised by the localization service, whatever the
        // property name. The filter string is rebuilt before the data is refreshed, so the refresh
        // runs after the filter has been rebuilt for the new language.
        this.tabViewHelper.RefreshFilterString();
        this.tabViewHelper.RefreshData();
    }

    /// <summary>
    /// Invoked if the pH Grid Control is unloaded.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The event arguments.</param>
    private void OnGridControlUnLoaded(object sender, RoutedEventArgs e)
    {
        // Removes the handler that the constructor or OnGridControlLoaded attached.
        Localization.LocalizationService.Instance.PropertyChanged -= this.LocalizationChanged;
    }

    /// <summary>
    /// Invoked if the pH Grid Control is loaded.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The event arguments.</param>
    private void OnGridControlLoaded(object sender, RoutedEventArgs e)
    {
        // The helper takes the grid from the Loaded event first, so the layout selector below only
        // receives a helper that already knows its grid.
        this.tabViewHelper.OnGridControlLoaded(sender, e);
        Localization.LocalizationService.Instance.PropertyChanged -= this.LocalizationChanged;
        Localization.LocalizationService.Instance.PropertyChanged += this.LocalizationChanged;
        // If the DataContext is null or not a BaseTabViewModal, the layout selector is not given
        // this tab's helper.
        if (this.DataContext is BaseTabViewModal viewModel)
        {
            viewModel.GridLayoutSelectorViewModel.LayoutTabViewHelper = this.tabViewHelper;
        }
    }

    /// <summary>
    /// Invoked if the pH Grid Control layout updated.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The event arguments.</param>
    private void OnGridControlLayoutUpdated(object? sender, EventArgs e)
    {
        // LayoutUpdated fires often, so this forwards on every call. Nothing is forwarded while
        // the DataContext is not a BaseTabViewModal.
        if (this.DataContext is BaseTabViewModal baseTabViewModel)
        {
            //we need to wait until we have the active layout applied. We get called every time there is a layout update within this grid control
            this.tabViewHelper.OnGridControlLayoutUpdated(baseTabViewModel.SearchText);
        }
    }

    /// <summary>
    /// Invoked if the treelist control selection changed.
    /// </summary>
    /// <param name="args">The treelist selection changed event arguments.</param>
    private void OnTreeListControlSelectionChanged(object sender, TreeListSelectionChangedEventArgs args)
    {
        // The raw selection arguments are the message, so only recipients registered for
        // TreeListSelectionChangedEventArgs on the default messenger get them. The messenger holds
        // recipients weakly, and delivery happens before this handler returns.
        WeakReferenceMessenger.Default.Send(args);
    }
    #endregion
}

/// <summary>
/// Interaction logic for Seven2GoProDoMeasurementsTabView.xaml.
/// </summary>
[ExcludeFromCodeCoverage]
public partial class Seven2GoProDoMeasurementsTabView : UserControl
{
    #region Fields

    /// <summary>
    /// The tab view helper.
    /// </summary>
    private readonly TabViewHelper tabViewHelper;

    #endregion

    #region Constructor 

    /// <summary>
    /// Initializes a new instance of the <see cref="Seven2GoProDoMeasurementsTabView"/> class.
    /// </summary>
    public Seven2GoProDoMeasurementsTabView()
    {
        this.InitializeComponent();
        // Shares the "DoMeasurement" key with the other dissolved-oxygen tab.
        this.tabViewHelper = new TabViewHelper("DoMeasurement");

        // Attached only here and detached on grid unload, so after a reload this tab no longer
        // follows language changes.
        Localization.LocalizationService.Instance.PropertyChanged += this.LocalizationChanged;
    }
    #endregion

    #region Event handler

    /// <summary>
    /// Invoked if localization is changed.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The event arguments.</param>
    private void LocalizationChanged(object sender, PropertyChangedEventArgs e)
    {
        // This runs on any localization property change. The filter is rebuilt before the data is
        // refreshed.
        this.tabViewHelper.RefreshFilterString();
        this.tabViewHelper.RefreshData();
    }

    /// <summary>
    /// Invoked if the pH Grid Control is unloaded.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The event arguments.</param>
    private void OnGridControlUnLoaded(object sender, RoutedEventArgs e)
    {
        // Pairs with the subscription in the constructor.
        Localization.LocalizationService.Instance.PropertyChanged -= this.LocalizationChanged;
    }

    /// <summary>
    /// Invoked if the pH Grid Control is loaded.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The event arguments.</param>
    private void OnGridControlLoaded(object sender, RoutedEventArgs e)
    {
        // The helper gets the grid before it is handed to the layout selector.
        this.tabViewHelper.OnGridControlLoaded(sender, e);
        Localization.LocalizationService.Instance.PropertyChanged -= this.LocalizationChanged;
        Localization.LocalizationService.Instance.PropertyChanged += this.LocalizationChanged;
        // Without a BaseTabViewModal DataContext, the selector keeps whatever helper it had
        // before.
        if (this.DataContext is BaseTabViewModal viewModel)
        {
            viewModel.GridLayoutSelectorViewModel.LayoutTabViewHelper = this.tabViewHelper;
        }
    }

    /// <summary>
    /// Invoked if the pH Grid Control layout updated.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The event arguments.</param>
    private void OnGridControlLayoutUpdated(object? sender, EventArgs e)
    {
        // This is called on every layout pass and skipped without a BaseTabViewModal DataContext.
        if (this.DataContext is BaseTabViewModal baseTabViewModel)
        {
            //we need to wait until we have the active layout applied. We get called every time there is a layout update within this grid control
            this.tabViewHelper.OnGridControlLayoutUpdated(baseTabViewModel.SearchText);
        }
    }

    /// <summary>
    /// Invoked if the treelist control selection changed.
    /// </summary>
    /// <param name="args">The treelist selection changed event arguments.</param>
    private void OnTreeListControlSelectionChanged(object sender, TreeListSelectionChangedEventArgs args)
    {
        // Broadcast to recipients registered for this argument type on the default messenger.
        WeakReferenceMessenger.Default.Send(args);
    }
    #endregion
}

/// <summary>
/// Interaction logic for SevenExcellencePhMeasurementsTabView.xaml.
/// </summary>
[ExcludeFromCodeCoverage]
public partial class SevenExcellencePhMeasurementsTabView : UserControl
{
    #region Fields

    /// <summary>
    /// The tab view helper.
    /// </summary>
    private readonly TabViewHelper tabViewHelper;

    #endregion

    #region Constructor 

    /// <summary>
    /// Initializes a new instance of the <see cref="SevenExcellencePhMeasurementsTabView"/> class.
    /// </summary>
    public SevenExcellencePhMeasurementsTabView() 
    {
        this.InitializeComponent();
        // All three pH tabs pass the same "PhMeasurement" key.
        this.tabViewHelper = new TabViewHelper("PhMeasurement");

        // Attached only here and detached on grid unload.
        Localization.LocalizationService.Instance.PropertyChanged += this.LocalizationChanged;
    }
    #endregion

    #region Event handler

    /// <summary>
    /// Invoked if localization is changed.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The event arguments.</param>
    private void LocalizationChanged(object sender, PropertyChangedEventArgs e)
    {
        // This runs on any localization property change. The filter is rebuilt before the data is
        // refreshed.
        this.tabViewHelper.RefreshFilterString();
        this.tabViewHelper.RefreshData();
    }

    /// <summary>
    /// Invoked if the pH Grid Control is unloaded.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The event arguments.</param>
    private void OnGridControlUnLoaded(object sender, RoutedEventArgs e)
    {
        // Pairs with the subscription in the constructor.
        Localization.LocalizationService.Instance.PropertyChanged -= this.LocalizationChanged;
    }

    /// <summary>
    /// Invoked if the pH Grid Control is loaded.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The event arguments.</param>
    private void OnGridControlLoaded(object sender, RoutedEventArgs e)
    {
        // The helper gets the grid before it is handed to the layout selector.
        this.tabViewHelper.OnGridControlLoaded(sender, e);
        Localization.LocalizationService.Instance.PropertyChanged -= this.LocalizationChanged;
        Localization.LocalizationService.Instance.PropertyChanged += this.LocalizationChanged;
        // Without a BaseTabViewModal DataContext, the selector keeps whatever helper it had
        // before.
        if (this.DataContext is BaseTabViewModal viewModel)
        {
            viewModel.GridLayoutSelectorViewModel.LayoutTabViewHelper = this.tabViewHelper;
        }
    }

    /// <summary>
    /// Invoked if the pH Grid Control layout updated.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The event arguments.</param>
    private void OnGridControlLayoutUpdated(object? sender, EventArgs e)
    {
        // This is called on every layout pass and skipped without a BaseTabViewModal DataContext.
        if (this.DataContext is BaseTabViewModal baseTabViewModel)
        {
            //we need to wait until we have the active layout applied. We get called every time there is a layout update within this grid control
            this.tabViewHelper.OnGridControlLayoutUpdated(baseTabViewModel.SearchText);
        }
    }

    /// <summary>
    /// Invoked if the treelist control selection changed.
    /// </summary>
    /// <param name="args">The treelist selection changed event arguments.</param>
    private void OnTreeListControlSelectionChanged(object sender, TreeListSelectionChangedEventArgs args)
    {
        // Broadcast to recipients registered for this argument type on the default messenger.
        WeakReferenceMessenger.Default.Send(args);
    }
    #endregion
}

/// <summary>
/// Interaction logic for Seven2GoProPhMeasurementsTabView.xaml.
/// </summary>
[ExcludeFromCodeCoverage]
public partial class Seven2GoProPhMeasurementsTabView : UserControl
{
    #region Fields

    /// <summary>
    /// The tab view helper.
    /// </summary>
    private readonly TabViewHelper tabViewHelper;

    #endregion

    #region Constructor 

    /// <summary>
    /// Initializes a new instance of the <see cref="Seven2GoProPhMeasurementsTabView"/> class.
    /// </summary>
    public Seven2GoProPhMeasurementsTabView()
    {
        this.InitializeComponent();
        // Shares the "PhMeasurement" key with the other pH tabs.
        this.tabViewHelper = new TabViewHelper("PhMeasurement");

        // Attached only here and detached on grid unload.
        Localization.LocalizationService.Instance.PropertyChanged += this.LocalizationChanged;
    }
    #endregion

    #region Event handler

    /// <summary>
    /// Invoked if localization is changed.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The event arguments.</param>
    private void LocalizationChanged(object sender, PropertyChangedEventArgs e)
    {
        // This runs on any localization property change. The filter is rebuilt before the data is
        // refreshed.
        this.tabViewHelper.RefreshFilterString();
        this.tabViewHelper.RefreshData();
    }

    /// <summary>
    /// Invoked if the pH Grid Control is unloaded.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The event arguments.</param>
    private void OnGridControlUnLoaded(object sender, RoutedEventArgs e)
    {
        // Pairs with the subscription in the constructor.
        Localization.LocalizationService.Instance.PropertyChanged -= this.LocalizationChanged;
    }

    /// <summary>
    /// Invoked if the pH Grid Control is loaded.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The event arguments.</param>
    private void OnGridControlLoaded(object sender, RoutedEventArgs e)
    {
        // The helper gets the grid before it is handed to the layout selector.
        this.tabViewHelper.OnGridControlLoaded(sender, e);
        Localization.LocalizationService.Instance.PropertyChanged -= this.LocalizationChanged;
        Localization.LocalizationService.Instance.PropertyChanged += this.LocalizationChanged;
        // Without a BaseTabViewModal DataContext, the selector keeps whatever helper it had
        // before.
        if (this.DataContext is BaseTabViewModal viewModel)
        {
            viewModel.GridLayoutSelectorViewModel.LayoutTabViewHelper = this.tabViewHelper;
        }
    }

    /// <summary>
    /// Invoked if the pH Grid Control layout updated.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The event arguments.</param>
    private void OnGridControlLayoutUpdated(object? sender, EventArgs e)
    {
        // This is called on every layout pass and skipped without a BaseTabViewModal DataContext.
        if (this.DataContext is BaseTabViewModal baseTabViewModel)
        {
            //we need to wait until we have the active layout applied. We get called every time there is a layout update within this grid control
            this.tabViewHelper.OnGridControlLayoutUpdated(baseTabViewModel.SearchText);
        }
    }

    /// <summary>
    /// Invoked if the treelist control selection changed.
    /// </summary>
    /// <param name="args">The treelist selection changed event arguments.</param>
    private void OnTreeListControlSelectionChanged(object sender, TreeListSelectionChangedEventArgs args)
    {
        // Broadcast to recipients registered for this argument type on the default messenger.
        WeakReferenceMessenger.Default.Send(args);
    }
    #endregion
}

/// <summary>
/// Interaction logic for FiveEasyPlusPhMeasurementsTabView.xaml.
/// </summary>
[ExcludeFromCodeCoverage]
public partial class FiveEasyPlusPhMeasurementsTabView : UserControl
{
    #region Fields

    /// <summary>
    /// The tab view helper.
    /// </summary>
    private readonly TabViewHelper tabViewHelper;

    #endregion

    #region Constructor 

    /// <summary>
    /// Initializes a new instance of the <see cref="FiveEasyPlusPhMeasurementsTabView"/> class.
    /// </summary>
    public FiveEasyPlusPhMeasurementsTabView() 
    {
        this.InitializeComponent();
        // Shares the "PhMeasurement" key with the other pH tabs.
        this.tabViewHelper = new TabViewHelper("PhMeasurement");

        // Attached only here and detached on grid unload.
        Localization.LocalizationService.Instance.PropertyChanged += this.LocalizationChanged;
    }
    #endregion

    #region Event handler

    /// <summary>
    /// Invoked if localization is changed.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The event arguments.</param>
    private void LocalizationChanged(object sender, PropertyChangedEventArgs e)
    {
        // This runs on any localization property change. The filter is rebuilt before the data is
        // refreshed.
        this.tabViewHelper.RefreshFilterString();
        this.tabViewHelper.RefreshData();
    }

    /// <summary>
    /// Invoked if the pH Grid Control is unloaded.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The event arguments.</param>
    private void OnGridControlUnLoaded(object sender, RoutedEventArgs e)
    {
        // Pairs with the subscription in the constructor.
        Localization.LocalizationService.Instance.PropertyChanged -= this.LocalizationChanged;
    }

    /// <summary>
    /// Invoked if the pH Grid Control is loaded.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The event arguments.</param>
    private void OnGridControlLoaded(object sender, RoutedEventArgs e)
    {
        // The helper gets the grid before it is handed to the layout selector.
        this.tabViewHelper.OnGridControlLoaded(sender, e);
        Localization.LocalizationService.Instance.PropertyChanged -= this.LocalizationChanged;
        Localization.LocalizationService.Instance.PropertyChanged += this.LocalizationChanged;
        // Without a BaseTabViewModal DataContext, the selector keeps whatever helper it had
        // before.
        if (this.DataContext is BaseTabViewModal viewModel)
        {
            viewModel.GridLayoutSelectorViewModel.LayoutTabViewHelper = this.tabViewHelper;
        }
    }

    /// <summary>
    /// Invoked if the pH Grid Control layout updated.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The event arguments.</param>
    private void OnGridControlLayoutUpdated(object? sender, EventArgs e)
    {
        // This is called on every layout pass and skipped without a BaseTabViewModal DataContext.
        if (this.DataContext is BaseTabViewModal baseTabViewModel)
        {
            //we need to wait until we have the active layout applied. We get called every time there is a layout update within this grid control
            this.tabViewHelper.OnGridControlLayoutUpdated(baseTabViewModel.SearchText);
        }
    }

    /// <summary>
    /// Invoked if the treelist control selection changed.
    /// </summary>
    /// <param name="args">The treelist selection changed event arguments.</param>
    private void OnTreeListControlSelectionChanged(object sender, TreeListSelectionChangedEventArgs args)
    {
        // Broadcast to recipients registered for this argument type on the default messenger.
        WeakReferenceMessenger.Default.Send(args);
    }
    #endregion
}
