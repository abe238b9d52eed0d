/*
 * Parses the pH measurement result line into the measurement data, with an error line as a
 * fallback. A result line carries the endpoint format (AE, ME or TI), the value and unit, the
 * temperature with its unit, and ATC or MTC. Either match advances via NextNodeSelector; a line
 * that matches neither returns a new EmptyNode.
 */
namespace EasyDirect.Framework.PH.Parsers.FiveEasyPlus.PHParser
{
    using EasyDirect.Framework.PH.Parsers.CommonNodes;

    /// <summary>
    /// The pH result node.
    /// </summary>
    internal class PHResultNode : BaseNode
    {
        /// <summary>
        /// The result regex string.
        /// </summary>
        private const string ResultRegex = @"^(?<RESULT>AE|ME|TI)(?<VALUE>\s*-?[0-9.]*)\s*(?<UNIT>[^\d]*)\s*(?<TEMPVALUE>[0-9.]+)\s*(?<TEMPUNIT>[ø°]\s?[cCfF])\s*(?<ATC_MTC>ATC|MTC)$";

        /// <summary>
        /// The error regex string.
        /// </summary>
        private const string ErrorRegex = @"^(?<ERROR>(?i:Error\s*(?<ID>\d)))\s*(?<VALUE>[^\d]*)$";

        /// <summary>
        /// The process and return next node.
        /// </summary>
        /// <param name="receivedResult">The received result.</param>
        /// <param name="parsedData">The parsed data.</param>
        /// <returns>
        /// The <see cref="BaseNode"/>.
        /// </returns>
        internal override BaseNode ProcessAndReturnNextNode(string receivedResult, ParsedData parsedData)
        {
            if (RegexParser.ParseReceivedResult(receivedResult, ResultRegex, out var nameValueCollection)
               && nameValueCollection != null
               && nameValueCollection.Count >= 6)
            {
                // For example, "AE 7.01 pH 25.0 °C ATC" yields AE, 7.01, pH, 25.0, °C and ATC. The
                // value group takes leading spaces and the unit group takes trailing ones, which
                // is why both are trimmed; the value itself may be empty.
                parsedData.MeasurementData.EndpointFormat = nameValueCollection.Get(0);
                parsedData.MeasurementData.Result = nameValueCollection.Get(1).Trim();
                parsedData.MeasurementData.ResultUnit = nameValueCollection.Get(2).Trim();
                parsedData.MeasurementData.Temperature = nameValueCollection.Get(3);
                parsedData.MeasurementData.TemperatureUnit = nameValueCollection.Get(4);
                parsedData.MeasurementData.TemperatureCaptureMode = nameValueCollection.Get(5);

                return NextNodeSelector();
            }

            if (RegexParser.ParseReceivedResult(receivedResult, ErrorRegex, out nameValueCollection) 
                && nameValueCollection != null
                && nameValueCollection.Count >= 3)
            {
                // Entry 2 is the text after the error digit, since entry 1 is the digit. That text
                // replaces the result, and the digit itself is not stored.
                parsedData.MeasurementData.Result = nameValueCollection.Get(2);
                return NextNodeSelector();
            }

            return new EmptyNode();
        }
    }
}
