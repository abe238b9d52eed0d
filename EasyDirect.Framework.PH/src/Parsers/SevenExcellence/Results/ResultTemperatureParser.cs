/*
 * Applies one temperature-type result to the shared parsedData. Parse first rejects some
 * qualities, may move incremental-mode results into the IONCONCENTRATION group, and appends the
 * slot id to GroupId; ProcessDraftValue also queues draft-quality results per group in
 * IntervalDataStorage. Parse then fills MultiMethodMeasurementData and the shared TemperatureUnit.
 * Finally it routes sensor-test drift, sensor-test measure and method 4 ion-concentration results
 * to their own targets. Order matters: the quality override and the GroupId suffix both happen
 * before the storage key and the endpoint fields are derived.
 */
namespace EasyDirect.Framework.PH.Parsers.SevenExcellence.Results
{
    #region Using Directives.

    using System;
    using System.Collections.Generic;
    using EasyDirect.Common.Exceptions;
    using EasyDirect.PH.BusinessObjects;

    #endregion

    internal class ResultTemperatureParser
    {
        internal void Parse(ResultTemperature decimalResult, MultiMethodParsedData parsedData)
        {
            // Outside the three listed groups, a result that may belong to a measurement series is
            // refused when its quality is none or stable draft. The group names are compared
            // upper-cased, so case in OriginalGroupId does not matter.
            if (!parsedData.OriginalGroupId.ToUpperInvariant().Equals("SENSORTESTDRIFT")
                && !parsedData.OriginalGroupId.ToUpperInvariant().Equals("SENSORTESTMEASURE")
                && !parsedData.OriginalGroupId.ToUpperInvariant().Equals("IONCONCENTRATION")
                && parsedData.IsProbableSeriesMeasure)
            {
                if (decimalResult.resultQuality == EResultQuality.eNotAMeasurement_None
                    || decimalResult.resultQuality == EResultQuality.eDraftValue_Stable)
                {
                    throw new EasyDirectException("Unable to parse the data, ResultPh is not drift value.");
                }
            }

            // In incremental mode, every result outside IONCONCENTRATION is treated as a plain
            // draft value of that group. The quality on decimalResult itself is rewritten and both
            // group ids are replaced, so later checks on either id see IONCONCENTRATION.
            if (parsedData.IsIncrementalModeActive && !parsedData.GroupId.Equals("IONCONCENTRATION", StringComparison.OrdinalIgnoreCase))
            {
                decimalResult.resultQuality = EResultQuality.eDraftValue;
                parsedData.OriginalGroupId = parsedData.GroupId = "IONCONCENTRATION";
            }

            // A slot id of "--" means no slot; any other non-empty slot id is appended without a
            // separator. For example, GroupId "PH" with SlotId "3" becomes "PH3", which then
            // serves as the IntervalDataStorage key and the measurement group id.
            if (parsedData.SlotId.Length > 0 & !parsedData.SlotId.Equals("--", StringComparison.Ordinal))
            {
                parsedData.GroupId = parsedData.GroupId + parsedData.SlotId;
            }

            // Draft qualities, including one forced above, are stored as interval data; any other
            // quality marks the message as not an interval result.
            if (decimalResult.resultQuality == EResultQuality.eNotAMeasurement_None
                || decimalResult.resultQuality == EResultQuality.eDraftValue
                || decimalResult.resultQuality == EResultQuality.eDraftValue_Stable)
            {
                ProcessDraftValue(decimalResult, ref parsedData);
            }
            else
            {
                parsedData.IsIntervalResultMessage = false;
            }
            parsedData.MultiMethodMeasurementData.GroupId = parsedData.GroupId.ToUpperInvariant();
            // The endpoint fields are derived from the quality after any incremental-mode
            // override.
            parsedData.MultiMethodMeasurementData.EndpointFormat =
                EnumValueHelper.GetEndPointFormat(decimalResult.resultQuality);
            parsedData.MultiMethodMeasurementData.EndpointCriteria =
                EnumValueHelper.GetEndPointCriteria(decimalResult.resultQuality);

            // The slot becomes the sample id only for results that are not DM results, and
            // IsSampleIdSetInResult records that this happened.
            if (parsedData.SlotId.Length > 0 && !parsedData.SlotId.Equals("--", StringComparison.Ordinal)
                && !parsedData.IsDmResult)
            {
                parsedData.MultiMethodMeasurementData.SampleId = parsedData.SlotId;
                parsedData.IsSampleIdSetInResult = true;
            }

            parsedData.MultiMethodMeasurementData.ResultInmV = ResultValueHelper.NotAnNumberToEmpty(decimalResult.rawValue.Value);
            parsedData.MultiMethodMeasurementData.ResultInmVUnit = GetUnit.Mv;
            parsedData.MultiMethodMeasurementData.Result = ResultValueHelper.NotAnNumberToEmpty(decimalResult.resultValue.Value);
            parsedData.MultiMethodMeasurementData.ResultUnit = GetUnit.CommonUnit(decimalResult.resultUnit);
            // Without a timestamp, the previously set MeasurementDateTime is left unchanged.
            if (!string.IsNullOrEmpty(decimalResult.timeStamp))
            {
                parsedData.MultiMethodMeasurementData.MeasurementDateTime =
                    DateTimeConversion.StringToDateTime(decimalResult.timeStamp);
            }
            // Temperature is taken from the same raw value as ResultInmV, with rawValueUnit as its
            // unit.
            parsedData.MultiMethodMeasurementData.Temperature = ResultValueHelper.NotAnNumberToEmpty(decimalResult.rawValue.Value);
            parsedData.MultiMethodMeasurementData.TemperatureUnit = GetUnit.CommonUnit(decimalResult.rawValueUnit);

            // This parser only ever sets IsResultOutOfLimits to true and never clears it, so one
            // out-of-limit result keeps it true on this parsedData.
            if (decimalResult.resultLimitState == EResultLimitState.eResultLimit_OutLower
                || decimalResult.resultLimitState == EResultLimitState.eResultLimit_OutUpper)
            {
                parsedData.IsResultOutOfLimits = true;
            }

            // The shared TemperatureUnit is overwritten from this result. The calibration parsers
            // read it when converting their point temperatures and when setting each entry's
            // TemperatureUnit.
            parsedData.TemperatureUnit = GetUnit.CommonUnit(decimalResult.rawValueUnit);

            parsedData.MultiMethodMeasurementData.ResultLimitStatus =
                EnumValueHelper.GetResultLimitState(decimalResult.resultLimitState);

            // Sensor-test drift results only set Drift and return, skipping the concentration
            // step. These checks use OriginalGroupId, so the slot suffix on GroupId does not
            // affect them, while MethodTypeId must match "Sensor Test" exactly.
            if (parsedData.MultiMethodMeasurementData.MethodTypeId == "Sensor Test" &&
                parsedData.OriginalGroupId.Equals("SENSORTESTDRIFT", StringComparison.OrdinalIgnoreCase))
            {
                parsedData.MultiMethodCalibrationData.Drift = decimalResult.resultValue.Value;
                return;
            }

            if (parsedData.MultiMethodMeasurementData.MethodTypeId == "Sensor Test" &&
                parsedData.OriginalGroupId.Equals("SENSORTESTMEASURE", StringComparison.OrdinalIgnoreCase))
            {
                ProcessSensorTestMeasure(decimalResult, ref parsedData);
                return;
            }

            // Method 4 results of the ion-concentration group, including results redirected there
            // by incremental mode, also store their value as the sample concentration.
            if (parsedData.MethodId == 4 &&
                parsedData.OriginalGroupId.Equals("IONCONCENTRATION", StringComparison.OrdinalIgnoreCase))
            {
                parsedData.MultiMethodMeasurementData.SampleConcentration = decimalResult.resultValue.Value;
                parsedData.MultiMethodMeasurementData.SampleConcentrationUnit =
                    GetUnit.CommonUnit(decimalResult.resultUnit);
            }
        }

