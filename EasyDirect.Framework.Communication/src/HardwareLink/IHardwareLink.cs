using EasyDirect.Common.Enums;
using EasyDirect.Framework.Communication.EventArguments;
using EasyDirect.Framework.Communication.Framing;
using EasyDirect.PH.BusinessObjects;
using System;

namespace EasyDirect.Framework.Communication.HardwareLink
{
    /// <summary>
    /// Interface to read and set various propeties of hardware link.
    /// </summary>
    public interface IHardwareLink : IDisposable
    {
        /// <summary>
        /// Device disconnect event
        /// </summary>
        event EventHandler<DeviceUnpluggedEventArgs> DeviceUnplugged;

        /// <summary>
        /// Flag to indicate whether port is open or not.
        /// </summary>
        bool IsPortOpen { get; }

        /// <summary>
        /// Serial,Tcpip,Bluetooth...
        /// </summary>
        HardwareInterfaceTypes ConnectionType
        {
            // Selects which kind of physical link the settings apply to.
            get; set;
        }

        /// <summary>
        /// Connection level settings that depends on hardware.
        /// </summary>
        ConnectionSettings ConnectionParameters
        {
            get; set;
        }

        /// <summary>
        /// Protocol settings as string., etc.
        /// </summary>
        IFraming ProtocolFraming
        {
            // Decides which control characters are added to outgoing data and removed from
            // incoming text.
            get; set;
        }

        /// <summary>
        /// Open port.
        /// </summary>
        bool OpenPort();

        /// <summary>
        /// Close port.
        /// </summary>
        bool ClosePort();

        /// <summary>
        /// Send bytes of data.
        /// </summary>
        bool SendBytes(Byte[] data);

        /// <summary>
        /// Continuous read event with string as data.
        /// </summary>
        event EventHandler<TerminialResponseStringReceivedEventArgs> TerminialResponseStringReceived;

        /// <summary>
        /// Continuous read event with bytes as data.
        /// </summary>
        event EventHandler<TerminialResponseByteReceivedEventArgs> TerminialResponseByteReceived;

        /// <summary>
        /// Check if connection is valid.
        /// </summary>
        bool CheckConnection();
    }
}
