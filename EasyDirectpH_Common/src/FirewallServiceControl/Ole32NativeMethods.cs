/*
 * Declares Ole32 imports for turning a ProgID into a class ID and for binding to a COM object by
 * moniker name.
 */
using System.Runtime.InteropServices;

namespace EasyDirectpH_Common.FirewallServiceControl
{
    internal static class Ole32NativeMethods
    {
        /// <summary>
        /// Returns an HRESULT; on success ppv holds the interface pointer for the interface ID in
        /// riid.
        /// </summary>
        [DllImport("Ole32", CharSet = CharSet.Unicode)]
        internal static extern int CoGetObject(string pszName, [In] Bindopts2 pBindOptions,
                                               [In, MarshalAs(UnmanagedType.LPArray)] byte[] riid, out System.IntPtr ppv);

        /// <summary>
        /// Fills the 16-byte pclsid buffer; the int result is an HRESULT.
        /// </summary>
        [DllImport("Ole32", CharSet = CharSet.Unicode)]
        internal static extern int CLSIDFromProgID(string lpszProgID,
                                                   [Out, MarshalAs(UnmanagedType.LPArray, SizeConst = 16)] byte[] pclsid);
    }
}
