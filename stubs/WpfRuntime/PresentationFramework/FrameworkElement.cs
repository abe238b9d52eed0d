// Stand-in for System.Windows.FrameworkElement of WPF's PresentationFramework (run time under Mono only).
namespace System.Windows
{
    /// <summary>
    /// An element with layout; without a renderer it is only a base of the control types.
    /// </summary>
    public class FrameworkElement : UIElement
    {
    }
}
