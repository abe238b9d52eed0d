using System.Runtime.Serialization;

namespace EasyDirect.PH.ServiceContracts.DataContracts
{
    /// <summary>
    /// Holds MultiMethod measurement data.
    /// </summary>
    [DataContract]
    public class MultiMethodMeasurementDataDto : MeasurementInstrumentDataDto
    {
        /// <summary>
        /// Gets or sets Temperature sensor.
        /// </summary>
        [DataMember]
        public string TemperatureSensor { get; set; }

        /// <summary>
        /// Gets or sets the MethodTypeId.
        /// </summary>
        [DataMember]
        public string MethodTypeId { get; set; }

        /// <summary>
        /// Gets or sets the IncrementType.
        /// </summary>
        [DataMember]
        public string IncrementType { get; set; }

        /// <summary>
        /// Gets or sets the SampleVolume.
        /// </summary>
        [DataMember]
        public string SampleVolume { get; set; }

        /// <summary>
        /// Gets or sets the StandardVolume.
        /// </summary>
        [DataMember]
        public string StandardVolume { get; set; }

        /// <summary>
        /// Gets or sets the StandardConcentration.
        /// </summary>
        [DataMember]
        public string StandardConcentration { get; set; }

        /// <summary>
        /// Gets or sets the VolumePerAddition.
        /// </summary>
        [DataMember]
        public string VolumePerAddition { get; set; }

        /// <summary>
        /// Gets or sets the Salinity.
        /// </summary>
        [DataMember]
        public string Salinity { get; set; }

        /// <summary>
        /// Gets or sets the Calculation1.
        /// </summary>
        [DataMember]
        public string Calculation1 { get; set; }

        /// <summary>
        /// Gets or sets the Calculation2.
        /// </summary>
        [DataMember]
        public string Calculation2 { get; set; }

        /// <summary>
        /// Gets or sets the Calculation3.
        /// </summary>
        [DataMember]
        public string Calculation3 { get; set; }

        /// <summary>
        /// Gets or sets the Calculation4.
        /// </summary>
        [DataMember]
        public string Calculation4 { get; set; }

        /// <summary>
        /// Gets or sets the Calculation5.
        /// </summary>
        [DataMember]
        public string Calculation5 { get; set; }

        /// <summary>
        /// Gets or sets the Calculation6.
        /// </summary>
        [DataMember]
        public string Calculation6 { get; set; }

        /// <summary>
        /// Gets or sets the Calculation7.
        /// </summary>
        [DataMember]
        public string Calculation7 { get; set; }

        /// <summary>
        /// Gets or sets the Calculation8.
        /// </summary>
        [DataMember]
        public string Calculation8 { get; set; }

        /// <summary>
        /// Gets or sets the Calculation9.
        /// </summary>
        [DataMember]
        public string Calculation9 { get; set; }

        /// <summary>
        /// Gets or sets the Calculation10.
        /// </summary>
        [DataMember]
        public string Calculation10 { get; set; }

        /// <summary>
        /// Gets or sets the CheckValueId.
        /// </summary>
        [DataMember]
        public string CheckValueId { get; set; }

        /// <summary>
        /// Gets or sets the BottleId.
        /// </summary>
        [DataMember]
        public string BottleId { get; set; }

        /// <summary>
        /// Gets or sets the SampleType.
        /// </summary>
        [DataMember]
        public string SampleType { get; set; }

        /// <summary>
        /// Gets or sets the SeedVolume.
        /// </summary>
        [DataMember]
        public string SeedVolume { get; set; }

        /// <summary>
        /// Gets or sets the UnitVolume.
        /// </summary>
        [DataMember]
        public string UnitVolume { get; set; }

        /// <summary>
        /// Gets or sets the ElapsedDays.
        /// </summary>
        [DataMember]
        public string ElapsedDays { get; set; }

        /// <summary>
        /// Gets or sets the DissolvedOxygen.
        /// </summary>
        [DataMember]
        public string DissolvedOxygen { get; set; }

        /// <summary>
        /// Gets or sets the O2Depletion.
        /// </summary>
        [DataMember]
        public string O2Depletion { get; set; }

        /// <summary>
        /// Gets or sets the StandardDeviation.
        /// </summary>
        [DataMember]
        public string StandardDeviation { get; set; }

