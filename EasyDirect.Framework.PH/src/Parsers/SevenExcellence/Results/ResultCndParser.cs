/*
 * Copies one ResultCnd message into a shared MultiMethodParsedData whose group id, slot id and
 * mode flags the caller sets first. Parse may throw for readings of quality
 * eInvalid_undefinedValue or eDraftValue_Stable, appends the slot to GroupId, stores such readings
 * as interval entries, then fills result, cell constant, temperature and limit state on the shared
 * measurement record; AssignEndpointValues puts endpoint format and criteria either on that record
 * or on a new calibration entry.
 */
using EasyDirect.Common.Exceptions;
using EasyDirect.PH.BusinessObjects;
using System.Collections.Generic;
using System.Globalization;

namespace EasyDirect.Framework.PH.Parsers.SevenExcellence.Results
{
    /// <summary>
    /// Parses the Cnd result.
    /// </summary>
    internal class ResultCndParser
    {
        /// <summary>
        /// Cond parser
        /// </summary>
        /// <param name="resultCnd">Cond result </param>
        /// <param name="parsedData">Parsed data</param>
        internal void Parse(ResultCnd resultCnd, MultiMethodParsedData parsedData)
        {
            // Group ids are upper-cased before comparing, so any casing of these three skips the
            // check; for other groups in a probable series measurement the two qualities throw
            // before parsedData is touched.
            if (parsedData.OriginalGroupId.ToUpperInvariant() != "SENSORTESTDRIFT" &&
                parsedData.OriginalGroupId.ToUpperInvariant() != "SENSORTESTMEASURE" &&
                parsedData.OriginalGroupId.ToUpperInvariant() != "IONCONCENTRATION" &&
                parsedData.IsProbableSeriesMeasure)
            {
                if (resultCnd.resultQuality == EResultQuality.eInvalid_undefinedValue ||
                resultCnd.resultQuality == EResultQuality.eDraftValue_Stable)
                {
                    throw new EasyDirectException("Unable to parse the data, ResultCnd is not drift value.");
                }
            }

            // An empty SlotId or "--" leaves GroupId unchanged; otherwise GroupId "G1" with SlotId
            // "S2" becomes "G1S2" on parsedData itself, and that id keys the interval storage and
            // the record's GroupId.
            if (parsedData.SlotId.Length > 0 &
                !parsedData.SlotId.Equals("--", System.StringComparison.Ordinal))
            {
                parsedData.GroupId = parsedData.GroupId + parsedData.SlotId;
            }

            // These qualities get here only for the three excluded groups or when
            // IsProbableSeriesMeasure is false; the reading is added as an interval entry and
            // still fills the main record below.
            if (resultCnd.resultQuality == EResultQuality.eInvalid_undefinedValue ||
                resultCnd.resultQuality == EResultQuality.eDraftValue_Stable)
                {
                    parsedData.IsIntervalResultMessage = true;
                    var intervalResultToAdd = new MultiMethodMeasurementData
                    {
                        Result = ResultValueHelper.NotAnNumberToEmpty(resultCnd.resultValue.Value),
                        ResultUnit = GetUnit.CommonUnit(resultCnd.resultUnit),
                        Temperature = ResultValueHelper.NotAnNumberToEmpty(resultCnd.rawTemperature.Value),
                        TemperatureUnit = GetUnit.CommonUnit(resultCnd.temperatureUnit),
                        TemperatureCaptureMode = parsedData.MultiMethodMeasurementData.TemperatureCaptureMode
                    };

                if(!string.IsNullOrEmpty(resultCnd.timeStamp))
                    intervalResultToAdd.MeasurementDateTime = DateTimeConversion.StringToDateTime(resultCnd.timeStamp);

                // The first reading for an upper-cased key creates its list and later ones append,
                // keeping arrival order.
                if (parsedData.IntervalDataStorage.ContainsKey(parsedData.GroupId.ToUpperInvariant()))
                    parsedData.IntervalDataStorage[parsedData.GroupId.ToUpperInvariant()].Add(
                        intervalResultToAdd);
                else
                    parsedData.IntervalDataStorage.Add(parsedData.GroupId.ToUpperInvariant(),
                        new List<MultiMethodMeasurementData> { intervalResultToAdd });
            }
            else
            {
                parsedData.IsIntervalResultMessage = false;
            }

            // Unless IsDmResult is set, a real slot also becomes the sample id, and
            // IsSampleIdSetInResult marks that the result supplied it.
            if (parsedData.SlotId.Length > 0 &&
                !parsedData.SlotId.Equals("--", System.StringComparison.Ordinal) && !parsedData.IsDmResult)
            {
                parsedData.MultiMethodMeasurementData.SampleId = parsedData.SlotId;
                parsedData.IsSampleIdSetInResult = true;
            }

            parsedData.MultiMethodMeasurementData.GroupId = parsedData.GroupId.ToUpperInvariant();

            AssignEndpointValues(resultCnd, parsedData);

            // Must precede the temperature unit block, which reads IsSalinityMode.
            parsedData.IsSalinityMode = resultCnd.cndMode == ECondMode.eCondModeid_CondMode_Sal;
            parsedData.MultiMethodMeasurementData.Result = ResultValueHelper.NotAnNumberToEmpty(resultCnd.resultValue.Value);
            parsedData.MultiMethodMeasurementData.ResultUnit = GetUnit.CommonUnit(resultCnd.resultUnit);
            parsedData.MultiMethodMeasurementData.UsedCellConstant = ResultValueHelper.NotAnNumberToEmpty(resultCnd.usedCC.Value);

            if (!string.IsNullOrEmpty(resultCnd.timeStamp))
                parsedData.MultiMethodMeasurementData.MeasurementDateTime = DateTimeConversion.StringToDateTime(resultCnd.timeStamp);
            
            parsedData.TemperatureUnit = GetUnit.CommonUnit(resultCnd.temperatureUnit);

            // An empty raw temperature leaves any earlier Temperature on the record in place.
            if (!string.IsNullOrEmpty(resultCnd.rawTemperature.Value))
                parsedData.MultiMethodMeasurementData.Temperature = ResultValueHelper.NotAnNumberToEmpty(resultCnd.rawTemperature.Value);

            if (!string.IsNullOrEmpty(resultCnd.temperatureUnit.ToString(CultureInfo.InvariantCulture)))
            {
                parsedData.MultiMethodMeasurementData.TemperatureUnit = GetUnit.CommonUnit(resultCnd.temperatureUnit);

                if (!parsedData.IsTemperatureCorrectionOff && !parsedData.IsSalinityMode)
                {
                    // The reference unit follows the measured unit only with temperature
                    // correction on and salinity mode off.
                    parsedData.MultiMethodMeasurementData.ReferenceTemperatureUnit = parsedData.MultiMethodMeasurementData.TemperatureUnit;
                }
            }
            // Only ever sets the flag to true; an in-limit result does not clear a flag set
            // earlier.
            if (resultCnd.resultLimitState == EResultLimitState.eResultLimit_OutLower ||
                resultCnd.resultLimitState == EResultLimitState.eResultLimit_OutUpper)
            {
                parsedData.IsResultOutOfLimits = true;
            }

            parsedData.MultiMethodMeasurementData.ResultLimitStatus =
                EnumValueHelper.GetResultLimitState(resultCnd.resultLimitState); 
        }

