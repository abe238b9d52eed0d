// Stand-in for System.Windows.Application of WPF's PresentationFramework (run time under Mono only).
namespace System.Windows
{
    using System.Windows.Threading;

    /// <summary>
    /// The application of this process; without a renderer it never runs a message loop.
    /// </summary>
    public class Application : DispatcherObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Application"/> class.
        /// </summary>
        public Application()
        {
            Current = this;
        }

        /// <summary>
        /// Gets the application of this process (none until one is created).
        /// </summary>
        public static Application Current { get; private set; }

        /// <summary>
        /// Called when the application starts (the tray's App overrides it).
        /// </summary>
        /// <param name="e">The start arguments.</param>
        protected virtual void OnStartup(StartupEventArgs e)
        {
        }
    }

    /// <summary>
    /// The arguments of <see cref="Application.OnStartup"/>.
    /// </summary>
    public class StartupEventArgs : EventArgs
    {
    }
}
