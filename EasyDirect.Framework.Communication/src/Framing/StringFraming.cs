using EasyDirect.Common.Enums;
using EasyDirect.Common.Exceptions;
using EasyDirect.Framework.Communication.Framing;
using System;
using System.Linq;
using static EasyDirect.Common.SanityChecks.ContractChecks;

namespace EasyDirect.Framework.Communication.Framing
{
    /// <summary>
	/// This class is used to control formtting of strings that will be sent or was sent to field.
	/// The start or end characters can be defined using this class.
	/// </summary>
    public class StringFraming:IFraming
    {
        private EnumStringFraming frame;
        /// <summary>
        /// Options only from None, LF, CR, STX, ETX
        /// </summary>
        public EnumStringFraming Frame
        {
            get
            {
                return frame;
            }
            set
            {
                frame = value;
                // Any previous end character is cleared first, so a value with none of LF, CR or
                // ETX set leaves FrameEndChar at zero.
                FrameEndChar = 0;
                // When several flags are set, LF is checked first, then CR, then ETX, so LF wins
                // over CR and CR over ETX.
                if ((frame & EnumStringFraming.StringFrameLf) != 0)
                {
                    FrameEndChar = (byte)EnumAscii.AsciiLf;
                }
                else if ((frame & EnumStringFraming.StringFrameCr) != 0)
                {
                    FrameEndChar = (byte)EnumAscii.AsciiCr;
                }
                else if ((frame & EnumStringFraming.StringFrameEtx) != 0)
                {
                    FrameEndChar = (byte)EnumAscii.AsciiEtx;
                }
                else if ((frame & (EnumStringFraming.StringFrameEtx | EnumStringFraming.StringFrameCr)) != 0)
                {
                    FrameEndChar = (byte)EnumAscii.AsciiStx;
                }
            }
        }       
        /// <summary>
        /// End framing character
        /// </summary>
        public byte FrameEndChar { get; private set; }
        /// <summary>
        /// Add start and end characters as decided.
        /// </summary>
        /// <param name="data">input data</param>
        /// <param name="length">data length</param>
        /// <returns>with start and end characters</returns>
        public byte[] DoFraming(byte[] data, int length)
        {
            Requires<EasyDirect.Common.Exceptions.EasyDirectFatalException>(length >= 0, "length is less than zero");
            Requires<EasyDirect.Common.Exceptions.EasyDirectFatalException>(data != null, "data is null");
            // With no framing the caller's own array comes back whole, even when length is smaller
            // than data.Length.
            if (frame == EnumStringFraming.None)
            {
                return data;
            }
            int i = 0;
            // not possible for the length to increase more than 10
            byte[] needToSend = new Byte[length + 10];
            // Only the first length bytes are copied, so data must hold at least that many or
            // indexing fails.
            for (int j = 0; j < length; j++)
            {
                needToSend[i++] = data[j];
            }
            // Characters are appended in the fixed order ETX, STX, CR, LF; for example ETX with CR
            // on "AB" gives A, B, ETX, STX, CR.
            if ((frame & EnumStringFraming.StringFrameEtx) == EnumStringFraming.StringFrameEtx)
            {
                needToSend[i++] = (byte)EnumAscii.AsciiEtx;
            }
            // STX is only added when both ETX and CR are set, and it goes after ETX rather than
            // before the data.
            if ((frame & (EnumStringFraming.StringFrameEtx | EnumStringFraming.StringFrameCr)) == (EnumStringFraming.StringFrameEtx | EnumStringFraming.StringFrameCr))
            {
                needToSend[i++] = (byte)EnumAscii.AsciiStx;
            }
            if ((frame & EnumStringFraming.StringFrameCr) == EnumStringFraming.StringFrameCr)
            {
                needToSend[i++] = (byte)EnumAscii.AsciiCr;
            }
            if ((frame & EnumStringFraming.StringFrameLf) == EnumStringFraming.StringFrameLf)
            {
                needToSend[i++] = (byte)EnumAscii.AsciiLf;
            }

            // The result is trimmed to the bytes actually written, so its length is length plus
            // the count of appended characters.
            byte[] returnArray = new byte[i];
            for (int j = 0; j < i; j++)
            {
                returnArray[j] = needToSend[j];
            }
            return returnArray;
        }

        /// <summary>
        /// Cleanup data recieved back to text expected by user
        /// </summary>
        /// <param name="clientString">received text</param>
        /// <returns>text without trailing white space</returns>
        public string DoParsing(string clientString)
        {
            // TrimEnd with no arguments removes trailing CR, LF and other white space, but not STX
            // or ETX; a null input throws.
            clientString = clientString.TrimEnd();
            return clientString;
        }
    }
}