        /// <summary>
        /// Measurement messages get endpoint format and criteria on the shared record; other
        /// messages add a calibration entry whose value is the raw reading passed through
        /// NotAnNumberToEmpty and GetStringValueInOhm with its unit, creating the list on first
        /// use.
        /// </summary>
        private void AssignEndpointValues(ResultCnd resultCnd, MultiMethodParsedData parsedData)
        {
            if (parsedData.IsMeasurementData)
            {
                parsedData.MultiMethodMeasurementData.EndpointFormat = EnumValueHelper.GetEndPointFormat(resultCnd.resultQuality);
                parsedData.MultiMethodMeasurementData.EndpointCriteria = EnumValueHelper.GetEndPointCriteria(resultCnd.resultQuality);
               

            }
            else
            {
                if (parsedData.MultiMethodBufferValueSets == null)
                    parsedData.MultiMethodBufferValueSets = new List<MultiMethodCalibrationData>();

                parsedData.MultiMethodBufferValueSets.Add(new MultiMethodCalibrationData
                {
                    CellConstanstResultmV = ResultValueHelper.GetStringValueInOhm(ResultValueHelper.NotAnNumberToEmpty(resultCnd.rawValue.Value), resultCnd.rawValueUnit),
                    EndpointFormat = EnumValueHelper.GetEndPointFormat(resultCnd.resultQuality),
                    EndpointCriteria = EnumValueHelper.GetEndPointCriteria(resultCnd.resultQuality)
                });
            }
        }
    }
}
