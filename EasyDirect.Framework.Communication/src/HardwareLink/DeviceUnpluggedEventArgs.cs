using System;

namespace EasyDirect.Framework.Communication.HardwareLink
{
    /// <summary>
    /// Arguments class for the event raised when the device behind a link goes away.
    /// </summary>
    public class DeviceUnpluggedEventArgs : EventArgs
    {
        /// <summary>
        /// Identifies the device that went away (port name, device path or IP address), if known.
        /// </summary>
        public string DeviceId
        {
            get;
            private set;
        }

        /// <summary>
        /// Creates arguments for the named device.
        /// </summary>
        /// <param name="deviceId">port name, device path or IP address of the device</param>
        public DeviceUnpluggedEventArgs(string deviceId)
        {
            DeviceId = deviceId;
        }
    }
}
