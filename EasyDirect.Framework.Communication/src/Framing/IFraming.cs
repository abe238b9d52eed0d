/*
 * Declares a framing mode with its end byte, plus methods that frame outgoing bytes and clean
 * received text.
 */
using EasyDirect.Common.Enums;

namespace EasyDirect.Framework.Communication.Framing
{
    public interface IFraming
    {
        EnumStringFraming Frame { get; set; }
        /// <summary>
        /// StringFraming recomputes this whenever Frame is set, and leaves it zero when no end flag
        /// is set.
        /// </summary>
        byte FrameEndChar { get; }

        byte[] DoFraming(byte[] data, int len);
        string DoParsing(string clientString);
    }
}
