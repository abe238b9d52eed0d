/*
 * Parses the cell-constant line of a conductivity calibration report. On a match, the value and
 * unit are stored in the calibration data and parsing advances through NextNodeSelector; otherwise
 * a new EmptyNode is returned.
 */
namespace EasyDirect.Framework.PH.Parsers.FiveEasyPlus.ConductivityParser
{
    using EasyDirect.Framework.PH.Parsers.CommonNodes;

    /// <summary>
    /// The calibration cell constant node.
    /// </summary>
    internal class CalibrationCellConstantNode : BaseNode
    {
        /// <summary>
        /// The cell constant regex string.
        /// </summary>
        private const string CellConstantRegex = @"^(?<CC>(?i:cell const.))\s+(?<VAL>[+-]?\d+\.\d+(?i:E)[+-]\d+|[+-]?\d+[\.,]\d+|[+-]?\d+)\s*(?<UNIT>[^\d]*)$";

        internal override BaseNode ProcessAndReturnNextNode(string receivedResult, ParsedData parsedData)
        {
            // The value may be in exponent form (1.2E-03), a decimal with a dot or a comma (0,57),
            // or an integer. A unit that contains any digit makes the whole line fail to match.
            if (RegexParser.ParseReceivedResult(receivedResult, CellConstantRegex, out var nameValueCollection)
                && nameValueCollection != null
                && nameValueCollection.Count >= 3)
            {
                parsedData.CalibrationData.ConductivityConstant = nameValueCollection.Get(1);
                parsedData.CalibrationData.ConductivityConstantUnit = nameValueCollection.Get(2);

                return NextNodeSelector();
            }

            return new EmptyNode();
        }
    }
}
