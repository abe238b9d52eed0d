/*
 * Holds the measurement record fields shared by pH instrument data types, as a data contract built
 * on BaseInstrumentDataDto. Being abstract, it is only ever sent as one of its derived classes.
 * Every property is marked DataMember, so all of them are part of the serialized contract. They
 * are plain auto-properties with no checks, so any value, including null, passes through
 * unchanged.
 */
using System.Runtime.Serialization;
using EasyDirect.Common.Enums;

namespace EasyDirect.PH.ServiceContracts.DataContracts
{
    [DataContract]
    public abstract class PhBaseInstrumentDataDto : BaseInstrumentDataDto
    {
        [DataMember]
        public MeasurementModes MeasurementMode { get; set; }

        [DataMember]
        public MeasurementTypes MeasurementType { get; set; }

        [DataMember]
        public System.Guid ChildInstrumentDataId { get; set; }

        [DataMember]
        public System.DateTime MeasurementDateTime { get; set; }

        [DataMember]
        public string IonType { get; set; }

        [DataMember]
        public string SensorId { get; set; }

        [DataMember]
        public string SensorSerialNumber { get; set; }

        [DataMember]
        public string InstrumentIdentifier { get; set; }

        [DataMember]
        public string InstrumentSerialNumber { get; set; }

        [DataMember]
        public string InstrumentType { get; set; }

        [DataMember]
        public string UserId { get; set; }

        [DataMember]
        public string EndpointFormat { get; set; }

        [DataMember]
        public string EndpointCriteria { get; set; }

        [DataMember]
        public string EndpointInterval { get; set; }

        /// <summary>
        /// Temperature, like IonCharge and MolarMass, is carried as text rather than a number.
        /// Nothing here parses or validates it, and TemperatureUnit travels separately to give it
        /// meaning.
        /// </summary>
        [DataMember]
        public string Temperature { get; set; }

        [DataMember]
        public string TemperatureUnit { get; set; }

        [DataMember]
        public string TemperatureCaptureMode { get; set; }

        [DataMember]
        public string Status { get; set; }

        [DataMember]
        public string MethodId { get; set; }

        [DataMember]
        public string IonCharge { get; set; }

        [DataMember]
        public string MolarMass { get; set; }
    }
}
