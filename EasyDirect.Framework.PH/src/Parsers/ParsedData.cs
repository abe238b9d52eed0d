namespace EasyDirect.Framework.PH.Parsers
{
    #region References

    using System.Collections.Generic;
    using EasyDirect.PH.BusinessObjects;

    #endregion

    /// <summary>
    /// The values of the record a line parser is reading: the measurement or calibration record,
    /// its buffer or standard sets and its interval readings.
    /// </summary>
    internal class ParsedData
    {
        /// <summary>
        /// Gets or sets the measurement record being filled.
        /// </summary>
        internal MeasurementInstrumentData MeasurementData { get; set; }

        /// <summary>
        /// Gets or sets the calibration record being filled.
        /// </summary>
        internal CalibrationInstrumentData CalibrationData { get; set; }

        /// <summary>
        /// Gets or sets one record per calibration buffer or standard; null until the first one is read.
        /// </summary>
        internal List<CalibrationInstrumentData> BufferValueSets { get; set; }

        /// <summary>
        /// Gets or sets the interval readings that belong to the next measurement.
        /// </summary>
        internal List<MeasurementInstrumentData> IntervalDatas { get; set; }

        /// <summary>
        /// Gets or sets the conductivity interval readings of a dual channel meter.
        /// </summary>
        internal List<MeasurementInstrumentData> ConductivityIntervalDatas { get; set; }

        /// <summary>
        /// Gets or sets the calibration unit or standard kind line of a calibration printout.
        /// </summary>
        internal string CalibrationUnit { get; set; }

        /// <summary>
        /// Starts a new record. The lists handed out with the previous record are replaced, not
        /// cleared.
        /// </summary>
        internal void Initialize()
        {
            this.MeasurementData = new MeasurementInstrumentData();
            this.CalibrationData = new CalibrationInstrumentData();
            this.BufferValueSets = null;
            this.IntervalDatas = new List<MeasurementInstrumentData>();
            this.CalibrationUnit = string.Empty;
        }

        /// <summary>
        /// Starts a new record of a dual channel meter, with a separate conductivity interval list.
        /// </summary>
        internal void InitializeDualChannel()
        {
            this.Initialize();
            this.ConductivityIntervalDatas = new List<MeasurementInstrumentData>();
        }
    }
}
