/*
 * Turns one pH decimal result into fields on the shared MultiMethodParsedData, first deciding
 * whether the message is rejected, reclassified or treated as an interval (draft) reading. Parse
 * adjusts the group id for incremental ion-concentration mode and the slot suffix. It routes draft
 * readings to ProcessDraftValue, which stores them per upper-cased group id in
 * IntervalDataStorage, and then always writes the measurement fields. AssignEndpointValues either
 * sets endpoint fields on the measurement or appends a buffer set, and ProcessSensorTestMeasure
 * appends a fuller buffer set for sensor-test measure messages. Because group ids are read and
 * rewritten along the way, the order of steps in Parse matters.
 */
using System;
using System.Collections.Generic;
using EasyDirect.Common.Exceptions;
using EasyDirect.PH.BusinessObjects;

namespace EasyDirect.Framework.PH.Parsers.SevenExcellence.Results
{
    /// <summary>
    /// Parses pH Decimal Result type data
    /// </summary>
    internal class ResultPhParser
    {
        /// <summary>
        /// Parses the decimal result.
        /// </summary>
        /// <param name="decimalResult">The decimal result.</param>
        /// <param name="parsedData">The parsed data to be updated.</param>
        internal void Parse(ResultPh decimalResult, MultiMethodParsedData parsedData)
        {
            // Draft readings are rejected only for probable series measurements outside the
            // sensor-test and ion-concentration groups. This test reads OriginalGroupId before
            // incremental mode may rewrite it below, so an incremental message is judged by its
            // incoming group id.
            if (parsedData.OriginalGroupId.ToUpperInvariant() != "SENSORTESTDRIFT" &&
                    parsedData.OriginalGroupId.ToUpperInvariant() != "SENSORTESTMEASURE" &&
                    parsedData.OriginalGroupId.ToUpperInvariant() != "IONCONCENTRATION" &&
                    parsedData.IsProbableSeriesMeasure)
            {
                if (decimalResult.resultQuality == EResultQuality.eDraftValue || decimalResult.resultQuality == EResultQuality.eDraftValue_Stable)
                {
                    throw new EasyDirectException("Unable to parse the data, ResultPh is not drift value.");
                }
            }

            // Incremental mode forces the result into an interval reading under IONCONCENTRATION
            // and sets both group ids, so the later OriginalGroupId checks see the
            // ion-concentration value.
            if (parsedData.IsIncrementalModeActive && !parsedData.GroupId.Equals("IONCONCENTRATION", StringComparison.OrdinalIgnoreCase))
            {
                decimalResult.resultQuality = EResultQuality.eDraftValue;
                parsedData.OriginalGroupId = parsedData.GroupId = "IONCONCENTRATION";
            }

            //For ion sensor we have to apply the group id logic applicable for MultiMethod /measurement 
            if (parsedData.SlotId.Length > 0 & !parsedData.SlotId.Equals("--", StringComparison.Ordinal))
            {
                parsedData.GroupId = parsedData.GroupId + parsedData.SlotId;
            }

            // Draft readings still fall through to the measurement fields below; the interval flag
            // and the stored interval record are what set them apart.
            if (decimalResult.resultQuality == EResultQuality.eDraftValue || decimalResult.resultQuality == EResultQuality.eDraftValue_Stable)
            {
                ProcessDraftValue(decimalResult, ref parsedData);
            }
            else
            {
                // A final reading clears the flag that ProcessDraftValue sets, so the flag
                // reflects only the current result.
                parsedData.IsIntervalResultMessage = false;
            }


            parsedData.MultiMethodMeasurementData.GroupId = parsedData.GroupId.ToUpperInvariant();
            // This call must follow the group id handling, since AssignEndpointValues tests
            // OriginalGroupId and MethodTypeId to choose where endpoint data goes.
            AssignEndpointValues(decimalResult, parsedData);
            // Unlike the suffix step above, this uses &&. DM results keep their existing sample
            // id.
            if (parsedData.SlotId.Length > 0 && !parsedData.SlotId.Equals("--", StringComparison.Ordinal) && !parsedData.IsDmResult)
            {
                parsedData.MultiMethodMeasurementData.SampleId = parsedData.SlotId;
                parsedData.IsSampleIdSetInResult = true;
            }

            // rawValue, resultValue and rawTemperature must be non-null here. Their values pass
            // through NotAnNumberToEmpty, unlike the raw copies made below for drift,
            // concentration and sensor-test buffer sets.
            parsedData.MultiMethodMeasurementData.ResultInmV = ResultValueHelper.NotAnNumberToEmpty(decimalResult.rawValue.Value);
            parsedData.MultiMethodMeasurementData.ResultInmVUnit = GetUnit.Mv;
            parsedData.MultiMethodMeasurementData.Result = ResultValueHelper.NotAnNumberToEmpty(decimalResult.resultValue.Value);
            parsedData.MultiMethodMeasurementData.ResultUnit = GetUnit.CommonUnit(decimalResult.resultUnit);

            if (!string.IsNullOrEmpty(decimalResult.timeStamp))
            {
                parsedData.MultiMethodMeasurementData.MeasurementDateTime = DateTimeConversion.StringToDateTime(decimalResult.timeStamp);
            } 
            
            parsedData.MultiMethodMeasurementData.Temperature = ResultValueHelper.NotAnNumberToEmpty(decimalResult.rawTemperature.Value);
            parsedData.MultiMethodMeasurementData.TemperatureUnit = GetUnit.CommonUnit(decimalResult.temperatureUnit);

            // This method only sets the flag and never clears it, so an out-of-limit result leaves
            // it true on this parsed data.
            if (decimalResult.resultLimitState == EResultLimitState.eResultLimit_OutLower || decimalResult.resultLimitState == EResultLimitState.eResultLimit_OutUpper)
            {
                parsedData.IsResultOutOfLimits = true;
            }

            parsedData.TemperatureUnit = GetUnit.CommonUnit(decimalResult.temperatureUnit);
            parsedData.MultiMethodMeasurementData.ResultLimitStatus = EnumValueHelper.GetResultLimitState(decimalResult.resultLimitState);

            // At most one of these branches runs. MethodTypeId is compared with exact case, while
            // OriginalGroupId is compared ignoring case.
            if (parsedData.MultiMethodMeasurementData.MethodTypeId == "Sensor Test" && parsedData.OriginalGroupId.Equals("SENSORTESTDRIFT", StringComparison.OrdinalIgnoreCase))
            {
                parsedData.MultiMethodCalibrationData.Drift = decimalResult.resultValue.Value;
            }
            else if (parsedData.MultiMethodMeasurementData.MethodTypeId == "Sensor Test" && parsedData.OriginalGroupId.Equals("SENSORTESTMEASURE", StringComparison.OrdinalIgnoreCase))
            {
                ProcessSensorTestMeasure(decimalResult, ref parsedData);
            }
            else if (parsedData.MethodId == 4 && parsedData.OriginalGroupId.Equals("IONCONCENTRATION", StringComparison.OrdinalIgnoreCase))
            {
                parsedData.MultiMethodMeasurementData.SampleConcentration = decimalResult.resultValue.Value;
                parsedData.MultiMethodMeasurementData.SampleConcentrationUnit = GetUnit.CommonUnit(decimalResult.resultUnit);
            }
        }