        /// <summary>
        /// Gets or sets the BodValue.
        /// </summary>
        [DataMember]
        public string BodValue { get; set; }

        /// <summary>
        /// Gets or sets the BodUnit.
        /// </summary>
        [DataMember]
        public string BodUnit { get; set; }

        /// <summary>
        /// Gets or sets the ResultLimitStatus.
        /// </summary>
        [DataMember]
        public string ResultLimitStatus { get; set; }

        /// <summary>
        /// Gets or sets the StandardConcentrationUnit.
        /// </summary>
        [DataMember]
        public string StandardConcentrationUnit { get; set; }

        /// <summary>
        /// Gets or sets the SampleConcentration.
        /// </summary>
        [DataMember]
        public string SampleConcentration { get; set; }

        /// <summary>
        /// Gets or sets the SampleConcentrationUnit.
        /// </summary>
        [DataMember]
        public string SampleConcentrationUnit { get; set; }

        /// <summary>
        /// Gets or sets the ModuleSerialNumber.
        /// </summary>
        [DataMember]
        public string ModuleSerialNumber { get; set; }

        /// <summary>
        /// Gets or sets the ModuleType.
        /// </summary>
        [DataMember]
        public string ModuleType { get; set; }

        /// <summary>
        /// Gets or sets the UpperLimit1.
        /// </summary>
        [DataMember]
        public string UpperLimit1 { get; set; }

        /// <summary>
        /// Gets or sets the LowerLimit1.
        /// </summary>
        [DataMember]
        public string LowerLimit1 { get; set; }

        /// <summary>
        /// Gets or sets the UpperLimit2.
        /// </summary>
        [DataMember]
        public string UpperLimit2 { get; set; }

        /// <summary>
        /// Gets or sets the LowerLimit2.
        /// </summary>
        [DataMember]
        public string LowerLimit2 { get; set; }

        /// <summary>
        /// Gets or sets the UpperLimit3.
        /// </summary>
        [DataMember]
        public string UpperLimit3 { get; set; }

        /// <summary>
        /// Gets or sets the LowerLimit3.
        /// </summary>
        [DataMember]
        public string LowerLimit3 { get; set; }

        /// <summary>
        /// Gets or sets the UpperLimit4.
        /// </summary>
        [DataMember]
        public string UpperLimit4 { get; set; }

        /// <summary>
        /// Gets or sets the LowerLimit4.
        /// </summary>
        [DataMember]
        public string LowerLimit4 { get; set; }

        /// <summary>
        /// Gets or sets the UpperLimit5.
        /// </summary>
        [DataMember]
        public string UpperLimit5 { get; set; }

        /// <summary>
        /// Gets or sets the LowerLimit5.
        /// </summary>
        [DataMember]
        public string LowerLimit5 { get; set; }

        /// <summary>
        /// Gets or sets the UpperLimit6.
        /// </summary>
        [DataMember]
        public string UpperLimit6 { get; set; }

        /// <summary>
        /// Gets or sets the LowerLimit6.
        /// </summary>
        [DataMember]
        public string LowerLimit6 { get; set; }

        /// <summary>
        /// Gets or sets the UpperLimit7.
        /// </summary>
        [DataMember]
        public string UpperLimit7 { get; set; }

        /// <summary>
        /// Gets or sets the LowerLimit7.
        /// </summary>
        [DataMember]
        public string LowerLimit7 { get; set; }

        /// <summary>
        /// Gets or sets the UpperLimit8.
        /// </summary>
        [DataMember]
        public string UpperLimit8 { get; set; }

        /// <summary>
        /// Gets or sets the LowerLimit8.
        /// </summary>
        [DataMember]
        public string LowerLimit8 { get; set; }

        /// <summary>
        /// Gets or sets the UpperLimit9.
        /// </summary>
        [DataMember]
        public string UpperLimit9 { get; set; }

        /// <summary>
        /// Gets or sets the LowerLimit9.
        /// </summary>
        [DataMember]
        public string LowerLimit9 { get; set; }

        /// <summary>
        /// Gets or sets the UpperLimit10.
        /// </summary>
        [DataMember]
        public string UpperLimit10 { get; set; }

        /// <summary>
        /// Gets or sets the LowerLimit10.
        /// </summary>
        [DataMember]
        public string LowerLimit10 { get; set; }
    }
}
