/*
 * Code-behind for a calibration tab whose grid layout and filtering are handled by a TabViewHelper
 * created with the name "PhMvIonCalibration". The helper is shared with the view model's layout
 * selector once the grid loads. A change on the localization singleton re-reads the filter string
 * and reloads data, but columns are not refitted here. Tree list selection changes go out through
 * the weak-reference messenger.
 */
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Grid.TreeList;
using EasyDirect.UI.PH.Helpers;
using EasyDirect.UI.PH.ViewModel;
using EasyDirect.UI.CyreNia.Localization;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

namespace EasyDirect.UI.PH.View.Calibration
{
    [ExcludeFromCodeCoverage]
    public partial class PhMvIonCalibrationAllTabView : UserControl
    {
        private readonly TabViewHelper tabViewHelper;

        #region Constructor

        public PhMvIonCalibrationAllTabView()
        {
            this.InitializeComponent();
            this.tabViewHelper = new TabViewHelper("PhMvIonCalibration");
            LocalizationService.Instance.PropertyChanged += this.LocalizationChanged;
        }

        #endregion
        #region Control Event Handlers

        private void OnGridControlUnLoaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing on unload stops the singleton from calling into a grid that is off
            // screen.
            LocalizationService.Instance.PropertyChanged -= this.LocalizationChanged;
        }

        private void LocalizationChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            this.tabViewHelper.RefreshFilterString();
            this.tabViewHelper.RefreshData();
        }

        private void OnGridControlLoaded(object sender, RoutedEventArgs e)
        {
            this.tabViewHelper.OnGridControlLoaded(sender, e);
            // Remove then add, so the subscription made in the constructor is not doubled on load
            // and each change refreshes once.
            LocalizationService.Instance.PropertyChanged -= this.LocalizationChanged;
            LocalizationService.Instance.PropertyChanged += this.LocalizationChanged;

            if (this.DataContext is BaseTabViewModal viewModel)
            {
                viewModel.GridLayoutSelectorViewModel.LayoutTabViewHelper = this.tabViewHelper;
            }
        }

        private void OnGridControlLayoutUpdated(object sender, System.EventArgs e)
        {
            // The view model's current search text goes to the helper on every layout pass; other
            // DataContext types are skipped.
            if (this.DataContext is BaseTabViewModal baseTabViewModel)
            {
                this.tabViewHelper.OnGridControlLayoutUpdated(baseTabViewModel.SearchText);
            }
        }

        private void OnTreeListControlSelectionChanged(object sender, TreeListSelectionChangedEventArgs args)
        {
            WeakReferenceMessenger.Default.Send(args);
        }
        #endregion
    }
}
