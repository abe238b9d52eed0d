/*
 * Managed mirror of the COM BIND_OPTS2 structure; as a sequential-layout class it is passed by
 * reference to CoGetObject, so field order and types must match the native layout.
 */
using System;
using System.Runtime.InteropServices;

namespace EasyDirectpH_Common.FirewallServiceControl
{
    /// <summary>
    /// The BIND_OPTS2 structure passed to CoGetObject (elevation moniker).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class Bindopts2
    {
        public int cbStruct;
        public int grfFlags;
        public int grfMode;
        public int dwTickCountDeadline;
        public int dwTrackFlags;
        public int dwClassContext;
        public int locale;
        public IntPtr pServerInfo;
        public IntPtr hwnd;
    }
}
