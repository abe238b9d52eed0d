using EasyDirect.Common.Enums;
using EasyDirect.Common.Logging;
using EasyDirect.Framework.Communication.HardwareLink;
using System;
using System.IO;
using System.IO.Ports;
using System.Threading;

namespace EasyDirect.Framework.Communication.Hardware
{
    /// <summary>
    /// Serial port client over <see cref="SerialPort"/>. It watches the port on its own thread and
    /// raises <see cref="DataReceived"/> whenever bytes wait, because Mono never raises
    /// SerialPort.DataReceived.
    /// </summary>
    public class SerialComPort : ISerialPort
    {
        private const int PollInterval = 10;

        private readonly SerialPort serialPort = new SerialPort();
        private Thread readThread;
        private volatile bool reading;
        private byte parityReplace = (byte)'?';

        /// <summary>
        /// Raised on the watching thread when data is waiting; the arguments are null.
        /// </summary>
        public event SerialDataReceivedEventHandler DataReceived;

        /// <summary>
        /// Raised on the watching thread when the port can no longer be read.
        /// </summary>
        public event EventHandler<DeviceUnpluggedEventArgs> DeviceUnplugged;

        /// <summary>
        /// Port open status.
        /// </summary>
        public bool IsOpen => serialPort.IsOpen;

        /// <summary>
        /// Name of the port given to Initialize.
        /// </summary>
        public string PortName => serialPort.PortName;

        /// <summary>
        /// Byte that replaces a received byte with a parity error. Mono does not implement the
        /// replacement, there the value is only kept.
        /// </summary>
        public byte ParityReplace
        {
            get
            {
                return parityReplace;
            }
            set
            {
                parityReplace = value;
                try
                {
                    serialPort.ParityReplace = value;
                }
                catch (NotImplementedException)
                {
                }
            }
        }

        /// <summary>
        /// Count of received bytes waiting to be read.
        /// </summary>
        public int BytesToRead => serialPort.BytesToRead;

        /// <summary>
        /// Sets the port's line settings; the port must be closed.
        /// </summary>
        public void Initialize(string portName, int baudRate, ParityBit parity, int dataBits, int stopBits, HandShakeMode handShake, int readBufferSize, int writeTimeout, int readTimeout)
        {
            serialPort.PortName = portName;
            serialPort.BaudRate = baudRate;
            serialPort.Parity = (Parity)parity;
            serialPort.DataBits = dataBits;
            serialPort.StopBits = stopBits == 2 ? StopBits.Two : StopBits.One;
            serialPort.Handshake = handShake == HandShakeMode.XonXoff ? Handshake.XOnXOff
                                 : handShake == HandShakeMode.RtsCts ? Handshake.RequestToSend
                                 : Handshake.None;
            if (readBufferSize > 0)
            {
                serialPort.ReadBufferSize = readBufferSize;
            }

            serialPort.WriteTimeout = writeTimeout;
            serialPort.ReadTimeout = readTimeout;
        }

        /// <summary>
        /// Opens the port and starts watching it for received data.
        /// </summary>
        public void Open()
        {
            serialPort.Open();
            reading = true;
            readThread = new Thread(WatchPort) { IsBackground = true, Name = "SerialComPort " + serialPort.PortName };
            readThread.Start();
        }

        /// <summary>
        /// Stops watching and closes the port.
        /// </summary>
        public void Close()
        {
            reading = false;
            if (readThread != null && readThread != Thread.CurrentThread)
            {
                readThread.Join();
            }

            readThread = null;
            serialPort.Close();
        }

        /// <summary>
        /// Read waiting bytes from the port.
        /// </summary>
        public int Read(byte[] buffer, int offset, int count)
        {
            return serialPort.Read(buffer, offset, count);
        }

        /// <summary>
        /// Write to port.
        /// </summary>
        public void Write(byte[] buffer, int offset, int count)
        {
            serialPort.Write(buffer, offset, count);
        }

        /// <summary>
        /// Begin write to async port.
        /// </summary>
        public IAsyncResult BeginWrite(byte[] buffer, int offset, int count, AsyncCallback callback, object state)
        {
            return serialPort.BaseStream.BeginWrite(buffer, offset, count, callback, state);
        }

        /// <summary>
        /// End write to port.
        /// </summary>
        public void EndWrite(IAsyncResult asyncResult)
        {
            serialPort.BaseStream.EndWrite(asyncResult);
        }

        /// <summary>
        /// Closes the port and releases it.
        /// </summary>
        public void Dispose()
        {
            if (serialPort.IsOpen)
            {
                Close();
            }

            serialPort.Dispose();
        }

        /// <summary>
        /// Raises DataReceived while bytes wait, until the port is closed or fails.
        /// </summary>
        private void WatchPort()
        {
            while (reading)
            {
                int waiting;
                try
                {
                    waiting = serialPort.BytesToRead;
                }
                catch (Exception ex) when (ex is IOException || ex is InvalidOperationException)
                {
                    if (reading)
                    {
                        Logger.LogError(ex);
                        reading = false;
                        DeviceUnplugged?.Invoke(this, new DeviceUnpluggedEventArgs(serialPort.PortName));
                    }

                    return;
                }

                if (waiting <= 0)
                {
                    Thread.Sleep(PollInterval);
                    continue;
                }

                try
                {
                    DataReceived?.Invoke(this, null);
                }
                catch (Exception ex)
                {
                    // The link has logged it already; the port stays watched.
                    Logger.LogError(ex);
                }
            }
        }
    }
}
