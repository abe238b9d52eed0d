/*
 * Keeps mutable parser state in one place: flags, counters, unit strings and collections, plus one
 * measurement holder and one calibration holder. The constructor runs only Initialize. Initialize
 * creates the two holders and an empty buffer-value list. MeasurementTypes, the other collections
 * and the unit strings stay null until ClearData runs. ClearData returns flags, counters, units
 * and collections to start values but keeps both holders, so data held in them survives a reset
 * unless Initialize is called again.
 */
using EasyDirect.Common.Enums;
using EasyDirect.PH.BusinessObjects;
using System;
using System.Collections.Generic;

namespace EasyDirect.Framework.PH.Parsers.SevenExcellence
{
    #region Data Structure to consolidate all Data
    /// <summary>
    /// Every member is an internal auto-property with no validation, so any value, null included,
    /// can be assigned from outside.
    /// </summary>
    internal class MultiMethodParsedData
    {
        #region Constructor
        /// <summary>
        /// After construction, IsMeasurementData is still false and CurrentMeasurementMode holds
        /// its enum's default value, not the values ClearData assigns.
        /// </summary>
        internal MultiMethodParsedData()
        {
            Initialize();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Replaces both holders with new instances, which drops anything stored in the old ones.
        /// The buffer value sets are emptied here as well as in ClearData.
        /// </summary>
        internal void Initialize()
        {
            MultiMethodMeasurementData = new MultiMethodMeasurementData();
            MultiMethodCalibrationData = new MultiMethodCalibrationData();
            MultiMethodBufferValueSets = new List<MultiMethodCalibrationData>();
        }

        /// <summary>
        /// Assigns new collections rather than clearing the existing ones. A reference kept to the
        /// old StoredResults, BaseBottleInfo or IntervalDataStorage still shows the old contents.
        /// </summary>
        internal void ClearData()
        {
            // Three zeroed slots, so index 3 or higher throws IndexOutOfRangeException.
            MeasurementTypes = new int[3];
            IsBcvResult = false;
            IsBodResult = false;
            IsSampleIdSetInResult = false;
            IsTemperatureCorrectionOff = false;
            // This is the only flag ClearData sets to true; every other bool here is reset to
            // false.
            IsMeasurementData = true;
            IsSalinityMode = false;
            IsOtc = false;
            IsLimitsActive = false;
            IsResultLimitsActive = false;
            IsIntervalModeActive = false;
            IsIntervalResultMessage = false;
            IsIncrementalModeActive = false;
            IsIonSensor = false;
            IsManualEndpoint = false;
            IsDoCalibration = false;
            IsCalculationAvailable = false;
            CurrentMeasurementType = 0;
            NumberofFollowBottles = 0;
            NumberofBaseBottles = 0;
            NumberOfCustomCalculations = 0;
            MeasurementTypeNumber = 0;
            NumberOfLimits = 0;
            MethodId = 0;
            SlopeUnit = string.Empty;
            CurrentMeasurementMode = MeasurementModes.None;
            ConductivityMode = ECondMode.eCondModeid_CondMode_Cond;
            StoredResults = new List<ResultStorage>();
            SlotId = string.Empty;
            OriginalGroupId = string.Empty;
            GroupId = string.Empty;
            BufferStandardUnit = string.Empty;
            BarometricPressureUnit = string.Empty;
            OffSetUnit = string.Empty;
            TemperatureUnit = string.Empty;
            IsSensorTest = false;
            IsProbableSeriesMeasure = false;
            MeasurementCount = 0;
            IsMultiMeasurementModeActive = false;
            BaseBottleInfo = new Dictionary<string, param>();
            IsStartOfMethod = false;
            MeasurementNumber = 0;
            ResultType = null;
            IsDmResult = false;
            IsResultOutOfLimits = false;
            IsBaseResult = false;
            IsFollowResult = false;
            CurrentBottle = 0;
            PreviousBottle = 0;
            CanPrintData = false;
            BResult = false;
            // Held as text, so the reset value is the string "0", unlike the numeric counters,
            // which reset to 0.
            ElapsedDays = "0";
            IsFollowAvailable = false;
            DecimalUnitString = string.Empty;
            BcvResultType = string.Empty;
            IntervalDataStorage = new Dictionary<string, List<MultiMethodMeasurementData>>();
            MultiMethodBufferValueSets = new List<MultiMethodCalibrationData>();
            // Only Calculation1 to Calculation5 are reset here.
            Calculation1 = string.Empty;
            Calculation2 = string.Empty;
            Calculation3 = string.Empty;
            Calculation4 = string.Empty;
            Calculation5 = string.Empty;
        }
        #endregion

        #region Properties
        internal MultiMethodMeasurementData MultiMethodMeasurementData { get; set; }
        internal MultiMethodCalibrationData MultiMethodCalibrationData { get; set; }

        /// <summary>
        /// Sized to three by ClearData and null before the first ClearData call.
        /// </summary>
        internal int[] MeasurementTypes { get; set; }

        internal bool IsBcvResult { get; set; }

        internal bool IsBodResult { get; set; }

        internal bool IsSampleIdSetInResult { get; set; }

        internal bool IsTemperatureCorrectionOff { get; set; }

        internal bool IsMeasurementData { get; set; }

        internal bool IsSalinityMode { get; set; }

        internal bool IsOtc { get; set; }

        internal bool IsLimitsActive { get; set; }

        internal bool IsResultLimitsActive { get; set; }

        internal bool IsIntervalModeActive { get; set; }

        internal bool IsIntervalResultMessage { get; set; }

        internal bool IsIncrementalModeActive { get; set; }

        internal bool IsIonSensor { get; set; }

        internal bool IsManualEndpoint { get; set; }

        internal bool IsDoCalibration { get; set; }

        internal bool IsCalculationAvailable { get; set; }

        internal int CurrentMeasurementType { get; set; }

        internal int NumberofFollowBottles { get; set; }

        internal int NumberofBaseBottles { get; set; }

        internal int NumberOfCustomCalculations { get; set; }

        internal int MeasurementTypeNumber { get; set; }

        internal int NumberOfLimits { get; set; }

        internal int MethodId { get; set; }

        internal string SlopeUnit { get; set; }

        internal MeasurementModes CurrentMeasurementMode { get; set; }

        internal ECondMode ConductivityMode { get; set; }

        internal List<ResultStorage> StoredResults { get; set; }

        internal string SlotId { get; set; }

        internal string OriginalGroupId { get; set; }

        internal string GroupId { get; set; }

        internal string BufferStandardUnit { get; set; }

        internal string BarometricPressureUnit { get; set; }

        internal string OffSetUnit { get; set; }

        internal string TemperatureUnit { get; set; }

        internal bool IsSensorTest { get; set; }

        internal bool IsProbableSeriesMeasure { get; set; }

        internal int MeasurementCount { get; set; }

        internal bool IsMultiMeasurementModeActive { get; set; }

        /// <summary>
        /// Keyed by string. Add throws on a key that is already present, while the indexer
        /// overwrites the old entry.
        /// </summary>
        internal Dictionary<string, param> BaseBottleInfo { get; set; }

        internal bool IsStartOfMethod { get; set; }

        internal int MeasurementNumber { get; set; }

        /// <summary>
        /// Stores a System.Type, not a result instance, and ClearData sets it back to null.
        /// </summary>
        internal Type ResultType { get; set; }

        internal bool IsDmResult { get; set; }

        internal bool IsResultOutOfLimits { get; set; }

        internal bool IsBaseResult { get; set; }

        internal bool IsFollowResult { get; set; }

        internal int CurrentBottle { get; set; }

        internal int PreviousBottle { get; set; }

        internal bool CanPrintData { get; set; }

        internal bool BResult { get; set; }

        internal string ElapsedDays { get; set; }

        internal bool IsFollowAvailable { get; set; }

        internal string DecimalUnitString { get; set; }

        internal string BcvResultType { get; set; }

        /// <summary>
        /// ClearData creates only the empty outer dictionary, so a list must be placed under a key
        /// before items can be appended to it.
        /// </summary>
        internal Dictionary<string, List<MultiMethodMeasurementData>> IntervalDataStorage { get; set; }

        /// <summary>
        /// Recreated by both Initialize and ClearData, so it is the only collection that is
        /// non-null straight after construction.
        /// </summary>
        internal List<MultiMethodCalibrationData> MultiMethodBufferValueSets { get; set; }
        internal string Calculation1 { get; set; }
        internal string Calculation2 { get; set; }
        internal string Calculation3 { get; set; }
        internal string Calculation4 { get; set; }
        internal string Calculation5 { get; set; }
        /// <summary>
        /// Neither Initialize nor ClearData assigns Calculation6 to Calculation10, so they start
        /// null and keep their last value across ClearData.
        /// </summary>
        internal string Calculation6 { get; set; }
        internal string Calculation7 { get; set; }
        internal string Calculation8 { get; set; }
        internal string Calculation9 { get; set; }
        internal string Calculation10 { get; set; }
        /// <summary>
        /// Also untouched by both reset methods, so it starts false and keeps its value across
        /// ClearData.
        /// </summary>
        internal bool IsTemperatureMeasure { get; set; }
        #endregion 
    }
    #endregion
}
