/*
 * Connects the program to a USB scanner through an IUsb client. It opens and closes the device
 * using UsbSettings, writes bytes either synchronously or asynchronously, and turns incoming data
 * into events. Incoming data arrives on the client's DataReceived event. Binary mode forwards the
 * raw bytes; other modes go through DoParsing, which collects bytes in a fixed buffer and, at the
 * frame end character, decodes them and passes the text through ProtocolFraming before raising
 * TerminialResponseStringReceived. AsyncSendBytes and SendCallback share the sendDone event, so
 * the caller blocks until the write finishes. Open, close and synchronous write errors are wrapped
 * in EasyDirectException, logged and rethrown; receive and write-completion errors are only
 * logged.
 */
using System;
using System.Linq;
using System.Threading;

using EasyDirect.Common.Enums;
using EasyDirect.Common.Exceptions;
using EasyDirect.Common.Logging;
using EasyDirect.Common.SanityChecks;
using EasyDirect.Framework.Communication.EventArguments;
using EasyDirect.Framework.Communication.Framing;
using EasyDirect.Framework.Communication.Hardware;
using EasyDirect.PH.BusinessObjects;

namespace EasyDirect.Framework.Communication.HardwareLink
{
    /// <summary>
    /// A USB hardware link that sends and receives data to a scanner
    /// </summary>
    internal class UsbHardwareLink : IHardwareLink
    {
        /// <summary>
        /// Incoming byte 0x17 is never stored as-is; DoParsing writes 0x10 in its place in both
        /// framing modes.
        /// </summary>
        private const int Consteapi = 0x17;
        /// <summary>
        /// Holds the bytes of the frame being assembled; its size is fixed at construction from
        /// constBufflen and never changes afterward.
        /// </summary>
        private readonly byte[] receivedData;
        private IUsb usbClient;
        private UsbSettings connectionParameters;
        /// <summary>
        /// Count of valid bytes in receivedData; DoParsing resets it to zero after each emitted
        /// frame or on overflow, and OpenPort resets it before every open.
        /// </summary>
        private int receivedDataLen;
        /// <summary>
        /// Starts unsignaled; the second constructor argument is the spin count, not a timeout, so
        /// Wait in AsyncSendBytes blocks with no time limit until SendCallback sets it.
        /// </summary>
        private ManualResetEventSlim sendDone = new ManualResetEventSlim(false, 2000);
        /// <summary>
        /// Static, so the value is shared by all instances; once an Xml-mode instance sets it to 1
        /// MB, every instance constructed later in the process also gets a 1 MB buffer.
        /// </summary>
        private static int constBufflen = 4096;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="usbSettings">USB settings.</param>
        /// <param name="usbclient">The USB client.</param>
        public UsbHardwareLink(UsbSettings usbSettings, IUsb usbclient)
        {
            // Both arguments must be non-null; the contract check raises EasyDirectFatalException
            // before any field is assigned.
            ContractChecks.Requires<EasyDirectFatalException>(usbSettings != null, "usbSettings is null");
            ContractChecks.Requires<EasyDirectFatalException>(usbclient != null, "usbclient is null");

            this.ConnectionType = HardwareInterfaceTypes.Usb;
            this.usbClient = usbclient;
            this.connectionParameters = usbSettings;
            // Must run before receivedData is allocated below, because the buffer length is read
            // from constBufflen at that moment.
            if (this.connectionParameters.DataMode == DataMode.Xml)
            {
                constBufflen = 1 * 1024 * 1024; // 1 MB
            }

            // Attach a method to be called when there is data waiting in the port's buffer
            this.usbClient.DataReceived += new EventHandler<DataReceivedEventArgs>(this.EventOnDataReceived);
            // Unplug notifications from the client are re-raised through this link's own
            // DeviceUnplugged event.
            this.usbClient.DeviceUnplugged += UsbDeviceUnplugged;
            this.receivedData = new byte[constBufflen];
            this.receivedDataLen = 0;
            // The initial frame comes from the settings' EndOfLine; OpenPort assigns it again so
            // that replaced settings take effect.
            this.ProtocolFraming = new StringFraming { Frame = this.connectionParameters.EndOfLine };
        }

