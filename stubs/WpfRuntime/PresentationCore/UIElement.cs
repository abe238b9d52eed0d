// Stand-in for System.Windows.UIElement of WPF's PresentationCore (run time under Mono only).
namespace System.Windows
{
    /// <summary>
    /// An element of the visual tree; without a renderer it is only the base of the control types
    /// that view models hold (the grid views of the measurement tabs).
    /// </summary>
    public class UIElement : DependencyObject
    {
    }
}
