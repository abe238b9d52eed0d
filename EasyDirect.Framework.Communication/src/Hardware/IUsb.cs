using EasyDirect.Framework.Communication.HardwareLink;
using System;

namespace EasyDirect.Framework.Communication.Hardware
{
    /// <summary>
    /// Interface to test USB client
    /// </summary>
    public interface IUsb : IDisposable
    {
        /// <summary>
        /// Data received event
        /// </summary>
        event EventHandler<DataReceivedEventArgs> DataReceived;

        /// <summary>
        /// Device disconnect event.
        /// </summary>
        event EventHandler<DeviceUnpluggedEventArgs> DeviceUnplugged;

        /// <summary>
        /// Port open status.
        /// </summary>
        bool IsOpen
        {
            // Reflects whether Open has succeeded and Close has not yet been called.
            get;
        }

        /// <summary>
        /// Initialize usb 
        /// </summary>
        void Initialize(int productid, int vendorid, string usbdevicePath, int writeTimeout, int readTimeout);

        /// <summary>
        /// Open usb port
        /// </summary>
        void Open();

        /// <summary>
        /// Close usb port.
        /// </summary>
        void Close();

        /// <summary>
        /// Write to port.
        /// </summary>
        void Write(byte[] buffer, int offset, int count);

        /// <summary>
        /// Begin write to async port.
        /// </summary>
        void BeginWrite(byte[] buffer, int offset, int count, AsyncCallback callback, object state);

        /// <summary>
        /// end write to port.
        /// </summary>
        void EndWrite(IAsyncResult asyncResult);
    }
}
