/*
 * Window that redraws its PlottingChartControl each time a RefreshChartMessage arrives on the
 * weak-reference messenger. It registers after Loaded and unregisters on Closed.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Charts;
using EasyDirect.UI.Charts.Data;
using EasyDirect.UI.PH.Helpers;


namespace EasyDirect.UI.PH.View.Charts
{
    [ExcludeFromCodeCoverage]
    public partial class CalibrationHistoryChartWindow
    {
        public CalibrationHistoryChartWindow()
        {
            InitializeComponent();
            Loaded += (sender, args) =>
            {
                WeakReferenceMessenger.Default.Register<RefreshChartMessage>(this, (r, m) => { UpdateChart(m); });
            };
            Closed += (sender, args) => { WeakReferenceMessenger.Default.Unregister<RefreshChartMessage>(this); };
        }

        /// <summary>
        /// The message content is not read; any refresh message makes the control reload its own
        /// data.
        /// </summary>
        private void UpdateChart(RefreshChartMessage messenger)
        {
            PlottingChartControl.UpdateData();
        }
    }
}
