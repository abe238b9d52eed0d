using System.Runtime.Serialization;

namespace EasyDirect.PH.ServiceContracts.DataContracts
{
    /// <summary>
    /// Holds calibration data
    /// </summary>
    [DataContract]
    public class CalibrationInstrumentDataDto : PhBaseInstrumentDataDto
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CalibrationInstrumentDataDto"/> class.
        /// </summary>
        public CalibrationInstrumentDataDto()
        {
            // Plain calibrations default to false; MultiMethodCalibrationDataDto sets true in its
            // constructor, which runs after this one. CellConstant and CellConstantUnit switch on
            // this flag.
            IsMultiMethodCalibrationDto = false;
        }

        /// <summary>
        /// Gets or sets stability
        /// </summary>
        [DataMember]
        public string Stability { get; set; }

        /// <summary>
        /// Gets or sets standard
        /// </summary>
        [DataMember]
        public string Standard { get; set; }

        /// <summary>
        /// Gets or sets Standard Unit.
        /// </summary>
        [DataMember]
        public string StandardUnit { get; set; }

        /// <summary>
        /// Gets or sets calibration Modes
        /// </summary>
        [DataMember]
        public string CalibrationMode { get; set; }

        /// <summary>
        /// Gets or sets conductivity constant.
        /// </summary>
        [DataMember]
        public string ConductivityConstant { get; set; }

        /// <summary>
        /// Gets or sets whether MultiMethodCalibration.
        /// </summary>
        [DataMember]
        public bool IsMultiMethodCalibrationDto { get; set; }

        /// <summary>
        /// Gets CellConstant.
        /// </summary>
        public string CellConstant
        {
            get
            {
                // Multi-method calibrations report the cell constant in CellConstanstResultmV
                // rather than ConductivityConstant, so this flag picks which member is read.
                if (IsMultiMethodCalibrationDto)
                {
                    // This getter has no DataMember attribute and is never serialized. It is
                    // recomputed from the flag on the receiving side.
                    return CellConstanstResultmV;
                }

                return ConductivityConstant;
            }
        }

        /// <summary>
        /// Gets the Cell constant Unit
        /// </summary>
        public string CellConstantUnit
        {
            get
            {
                // This must follow the same flag as CellConstant so that a value and its unit
                // always come from the same source pair.
                if (IsMultiMethodCalibrationDto)
                {
                    return CellConstanstResultmVUnit;
                }

                return ConductivityConstantUnit;
            }
        }

        /// <summary>
        /// Gets or sets ConductivityConstantUnit.
        /// </summary>
        [DataMember]
        public string ConductivityConstantUnit { get; set; }

        /// <summary>
        /// Gets or sets BufferStandardValue.
        /// </summary>
        [DataMember]
        public string BufferStandardValue { get; set; }

        /// <summary>
        /// Gets or sets BufferStandardLotNumber.
        /// </summary>
        [DataMember]
        public string BufferStandardLotNumber { get; set; }

        /// <summary>
        /// Gets or sets BufferStandardUnit.
        /// </summary>
        [DataMember]
        public string BufferStandardUnit { get; set; }

        /// <summary>
        /// Gets or sets CellConstanstResultmV.
        /// </summary>
        [DataMember]
        public string CellConstanstResultmV { get; set; }

        /// <summary>
        /// Gets or sets CellConstanstResultmVUnit.
        /// </summary>
        [DataMember]
        public string CellConstanstResultmVUnit { get; set; }

        /// <summary>
        /// Gets or sets Slope.
        /// </summary>
        [DataMember]
        public string Slope { get; set; }

        /// <summary>
        /// Gets or sets SlopeUnit.
        /// </summary>
        [DataMember]
        public string SlopeUnit { get; set; }

        /// <summary>
        /// Gets or sets SlopePercentage.
        /// </summary>
        [DataMember]
        public string SlopePercentage { get; set; }

        /// <summary>
        /// Gets or sets SlopePercentageUnit.
        /// </summary>
        [DataMember]
        public string SlopePercentageUnit { get; set; }

        /// <summary>
        /// Gets or sets Offset.
        /// </summary>
        [DataMember]
        public string Offset { get; set; }

        /// <summary>
        /// Gets or sets OffsetUnit.
        /// </summary>
        [DataMember]
        public string OffsetUnit { get; set; }

        /// <summary>
        /// Gets or sets BarometricPressure.
        /// </summary>
        [DataMember]
        public string BarometricPressure { get; set; }

        /// <summary>
        /// Gets or sets BarometricPressureUnit.
        /// </summary>
        [DataMember]
        public string BarometricPressureUnit { get; set; }

        /// <summary>
        /// Gets or sets BarometricCompensation.
        /// </summary>
        [DataMember]
        public string BarometricCompensation { get; set; }

        /// <summary>
        /// Gets or sets ActualBufferStandardValue.
        /// </summary>
        [DataMember]
        public string ActualBufferStandardValue { get; set; }
    }
}
