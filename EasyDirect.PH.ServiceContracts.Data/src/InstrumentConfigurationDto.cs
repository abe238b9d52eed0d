using System;
using System.Runtime.Serialization;

namespace EasyDirect.PH.ServiceContracts.DataContracts
{
    /// <summary>
    /// Holds Instrument configuration information
    /// </summary>
    [DataContract]
    public class InstrumentConfigurationDto
    {
        /// <summary>
        /// Gets or sets the InstrumentId.
        /// </summary>
        [DataMember]
        public Guid InstrumentId { get; set; }

        /// <summary>
        /// Gets or sets the created datetime
        /// </summary>
        [DataMember]
        public DateTime CreatedDateTime { get; set; }

        /// <summary>
        /// Gets or sets the connection settings.
        /// </summary>
        [DataMember]
        public ConnectionSettingsDto ConnectionSettings { get; set; }

        /// <summary>
        /// Gets or sets the Instrument Details.
        /// </summary>
        [DataMember]
        public InstrumentDetailsDto Details { get; set; }
    }
}
