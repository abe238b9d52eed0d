// Stand-in for the Windows USB HID device access (HID API over the device path) that the
// USB link talks to. It opens the device path as a plain file, e.g. /dev/hidrawN on Linux, so
// the link's code runs; it knows nothing of HID reports or the Windows device interface. It is
// compiled into EasyDirect.Framework.Communication, whose HardwareLinkFactory creates it.
using EasyDirect.Framework.Communication.HardwareLink;
using System;
using System.IO;
using System.Threading;

namespace EasyDirect.Framework.Communication.Hardware
{
    /// <summary>
    /// USB HID device opened through its device path.
    /// </summary>
    public class Usb : IUsb
    {
        private const int ReportLength = 64;

        private string devicePath;
        private FileStream stream;

        /// <summary>
        /// Raised on the reading thread for each block read from the device.
        /// </summary>
        public event EventHandler<DataReceivedEventArgs> DataReceived;

        /// <summary>
        /// Raised on the reading thread when the device can no longer be read.
        /// </summary>
        public event EventHandler<DeviceUnpluggedEventArgs> DeviceUnplugged;

        /// <summary>
        /// Port open status.
        /// </summary>
        public bool IsOpen => stream != null;

        /// <summary>
        /// Keeps the device path; ids and timeouts are not used by a plain file.
        /// </summary>
        public void Initialize(int productid, int vendorid, string usbdevicePath, int writeTimeout, int readTimeout)
        {
            devicePath = usbdevicePath;
        }

        /// <summary>
        /// Opens the device path and starts reading it.
        /// </summary>
        public void Open()
        {
            stream = new FileStream(devicePath, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
            FileStream opened = stream;
            new Thread(() => ReadDevice(opened)) { IsBackground = true, Name = "Usb " + devicePath }.Start();
        }

        /// <summary>
        /// Closes the device.
        /// </summary>
        public void Close()
        {
            FileStream closing = stream;
            stream = null;
            closing?.Dispose();
        }

        /// <summary>
        /// Write to device.
        /// </summary>
        public void Write(byte[] buffer, int offset, int count)
        {
            stream.Write(buffer, offset, count);
            stream.Flush();
        }

        /// <summary>
        /// Begin write to device.
        /// </summary>
        public void BeginWrite(byte[] buffer, int offset, int count, AsyncCallback callback, object state)
        {
            stream.BeginWrite(buffer, offset, count, callback, state);
        }

        /// <summary>
        /// End write to device.
        /// </summary>
        public void EndWrite(IAsyncResult asyncResult)
        {
            stream.EndWrite(asyncResult);
        }

        /// <summary>
        /// Closes the device.
        /// </summary>
        public void Dispose()
        {
            Close();
        }

        private void ReadDevice(FileStream opened)
        {
            var buffer = new byte[ReportLength];
            try
            {
                int length;
                while ((length = opened.Read(buffer, 0, buffer.Length)) > 0)
                {
                    DataReceived?.Invoke(this, new DataReceivedEventArgs(buffer, length));
                }
            }
            catch (Exception ex) when (ex is IOException || ex is ObjectDisposedException)
            {
            }

            if (stream == opened)
            {
                Close();
                DeviceUnplugged?.Invoke(this, new DeviceUnpluggedEventArgs(devicePath));
            }
        }
    }
}
