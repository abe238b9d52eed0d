// Stand-in for System.Windows.Controls.Orientation of WPF's PresentationFramework (run time under Mono only); values as in WPF.
namespace System.Windows.Controls
{
    /// <summary>
    /// How a panel lays out its children.
    /// </summary>
    public enum Orientation
    {
        /// <summary>Side by side.</summary>
        Horizontal = 0,

        /// <summary>One above the other.</summary>
        Vertical = 1
    }
}
