/*
 * Parses one line of dissolved-oxygen calibration output and stores what it finds in the shared
 * ParsedData. An offset line is written onto the most recently added buffer set, and an endpoint
 * line fills CalibrationData. On a match the node hands over to whatever NextNodeSelector returns,
 * and a line matching neither pattern yields an EmptyNode. The offset branch only succeeds if a
 * buffer set was added to parsedData.BufferValueSets before this line arrives.
 */
namespace EasyDirect.Framework.PH.Parsers.Seven2GoParser.DissolvedOxygenParser
{
    using System.Collections.Specialized;
    using System.Linq;
    using EasyDirect.Framework.PH.Parsers.CommonNodes;
    using EasyDirect.PH.BusinessObjects;

    /// <summary>
    /// Class for DissolvedOxygenCalibrationOffset value decider node.
    /// </summary>
    internal class DissolvedOxygenCalibrationOffsetDeciderNode : BaseNode
    {
        #region Constants

        /// <summary>
        /// Regex Pattern to retrieve Offset% value and unit.
        /// </summary>
        private const string OffsetPercentageRegex = "^(?<OFFSET>(?i:Offset:))\\s*(?<VALUE>[+-]?\\d+[\\.,]\\d+)\\s*(?<UNIT>\\D+)$";

        /// <summary>
        /// Regex Pattern to retrieve EP Criteria type.
        /// </summary>
        private const string EndPointRegex = "^(?<EP_FORMAT>)(?<EP>(?i:Manual)|(?i:Auto)|(?i:Timed))\\s+(?i:EP\\s*)(?:\\s*(?<STABILITY>(?i:Medium)|(?i:Strict)|(?i:Fast)))?";

        #endregion Constants

        #region Methods

        /// <summary>
        /// Method to Process And Return Next Node.
        /// </summary>
        /// <param name="receivedResult">Received Result.</param>
        /// <param name="parsedData">Parsed Data.</param>
        /// <returns>Data.</returns>
        internal override BaseNode ProcessAndReturnNextNode(string receivedResult, ParsedData parsedData)
        {
            NameValueCollection parsedValues;

            // An offset line such as "Offset: +1.25 %" matches, giving the value "+1.25" and the
            // unit "%". The value must contain a decimal separator, so "Offset: 5 %" does not
            // match and falls through to the endpoint check. An offset line that arrives before
            // any buffer set exists also falls through.
            if (RegexParser.ParseReceivedResult(receivedResult, OffsetPercentageRegex, out parsedValues) && parsedValues != null && parsedValues.Count >= TokenConstants.ThreeValue
                && parsedData.BufferValueSets != null && parsedData.BufferValueSets.Count > 0 && parsedData.BufferValueSets.Last() != null)
            {
                parsedData.BufferValueSets.Last().Offset = parsedValues.Get(TokenConstants.FirstValue);
                parsedData.BufferValueSets.Last().OffsetUnit = parsedValues.Get(TokenConstants.SecondValue);
                return NextNodeSelector.Invoke();
            }

            // Matches lines such as "Auto EP Strict" without regard to case. The stability word is
            // optional, so "Manual EP" also matches.
            if (RegexParser.ParseReceivedResult(receivedResult, EndPointRegex, out parsedValues) && parsedValues != null && parsedValues.Count >= TokenConstants.ThreeValue)
            {
                parsedData.CalibrationData.EndpointFormat = parsedValues.Get(TokenConstants.FirstValue);
                parsedData.CalibrationData.EndpointCriteria = parsedValues.Get(TokenConstants.SecondValue);
                parsedData.CalibrationData.Stability = parsedValues.Get(TokenConstants.SecondValue);
                return NextNodeSelector.Invoke();
            }

            return new EmptyNode();
        }

        #endregion Methods
    }
}
