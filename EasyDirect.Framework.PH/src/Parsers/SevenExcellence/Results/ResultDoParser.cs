/*
 * Copies one ResultDO message into a shared MultiMethodParsedData. When IsBodResult is true it
 * only queues the raw message in StoredResults, tagged with its type and the current GroupId, and
 * returns. Otherwise it follows the same order as ResultCndParser: it may throw for readings of
 * quality eInvalid_undefinedValue or eDraftValue_Stable, appends the slot to GroupId, stores such
 * readings as interval entries with pressure data, and fills result, temperature, pressure, units
 * and limit state on the shared record, with AssignEndpointValues supplying endpoint format and
 * criteria.
 */
using EasyDirect.Common.Exceptions;
using EasyDirect.PH.BusinessObjects;
using System.Collections.Generic;
using System.Globalization;

namespace EasyDirect.Framework.PH.Parsers.SevenExcellence.Results
{
    /// <summary>
    /// Parses the DO result.
    /// </summary>
    internal class ResultDoParser
    {
        /// <summary>
        /// DO parser
        /// </summary>
        /// <param name="resultDo">DO result</param>
        /// <param name="parsedData">Parsed data</param>
        internal void Parse(ResultDO resultDo, MultiMethodParsedData parsedData)
        {
            // Because of the early return the stored GroupId has no slot appended, and no other
            // field of parsedData is changed.
            if (parsedData.IsBodResult)
            {
                parsedData.StoredResults.Add(new ResultStorage
                    {
                        ObjectType = typeof(ResultDO), 
                        GroupId = parsedData.GroupId, 
                        ResultMessageStorage = resultDo
                    });

                return;
            }

            // Upper-cased comparison, so any casing of these three groups skips the check; other
            // groups in a probable series measurement throw here, before parsedData is changed.
            if (parsedData.OriginalGroupId.ToUpperInvariant() != "SENSORTESTDRIFT" &&
                 parsedData.OriginalGroupId.ToUpperInvariant() != "SENSORTESTMEASURE" &&
                 parsedData.OriginalGroupId.ToUpperInvariant() != "IONCONCENTRATION" &&
                 parsedData.IsProbableSeriesMeasure)
            {
                if (resultDo.resultQuality == EResultQuality.eInvalid_undefinedValue ||
                resultDo.resultQuality == EResultQuality.eDraftValue_Stable)
                {
                    throw new EasyDirectException("Unable to parse the data, ResultDO is not drift value.");
                }
            }

            // An empty SlotId or "--" leaves GroupId as is; otherwise "G1" with slot "S2" becomes
            // "G1S2" on parsedData, and that id keys the interval storage and the record's
            // GroupId.
            if (parsedData.SlotId.Length > 0 &
                !parsedData.SlotId.Equals("--", System.StringComparison.Ordinal))
            {
                parsedData.GroupId = parsedData.GroupId + parsedData.SlotId;
            }

            // These qualities arrive here only for the three excluded groups or when
            // IsProbableSeriesMeasure is false; the reading becomes an interval entry and still
            // fills the main record.
            if (resultDo.resultQuality == EResultQuality.eInvalid_undefinedValue ||
                resultDo.resultQuality == EResultQuality.eDraftValue_Stable)
            {
                parsedData.IsIntervalResultMessage = true;
                var intervalResultToAdd = new MultiMethodMeasurementData
                {
                    Result = ResultValueHelper.NotAnNumberToEmpty(resultDo.resultValue.Value),
                    ResultUnit = GetUnit.CommonUnit(resultDo.resultUnit),
                    Temperature = ResultValueHelper.NotAnNumberToEmpty(resultDo.rawTemperature.Value),
                    TemperatureUnit = GetUnit.CommonUnit(resultDo.temperatureUnit),
                    TemperatureCaptureMode = parsedData.MultiMethodMeasurementData.TemperatureCaptureMode
                };

                if(!string.IsNullOrEmpty(resultDo.timeStamp))
                    intervalResultToAdd.MeasurementDateTime = DateTimeConversion.StringToDateTime(resultDo.timeStamp);

                // Pressure is copied as its raw string, without NotAnNumberToEmpty, and the
                // compensation setting is taken from the shared record rather than from the
                // message.
                intervalResultToAdd.BarometricPressure = resultDo.rawPressure.Value;
                intervalResultToAdd.BarometricUnit = GetUnit.CommonUnit(resultDo.pressureUnit);
                intervalResultToAdd.BarometricCompensation = parsedData.MultiMethodMeasurementData.BarometricCompensation;

                // The first entry for an upper-cased key creates its list; later ones append in
                // arrival order.
                if (parsedData.IntervalDataStorage.ContainsKey(parsedData.GroupId.ToUpperInvariant()))
                    parsedData.IntervalDataStorage[parsedData.GroupId.ToUpperInvariant()].Add(
                        intervalResultToAdd);
                else
                    parsedData.IntervalDataStorage.Add(parsedData.GroupId.ToUpperInvariant(),
                        new List<MultiMethodMeasurementData> {intervalResultToAdd});
                }
            else
            {
                parsedData.IsIntervalResultMessage = false;
            }

            // Unless IsDmResult is set, a real slot becomes the sample id, flagged by
            // IsSampleIdSetInResult.
            if (parsedData.SlotId.Length > 0 &&
                !parsedData.SlotId.Equals("--", System.StringComparison.Ordinal) && !parsedData.IsDmResult)
            {
                parsedData.MultiMethodMeasurementData.SampleId = parsedData.SlotId;
                parsedData.IsSampleIdSetInResult = true;
            }

            parsedData.MultiMethodMeasurementData.GroupId = parsedData.GroupId.ToUpperInvariant();
            
            AssignEndpointValues(resultDo, parsedData);
            
            parsedData.MultiMethodMeasurementData.Result = ResultValueHelper.NotAnNumberToEmpty(resultDo.resultValue.Value);
            parsedData.MultiMethodMeasurementData.ResultUnit = GetUnit.CommonUnit(resultDo.resultUnit);
            
            if (!string.IsNullOrEmpty(resultDo.timeStamp))
                parsedData.MultiMethodMeasurementData.MeasurementDateTime = DateTimeConversion.StringToDateTime(resultDo.timeStamp);

            // An empty raw temperature keeps whatever Temperature the record already had.
            if (!string.IsNullOrEmpty(resultDo.rawTemperature.Value))
                parsedData.MultiMethodMeasurementData.Temperature = ResultValueHelper.NotAnNumberToEmpty(resultDo.rawTemperature.Value);

            if (!string.IsNullOrEmpty(resultDo.temperatureUnit.ToString(CultureInfo.InvariantCulture)))
                parsedData.MultiMethodMeasurementData.TemperatureUnit = GetUnit.CommonUnit(resultDo.temperatureUnit);

            // The pressure unit goes both onto the record and onto parsedData, and the temperature
            // unit onto parsedData, where ResultMfCalibrationPhisfetParser reads TemperatureUnit
            // to convert point temperatures.
            parsedData.MultiMethodMeasurementData.BarometricPressure = resultDo.rawPressure.Value;
            parsedData.MultiMethodMeasurementData.BarometricUnit = GetUnit.CommonUnit(resultDo.pressureUnit);
            parsedData.BarometricPressureUnit = GetUnit.CommonUnit(resultDo.pressureUnit);
            parsedData.TemperatureUnit = GetUnit.CommonUnit(resultDo.temperatureUnit);

            // Sets the flag only to true; an in-limit result leaves an earlier true value in
            // place.
            if (resultDo.resultLimitState == EResultLimitState.eResultLimit_OutLower ||
                resultDo.resultLimitState == EResultLimitState.eResultLimit_OutUpper)
            {
                parsedData.IsResultOutOfLimits = true;
            }

            parsedData.MultiMethodMeasurementData.ResultLimitStatus =
                EnumValueHelper.GetResultLimitState(resultDo.resultLimitState);  
        }