        /// <summary>
        /// Assigns the end point values for the model.
        /// </summary>
        /// <param name="decimalResult">The decimalResult</param>
        /// <param name="parsedData">The parsed data</param>
        private void AssignEndpointValues(ResultPh decimalResult, MultiMethodParsedData parsedData)
        {
            // Measurement data gets endpoint fields directly. Otherwise, except for sensor-test
            // measure, each result appends a new buffer set, so a message sequence with n results
            // yields n sets in arrival order.
            if (parsedData.IsMeasurementData)
            {
                parsedData.MultiMethodMeasurementData.EndpointFormat = EnumValueHelper.GetEndPointFormat(decimalResult.resultQuality);
                parsedData.MultiMethodMeasurementData.EndpointCriteria = EnumValueHelper.GetEndPointCriteria(decimalResult.resultQuality);
            }
            else if (parsedData.MultiMethodMeasurementData.MethodTypeId == "Sensor Test" && parsedData.OriginalGroupId.Equals("SENSORTESTMEASURE", StringComparison.OrdinalIgnoreCase))
            {
                //For Sensortest measure end point values are assigned when processing the result this method is not executed in that case.
            }
            else
            {
                // The list is created lazily here and in ProcessSensorTestMeasure, so either may
                // be the first to add to it.
                if (parsedData.MultiMethodBufferValueSets == null)
                {
                    parsedData.MultiMethodBufferValueSets = new List<MultiMethodCalibrationData>();
                }

                parsedData.MultiMethodBufferValueSets.Add(new MultiMethodCalibrationData()
                {
                    CellConstanstResultmV =  ResultValueHelper.NotAnNumberToEmpty(decimalResult.rawValue.Value),
                    EndpointFormat = EnumValueHelper.GetEndPointFormat(decimalResult.resultQuality),
                    EndpointCriteria = EnumValueHelper.GetEndPointCriteria(decimalResult.resultQuality)
                });
            }
        }