        /// <summary>
        /// Forwards the original sender, so subscribers receive the IUsb client as sender rather
        /// than this link.
        /// </summary>
        private void UsbDeviceUnplugged(object sender, DeviceUnpluggedEventArgs e)
        {
            if (this.DeviceUnplugged != null)
            {
                this.DeviceUnplugged(sender, e);
            }
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="UsbHardwareLink"/> class.
        /// </summary>
        ~UsbHardwareLink()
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
            // Managed cleanup happens only on explicit Dispose; the finalizer path passes false
            // and releases nothing.
            if (disposing)
            {
                if (this.sendDone != null)
                {
                    this.sendDone.Dispose();
                    this.sendDone = null;
                }

                // IsPortOpen is checked before usbClient is set to null below; reversing these
                // blocks would skip the Close call.
                if (this.IsPortOpen)
                {
                    this.usbClient.Close();
                }

                if (this.usbClient != null)
                {
                    this.usbClient.DeviceUnplugged -= UsbDeviceUnplugged;
                    this.usbClient.Dispose();
                    this.usbClient = null;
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
        /// set prior to attempting to open the device.
        /// </summary>
        public ConnectionSettings ConnectionParameters
        {
            get { return this.connectionParameters; }
            set
            {
                // The as cast stores null when given any settings type other than UsbSettings, and
                // later calls that read connectionParameters then fail.
                this.connectionParameters = value as UsbSettings; // we only allow Usb Parameter
            }
        }

        public event EventHandler<DeviceUnpluggedEventArgs> DeviceUnplugged;

        /// <summary>
        /// Gets a value indicating whether the device is open.
        /// </summary>
        public bool IsPortOpen
        {
            get
            {
                // False after Dispose, because Dispose sets usbClient to null.
                return this.usbClient != null && this.usbClient.IsOpen;    
            }
        }

        public event EventHandler<EasyDirect.Framework.Communication.EventArguments.TerminialResponseStringReceivedEventArgs> TerminialResponseStringReceived;
        public event EventHandler<TerminialResponseByteReceivedEventArgs> TerminialResponseByteReceived;

        /// <summary>
        /// Opens the device connection.  The connection parameters has to be set prior to
        /// open the device.  Otherwise, the open will fail.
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
        /// <returns>True if the device is opened, otherwise False</returns>
        public bool OpenPort()
        {
            Exception exception = null;
            var isOpened = false;
            try
            {
                if (this.usbClient == null)
                {
                    return false;
                }

                // An already open device is closed first so that Initialize always runs on a
                // closed client.
                if (this.usbClient.IsOpen)
                {
                    this.ClosePort();
                }

                // Discards any partial frame left from an earlier session so it cannot be prefixed
                // to the first new message.
                this.receivedDataLen = 0;
                this.ProtocolFraming.Frame = this.connectionParameters.EndOfLine;
                // Arguments come from the current settings: product id, vendor id, device path,
                // then write and read timeouts.
                this.usbClient.Initialize(
                                           this.connectionParameters.ProductId,
                                           this.connectionParameters.VendorId,
                                           this.connectionParameters.DevicePath,
                                           this.connectionParameters.WriteTimeout,
                                           this.connectionParameters.ReadTimeout);
                this.usbClient.Open();
                isOpened = this.usbClient.IsOpen;
            }
            catch (UnauthorizedAccessException ex)
            {
                exception = new EasyDirectException("Unable to open device \"" + this.connectionParameters.VendorId.ToString() + "\". Access is denied to the port.", ex);
            }
            catch (ArgumentOutOfRangeException ex)
            {
                // ArgumentOutOfRangeException derives from ArgumentException, so this catch must
                // stay before the ArgumentException catch or it would never be reached.
                exception = new EasyDirectException("Unable to open device \"" + this.connectionParameters.VendorId.ToString() + "\". One or more of the properties for this instance are invalid.", ex);
            }
            catch (ArgumentException ex)
            {
                exception = new EasyDirectException("Unable to open device \"" + this.connectionParameters.VendorId.ToString() + "\". The port name does not begin with \"COM\". - or -The file type of the port is not supported.", ex);
            }
            catch (System.IO.IOException ex)
            {
                exception = new EasyDirectException("Unable to open device \"" + this.connectionParameters.VendorId.ToString() + "\". The port is in an invalid state.", ex);
            }
            catch (InvalidOperationException ex)
            {
                exception = new EasyDirectException("Unable to open device \"" + this.connectionParameters.VendorId.ToString() + "\". The specified port is already open.", ex);
            }
            catch (EasyDirectException ex)
            {
                // An EasyDirectException raised inside the try, for example by ClosePort above, is
                // kept unwrapped and is logged and rethrown below like the others.
                exception = ex;
            }


            // Only exceptions captured by the catches above arrive here; an open that returns
            // false without throwing just makes the method return false.
            if (exception != null)
            {
                Logger.LogError(exception);
                throw exception;
            }

            return isOpened;
        }

        /// <summary>
        /// Closes the device.
        /// </summary>
        /// <returns>True if the device is closed, otherwise False.</returns>
        public bool ClosePort()
        {
            // Closing an absent or already closed device is a no-op and still reports success.
            if (this.usbClient != null && this.usbClient.IsOpen)
            {
                try
                {
                    this.usbClient.Close();
                }
                catch (InvalidOperationException ex)
                {
                    EasyDirectException e = new EasyDirectException("Unable to close device \"" + this.connectionParameters.VendorId.ToString() + "\". The port is in an invalid state.", ex);
                    Logger.LogError(e);
                    throw e;
                }
            }

            // True when there is no client or the client reports it is closed after the attempt.
            return this.usbClient == null || !this.usbClient.IsOpen;
        }

        public bool SendBytes(byte[] data)
        {
            Exception exception = null;
            var retStatus = false;
            // When the device is not open, nothing is written and the method returns false without
            // throwing.
            if (this.IsPortOpen)
            {
                try
                {
                    this.usbClient.Write(data, 0, data.Length);
                    retStatus = true;
                }
                catch (InvalidOperationException ex)
                {
                    exception = new EasyDirectException("Unable to write data to device \"" + this.connectionParameters.VendorId.ToString() + "\". The specified port is not open.", ex);
                }
                catch (ArgumentOutOfRangeException ex)
                {
                    exception = new EasyDirectException("Unable to write data to device \"" + this.connectionParameters.VendorId.ToString() + "\". The offset or count parameters are outside a valid region of the buffer being passed. Either offset or count is less than zero.", ex);
                }
                catch (ArgumentException ex)
                {
                    exception = new EasyDirectException("Unable to write data to device \"" + this.connectionParameters.VendorId.ToString() + "\". Offset plus count is greater than the length of the buffer.", ex);
                }
                catch (TimeoutException ex)
                {
                    // A timeout is logged but not rethrown; retStatus stays false, so the caller
                    // sees false instead of an exception.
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
        /// Sends the bytes to the device in async mode
        /// </summary>
        /// <param name="usbclient">The USB client with which to send the data.</param>
        /// <param name="data">The data to send.</param>
        /// <returns>True if the request was submitted, otherwise False.</returns>
        public bool AsyncSendBytes(IUsb usbclient, byte[] data)
        {
            // Submits the write through the private overload; the wait below only happens if the
            // submission succeeded, otherwise nothing would ever set sendDone.
            bool sendStatus = this.SendBytes(usbclient, data);
            if (sendStatus) 
            {
                // Wait until the write callback has completed
                this.sendDone.Wait();
                // Resetting after the wait re-arms the event, so the next AsyncSendBytes call
                // blocks until its own write completes.
                this.sendDone.Reset();
                return true;
            }
            return false;
        }
       

        private bool SendBytes(IUsb usbclient, byte[] data)
        {
            // Both the client and the data must be non-null; violations raise
            // EasyDirectFatalException before the write.
            ContractChecks.Requires<EasyDirectFatalException>(usbclient != null, "usbclient is null");
            ContractChecks.Requires<EasyDirectFatalException>(data != null, "data is null");

            Exception exception = null;
            var retStatus = false;
            // The open check looks at this link's own usbClient, not at the usbclient argument
            // that performs the write.
            if (this.IsPortOpen)
            {
                try
                {
                    // The state object passed is the usbclient argument.
                    // SendCallback ends the write on the state object.
                    usbclient.BeginWrite(data, 0, data.Length, new AsyncCallback(this.SendCallback), usbclient);
                    retStatus = true;
                }
                catch (System.IO.IOException ex)
                {
                    exception = new EasyDirectException("Unable to write data to device \"" +
                                                        this.connectionParameters.VendorId.ToString() + ":" +
                                                        this.connectionParameters.ProductId.ToString() +
                                                        "\". Attempted an asynchronous write past the end of the stream, or a disk error occurs.",
                                                        ex);
                }
                catch (ArgumentException ex)
                {
                    exception = new EasyDirectException("Unable to write data to device \"" +
                                                        this.connectionParameters.VendorId.ToString() + ":" +
                                                        this.connectionParameters.ProductId.ToString() +
                                                        "\". One or more of the arguments is invalid.",
                                                        ex);
                }
                catch (ObjectDisposedException ex)
                {
                    exception = new EasyDirectException("Unable to write data to device \"" +
                                                        this.connectionParameters.VendorId.ToString() + ":" +
                                                        this.connectionParameters.ProductId.ToString() +
                                                        "\". Methods were called after the stream was closed.",
                                                        ex);
                }
                catch (NotSupportedException ex)
                {
                    exception = new EasyDirectException("Unable to write data to device \"" +
                                                        this.connectionParameters.VendorId.ToString() + ":" +
                                                        this.connectionParameters.ProductId.ToString() +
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
        /// Completes an asynchronous write to the device.
        /// </summary>
        /// <param name="ar">Async result.</param>
        private void SendCallback(IAsyncResult ar)
        {
            Exception exception = null;
            try
            {
                // Recovers the client passed as state by the private SendBytes; EndWrite on it
                // surfaces any error from the asynchronous write.
                IUsb portStream = ar.AsyncState as IUsb;
                portStream.EndWrite(ar); // handle any exceptions that might have occurred
            }
            catch (ArgumentNullException ex)
            {
                exception = new EasyDirectException("Unable to write data to device \"" +
                                                    this.connectionParameters.VendorId.ToString() + ":" +
                                                    this.connectionParameters.ProductId.ToString() +
                                                    "\". AsyncResult is null.",
                                                    ex);
            }
            catch (ArgumentException ex)
            {
                exception = new EasyDirectException("Unable to write data to device \"" +
                                                    this.connectionParameters.VendorId.ToString() + ":" +
                                                    this.connectionParameters.ProductId.ToString() +
                                                    "\". AsyncResult did not originate from a System.IO.Stream.BeginWrite(System.Byte[],System.Int32,System.Int32,System.AsyncCallback,System.Object) method on the current stream.",
                                                    ex);
            }
            catch (System.IO.IOException ex)
            {
                exception = new EasyDirectException("Unable to write data to device \"" +
                                                    this.connectionParameters.VendorId.ToString() + ":" +
                                                    this.connectionParameters.ProductId.ToString() +
                                                    "\". The stream is closed or an internal error has occurred.",
                                                    ex);
            }
            finally
            {
                // Set in finally so the caller waiting in AsyncSendBytes is released whether
                // EndWrite succeeds or throws.
                sendDone.Set(); // complete the wait
            }

            if (exception != null)
            {
                // The failure is only logged on the thread that completed the write.
                Logger.LogError(exception);
            }
        }

        /// <summary>
        /// The method to handle the event when the device sends back data.
        /// </summary>
        /// <param name="sender">The events sender.</param>
        /// <param name="args">The data received event arguments.</param>
        /// <remarks>
        /// We will catch and log the errors below; they are not rethrown on the event thread.
        ///
        ///     InvalidOperationException
        ///     ArgumentOutOfRangeException
        ///     ArgumentException
        ///     TimeoutException
        ///
        /// </remarks>
        private void EventOnDataReceived(object sender, DataReceivedEventArgs args)
        {
            Exception exception = null;
            // Data arriving after ClosePort or Dispose is ignored.
            if (this.usbClient == null || !this.usbClient.IsOpen)
            {
                return;
            }

            try
            {
                if (this.connectionParameters.DataMode == DataMode.Binary)
                {
                    if (this.TerminialResponseByteReceived != null)
                    {
                        // In binary mode the whole ReadBuffer is copied and raised unchanged;
                        // args.Length is used only in the text path below.
                        TerminialResponseByteReceived(this, new TerminialResponseByteReceivedEventArgs(args.ReadBuffer.ToArray(), DateTime.Now));
                    }
                }
                else
                {
                    // Text and Xml modes pass the received bytes and their count to DoParsing,
                    // which assembles frames across calls.
                    DoParsing(args.ReadBuffer.ToArray(), args.Length);
                }
            }
            catch (InvalidOperationException ex)
            {
                exception = new EasyDirectException("Unable to read data from device \"" + this.connectionParameters.VendorId.ToString() + "\". The specified port is not open.", ex);
            }
            catch (ArgumentOutOfRangeException ex)
            {
                exception = new EasyDirectException("Unable to read data from device \"" + this.connectionParameters.VendorId.ToString() + "\". The offset or count parameters are outside a valid region of the buffer being passed. Either offset or count is less than zero.", ex);
            }
            catch (ArgumentException ex)
            {
                exception = new EasyDirectException("Unable to read data from device \"" + this.connectionParameters.VendorId.ToString() + "\". Offset plus count is greater than the length of the buffer.", ex);
            }
            catch (TimeoutException ex)
            {
                exception = new EasyDirectException("Unable to read data from device \"" + this.connectionParameters.VendorId.ToString() + "\". No bytes were available to read.", ex);
            }

            if (exception != null)
            {
                Logger.LogError(exception);
            }
        }

        private void DoParsing(byte[] dataToParse, int len)
        {
            // With a zero frame end character, each accepted byte is decoded and raised as its own
            // string; for example, input A then B gives two events, one for A and one for B.
            if (this.ProtocolFraming.FrameEndChar == 0x00) // means no framing
            {
                for (var i = 0; i < len; i++)
                {
                    byte c = dataToParse[i];
                    // NUL bytes are skipped in this mode and in the framed mode; they never reach
                    // the buffer.
                    if (c != 0x00)
                    {
                        if (c == Consteapi)
                        {
                            this.receivedData[this.receivedDataLen++] = 0x10;
                        }
                        else
                        {
                            this.receivedData[this.receivedDataLen++] = c;
                        }

                        // receivedDataLen is at most 1 here, since it is reset after every byte,
                        // so no overflow check is needed in this branch.
                        var str = this.DoCheckForStringFramingAndReturnString();

                        if (this.TerminialResponseStringReceived != null)
                        {
                            this.TerminialResponseStringReceived(this, new EasyDirect.Framework.Communication.EventArguments.TerminialResponseStringReceivedEventArgs(str, DateTime.Now));
                        }
                        this.receivedDataLen = 0; // indicate that we are done with the receivedDataLen buffer
                    }
                }
            }
            else
            {
                for (var i = 0; i < len; i++)
                {
                    byte c = dataToParse[i];
                    if (c != 0x00)
                    {
                        // When the buffer is full, the partial frame is dropped, and the current
                        // byte and the rest of this chunk are discarded without any event; the
                        // next chunk starts a new frame.
                        if (this.receivedDataLen >= this.receivedData.Length)
                        {
                            this.receivedDataLen = 0;
                            return;
                        }

                        if (c == Consteapi)
                        {
                            this.receivedData[this.receivedDataLen++] = 0x10;
                        }
                        else
                        {
                            this.receivedData[this.receivedDataLen++] = c;
                        }

                        // Compares the incoming byte before the 0x17 substitution; for example,
                        // with a carriage return as end char, the bytes 1, 2 and carriage return
                        // are stored, then decoded as one string and the length is reset to 0.
                        if (c == this.ProtocolFraming.FrameEndChar)
                        {
                            var str = this.DoCheckForStringFramingAndReturnString();

                            if (this.TerminialResponseStringReceived != null)
                            {
                                this.TerminialResponseStringReceived(this, new EasyDirect.Framework.Communication.EventArguments.TerminialResponseStringReceivedEventArgs(str, DateTime.Now));
                            }
                            this.receivedDataLen = 0; // indicate that we are done with the receivedDataLen buffer
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Check for the next message and decode it
        /// </summary>
        private string DoCheckForStringFramingAndReturnString()
        {
            // Xml mode decodes the collected bytes as UTF-8; every other mode uses code page 1252,
            // one character per byte.
            var str = this.ConnectionParameters.DataMode == DataMode.Xml
                          ? System.Text.Encoding.UTF8.GetString(this.receivedData, 0, this.receivedDataLen)
                          : System.Text.Encoding.GetEncoding(1252).GetString(this.receivedData, 0, this.receivedDataLen);
            // Strips 0x11 and NUL characters only at the ends; for example, 0x11 followed by OK
            // and a carriage return becomes OK followed by the carriage return.
            str = str.Trim(Convert.ToChar(0x11), '\0');

            // The framing object makes the final transformation of the decoded text before it is
            // raised to listeners.
            return this.ProtocolFraming.DoParsing(str);
        }

        public bool CheckConnection()
        {
            // Always reports a live connection, without querying the device.
            return true;
        }
    }
}
