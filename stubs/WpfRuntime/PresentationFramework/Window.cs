// Stand-in for System.Windows.Window of WPF's PresentationFramework (run time under Mono only).
namespace System.Windows
{
    using System.Windows.Threading;

    /// <summary>
    /// A top-level window; without a renderer it is never shown.
    /// </summary>
    public class Window : DispatcherObject
    {
    }
}