        /// <summary>
        /// Processes the SensorTest Measure messages
        /// </summary>
        /// <param name="decimalResult">The decimal result.</param>
        /// <param name="parsedData">The parsed data.</param>
        private void ProcessSensorTestMeasure(ResultPh decimalResult, ref MultiMethodParsedData parsedData)
        {
            if (parsedData.MultiMethodBufferValueSets == null)
            {
                parsedData.MultiMethodBufferValueSets = new List<MultiMethodCalibrationData>();
            }

            // Values are stored raw, without NaN conversion. Only this method fills buffer
            // standard value and temperature for a set; these are the MultiMethodBufferValueSets
            // that ResultAdjustmentParameterParser sorts and fills with offset and slope.
            parsedData.MultiMethodBufferValueSets.Add(new MultiMethodCalibrationData()
            {
                CellConstanstResultmV = decimalResult.rawValue.Value,
                CellConstanstResultmVUnit = GetUnit.Mv,
                BufferStandardValue = decimalResult.resultValue.Value,
                BufferStandardUnit = GetUnit.CommonUnit(decimalResult.resultUnit),
                Temperature = decimalResult.rawTemperature.Value,
                TemperatureUnit = GetUnit.CommonUnit(decimalResult.temperatureUnit),
                EndpointFormat = EnumValueHelper.GetEndPointFormat(decimalResult.resultQuality),
                EndpointCriteria = EnumValueHelper.GetEndPointCriteria(decimalResult.resultQuality)
            });
        }

        /// <summary>
        /// Builds a standalone interval record from the result, copying the temperature capture
        /// mode from the current measurement, and appends it to the list kept for the current group
        /// id.
        /// </summary>
        private void ProcessDraftValue(ResultPh decimalResult, ref MultiMethodParsedData parsedData)
        {
            parsedData.IsIntervalResultMessage = true;
            MultiMethodMeasurementData intervalData = new MultiMethodMeasurementData();
            intervalData.ResultInmV = ResultValueHelper.NotAnNumberToEmpty(decimalResult.rawValue.Value);
            intervalData.ResultInmVUnit = GetUnit.Mv;
            intervalData.Result = ResultValueHelper.NotAnNumberToEmpty(decimalResult.resultValue.Value);
            intervalData.ResultUnit = GetUnit.CommonUnit(decimalResult.resultUnit);
            intervalData.Temperature = ResultValueHelper.NotAnNumberToEmpty(decimalResult.rawTemperature.Value);
            intervalData.TemperatureUnit = GetUnit.CommonUnit(decimalResult.temperatureUnit);
            intervalData.TemperatureCaptureMode = parsedData.MultiMethodMeasurementData.TemperatureCaptureMode;

            if (!String.IsNullOrEmpty(decimalResult.timeStamp))
            {
                intervalData.MeasurementDateTime = DateTimeConversion.StringToDateTime(decimalResult.timeStamp);
            }

            // In incremental ion-concentration mode, a reading whose converted mV value equals
            // "--" is rejected with an exception instead of being stored.
            if (parsedData.IsIncrementalModeActive && parsedData.OriginalGroupId.ToUpperInvariant() == "IONCONCENTRATION")
            {
                if (intervalData.ResultInmV.Equals("--", StringComparison.Ordinal))
                {
                    throw new EasyDirectException("Unable to parse the data, ResultPh is not valid.");
                }
            }

            // The key is the upper-cased GroupId, which includes any slot suffix, so readings from
            // different slots are kept in separate lists; for example, group PH with slot 2 is
            // stored under PH2.
            if (parsedData.IntervalDataStorage.ContainsKey(parsedData.GroupId.ToUpperInvariant()))
            {
                parsedData.IntervalDataStorage[parsedData.GroupId.ToUpperInvariant()].Add(intervalData);
            }
            else
            {
                parsedData.IntervalDataStorage.Add(parsedData.GroupId.ToUpperInvariant(), new List<MultiMethodMeasurementData>() { intervalData });
            }
        }
    }
}
