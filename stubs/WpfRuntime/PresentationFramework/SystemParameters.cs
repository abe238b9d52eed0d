// Stand-in for System.Windows.SystemParameters of WPF's PresentationFramework (run time under Mono only).
namespace System.Windows
{
    /// <summary>
    /// System settings; this machine has no display.
    /// </summary>
    public static class SystemParameters
    {
        /// <summary>
        /// Gets the work area of the primary screen: empty, as there is no screen.
        /// </summary>
        public static Rect WorkArea
        {
            get { return Rect.Empty; }
        }
    }
}
