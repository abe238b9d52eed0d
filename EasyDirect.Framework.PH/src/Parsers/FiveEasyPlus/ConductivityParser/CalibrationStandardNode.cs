/*
 * Handles the standard line of a conductivity calibration, storing the standard value and its
 * unit. It also accepts the literal prompt for entering a cell constant; any other line yields a
 * new EmptyNode.
 */
namespace EasyDirect.Framework.PH.Parsers.FiveEasyPlus.ConductivityParser
{
    using System;

    using EasyDirect.Framework.PH.Parsers.CommonNodes;

    /// <summary>
    /// The calibration standard node.
    /// </summary>
    internal class CalibrationStandardNode : BaseNode
    {
        /// <summary>
        /// The result regex string.
        /// </summary>
        private const string StandardRegex = @"^(?<STANDARD>(?i:standard))\s+(?<VALUE>[0-9.]+)\s*(?<UNIT>[^\d]*)$";

        internal override BaseNode ProcessAndReturnNextNode(string receivedResult, ParsedData parsedData)
        {
            // A line that matches the pattern but yields fewer than three entries skips the prompt
            // check below and ends in EmptyNode.
            if (RegexParser.ParseReceivedResult(receivedResult, StandardRegex, out var nameValueCollection))
            {
                if (nameValueCollection != null && nameValueCollection.Count >= 3)
                {
                    parsedData.CalibrationData.Standard = nameValueCollection.Get(1);
                    parsedData.CalibrationData.StandardUnit = nameValueCollection.Get(2);
                    return NextNodeSelector();
                }
            }
            else if (receivedResult.Equals("Enter Cell Constant", StringComparison.Ordinal))
            {
                parsedData.CalibrationUnit = receivedResult;
                return NextNodeSelector();
            }

            return new EmptyNode();
        }
    }
}
