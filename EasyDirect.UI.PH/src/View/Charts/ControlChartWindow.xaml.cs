/*
 * Window that refreshes its PlottingChartControl whenever a RefreshChartMessage is sent on the
 * weak-reference messenger. It registers once loaded and unregisters when closed.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Charts;
using EasyDirect.UI.Charts.Data;

namespace EasyDirect.UI.PH.View.Charts;

/// <summary>
///     Interaction logic for ControlChartWindow.xaml
/// </summary>
[ExcludeFromCodeCoverage]
public partial class ControlChartWindow
{
    public ControlChartWindow()
    {
        InitializeComponent();

        Loaded += (sender, args) =>
        {
            WeakReferenceMessenger.Default.Register<RefreshChartMessage>(this, (r, m) => { UpdateChart(m); });
        };
        Closed += (sender, args) => { WeakReferenceMessenger.Default.Unregister<RefreshChartMessage>(this); };
    }

    /// <summary>
    /// The message's content is ignored; every message triggers the same UpdateData call.
    /// </summary>
    private void UpdateChart(RefreshChartMessage messenger)
    {
        PlottingChartControl.UpdateData();
    }
}
