// Stand-in for System.Windows.Input.CommandManager of WPF's PresentationCore (run time under Mono only).
namespace System.Windows.Input
{
    /// <summary>
    /// Tells commands' listeners to ask CanExecute again. There is no input system: the question is
    /// put only when code asks for it.
    /// </summary>
    public static class CommandManager
    {
        /// <summary>
        /// Raised when the commands' CanExecute should be asked again.
        /// </summary>
        public static event EventHandler RequerySuggested;

        /// <summary>
        /// Raises <see cref="RequerySuggested"/> for every listener.
        /// </summary>
        public static void InvalidateRequerySuggested()
        {
            RequerySuggested?.Invoke(null, EventArgs.Empty);
        }
    }
}
