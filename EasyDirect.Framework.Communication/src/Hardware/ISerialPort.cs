using EasyDirect.Common.Enums;
using EasyDirect.Framework.Communication.HardwareLink;
using System;
using System.IO.Ports;

namespace EasyDirect.Framework.Communication.Hardware
{
    /// <summary>
    /// Interface to test serial port client.
    /// </summary>
    public interface ISerialPort : IDisposable
    {
        /// <summary>
        /// Raised when data is waiting to be read; the event arguments carry nothing and may be null.
        /// </summary>
        event SerialDataReceivedEventHandler DataReceived;

        /// <summary>
        /// Device disconnect event.
        /// </summary>
        event EventHandler<DeviceUnpluggedEventArgs> DeviceUnplugged;

        /// <summary>
        /// Port open status.
        /// </summary>
        bool IsOpen
        {
            get;
        }

        /// <summary>
        /// Name of the port given to Initialize.
        /// </summary>
        string PortName
        {
            get;
        }

        /// <summary>
        /// Byte that replaces a received byte with a parity error.
        /// </summary>
        byte ParityReplace
        {
            get; set;
        }

        /// <summary>
        /// Count of received bytes waiting to be read.
        /// </summary>
        int BytesToRead
        {
            get;
        }

        /// <summary>
        /// Initialize serial port; a read buffer size of zero or less keeps the default size.
        /// </summary>
        void Initialize(string portName, int baudRate, ParityBit parity, int dataBits, int stopBits, HandShakeMode handShake, int readBufferSize, int writeTimeout, int readTimeout);

        /// <summary>
        /// Open serial port.
        /// </summary>
        void Open();

        /// <summary>
        /// Close serial port.
        /// </summary>
        void Close();

        /// <summary>
        /// Read waiting bytes from the port.
        /// </summary>
        int Read(byte[] buffer, int offset, int count);

        /// <summary>
        /// Write to port.
        /// </summary>
        void Write(byte[] buffer, int offset, int count);

        /// <summary>
        /// Begin write to async port.
        /// </summary>
        IAsyncResult BeginWrite(byte[] buffer, int offset, int count, AsyncCallback callback, object state);

        /// <summary>
        /// End write to port.
        /// </summary>
        void EndWrite(IAsyncResult asyncResult);
    }
}
