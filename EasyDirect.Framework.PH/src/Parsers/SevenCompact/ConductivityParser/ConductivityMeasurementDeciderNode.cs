/*
 * Handles the line after the temperature in a measurement printout, which can be a TDS factor, an
 * ICUMSA weight of 28 g or 5 g, a reference temperature with its unit, or an endpoint description
 * such as "Auto EP Strict". The patterns are tried in that order, and the first one that matches
 * writes its values into ParsedData. The next node, chosen by the parser's lambda, then depends on
 * which of those fields is non-empty. A line that matches none of them returns an EmptyNode.
 */
using System.Collections.Specialized;

namespace EasyDirect.Framework.PH.Parsers.SevenCompact.ConductivityParser
{
    internal class ConductivityMeasurementDeciderNode : BaseNode
    {
        private const string TdsRegex = @"^(?<TDS>(?i:TDS Factor:))\s*(?<VALUE>\d+(?:[\.,]\d+)?)";
        /// <summary>
        /// Matches only the whole line, with an optional space before the g, so both "28 g" and
        /// "5g" are accepted.
        /// </summary>
        private const string IcumsaRegex = @"^(?<ICUMSA>)(?<VALUE>28\s?g|5\s?g)$";
        private const string ReferenceTemperatureRegex = @"^(?<REF_TEMP>(?i:Ref.Temp.:))\s*(?<VALUE>[+-]?\d+[\.,]\d+)\s*(?<UNIT>.*)$";
        /// <summary>
        /// The stability word is optional, so "Manual EP" on its own also matches; the label
        /// letters are case-insensitive.
        /// </summary>
        private const string EndPointRegex = @"^(?<EP_FORMAT>)(?<EP>(?i:Manual)|(?i:Auto)|(?i:Timed))\s+(?i:EP\s*)(?:\s*(?<STABILITY>(?i:Medium)|(?i:Strict)|(?i:Fast)))?";
        internal override BaseNode ProcessAndReturnNextNode(string receivedResult, ParsedData parsedData)
        {
            if (RegexParser.ParseReceivedResult(receivedResult, TdsRegex, out NameValueCollection parsedResult))
            {
                if (parsedResult != null && parsedResult.Count >= 2)
                {
                    parsedData.MeasurementData.TdsFactor = parsedResult.Get(1);
                    return NextNodeSelector();
                }
            }

            if (RegexParser.ParseReceivedResult(receivedResult, IcumsaRegex, out parsedResult))
            {
                if (parsedResult != null && parsedResult.Count >= 2)
                {
                    parsedData.MeasurementData.Icumsa = parsedResult.Get(1);
                    return NextNodeSelector();
                }
            }

            if (RegexParser.ParseReceivedResult(receivedResult, ReferenceTemperatureRegex, out parsedResult))
            {

                if (parsedResult != null && parsedResult.Count >= 3)
                {
                    parsedData.MeasurementData.ReferenceTemperature = parsedResult.Get(1);
                    parsedData.MeasurementData.ReferenceTemperatureUnit = parsedResult.Get(2);
                    return NextNodeSelector();
                }
            }

            if (RegexParser.ParseReceivedResult(receivedResult, EndPointRegex, out parsedResult))
            {
                if (parsedResult != null && parsedResult.Count >= 3)
                {
                    // The chained assignments write the same captures into both the calibration
                    // and the measurement records, so whichever record is saved carries the
                    // endpoint settings.
                    parsedData.CalibrationData.EndpointFormat = parsedData.MeasurementData.EndpointFormat = parsedResult.Get(1);
                    parsedData.CalibrationData.EndpointCriteria = parsedData.MeasurementData.EndpointCriteria = parsedResult.Get(2);
                    parsedData.CalibrationData.Stability = parsedData.MeasurementData.Stability = parsedResult.Get(2);
                    return NextNodeSelector();
                }
            }

            return new CommonNodes.EmptyNode();
        }
    }
}
