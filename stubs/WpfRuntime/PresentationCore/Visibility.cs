// Stand-in for System.Windows.Visibility of WPF's PresentationCore (run time under Mono only).
namespace System.Windows
{
    /// <summary>
    /// Whether an element is shown; the values are those of WPF.
    /// </summary>
    public enum Visibility : byte
    {
        /// <summary>Shown.</summary>
        Visible = 0,

        /// <summary>Not shown, space kept.</summary>
        Hidden = 1,

        /// <summary>Not shown, no space kept.</summary>
        Collapsed = 2
    }
}
