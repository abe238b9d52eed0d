using System.Runtime.Serialization;
using EasyDirect.Common.Enums;

namespace EasyDirect.PH.ServiceContracts.DataContracts
{
    /// <summary>
    /// Holds network settings information for the instrument.
    /// </summary>
    [DataContract]
    public class EthernetSettingsDto : ConnectionSettingsDto
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EthernetSettingsDto"/> class.
        /// </summary>
        public EthernetSettingsDto()
        {
            // The base constructor runs first and sets the timeouts and prefix, then this sets the
            // type. The ConnectionType setter stays public, so callers can still change it
            // afterwards.
            this.ConnectionType = HardwareInterfaceTypes.Ethernet;
        }

        /// <summary>
        /// Gets or sets the ip address of an instrument.
        /// </summary>
        [DataMember]
        public string IpAddress { get; set; }

        /// <summary>
        /// Gets or sets the port number of an instrument.
        /// </summary>
        [DataMember]
        public string Port { get; set; }

        /// <summary>
        /// Gets or sets the ethernet to select the network.
        /// </summary>
        [DataMember]
        public string SourceEthernetCard { get; set; }
    }
}
