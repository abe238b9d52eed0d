/*
 * Handles the line that follows a calibration point's pressure reading: a slope percentage is
 * stored on the newest buffer value set, while the name of another standard opens a new set. Any
 * other line ends the chain with an EmptyNode. So does a slope line when no set exists yet.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using EasyDirect.Framework.PH.Parsers.CommonNodes;
using EasyDirect.PH.BusinessObjects;

namespace EasyDirect.Framework.PH.Parsers.Seven2GoParser.DissolvedOxygenParser
{
    internal class DissolvedOxygenCalibrationSlopeDeciderNode : BaseNode
    {
        /// <summary>
        /// Matches lines such as "Slope[%]: 98.5 %", with "slope" in any case, and captures 98.5 as
        /// SLOPEVAL; the value may carry a sign, use a dot or a comma, or be empty as in "Slope[%]:
        /// %", and a % sign must follow it.
        /// </summary>
        private const string SlopePercentageRegex = @"^(?<SLOPE>(?i:slope)\[%\]:)\s*(?<SLOPEVAL>[+-]?\d*[\.,]\d*|[+-]?\d*)\s*(?<Unit>%)";

        internal override BaseNode ProcessAndReturnNextNode(string receivedResult, ParsedData parsedData)
        {
            NameValueCollection parsedValues;

            if (RegexParser.ParseReceivedResult(
                receivedResult,
                SlopePercentageRegex,
                out parsedValues) && parsedValues != null
                && parsedValues.Count >= 2)
            {
                // The captured text is stored as it stands and is not converted to a number.
                string slopeckt = parsedValues.Get("SLOPEVAL").Trim();

                // Only the most recent set receives the slope, so the slope line must come after
                // the standard line that created that set; with no set, this branch skips the
                // else-if cases and falls through to the EmptyNode return.
                if (parsedData.BufferValueSets != null && parsedData.BufferValueSets.Count > 0
                    && parsedData.BufferValueSets.Last() != null)
                {
                    parsedData.BufferValueSets.Last().SlopePercentage = slopeckt;
                    parsedData.BufferValueSets.Last().SlopePercentageUnit = "%";
                    return NextNodeSelector();
                }
            }
            else if (receivedResult.Equals("Saturated air", StringComparison.Ordinal))
            {
                // A second standard arriving here appends another set; the parser's selector then
                // sees two sets with no slope on the last one and loops back through temperature
                // and pressure for that point.
                CalibrationInstrumentData bufferValueSet = new CalibrationInstrumentData()
                {
                    BufferStandardValue = "100",
                    BufferStandardUnit = "%"
                };
                if (parsedData.BufferValueSets == null)
                {
                    parsedData.BufferValueSets = new System.Collections.Generic.List<CalibrationInstrumentData>();
                }

                parsedData.BufferValueSets.Add(bufferValueSet);
                return NextNodeSelector();
            }
            else if (receivedResult.Equals("Zero point standard", StringComparison.Ordinal))
            {
                CalibrationInstrumentData bufferValueSet = new CalibrationInstrumentData()
                {
                    BufferStandardValue = "0",
                    BufferStandardUnit = "%"
                };
                if (parsedData.BufferValueSets == null)
                {
                    parsedData.BufferValueSets = new System.Collections.Generic.List<CalibrationInstrumentData>();
                }

                parsedData.BufferValueSets.Add(bufferValueSet);
                return NextNodeSelector();
            }

            return new EmptyNode();
        }
    }
}
