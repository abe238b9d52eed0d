namespace EasyDirect.Framework.PH.Parsers.FiveEasyPlus.PHParser
{
    using EasyDirect.Framework.PH.Parsers.CommonNodes;

    /// <summary>
    /// The temperature capture node.
    /// </summary>
    internal class TemperatureCaptureNode : BaseNode
    {
        /// <summary>
        /// The temperature calibration capture regex string.
        /// </summary>
        private const string TemperatureCaptureRegex = @"^(?<ATC_MTC>(?i:ATC/MTC))\s*(?<VALUE>[A-Z]+)$";

        /// <summary>
        /// The process and return next node.
        /// </summary>
        /// <param name="receivedResult">The received result.</param>
        /// <param name="parsingData">The parsing data.</param>
        /// <returns>The <see cref="BaseNode"/>.</returns>
        internal override BaseNode ProcessAndReturnNextNode(string receivedResult, ParsedData parsingData)
        {
            // Both outcomes advance, so this node treats the ATC/MTC line as optional and never
            // stops the chain.
            if (RegexParser.ParseReceivedResult(receivedResult, TemperatureCaptureRegex, out var nameValueCollection)
                && nameValueCollection != null
                && nameValueCollection.Count >= 2)
            {
                parsingData.CalibrationData.TemperatureCaptureMode = nameValueCollection.Get(1);
                return NextNodeSelector();
            }

            return NextNodeSelector();
        }
    }
}
