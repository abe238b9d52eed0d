/*
 * Exposes user32's SwitchToThisWindow, which brings a window to the foreground by its handle; the
 * DLL is searched only in System32.
 */
using System.Runtime.InteropServices;

namespace EasyDirect.UI.PH.Utility
{
    public static class NativeMethods
    {
        [DllImport("user32.dll", EntryPoint = "SwitchToThisWindow")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern void SwitchToThisWindow(System.IntPtr hwnd, bool faltTab);
    }
}
