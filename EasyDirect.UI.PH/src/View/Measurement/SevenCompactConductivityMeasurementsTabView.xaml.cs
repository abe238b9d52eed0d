/*
 * Code-behind for a conductivity measurement grid tab. It routes the grid's load and layout events
 * to one TabViewHelper and, once the grid loads, hands that helper to the view model's layout
 * selector. A single subscription to the localization service refreshes filter strings and data on
 * a language change. Tree-list selection changes are sent out through the messenger.
 */
using System;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.TreeList;
using EasyDirect.Common;
using EasyDirect.PH.Export;
using EasyDirect.PH.ServiceContracts;
using EasyDirect.UI.PH.Controls;
using EasyDirect.UI.PH.Helpers;
using EasyDirect.UI.PH.Messages;
using EasyDirect.UI.PH.ViewModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;

namespace EasyDirect.UI.PH.View.Measurement
{
    /// <summary>
    /// Interaction logic for SevenCompactConductivityMeasurementsTabView.xaml
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class SevenCompactConductivityMeasurementsTabView
    {
        /// <summary>
        /// One instance per view, used both by the grid event handlers and by the layout selector.
        /// </summary>
        private readonly TabViewHelper tabViewHelper;

        public SevenCompactConductivityMeasurementsTabView()
        {
            InitializeComponent();
            // The field is set first because a localization change calls into the helper.
            this.tabViewHelper = new TabViewHelper("ConductivityMeasurement");
            CyreNia.Localization.LocalizationService.Instance.PropertyChanged += LocalizationChanged;
        }

        /// <summary>
        /// Called for any property change of the localization service, because the property name is
        /// ignored.
        /// </summary>
        private void LocalizationChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Refresh Filter Strings and Translated Column Text
            tabViewHelper.RefreshFilterString();

            // Refresh data
            tabViewHelper.RefreshData();
        }

        /// <summary>
        /// Unsubscribing lets the localization singleton stop referencing this view.
        /// </summary>
        private void OnGridControlUnLoaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribe to Localization changes
            CyreNia.Localization.LocalizationService.Instance.PropertyChanged -= LocalizationChanged;
        }

        private void OnGridControlLoaded(object sender, RoutedEventArgs e)
        {
            // Layout user changes
            tabViewHelper.OnGridControlLoaded(sender, e);
            // Removing before adding keeps one subscription. The constructor already subscribed,
            // so a bare add would double each refresh. After an unload, the removal finds nothing
            // and does nothing.
            CyreNia.Localization.LocalizationService.Instance.PropertyChanged -= LocalizationChanged;
            CyreNia.Localization.LocalizationService.Instance.PropertyChanged += LocalizationChanged;

            // Set ViewModel property
            if (this.DataContext is BaseTabViewModal viewModel)
            {
                // When the data context is not a BaseTabViewModal, this assignment is skipped and
                // the selector has no helper from this view.
                viewModel.GridLayoutSelectorViewModel.LayoutTabViewHelper = this.tabViewHelper;
            }
        }

        private void OnGridControlLayoutUpdated(object sender, EventArgs e)
        {
            if (this.DataContext is BaseTabViewModal viewModel)
            {
                // Layout filters
                tabViewHelper.OnGridControlLayoutUpdated(viewModel.SearchText);
            }
        }

        /// <summary>
        /// Delivered only to recipients registered for TreeListSelectionChangedEventArgs, and with
        /// none the send does nothing.
        /// </summary>
        private void OnTreeListControlSelectionChanged(object sender, TreeListSelectionChangedEventArgs args)
        {
            // Send message to deactivate buttons on the measurement view
            WeakReferenceMessenger.Default.Send(args);
        }
    }
}
