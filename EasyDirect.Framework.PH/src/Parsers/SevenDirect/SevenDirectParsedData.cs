namespace EasyDirect.Framework.PH.Parsers.SevenDirect
{
    using EasyDirect.Common.Enums;
    using EasyDirect.Export.Framework.PH.Parsers.SevenDirect.ClassFromXsd;

    /// <summary>
    /// Holds the measurement/calibration/verification data parsed from telegram.
    /// </summary>
    public class SevenDirectParsedData
    {
        /// <summary>
        /// Gets or sets measurement data.
        /// </summary>
        public ResultMeasurement MeasurementData { get; set; }

        /// <summary>
        /// Gets or sets calibration data.
        /// </summary>
        public ResultCalibration CalibrationData { get; set; }

        /// <summary>
        /// Gets or sets verification data.
        /// </summary>
        public ResultVerification VerificationData { get; set; }

        /// <summary>
        /// Gets or sets type of measurement.
        /// We use single result telegram for different types of measurements and calibrations.
        /// </summary>
        public MeasurementTypes MeasurementType { get; set; }

        /// <summary>
        /// Gets or sets measurement mode .
        /// </summary>
        public MeasurementModes MeasurementMode { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether has interval measurements.
        /// </summary>
        public bool HasIntervalMeasurements { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether termination received flag.
        /// </summary>
        public bool IsTerminated { get; set; }

        /// <summary>
        /// Initialize instance variables.
        /// </summary>
        public void Initialize()
        {
            // Replaces all three result objects, so data from an earlier telegram never leaks into
            // the next one. MeasurementType, MeasurementMode and the two flags are not reset here;
            // callers that reuse an instance must rely on creating a fresh SevenDirectParsedData,
            // as the parser does before each telegram.
            MeasurementData = new ResultMeasurement();
            CalibrationData = new ResultCalibration();
            VerificationData = new ResultVerification();
        }
    }
}