        /// <summary>
        /// Adds one buffer set entry per sensor-test measurement, creating the list on first use.
        /// Here the raw and result values are copied as read rather than through
        /// NotAnNumberToEmpty.
        /// </summary>
        private void ProcessSensorTestMeasure(ResultTemperature decimalResult, ref MultiMethodParsedData parsedData)
        {
            if (parsedData.MultiMethodBufferValueSets == null)
            {
                parsedData.MultiMethodBufferValueSets = new List<MultiMethodCalibrationData>();
            }

            parsedData.MultiMethodBufferValueSets.Add(new MultiMethodCalibrationData
            {
                CellConstanstResultmV = decimalResult.rawValue.Value,
                CellConstanstResultmVUnit = GetUnit.Mv,
                BufferStandardValue = decimalResult.resultValue.Value,
                BufferStandardUnit = GetUnit.CommonUnit(decimalResult.resultUnit),
                Temperature = decimalResult.rawValue.Value,
                TemperatureUnit = GetUnit.CommonUnit(decimalResult.rawValueUnit),
                EndpointFormat = EnumValueHelper.GetEndPointFormat(decimalResult.resultQuality),
                EndpointCriteria = EnumValueHelper.GetEndPointCriteria(decimalResult.resultQuality)
            });
        }

        /// <summary>
        /// Queues a snapshot of the result under the upper-cased GroupId. Results for the same
        /// group and slot accumulate in one list in arrival order, while different slots get
        /// separate lists.
        /// </summary>
        private void ProcessDraftValue(ResultTemperature decimalResult, ref MultiMethodParsedData parsedData)
        {
            parsedData.IsIntervalResultMessage = true;
            var multiMethodMeasurementData = new MultiMethodMeasurementData
                                                 {
                ResultInmV = ResultValueHelper.NotAnNumberToEmpty(decimalResult.rawValue.Value),
                ResultInmVUnit = GetUnit.Mv,
                Result = ResultValueHelper.NotAnNumberToEmpty(decimalResult.resultValue.Value),
                ResultUnit = GetUnit.CommonUnit(decimalResult.resultUnit),
                Temperature = ResultValueHelper.NotAnNumberToEmpty(decimalResult.rawValue.Value),
                TemperatureUnit = GetUnit.CommonUnit(decimalResult.rawValueUnit),
                TemperatureCaptureMode = parsedData.MultiMethodMeasurementData.TemperatureCaptureMode
            };
            if (!string.IsNullOrEmpty(decimalResult.timeStamp))
            {
                multiMethodMeasurementData.MeasurementDateTime =
                    DateTimeConversion.StringToDateTime(decimalResult.timeStamp);
            }

            // In incremental ion-concentration mode, a draft value whose converted raw value is
            // the literal "--" is rejected before anything is stored.
            if (parsedData.IsIncrementalModeActive && parsedData.OriginalGroupId.ToUpperInvariant() == "IONCONCENTRATION" && multiMethodMeasurementData.ResultInmV.Equals(
                "--",
                StringComparison.Ordinal))
            {
                throw new EasyDirectException("Unable to parse the data, ResultTemperature is not valid.");
            }

            // Creates the list on first use of a key and appends to it afterwards. Keys are
            // upper-cased, so group ids differing only in case share a list.
            if (parsedData.IntervalDataStorage.ContainsKey(parsedData.GroupId.ToUpperInvariant()))
            {
                parsedData.IntervalDataStorage[parsedData.GroupId.ToUpperInvariant()].Add(multiMethodMeasurementData);
            }
            else
            {
                parsedData.IntervalDataStorage.Add(parsedData.GroupId.ToUpperInvariant(), new List<MultiMethodMeasurementData> { multiMethodMeasurementData });
            }
        }
    }
}
