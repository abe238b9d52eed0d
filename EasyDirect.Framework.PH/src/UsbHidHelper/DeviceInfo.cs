using System.Runtime.Serialization;
using EasyDirect.Common.Enums;

namespace EasyDirect.Framework.PH.UsbHidHelper
{
    /// <summary>
    /// Describes one USB HID device found on this machine.
    /// </summary>
    [DataContract]
    public class DeviceInfo
    {
        /// <summary>
        /// Gets or sets the hardware interface of the device.
        /// </summary>
        [DataMember]
        public HardwareInterfaceTypes ConnectionType { get; set; }

        /// <summary>
        /// Gets or sets the text shown for the device in lists.
        /// </summary>
        [DataMember]
        public string DeviceInfoDisplayString { get; set; }

        /// <summary>
        /// Gets or sets the path the device is opened with.
        /// </summary>
        [DataMember]
        public string DevicePath { get; set; }

        /// <summary>
        /// Gets or sets the product name of the device.
        /// </summary>
        [DataMember]
        public string InstrumentName { get; set; }

        /// <summary>
        /// Gets or sets the manufacturer name of the device.
        /// </summary>
        [DataMember]
        public string Manufacturer { get; set; }

        /// <summary>
        /// Gets or sets the USB product id.
        /// </summary>
        [DataMember]
        public int ProductId { get; set; }

        /// <summary>
        /// Gets or sets the serial number of the device.
        /// </summary>
        [DataMember]
        public string SerialNumber { get; set; }

        /// <summary>
        /// Gets or sets the USB vendor id.
        /// </summary>
        [DataMember]
        public int VendorId { get; set; }
    }
}
