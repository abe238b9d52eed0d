namespace EasyDirect.Framework.PH.Parsers.Seven2GoParser.PHParser
{
    using EasyDirect.Framework.PH.Parsers.CommonNodes;

    /// <summary>
    /// Class deals with the calibration unit Node that
    /// handles the calibration unit for Seven2Go Instrument format
    /// </summary>
    internal class PhCalibrationUnitNode : BaseNode
    {
        /// <summary>
        /// Will parse the given string response and process send the received data to the next node
        /// </summary>
        /// <param name="receivedResult">the received string response</param>
        /// <param name="parsedData">the parsed data</param>
        /// <returns>returns the next node</returns>
        internal override BaseNode ProcessAndReturnNextNode(
        string receivedResult,
        ParsedData parsedData)
        {
            // The whole line is stored unchanged as the calibration unit, and the node always
            // moves on to the next one.
            parsedData.CalibrationUnit = receivedResult;
            return this.NextNodeSelector();
        }
    }
}
