// Stand-in for System.Windows.Controls.Control of WPF's PresentationFramework (run time under Mono only).
namespace System.Windows.Controls
{
    /// <summary>
    /// A control; without a renderer it is only the base of the grid and view types that the
    /// measurement tabs' view models hold.
    /// </summary>
    public class Control : FrameworkElement
    {
    }
}
