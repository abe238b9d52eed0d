using System;

namespace EasyDirectpH_Common.FirewallServiceControl
{
    /// <summary>
    /// Enum describing possible operating system families.
    /// </summary>
    internal enum OSFamily
    {
        /// <summary>
        /// Each server release shares a value with its client release, so a comparison or switch
        /// cannot tell them apart. For example, Win2012R2 equals Win8_1, which is 5.
        /// </summary>
        Unrecognized   = 0x0,

        WinXP          = 0x1, // The server versions are aliases.
        Win2003        = WinXP,
        Win2003R2      = WinXP,

        WinVista       = 0x2,
        Win2008        = WinVista,

        Win7           = 0x3,
        Win2008R2      = Win7,

        Win8           = 0x4,
        Win2012        = Win8,

        Win8_1         = 0x5,
        Win2012R2      = Win8_1,

        Win10          = 0x6,
        Win10Server    = Win10,
    }
}
