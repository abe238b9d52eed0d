/*
 * Describes a USB connection by vendor id, product id and device path, as a data contract derived
 * from ConnectionSettingsDto.
 */
using EasyDirect.Common.Enums;
using System.Runtime.Serialization;

namespace EasyDirect.PH.ServiceContracts.DataContracts
{
    [DataContract]
    public class UsbSettingsDto : ConnectionSettingsDto
    {
        public UsbSettingsDto()
        {
            // Fixes the interface type to Usb at construction so callers need not set it.
            ConnectionType = HardwareInterfaceTypes.Usb;
        }

        [DataMember]
        public int ProductId { get; set; }

        [DataMember]
        public int VendorId { get; set; }

        [DataMember]
        public string DevicePath { get; set; }
    }
}
