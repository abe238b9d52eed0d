/*
 * Chart window whose PlottingChartControl reloads on each RefreshChartMessage from the
 * weak-reference messenger. It registers for messages after Loaded and stops receiving them after
 * Closed.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Charts;
using EasyDirect.UI.Charts.Data;

namespace EasyDirect.UI.PH.View.Charts
{
    /// <summary>
    ///     Interaction logic for StatisticsChartWindow.xaml
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class StatisticsChartWindow
    {
        public StatisticsChartWindow()
        {
            InitializeComponent();
            Loaded += (sender, args) =>
            {
                WeakReferenceMessenger.Default.Register<RefreshChartMessage>(this, (r, w) => { UpdateChart(w); });
            };
            Closed += (sender, args) => { WeakReferenceMessenger.Default.Unregister<RefreshChartMessage>(this); };
        }

        /// <summary>
        /// Nothing from the message is used; any refresh message just makes the chart control
        /// update its data.
        /// </summary>
        private void UpdateChart(RefreshChartMessage messenger)
        {
            PlottingChartControl.UpdateData();
        }
    }
}
