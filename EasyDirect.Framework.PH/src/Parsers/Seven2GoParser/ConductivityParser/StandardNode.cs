/*
 * Reads the calibration-standard line of a conductivity calibration record into ParsedData. A line
 * made of a number and a unit stores both, checking the unit against the known conductivity unit
 * lists and falling back to splitting on spaces when it is not found there. Two fixed texts are
 * handled on their own: "Saturated NaCl" gets a fixed mS/cm unit, and "Enter Cell Constant" is
 * stored as the calibration unit, which the calibration tree reads to choose its next step. Any
 * other line, or a match with fewer than three values, ends the chain with an EmptyNode.
 */
namespace EasyDirect.Framework.PH.Parsers.Seven2GoParser.ConductivityParser
{
    using System;
    using System.Collections.Specialized;
    using System.Linq;
    using EasyDirect.Framework.PH.Parsers.CommonNodes;

    /// <summary>
    /// Class deals with standard Node that
    /// handles standards for Seven2Go Instrument format
    /// </summary>
    internal class StandardNode : BaseNode
    {
       /// <summary>
       /// Captures a number (decimal, exponent, integer or dashes), optional whitespace, and then
       /// everything up to the end of the line as the unit, provided it contains no digits.
       /// </summary>
       private const string StandardRegex = "^(?<STANDARD>^)(?<VALUE>[+-]?\\d+[\\.,]\\d+(?i:e)[+-]\\d+|[+-]?\\d+[\\.,]\\d+|[+-]?\\d+|[-]+)\\s*(?<UNIT>\\D+)$";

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
            if (RegexParser.ParseReceivedResult(
                receivedResult,
                StandardRegex,
                out NameValueCollection matchedResult))
            {
                if (matchedResult != null && matchedResult.Count >= 3)
                {
                    // When the captured unit is not a known unit, the line is split on single
                    // spaces. For example, "1413 µS/cm extra" captures the unit "µS/cm extra",
                    // which is rejected; the split then gives "1413" as the standard and "µS/cm"
                    // as the unit.
                    if (this.IsValidStandard(matchedResult.Get(2).Trim()))
                    {
                        parsedData.CalibrationData.Standard = matchedResult.Get(1);
                        // Backticks in the unit are turned into periods before storing.
                        parsedData.CalibrationData.StandardUnit = matchedResult.Get(2).Trim().Replace('`', '.');
                    }
                    else
                    {
                        var values = receivedResult.Split(new char[]{' '});
                        if (values.Length >= 2)
                        {
                            parsedData.CalibrationData.Standard = values[0];
                            parsedData.CalibrationData.StandardUnit = values[1].Trim().Replace('`', '.');
                        }
                    }

                    return this.NextNodeSelector();
                }
            }
            else
            {
                if (receivedResult.Equals("Saturated NaCl", StringComparison.Ordinal))
                {
                    parsedData.CalibrationData.Standard = receivedResult;
                    parsedData.CalibrationData.StandardUnit = "mS/cm";
                    return this.NextNodeSelector();
                }
                else if (receivedResult.Equals("Enter Cell Constant", StringComparison.Ordinal))
                {
                    // Only the calibration unit is set here; the standard stays as it was.
                    parsedData.CalibrationUnit = receivedResult;
                    return this.NextNodeSelector();
                }
            }

            return new EmptyNode();
        }

        /// <summary>
        /// True only if the text equals an entry in one of the two conductivity unit lists,
        /// compared case-sensitively.
        /// </summary>
        private bool IsValidStandard(string result)
        {
            if (ParserTokenConstants.UnitsForCondtivity.Any(result.Equals))
            {
                return true;
            }
            else if (ParserTokenConstants.SpecialUnitsForCondtivity.Any(result.Equals))
            {
                return true;
            }

            return false;
        }
    }
}
