/*
 * Parses a 'Slope[%]:' line and stores the percentage on the last buffer set, with the unit fixed
 * to '%'. If there is no buffer set or no match, an EmptyNode is returned.
 */
namespace EasyDirect.Framework.PH.Parsers.CommonNodes
{
    using System.Collections.Specialized;
    using System.Linq;


    class SlopePercentageCalibrationNode : BaseNode
    {
        /// <summary>
        /// The value may be empty, so 'Slope[%]: %' matches and stores an empty string. Text after
        /// the percent sign is ignored because the pattern has no end anchor.
        /// </summary>
        private const string SlopePercentageRegex = @"^(?<SLOPE>(?i:slope)\[%\]:)\s*(?<SLOPEVAL>[+-]?\d*[\.,]\d*|[+-]?\d*)\s*(?<Unit>%)";

        internal override BaseNode ProcessAndReturnNextNode(string receivedResult, ParsedData parsedData)
        {
            NameValueCollection dataCollection = null;
            if (RegexParser.ParseReceivedResult(receivedResult, SlopePercentageRegex, out dataCollection) && dataCollection != null && dataCollection.Count >= 2)
            {
                var slopeValue = dataCollection.Get("SLOPEVAL").Trim();
                if (parsedData.BufferValueSets != null && parsedData.BufferValueSets.Count > 0 && parsedData.BufferValueSets.Last() != null)
                {
                    parsedData.BufferValueSets.Last().SlopePercentage = slopeValue;
                    parsedData.BufferValueSets.Last().SlopePercentageUnit = "%";
                    return this.NextNodeSelector();
                }
            }

            return new EmptyNode();
        }
    }
}
