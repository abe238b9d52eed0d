/*
 * Reads a cell constant line made of the label "CC:" (any letter case) and a number followed by a
 * unit, and stores the number and unit in the calibration data. It then moves on through the
 * configured next node; a line that does not match gives an EmptyNode instead.
 */
using System.Collections.Specialized;

namespace EasyDirect.Framework.PH.Parsers.SevenCompact.ConductivityParser
{
    internal class ConductivityConstantNode : BaseNode
    {
        /// <summary>
        /// The value alternatives are tried in order: exponent form such as 1.5E-3, then a decimal
        /// with a point or a comma such as 0,57, then a plain integer; the unit is the rest of the
        /// line and may contain no digits.
        /// </summary>
        private const string ConductivityConstantRegex = @"^(?<CC>(?i:CC:))\s*(?<VAL>[+-]?\d+\.\d+(?i:E)[+-]\d+|[+-]?\d+[\.,]\d+|[+-]?\d+)(?<UNIT>\D+)$";
        internal override BaseNode ProcessAndReturnNextNode(string receivedResult, ParsedData parsedData)
        {
            if (RegexParser.ParseReceivedResult(receivedResult, ConductivityConstantRegex, out NameValueCollection parsedResult))
            {
                // A match with fewer than three captures is treated like no match and falls
                // through to the EmptyNode.
                if (parsedResult != null && parsedResult.Count >= 3)
                {
                    parsedData.CalibrationData.ConductivityConstant = parsedResult.Get(1);
                    parsedData.CalibrationData.ConductivityConstantUnit = parsedResult.Get(2);
                    return NextNodeSelector();
                }
            }

            return new CommonNodes.EmptyNode();
        }
    }
}
