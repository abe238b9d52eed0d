using System;

namespace EasyDirect.Framework.Communication.Hardware
{
    /// <summary>
    /// Arguments class for the event raised when a device has read a block of data.
    /// </summary>
    public class DataReceivedEventArgs : EventArgs
    {
        /// <summary>
        /// Buffer holding the data read; only the first <see cref="Length"/> bytes are valid.
        /// </summary>
        public byte[] ReadBuffer
        {
            get;
            private set;
        }

        /// <summary>
        /// Count of valid bytes in <see cref="ReadBuffer"/>.
        /// </summary>
        public int Length
        {
            get;
            private set;
        }

        /// <summary>
        /// Creates arguments for a block of data read from a device.
        /// </summary>
        /// <param name="readBuffer">buffer holding the data</param>
        /// <param name="length">count of valid bytes in the buffer</param>
        public DataReceivedEventArgs(byte[] readBuffer, int length)
        {
            ReadBuffer = readBuffer;
            Length = length;
        }
    }
}
