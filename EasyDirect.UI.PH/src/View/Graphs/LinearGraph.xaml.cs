/*
 * User control that exposes its X and Y axis titles as string dependency properties, so callers
 * can bind or style them in XAML. Both titles default to null until set.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

namespace EasyDirect.UI.PH.View.Graphs;

/// <summary>
///     Interaction logic for LinearGraph.xaml
/// </summary>
[ExcludeFromCodeCoverage]
public partial class LinearGraph : UserControl
{
    public static readonly DependencyProperty XaxisTitleProperty =
        DependencyProperty.Register(nameof(XaxisTitle), typeof(string), typeof(LinearGraph), new PropertyMetadata(null));

    public static readonly DependencyProperty YaxisTitleProperty =
        DependencyProperty.Register(nameof(YaxisTitle), typeof(string), typeof(LinearGraph), new PropertyMetadata(null));


    public LinearGraph()
    {
        InitializeComponent();
    }

    /// <summary>
    /// The wrapper only calls GetValue and SetValue. Bindings and styles write to the dependency
    /// property directly, so code added to this setter would not run for them.
    /// </summary>
    public string XaxisTitle
    {
        get => (string)GetValue(XaxisTitleProperty);

        set => SetValue(XaxisTitleProperty, value);
    }

    public string YaxisTitle
    {
        get => (string)GetValue(YaxisTitleProperty);

        set => SetValue(YaxisTitleProperty, value);
    }
}
