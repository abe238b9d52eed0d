/*
 * Parses an endpoint line such as 'Auto EP Strict' and copies its parts onto both the calibration
 * and measurement records before advancing. A line that does not match yields an EmptyNode.
 */
namespace EasyDirect.Framework.PH.Parsers.CommonNodes
{
    using System.Collections.Specialized;

    class EndPointNode : BaseNode
    {
        /// <summary>
        /// The format word and the optional stability word match in any case. The line need not end
        /// after them, because the pattern has no closing anchor.
        /// </summary>
        private const string EndPointRegex = @"^(?<EP_FORMAT>)(?<EP>(?i:Manual)|(?i:Auto)|(?i:Timed))\s+(?i:EP\s*)(?:\s*(?<STABILITY>(?i:Medium)|(?i:Strict)|(?i:Fast)))?";

        internal override BaseNode ProcessAndReturnNextNode(string receivedResult, ParsedData parsedData)
        {
            NameValueCollection dataCollection = null;
            if (RegexParser.ParseReceivedResult(receivedResult, EndPointRegex, out dataCollection) && dataCollection != null && dataCollection.Count >= 3)
            {
                parsedData.CalibrationData.EndpointFormat = parsedData.MeasurementData.EndpointFormat = dataCollection.Get(1);
                parsedData.CalibrationData.EndpointCriteria = parsedData.MeasurementData.EndpointCriteria = dataCollection.Get(2);
                parsedData.CalibrationData.Stability = parsedData.MeasurementData.Stability = dataCollection.Get(2);
                return this.NextNodeSelector();
            }

            return new EmptyNode();
        }
    }
}
