using System.Runtime.InteropServices;

namespace EasyDirect.UI.PHTray.Helpers
{
    /// <summary>
    /// Holds the Win32 declarations used to bring an existing window to the front.
    /// </summary>
    public static class NativeMethods
    {
        /// <summary>
        /// Raise the window whose handle is hwnd.
        /// </summary>
        /// <param name="hwnd">Window's handle</param>
        /// <param name="faltTab">Whether to rush to the top or not</param>
        [DllImport("user32.dll")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern void SwitchToThisWindow(System.IntPtr hwnd, bool faltTab);
    }
}
