using System;
using System.IO.Ports;
using System.Text;
using System.Threading;

using EasyDirect.Common.Enums;
using EasyDirect.Common.Exceptions;
using EasyDirect.Common.SanityChecks;
using EasyDirect.Common.Logging;
using EasyDirect.Framework.Communication.EventArguments;
using EasyDirect.Framework.Communication.Framing;
using EasyDirect.Framework.Communication.Hardware;
using EasyDirect.PH.BusinessObjects;

namespace EasyDirect.Framework.Communication.HardwareLink
{
    /// <summary>
    /// A serial hardware link that sends and receives serial data to a scanner
    /// </summary>
    internal class SerialHardwareLink : IHardwareLink
    {
        private const byte ConstParityErrorCharacter = 0x00;
        private readonly byte[] receivedData;
        private ISerialPort serialPort;
        private SerialPortSettings connectionParameters;
        private int receivedDataLen;
        /// <summary>
        /// The event starts unsignalled. AsyncSendBytes blocks on it until SendCallback sets it,
        /// and the 2000 passed here is a spin count, not a timeout.
        /// </summary>
        private ManualResetEventSlim sendDone = new ManualResetEventSlim(false, 2000); // the ManualResetEventSlim class is a lightweight alternative to the ManualResetEvent class when you do not need an event that can be accessed across process boundaries.
        private static int constBufflen = 4096;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="portSettings">Serial port settings.</param>
        /// <param name="serialPortClient">The serial port client.</param>
        public SerialHardwareLink(SerialPortSettings portSettings, ISerialPort serialPortClient)
        {
            ContractChecks.Requires<EasyDirectFatalException>(portSettings != null, "portSettings is null");
            ContractChecks.Requires<EasyDirectFatalException>(serialPortClient != null, "serialPortClient is null");

            this.ConnectionType = HardwareInterfaceTypes.SerialCom;
            this.serialPort = serialPortClient;
            this.connectionParameters = portSettings;
            if (this.connectionParameters.DataMode == DataMode.Xml)
            {
                // Because constBufflen is static, switching it to 1 MB for a UTF-8 link also
                // enlarges the buffer of every link built after this one, including non-UTF-8
                // ones. The size takes effect only through the allocation of receivedData below.
                constBufflen = 1 * 1024 * 1024; // 1 MB
            }

            // Attach a method to be called when there is data waiting in the port's buffer
            this.serialPort.DataReceived += new SerialDataReceivedEventHandler(this.EventOnDataReceived);
            this.serialPort.DeviceUnplugged += SerialPortDeviceUnplugged;
            // The buffer is sized once here and never grows. DoParsing treats reaching its length
            // as an overflow and drops the partial message.
            this.receivedData = new byte[constBufflen];
            this.receivedDataLen = 0;
            // The framing is seeded from the constructor settings. OpenPort resets Frame again, so
            // settings replaced through ConnectionParameters take effect only on the next open.
            this.ProtocolFraming = new StringFraming { Frame = this.connectionParameters.EndOfLine };
        }

        private void SerialPortDeviceUnplugged(object sender, DeviceUnpluggedEventArgs e)
        {
            if (this.DeviceUnplugged != null)
            {
                this.DeviceUnplugged(sender, e);
            }
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="SerialHardwareLink"/> class.
        /// </summary>
        ~SerialHardwareLink()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) below.
            this.Dispose(false);
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) below.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing">
        /// True to release both managed and unmanaged resources; 
        /// false to release only unmanaged resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.sendDone != null)
                {
                    // sendDone is set to null after disposal. A write callback that completes
                    // after Dispose would then fail when it calls Set.
                    this.sendDone.Dispose();
                    this.sendDone = null;
                }

                // The port is closed before it is disposed and before the handler is detached. The
                // DataReceived handler is never detached, so only DeviceUnplugged is removed.
                if (this.IsPortOpen)
                {
                    this.serialPort.Close();
                }

