/*
 * Parses one interval reading line from the instrument's output into a MeasurementInstrumentData
 * and adds it to the parsed result. The line's unit decides the measurement mode, and the mode
 * then decides which list gets the record. A line that matches goes on to the node from
 * NextNodeSelector, and one that doesn't match yields an EmptyNode.
 */
namespace EasyDirect.Framework.PH.Parsers.SevenCompactDuo
{
    using EasyDirect.Common.Enums;
    using EasyDirect.Framework.PH.Parsers.CommonNodes;
    using EasyDirect.PH.BusinessObjects;
    using System.Collections.Generic;
    using System.Linq;

    internal class IntervalDataNode : BaseNode
    {
        /// <summary>
        /// Anchored only at the start. The exponent and decimal forms of VAL are tried before the
        /// bare integer, so "7.01" is not cut to "7". Either '.' or ',' can be the decimal mark.
        /// For "7.01pH 25.0°C ATC", UNIT takes "pH " with its trailing space because it cannot take
        /// digits, so TEMP gets "25.0", TEMP_UNIT gets "°C" and ATC_MTC gets "ATC".
        /// </summary>
        private const string IntervalDataRegex = @"^(?<DATA>)(?<VAL>[+-]?\d+[\.,]\d+(?i:E)[+-]\d+|[+-]?\d+[\.,]\d+|[+-]?\d+|[-]+)(?<UNIT>[a-zA-ZΩ /.·µæê`'%]{2,})[,]?[\s]*(?<TEMP>[+-]?\d+[\.,]\d+|[+-]?\d+)\s*(?<TEMP_UNIT>[ø°]\s?[cCfF])\s+(?<ATC_MTC>MTC|ATC)";

        internal override BaseNode ProcessAndReturnNextNode(string receivedResult, ParsedData parsedData)
        {
            // Indices 1 to 5 of the collection are read below as value, unit, temperature,
            // temperature unit and capture mode, so the count check guards those reads.
            if (RegexParser.ParseReceivedResult(receivedResult, IntervalDataRegex, out var nameValueCollection)
                && nameValueCollection != null
                && nameValueCollection.Count >= 6)
            {
                if (parsedData.IntervalDatas == null)
                {
                    parsedData.IntervalDatas = new List<MeasurementInstrumentData>();
                }

                var measurementInstrumentData = new MeasurementInstrumentData
                {
                    Result = nameValueCollection.Get(1)
                };

                if (nameValueCollection.Get(2) != null)
                {
                    // Trim drops the space UNIT can capture, as in the "pH " example. A backtick
                    // becomes '.' before the unit is compared in ValidateResultUnit.
                    measurementInstrumentData.ResultUnit = nameValueCollection.Get(2).Trim().Replace('`', '.');
                }

                measurementInstrumentData.Temperature = nameValueCollection.Get(3);
                measurementInstrumentData.TemperatureUnit = nameValueCollection.Get(4);
                measurementInstrumentData.TemperatureCaptureMode = nameValueCollection.Get(5);
                // The timestamp is the parse time, not a time read from the line.
                measurementInstrumentData.MeasurementDateTime = System.DateTime.Now;
                // This must run before the branch below, because the mode it sets decides which
                // list gets this record.
                ValidateResultUnit(measurementInstrumentData.ResultUnit, parsedData);
                if (parsedData.MeasurementData.MeasurementMode == MeasurementModes.Conductivity)
                {
                    parsedData.ConductivityIntervalDatas.Add(measurementInstrumentData);
                }
                else
                {
                    parsedData.IntervalDatas.Add(measurementInstrumentData);
                }

                return NextNodeSelector();
            }

            return new EmptyNode();
        }

        /// <summary>
        /// Exact, case-sensitive matches against the token lists. A unit found in none of them
        /// leaves the previous mode as it was.
        /// </summary>
        private void ValidateResultUnit(string result, ParsedData parsedData)
        {
            if (ParserTokenConstants.UnitsForCondtivity.Any(result.Equals))
            {
                parsedData.MeasurementData.MeasurementMode = MeasurementModes.Conductivity;
                return;
            }

            if (ParserTokenConstants.SpecialUnitsForCondtivity.Any(result.Equals))
            {
                parsedData.MeasurementData.MeasurementMode = MeasurementModes.Conductivity;
                return;
            }

            if (ParserTokenConstants.UnitsForAshCondtivity.Any(result.Equals))
            {
                parsedData.MeasurementData.MeasurementMode = MeasurementModes.Conductivity;
                return;
            }

            if (ParserTokenConstants.UnitsForpH.Any(result.Equals))
            {
                parsedData.MeasurementData.MeasurementMode = MeasurementModes.Ph;
                return;
            }

            if (ParserTokenConstants.UnitsFormV.Any(result.Equals))
            {
                parsedData.MeasurementData.MeasurementMode = MeasurementModes.Ph;
                return;
            }

            if (ParserTokenConstants.UnitsForRelativemV.Any(result.Equals))
            {
                parsedData.MeasurementData.MeasurementMode = MeasurementModes.Ph;
            }
        }
    }
}
