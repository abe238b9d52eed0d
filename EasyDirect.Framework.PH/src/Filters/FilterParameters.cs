using EasyDirect.Common.Enums;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EasyDirect.Framework.PH.Filters
{
    /// <summary>
    /// Holds the generic filters together with one fixed measurement type and mode.
    /// </summary>
    [DataContract]
    public class FilterParameters
    {
        /// <summary>
        /// List of generic filters that have to be appled on the instrument data 
        /// </summary>
        [DataMember]
        public IEnumerable<BaseFilterParameter> FilterParmeters { get; set; }

        /// <summary>
        /// Measurement type of a PhBaseInstrumentData instance
        /// </summary>
        [DataMember]
        public MeasurementTypes MeasurementType { get; set; }

        /// <summary>
        /// Measurement mode of a PhBaseInstrumentData instance
        /// </summary>
        [DataMember]
        public MeasurementModes MeasurementMode { get; set; }
    }
}