        /// <summary>
        /// Same split as ResultCndParser, but the calibration entry stores the raw value after
        /// NotAnNumberToEmpty only, with no ohm conversion and no unit, so the PHISFET parser
        /// treats it as a unit-less entry.
        /// </summary>
        private void AssignEndpointValues(ResultDO resultDo, MultiMethodParsedData parsedData)
        {
            if (parsedData.IsMeasurementData)
            {
                parsedData.MultiMethodMeasurementData.EndpointFormat = EnumValueHelper.GetEndPointFormat(resultDo.resultQuality);
                parsedData.MultiMethodMeasurementData.EndpointCriteria = EnumValueHelper.GetEndPointCriteria(resultDo.resultQuality);
                
            }
            else
            {
                if (parsedData.MultiMethodBufferValueSets == null)
                    parsedData.MultiMethodBufferValueSets = new List<MultiMethodCalibrationData>();

                parsedData.MultiMethodBufferValueSets.Add(new MultiMethodCalibrationData
                {
                    CellConstanstResultmV = ResultValueHelper.NotAnNumberToEmpty(resultDo.rawValue.Value),
                    EndpointFormat = EnumValueHelper.GetEndPointFormat(resultDo.resultQuality),
                    EndpointCriteria = EnumValueHelper.GetEndPointCriteria(resultDo.resultQuality)
                });
            }
        }
    }
}
