namespace EasyDirect.Framework.PH.Parsers.CommonNodes
{
    /// <summary>
    /// Defines the <see cref="UserIdNode" />
    /// </summary>
    internal class UserIdNode : BaseNode
    {
        /// <summary>
        /// The ProcessAndReturnNextNode
        /// </summary>
        /// <param name="receivedResult">The <see cref="string"/></param>
        /// <param name="parsedData">The <see cref="ParsedData"/></param>
        /// <returns>The <see cref="BaseNode"/></returns>
        internal override BaseNode ProcessAndReturnNextNode(string receivedResult, ParsedData parsedData)
        {
            // The whole line, untrimmed and unchecked, is stored as the user ID in both records,
            // so this node never rejects input.
            parsedData.CalibrationData.UserId = parsedData.MeasurementData.UserId = receivedResult;
            return NextNodeSelector();
        }
    }
}
