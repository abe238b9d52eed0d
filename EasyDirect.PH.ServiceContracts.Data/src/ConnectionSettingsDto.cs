using System.Runtime.Serialization;
using EasyDirect.Common.Enums;

namespace EasyDirect.PH.ServiceContracts.DataContracts
{
    /// <summary>
    /// Holds information to control the connection of the instrument.
    /// </summary>
    [KnownType(typeof(SerialPortSettingsDto))]
    [KnownType(typeof(EthernetSettingsDto))]
    [KnownType(typeof(UsbSettingsDto))]
    [DataContract]
    public abstract class ConnectionSettingsDto
    {
        private const int DefaultReadTimeout = 5000; // milliseconds
        private const int DefaultWriteTimeout = 5000; // milliseconds

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionSettingsDto"/> class.
        /// </summary>
        protected ConnectionSettingsDto()
        {
            // Both timeouts default to 5000 ms. Derived connection types inherit these values
            // unless the caller overrides them.
            this.ReadTimeout = DefaultReadTimeout;
            this.WriteTimeout = DefaultWriteTimeout;
            // The prefix starts empty rather than null, so string concatenation with a command
            // works without a null check.
            this.CommandPrefix = string.Empty;
        }

        /// <summary>
        /// Gets or sets the connection type of the hardware.
        /// </summary>
        [DataMember]
        public HardwareInterfaceTypes ConnectionType { get; set; }

        /// <summary>
        /// Gets or sets the end of line mode of the instrument.
        /// </summary>
        [DataMember]
        public EnumStringFraming EndOfLine { get; set; }

        /// <summary>
        /// Gets or sets the data mode of the instrument.
        /// </summary>
        [DataMember]
        public DataMode DataMode { get; set; }

        /// <summary>
        /// Gets or sets the write time out of the instrument.
        /// </summary>
        [DataMember]
        public int WriteTimeout { get; set; }

        /// <summary>
        /// Gets or sets the read time out of the instrument.
        /// </summary>
        [DataMember]
        public int ReadTimeout { get; set; }

        /// <summary>
        /// Gets or sets the command prefix.
        /// </summary>
        [DataMember]
        public string CommandPrefix { get; set; }
    }
}
