/*
 * Describes a serial COM connection as a data contract derived from ConnectionSettingsDto, with
 * the port name, baud rate and framing options.
 */
using EasyDirect.Common.Enums;
using System.Runtime.Serialization;

namespace EasyDirect.PH.ServiceContracts.DataContracts
{
    [DataContract]
    public class SerialPortSettingsDto : ConnectionSettingsDto
    {
        public SerialPortSettingsDto()
        {
            // Setting ConnectionType here means every newly constructed instance reports the
            // serial interface without the caller setting it.
            ConnectionType = HardwareInterfaceTypes.SerialCom;
        }

        [DataMember]
        public string ComPort { get; set; }

        [DataMember]
        public int BaudRate { get; set; }

        [DataMember]
        public int StopBit { get; set; }

        [DataMember]
        public HandShakeMode HandShakeMode { get; set; }

        [DataMember]
        public ParityBit Parity { get; set; }

        [DataMember]
        public int DataBits { get; set; }
    }
}
