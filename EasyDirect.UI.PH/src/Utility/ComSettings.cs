/*
 * A plain settable container for serial port parameters, with parity and handshake kept as
 * indexes.
 */
namespace EasyDirect.UI.PH.Utility
{
    public class ComSettings
    {
        public int BaudRate { get; set; }

        public int DataBit { get; set; }

        public int StopBit { get; set; }

        public int ParityBitIndex { get; set; }

        public int HandShakeModeIndex { get; set; }
    }
}
