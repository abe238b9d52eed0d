/*
 * Code-behind for a pH measurement grid tab that passes its grid behaviour to a TabViewHelper
 * keyed "PhMeasurement". The constructor subscribes to the localization service, Unloaded
 * detaches, and Loaded reattaches, so the helper's filter and data are refreshed after a language
 * change only while the grid is loaded. Loading also gives the same helper instance to the view
 * model's layout selector, and selection changes are forwarded to the weak-reference messenger.
 */
namespace EasyDirect.UI.PH.View.Measurement
{
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Controls;
    using CommunityToolkit.Mvvm.Messaging;
    using DevExpress.Xpf.Grid.TreeList;
    using EasyDirect.UI.PH.Helpers;
    using EasyDirect.UI.PH.ViewModel;
    using EasyDirect.UI.CyreNia.Localization;

    /// <summary>
    /// SevenCompactDuoPhMeasurementsTabView.xaml basic grid layout tab view.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class SevenCompactDuoPhMeasurementsTabView : UserControl
    {
        /// <summary>
        /// This one instance is held for the view's lifetime and also handed to the layout selector
        /// view model on load.
        /// </summary>
        private readonly TabViewHelper tabViewHelper;

        /// <summary>
        /// Initializes a new instance of the <see cref="SevenCompactDuoPhMeasurementsTabView"/> class.
        /// </summary>
        public SevenCompactDuoPhMeasurementsTabView()
        {
            this.InitializeComponent();
            this.tabViewHelper = new TabViewHelper("PhMeasurement");
            // This first subscription covers the time before the grid loads; Loaded removes it and
            // adds it again, so the handler is never attached twice.
            LocalizationService.Instance.PropertyChanged += this.LocalizationChanged;
        }

        private void LocalizationChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            this.tabViewHelper.RefreshFilterString();
            this.tabViewHelper.RefreshData();
        }

        private void OnGridControlUnLoaded(object sender, RoutedEventArgs e)
        {
            LocalizationService.Instance.PropertyChanged -= this.LocalizationChanged;
        }

        private void OnGridControlLoaded(object sender, RoutedEventArgs e)
        {
            this.tabViewHelper.OnGridControlLoaded(sender, e);
            LocalizationService.Instance.PropertyChanged -= this.LocalizationChanged;
            LocalizationService.Instance.PropertyChanged += this.LocalizationChanged;
            // When DataContext is null or not a BaseTabViewModal, the helper is not shared with a
            // layout selector.
            if (this.DataContext is BaseTabViewModal viewModal)
            {
                viewModal.GridLayoutSelectorViewModel.LayoutTabViewHelper = this.tabViewHelper;
            }
        }

        private void OnGridControlLayoutUpdated(object sender, System.EventArgs e)
        {
            if (this.DataContext is BaseTabViewModal viewModal)
            {
                // LayoutUpdated can fire on every layout pass, so this forwards the current search
                // text often.
                this.tabViewHelper.OnGridControlLayoutUpdated(viewModal.SearchText);
            }
        }

        private void OnTreeListControlSelectionChanged(object sender, TreeListSelectionChangedEventArgs args)
        {
            WeakReferenceMessenger.Default.Send(args);
        }
    }
}
