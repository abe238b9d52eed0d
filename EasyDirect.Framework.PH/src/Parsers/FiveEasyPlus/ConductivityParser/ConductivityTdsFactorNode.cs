namespace EasyDirect.Framework.PH.Parsers.FiveEasyPlus.ConductivityParser
{
    using EasyDirect.Framework.PH.Parsers.CommonNodes;

    /// <summary>
    /// Represents the parsing node for TDS (Total Dissolved Solids) factor data in Conductivity measurements
    /// </summary>
    internal class ConductivityTdsFactorNode : BaseNode
    {
        /// <summary>
        /// The regex pattern for TDS factor
        /// Format: "TDS Factor [value]"
        /// Captures the numeric TDS factor value
        /// </summary>
        private const string TdsFactorRegex = @"^(?<TDS>(?i:TDS Factor))\s*(?<VALUE>\d+(?:[\.,]\d+)?)$";

        /// <summary>
        /// Processes the received result to extract TDS factor
        /// </summary>
        /// <param name="receivedResult">Raw result string from the instrument</param>
        /// <param name="parsedData">Container for parsed measurement data</param>
        /// <returns>The next node in the parsing chain</returns>
        internal override BaseNode ProcessAndReturnNextNode(string receivedResult, ParsedData parsedData)
        {
            // The value must be an integer or a decimal with point or comma, such as "0.71" or
            // "0,71", with nothing after it; a trailing unit makes the line fail.
            if (RegexParser.ParseReceivedResult(receivedResult, TdsFactorRegex, out var nameValueCollection)
                && nameValueCollection != null
                && nameValueCollection.Count >= 2)
            {
                // The value is kept as text, so a comma decimal is stored as printed.
                parsedData.MeasurementData.TdsFactor = nameValueCollection.Get(1);

                return NextNodeSelector();
            }

            return new EmptyNode();
        }
    }
}
