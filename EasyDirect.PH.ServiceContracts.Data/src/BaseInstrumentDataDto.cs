using System;
using System.Runtime.Serialization;

namespace EasyDirect.PH.ServiceContracts.DataContracts
{
    /// <summary>
    /// A base class defining the instrument data, which is persisted for every instrument sample.
    /// </summary>
    [KnownType(typeof(PhBaseInstrumentDataDto))]
    [KnownType(typeof(MeasurementInstrumentDataDto))]
    [KnownType(typeof(CalibrationInstrumentDataDto))]
    [KnownType(typeof(MultiMethodMeasurementDataDto))]
    [KnownType(typeof(MultiMethodCalibrationDataDto))]
    [KnownType(typeof(VerificationInstrumentDataDto))]

    [Serializable]
    [DataContract]
    public abstract class BaseInstrumentDataDto
    {
        /// <summary>
        /// Gets or sets the Unique Id of each instrument data.
        /// </summary>
        [DataMember]
        public Guid InstrumentDataId { get; set; }

        /// <summary>
        /// Gets or sets the Unique id of an instrument
        /// </summary>
        [DataMember]
        public Guid InstrumentId { get; set; }

        /// <summary>
        /// Gets or sets the current date and time of a PC
        /// </summary>
        [DataMember]
        public DateTime PcDateTime { get; set; }
    }
}
