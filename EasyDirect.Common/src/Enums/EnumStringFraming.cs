/*
 * String framing values in a Flags enum, with None as zero.
 */
namespace EasyDirect.Common.Enums
{
    using System;

    [Flags]
    public enum EnumStringFraming
    {
        #pragma warning disable 1591

        None = 0, 
        StringFrameCr = 1, 
        StringFrameLf = 2, 
        /// <summary>
        /// 3 is the bitwise OR of StringFrameCr (1) and StringFrameLf (2).
        /// </summary>
        StringFrameCrLf = 3,
        StringFrameEtx = 4,
        StringFrameStx = 5
        #pragma warning restore 1591
    }
}
