/*
 * Parses one received line holding a numeric reading and its unit into the measurement data, then
 * moves to the next node, or to an EmptyNode if the line does not match. When the unit captured by
 * the regex is not in any known unit list, the line is split on spaces instead.
 */
using System.Linq;

namespace EasyDirect.Framework.PH.Parsers.CommonNodes
{
    /// <summary>
    /// Defines the <see cref="ResultNode" />
    /// </summary>
    internal class ResultNode : BaseNode
    {
        #region Regex

        /// <summary>
        /// Defines the ResultRegex
        /// </summary>
        private const string ResultRegex = @"^(?<RESULT>^)(?<VALUE>[+-]?\d+[\.,]\d+(?i:e)[+-]\d+|[+-]?\d+[\.,]\d+|[+-]?\d+|[-]+)\s*(?<UNIT>\D+)$";

        #endregion
        /// <summary>
        /// The ProcessAndReturnNextNode
        /// </summary>
        /// <param name="receivedResult">The <see cref="string"/></param>
        /// <param name="parsedData">The <see cref="ParsedData"/></param>
        /// <returns>The <see cref="BaseNode"/></returns>
        internal override BaseNode ProcessAndReturnNextNode(string receivedResult, ParsedData parsedData)
        {
            // The value may be a decimal with an exponent, a decimal using '.' or ',', an integer,
            // or a run of dashes, and it is followed by a non-digit unit.
            if (RegexParser.ParseReceivedResult(receivedResult, ResultRegex, out var matchedCollection) &&
                    matchedCollection != null && matchedCollection.Count >= 3)
            {
                if (IsValidResult(matchedCollection.Get(2).Trim()))
                {
                    parsedData.MeasurementData.Result = matchedCollection.Get(1);
                    // Trim removes spaces that the \D+ unit group can capture, and a backtick in
                    // the unit is turned into '.'.
                    parsedData.MeasurementData.ResultUnit = matchedCollection.Get(2).Trim().Replace('`', '.');
                }
                else
                {
                    // In the fallback, the first space-separated token is the value and the second
                    // is the unit. With fewer than two tokens nothing is stored, but the next node
                    // is still chosen.
                    var splitted = receivedResult.Split(' ');
                    if (splitted.Length >= 2)
                    {
                        parsedData.MeasurementData.Result = splitted[0];
                        parsedData.MeasurementData.ResultUnit = splitted[1].Trim().Replace('`', '.');
                    }
                }

                return NextNodeSelector();
            }

            return new EmptyNode();
        }

        /// <summary>
        /// The captured unit must exactly equal an entry in one of these lists, with case counted.
        /// </summary>
        private bool IsValidResult(string result) => ParserTokenConstants.UnitsForpH.Any(result.Equals)
            || ParserTokenConstants.UnitsFormV.Any(result.Equals)
            || ParserTokenConstants.UnitsForRelativemV.Any(result.Equals)
            || ParserTokenConstants.UnitsForCondtivity.Any(result.Equals)
            || ParserTokenConstants.SpecialUnitsForCondtivity.Any(result.Equals);
    }
}
