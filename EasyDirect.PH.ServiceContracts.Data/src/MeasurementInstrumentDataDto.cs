using System.Runtime.Serialization;

namespace EasyDirect.PH.ServiceContracts.DataContracts
{
    /// <summary>
    /// Holds measurement data
    /// </summary>
    [DataContract]
    public class MeasurementInstrumentDataDto : PhBaseInstrumentDataDto
    {
        /// <summary>
        /// Gets or sets the sample id.
        /// </summary>
        [DataMember]
        public string SampleId { get; set; }

        /// <summary>
        /// Gets or sets the result data in mV.
        /// </summary>
        [DataMember]
        public string ResultInmV { get; set; }

        /// <summary>
        /// Gets or sets the result data in unit for mV.
        /// </summary>
        [DataMember]
        public string ResultInmVUnit { get; set; }

        /// <summary>
        /// Gets or sets the result.
        /// </summary>
        [DataMember]
        public string Result { get; set; }

        /// <summary>
        /// Gets or sets the result unit.
        /// </summary>
        [DataMember]
        public string ResultUnit { get; set; }

        /// <summary>
        /// Gets or sets the last calibration.
        /// </summary>
        [DataMember]
        public string LastCalibration { get; set; }

        /// <summary>
        /// Gets or sets the offset value for relative mV.
        /// </summary>
        [DataMember]
        public string OffsetForRelmV { get; set; }

        /// <summary>
        /// Gets or sets the reference temperature.
        /// </summary>
        [DataMember]
        public string ReferenceTemperature { get; set; }

        /// <summary>
        /// Gets or sets the reference temperature unit.
        /// </summary>
        [DataMember]
        public string ReferenceTemperatureUnit { get; set; }

        /// <summary>
        /// Gets or sets the barometric pressure.
        /// </summary>
        [DataMember]
        public string BarometricPressure { get; set; }

        /// <summary>
        /// Gets or sets the barometric unit.
        /// </summary>
        [DataMember]
        public string BarometricUnit { get; set; }

        /// <summary>
        /// Gets or sets the barometric compensation.
        /// </summary>
        [DataMember]
        public string BarometricCompensation { get; set; }

        /// <summary>
        /// Gets or sets the temperature correction.
        /// </summary>
        [DataMember]
        public string TemperatureCorrection { get; set; }

        /// <summary>
        /// Gets or sets the resistivity.
        /// </summary>
        [DataMember]
        public string Resistivity { get; set; }

        /// <summary>
        /// Gets or sets the total dissolved solids factor.
        /// </summary>
        [DataMember]
        public string TdsFactor { get; set; }

        /// <summary>
        /// Gets or sets the icumsa value.
        /// </summary>
        [DataMember]
        public string Icumsa { get; set; }

        /// <summary>
        /// Gets or sets the conductivity for used water.
        /// </summary>
        [DataMember]
        public string ConductivityUsedWater { get; set; }

        /// <summary>
        /// Gets or sets the current result limit status.
        /// </summary>
        [DataMember]
        public string LimitStatus { get; set; }

        /// <summary>
        /// Gets or sets the calibration remainder.
        /// </summary>
        [DataMember]
        public string CalibrationRemainder { get; set; }

        /// <summary>
        /// Gets or sets the upper limit of a veirable.
        /// </summary>
        [DataMember]
        public string UpperLimit { get; set; }

        /// <summary>
        /// Gets or sets the lower limit of a veirable.
        /// </summary>
        [DataMember]
        public string LowerLimit { get; set; }

        /// <summary>
        /// Gets or sets whether the result is within the upper and lower limit.
        /// </summary>
        [DataMember]
        public string ResultLimit { get; set; }

        /// <summary>
        /// Gets or sets whether the upper limitis enabled or not.
        /// </summary>
        [DataMember]
        public bool IsUpperLimitEnabled { get; set; }

        /// <summary>
        /// Gets or sets whether the lower limitis enabled or not.
        /// </summary>
        [DataMember]
        public bool IsLowerLimitEnabled { get; set; }

        /// <summary>
        /// Gets or sets the interval time.
        /// </summary>
        [DataMember]
        public string IntervalTime { get; set; }

        /// <summary>
        /// Gets or sets the interval index.
        /// </summary>
        [DataMember]
        public string IntervalIndex { get; set; }

        /// <summary>
        /// Gets or sets the used cell constant.
        /// </summary>
        [DataMember]
        public string UsedCellConstant { get; set; }

        /// <summary>
        /// Gets or sets the sample comment.
        /// </summary>
        [DataMember]
        public string SampleComment { get; set; }

        /// <summary>
        /// Gets or sets the temperature correction factor.
        /// </summary>
        [DataMember]
        public string TemperatureCorrectionFactor { get; set; } 
    }
}