                if (this.serialPort != null)
                {
                    this.serialPort.DeviceUnplugged -= SerialPortDeviceUnplugged;
                    this.serialPort.Dispose();
                    this.serialPort = null;
                }
            }
        }

        /// <summary>
        /// Gets or sets the protocol framing (ie, how to know the incoming buffer is complete and ready to be passed to listeners)
        /// </summary>
        public IFraming ProtocolFraming { get; set; }

        /// <summary>
        /// Gets or sets the type of the connection being used to sent/receive data.
        /// </summary>
        public HardwareInterfaceTypes ConnectionType { get; set; }

        /// <summary>
        /// Gets or sets the connection parameters.  These parameters have to be
        /// set prior to attempting to open the serial port.
        /// </summary>
        public ConnectionSettings ConnectionParameters
        {
            get { return this.connectionParameters; }
            set
            {
                // A value that is not SerialPortSettings becomes null here without any error. Any
                // later member that reads connectionParameters, such as OpenPort, DataMode checks
                // or error messages, will then throw NullReferenceException.
                this.connectionParameters = value as SerialPortSettings; // we only allow SerialPort Parameter
            }
        }

        public event EventHandler<DeviceUnpluggedEventArgs> DeviceUnplugged;

        /// <summary>
        /// Gets a value indicating whether the serial port is open.
        /// </summary>
        public bool IsPortOpen
        {
            get
            {
                return this.serialPort != null && this.serialPort.IsOpen;
            }
        }

        /// <summary>
        /// This passes straight through to serialPort, so it throws NullReferenceException once
        /// Dispose has set serialPort to null.
        /// </summary>
        public byte ParityErrorCharacter
        {
            get
            {
                return this.serialPort.ParityReplace;
            }
            set
            {
                this.serialPort.ParityReplace = value;
            }
        }

        /// <summary>
        /// Event that is fired when data is received resulting in a full "framed" string
        /// </summary>
        public event EventHandler<TerminialResponseStringReceivedEventArgs> TerminialResponseStringReceived;

        /// <summary>
        /// Event that is fired when data is received resulting a string of bytes (not framed)
        /// </summary>
        public event EventHandler<TerminialResponseByteReceivedEventArgs> TerminialResponseByteReceived;

        /// <summary>
        /// Event that is fired when a communication buffer overflow has occurred 
        /// </summary>
        public event EventHandler CommBufferOverflow;

        /// <summary>
        /// Opens the serial port connection.  The connection parameters has to be set prior to
        /// open the port.  Otherwise, the open will fail.
        /// </summary>
        /// <remarks>
        /// 1.  The open will throws below exceptions but this method will capture them and log the error and
        ///     throw EasyDirectException.
        ///     
        ///     UnauthorizedAccessException
        ///     ArgumentOutOfRangeException
        ///     ArgumentException
        ///     IOException
        ///     InvalidOperationException
        /// </remarks>
        /// <returns>True if the serial port is opened, otherwise False</returns>
        public bool OpenPort()
        {
            Exception exception = null;
            var isOpened = false;
            try
            {
                if (this.serialPort == null)
                {
                    return false;
                }

                if (this.serialPort.IsOpen)
                {
                    // Reopening an already open port closes it first, so the new settings always
                    // go through Initialize before Open.
                    this.ClosePort();
                }

                // Reopening discards any partial message left from the previous connection, so old
                // bytes are never joined to new ones.
                this.receivedDataLen = 0;
                this.ProtocolFraming.Frame = this.connectionParameters.EndOfLine;
                // Parity errors are reported as the byte 0x00. DoParsing drops bytes below 0x20
                // other than CR and LF, so these bytes never reach a framed message.
                this.ParityErrorCharacter = ConstParityErrorCharacter;
                this.serialPort.Initialize(
                                           this.connectionParameters.ComPort,
                                           this.connectionParameters.BaudRate,
                                           this.connectionParameters.Parity,
                                           this.connectionParameters.DataBits,
                                           this.connectionParameters.StopBit,
                                           this.connectionParameters.HandShakeMode,
                                           0,
                                           this.connectionParameters.WriteTimeout,
                                           this.connectionParameters.ReadTimeout);
                this.serialPort.Open();
                isOpened = this.serialPort.IsOpen;
            }
            catch (UnauthorizedAccessException ex)
            {
                exception = new EasyDirectException("Unable to open port \"" + this.connectionParameters.ComPort + "\". Access is denied to the port.", ex);
            }
            catch (ArgumentOutOfRangeException ex)
            {
                exception = new EasyDirectException("Unable to open port \"" + this.connectionParameters.ComPort + "\". One or more of the properties for this instance are invalid.", ex);
            }
            catch (ArgumentException ex)
            {
                exception = new EasyDirectException("Unable to open port \"" + this.connectionParameters.ComPort + "\". The port name does not begin with \"COM\". - or -The file type of the port is not supported.", ex);
            }
            catch (System.IO.IOException ex)
            {
                exception = new EasyDirectException("Unable to open port \"" + this.connectionParameters.ComPort + "\". The port is in an invalid state.", ex);
            }
            catch (InvalidOperationException ex)
            {
                exception = new EasyDirectException("Unable to open port \"" + this.connectionParameters.ComPort + "\". The specified port is already open.", ex);
            }
            catch (EasyDirectException ex)
            {
                exception = ex;
            }

            if (exception != null)
            {
                Logger.LogError(exception);
                // Every handled failure is logged and then rethrown, so OpenPort returns false
                // only when serialPort is null or the port does not report open after Open.
                throw exception;
            }

            return isOpened;
        }

        /// <summary>
        /// Closes the serial port.
        /// </summary>
        /// <returns>True if the port is closed, otherwise False.</returns>
        public bool ClosePort()
        {
            if (serialPort != null && this.serialPort.IsOpen)
            {
                try
                {
                    this.serialPort.Close();
                }
                catch (InvalidOperationException ex)
                {
                    EasyDirectException e = new EasyDirectException("Unable to close port \"" + this.serialPort.PortName + "\". The port is in an invalid state.", ex);
                    Logger.LogError(e);
                    throw e;
                }
            }

            // The port counts as closed when it no longer exists as well as when it exists but is
            // not open.
            return serialPort == null || !this.serialPort.IsOpen;
        }

        public bool SendBytes(byte[] data)
        {
            Exception exception = null;
            var retStatus = false;
            if (this.IsPortOpen)
            {
                try
                {
                    // This is a blocking write. A null data throws NullReferenceException here,
                    // and it is not wrapped like the exceptions caught below.
                    this.serialPort.Write(data, 0, data.Length);
                    retStatus = true;
                }
                catch (InvalidOperationException ex)
                {
                    exception = new EasyDirectException("Unable to write data to port \"" + this.serialPort.PortName + "\". The specified port is not open.", ex);
                }
                catch (ArgumentOutOfRangeException ex)
                {
                    exception = new EasyDirectException("Unable to write data to port \"" + this.serialPort.PortName + "\". The offset or count parameters are outside a valid region of the buffer being passed. Either offset or count is less than zero.", ex);
                }
                catch (ArgumentException ex)
                {
                    exception = new EasyDirectException("Unable to write data to port \"" + this.serialPort.PortName + "\". Offset plus count is greater than the length of the buffer.", ex);
                }
                catch (TimeoutException ex)
                {
                    // A write timeout is only logged and is not rethrown, so the caller sees false
                    // with no exception.
                    Logger.LogError(ex);
                }

                if (exception != null)
                {
                    Logger.LogError(exception);
                    throw exception;
                }
            }

            return retStatus;
        }

        /// <summary>
        /// Sends the bytes to the serial port in async mode
        /// </summary>
        /// <param name="serialPortClient">The serial port client with which to send the data.</param>
        /// <param name="data">The data to send.</param>
        /// <returns>True if the request was submitted, otherwise False.</returns>
        public bool AsyncSendBytes(ISerialPort serialPortClient, byte[] data)
        {
            // A false result means the port was not open. In that case nothing was queued and no
            // wait takes place.
            bool sendStatus = this.SendBytes(serialPortClient, data);
            if (sendStatus) 
            {
                // Wait until the write callback has completed
                this.sendDone.Wait();
                // The event is reset here so that the next AsyncSendBytes waits for its own write
                // and not for an earlier completion.
                this.sendDone.Reset();
                return true;
            }
            return false;
        }
       

        private bool SendBytes(ISerialPort serialPortClient, byte[] data)
        {
            ContractChecks.Requires<EasyDirectFatalException>(serialPortClient != null, "serialPortClient is null");
            ContractChecks.Requires<EasyDirectFatalException>(data != null, "data is null");

            Exception exception = null;
            var retStatus = false;
            if (this.IsPortOpen)
            {
                try
                {
                    // The write goes out on serialPortClient, but the state object is
                    // this.serialPort. SendCallback calls EndWrite on that state object, so the
                    // two should be the same port.
                    serialPortClient.BeginWrite(data, 0, data.Length, new AsyncCallback(this.SendCallback), this.serialPort);
                    retStatus = true;
                }
                catch (System.IO.IOException ex)
                {
                    exception = new EasyDirectException("Unable to write data to port \"" +
                                                        this.serialPort.PortName + ":" +
                                                        this.connectionParameters.BaudRate.ToString() +
                                                        "\". Attempted an asynchronous write past the end of the stream, or a disk error occurs.",
                                                        ex);
                }
                catch (ArgumentException ex)
                {
                    exception = new EasyDirectException("Unable to write data to port \"" +
                                                        this.serialPort.PortName + ":" +
                                                        this.connectionParameters.BaudRate.ToString() +
                                                        "\". One or more of the arguments is invalid.",
                                                        ex);
                }
                catch (ObjectDisposedException ex)
                {
                    exception = new EasyDirectException("Unable to write data to port \"" +
                                                        this.serialPort.PortName + ":" +
                                                        this.connectionParameters.BaudRate.ToString() +
                                                        "\". Methods were called after the stream was closed.",
                                                        ex);
                }
                catch (NotSupportedException ex)
                {
                    exception = new EasyDirectException("Unable to write data to port \"" +
                                                        this.serialPort.PortName + ":" +
                                                        this.connectionParameters.BaudRate.ToString() +
                                                        "\". The current Stream implementation does not support the write operation.",
                                                        ex);
                }

                if (exception != null)
                {
                    Logger.LogError(exception);
                    throw exception;
                }
            }

            return retStatus;
        }

        /// <summary>
        /// Completes an asynchronous write to the serial port.
        /// </summary>
        /// <param name="ar">Async result.</param>
        private void SendCallback(IAsyncResult ar)
        {
            Exception exception = null;
            try
            {
                ISerialPort portStream = ar.AsyncState as ISerialPort;
                portStream.EndWrite(ar); // handle any exceptions that might have occurred
                sendDone.Set(); // complete the wait
            }
            catch (ArgumentNullException ex)
            {
                exception = new EasyDirectException("Unable to write data to serial port \"" +
                                                    this.connectionParameters.ComPort + ":" +
                                                    this.connectionParameters.BaudRate.ToString() +
                                                    "\". AsyncResult is null.",
                                                    ex);
            }
            catch (ArgumentException ex)
            {
                exception = new EasyDirectException("Unable to write data to serial port \"" +
                                                    this.connectionParameters.ComPort + ":" +
                                                    this.connectionParameters.BaudRate.ToString() +
                                                    "\". AsyncResult did not originate from a System.IO.Stream.BeginWrite(System.Byte[],System.Int32,System.Int32,System.AsyncCallback,System.Object) method on the current stream.",
                                                    ex);
            }
            catch (System.IO.IOException ex)
            {
                exception = new EasyDirectException("Unable to write data to serial port \"" +
                                                    this.connectionParameters.ComPort + ":" +
                                                    this.connectionParameters.BaudRate.ToString() +
                                                    "\". The stream is closed or an internal error has occurred.",
                                                    ex);
            }

            if (exception != null)
            {
                Logger.LogError(exception);
                // The failure is only logged on the thread that completed the write, and sendDone
                // is signalled so the waiting caller is released.
                sendDone.Set();
            }
        }

        /// <summary>
        /// The method to handle the event when the device sends back data.
        /// </summary>
        /// <param name="sender">The events sender.</param>
        /// <param name="e">The serial port event arguments.</param>
        /// <remarks>
        /// 1.  The event which is fired whenever there is incoming data to the serial port.  Note we will 
        ///     read all data available from the port.  It is possible for DataReceived event not to be fired
        ///     for every character response from the device.  I.e. while we are reading, there is additional
        ///     characters coming in but we will be able to read them in this call.
        /// 
        /// 2.  We will catch and log the errors below; they are not rethrown on the event thread.
        ///
        ///     InvalidOperationException
        ///     ArgumentOutOfRangeException
        ///     ArgumentException
        ///     TimeoutException
        ///
        /// </remarks>
        private void EventOnDataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            Exception exception = null;
            if (this.serialPort == null || !this.serialPort.IsOpen)
            {
                return;
            }

            try
            {
                // The port reads everything that is buffered at this moment. Bytes that arrive
                // during the read are picked up by a later event, and they may be delivered here
                // too if one event covers several arrivals.
                var bytesToRead = this.serialPort.BytesToRead;
                var get = new byte[bytesToRead];

                var receivedLen = this.serialPort.Read(get, 0, bytesToRead);
                if (this.connectionParameters.DataMode == DataMode.Binary)
                {
                    if (this.TerminialResponseByteReceived != null)
                    {
                        // In byte mode the raw chunk goes to listeners as it arrived, with no
                        // framing and no buffering, so one device message can span several events.
                        this.TerminialResponseByteReceived(this, new TerminialResponseByteReceivedEventArgs(get, DateTime.Now));
                    }
                }
                else
                {
                    // receivedLen can be smaller than the array length, so only that many bytes
                    // are parsed.
                    this.DoParsing(get, (uint)receivedLen);
                }
            }
            catch (InvalidOperationException ex)
            {
                exception = new EasyDirectException("Unable to read data from port \"" + this.connectionParameters.ComPort + "\". The specified port is not open.", ex);
            }
            catch (ArgumentOutOfRangeException ex)
            {
                exception = new EasyDirectException("Unable to read data from port \"" + this.connectionParameters.ComPort + "\". The offset or count parameters are outside a valid region of the buffer being passed. Either offset or count is less than zero.", ex);
            }
            catch (ArgumentException ex)
            {
                exception = new EasyDirectException("Unable to read data from port \"" + this.connectionParameters.ComPort + "\". Offset plus count is greater than the length of the buffer.", ex);
            }
            catch (TimeoutException ex)
            {
                exception = new EasyDirectException("Unable to read data from port \"" + this.connectionParameters.ComPort + "\". No bytes were available to read.", ex);
            }

            if (exception != null)
            {
                Logger.LogError(exception);
            }
        }

        private void DoParsing(byte[] dataToParse, uint len)
        {
            for (uint i = 0; i < len; i++)
            {
                byte c = dataToParse[i];
                // Control bytes below 0x20 are dropped except CR and LF. For example, a chunk of
                // 41 00 42 0D stores 41 42 0D.
                if ((c >= 0x20) || (c == char.ConvertFromUtf32(0x0D)[0]) || (c == char.ConvertFromUtf32(0x0A)[0]))
                {
                    // An overflow discards everything buffered and the rest of this chunk, and
                    // listeners get CommBufferOverflow instead of a message. With a 4096-byte
                    // buffer, the 4097th byte before an end marker triggers it.
                    if (this.receivedDataLen >= this.receivedData.Length)
                    {
                        if (this.CommBufferOverflow != null)
                        {
                            this.CommBufferOverflow(this, EventArgs.Empty);
                        }

                        this.receivedDataLen = 0;
                        return;
                    }

                    this.receivedData[this.receivedDataLen++] = c; // whatever the str is, we need to convert to byte      
                    // Only the last character of the frame ends a message. The end byte is kept in
                    // the buffer, so the framing parser receives it.
                    if (c == this.ProtocolFraming.FrameEndChar)
                    {
                        var str = this.DoCheckForStringFramingAndReturnString();

                        if (this.TerminialResponseStringReceived != null)
                        {
                            this.TerminialResponseStringReceived(this, new TerminialResponseStringReceivedEventArgs(str, DateTime.Now));
                        }

                        // The buffer is reset after listeners return, so a handler must not rely
                        // on receivedData staying intact afterwards.
                        this.receivedDataLen = 0; // indicate that we are done with the receivedDataLen buffer
                    }
                }
            }
        }

        /// <summary>
        /// Check for the next message and decode it
        /// </summary>
        private string DoCheckForStringFramingAndReturnString()
        {
            // Non-UTF-8 modes decode as code page 1252, one byte per character. Multi-byte UTF-8
            // text decoded that way would come out garbled.
            var str = this.ConnectionParameters.DataMode == DataMode.Xml
                          ? Encoding.UTF8.GetString(this.receivedData, 0, this.receivedDataLen)
                          : Encoding.GetEncoding(1252).GetString(this.receivedData, 0, this.receivedDataLen);
            return this.ProtocolFraming.DoParsing(str);
        }

        public bool CheckConnection()
        {
            // This always returns true and does not touch the port.
            return true;
        }
    }
}
