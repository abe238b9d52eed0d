using System.Runtime.Serialization;

namespace EasyDirect.PH.ServiceContracts.DataContracts
{
    /// <summary>
    /// Holds MultiMethod calibration data.
    /// </summary>
    [DataContract]
    public class MultiMethodCalibrationDataDto : CalibrationInstrumentDataDto
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MultiMethodCalibrationDataDto" /> class.
        /// </summary>
        public MultiMethodCalibrationDataDto()
        {
            // The base constructor first sets this flag to false, then this constructor sets it to
            // true. The order makes CellConstant read CellConstanstResultmV for every multi-method
            // instance.
            this.IsMultiMethodCalibrationDto = true;
        }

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
        /// Gets or sets ModuleSerialNumber.
        /// </summary>
        [DataMember]
        public string ModuleSerialNumber { get; set; }

        /// <summary>
        /// Gets or sets ModuleType.
        /// </summary>
        [DataMember]
        public string ModuleType { get; set; }

        /// <summary>
        /// Gets or sets Drift.
        /// </summary>
        [DataMember]
        public string Drift { get; set; }
    }
}
