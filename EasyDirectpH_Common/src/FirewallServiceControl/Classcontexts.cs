using System;

namespace EasyDirectpH_Common.FirewallServiceControl
{
    /// <summary>
    /// Bit flags that can be combined with OR, for example Inprocserver | Localserver = 0x5.
    /// </summary>
    [Flags]
    public enum Classcontexts
    {
        /// <summary>
        /// None
        /// </summary>
        None = 0,
        /// <summary>
        /// Inprocserver
        /// </summary>
        Inprocserver = 0x1,
        /// <summary>
        /// Inprochandler
        /// </summary>
        Inprochandler = 0x2,
        /// <summary>
        /// Localserver
        /// </summary>
        Localserver = 0x4,
        /// <summary>
        /// Inprocserver16
        /// </summary>
        Inprocserver16 = 0x8,
        /// <summary>
        /// Remoteserver
        /// </summary>
        Remoteserver = 0x10,
        /// <summary>
        /// Inprochandler16
        /// </summary>
        Inprochandler16 = 0x20,
        /// <summary>
        /// Allocatedforreserved1
        /// </summary>
        Allocatedforreserved1 = 0x40,
        /// <summary>
        /// Allocatedforreserved2
        /// </summary>
        Allocatedforreserved2 = 0x80,
        /// <summary>
        /// Allocatedforreserved3
        /// </summary>
        Allocatedforreserved3 = 0x100,
        /// <summary>
        /// Allocatedforreserved4
        /// </summary>
        Allocatedforreserved4 = 0x200,
        /// <summary>
        /// Nocodedownload
        /// </summary>
        Nocodedownload = 0x400,
        /// <summary>
        /// Allocatedforreserved5
        /// </summary>
        Allocatedforreserved5 = 0x800,
        /// <summary>
        /// Nocustommarshal
        /// </summary>
        Nocustommarshal = 0x1000,
        /// <summary>
        /// Enablecodedownload
        /// </summary>
        Enablecodedownload = 0x2000,
        /// <summary>
        /// Nofailurelog
        /// </summary>
        Nofailurelog = 0x4000,
        /// <summary>
        /// Disableaaa
        /// </summary>
        Disableaaa = 0x8000,
        /// <summary>
        /// Enableaaa
        /// </summary>
        Enableaaa = 0x10000,
        /// <summary>
        /// Fromdefaultcontext
        /// </summary>
        Fromdefaultcontext = 0x20000,
        /// <summary>
        /// Activate32Bitserver
        /// </summary>
        Activate32Bitserver = 0x40000,
        /// <summary>
        /// Activate64Bitserver
        /// </summary>
        Activate64Bitserver = 0x80000
    };
}
