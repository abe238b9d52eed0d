/*
 * Reads one line of a conductivity or ion calibration and stores the ion type, a buffer reading,
 * or a standard value with its unit. Patterns are tried in order: 'Ion:' lines, then 'B<digit>:'
 * buffer lines, then a bare value followed by a unit; the first match with enough captures returns
 * NextNodeSelector(). Buffer lines are always appended to ParsedData.BufferValueSets, with no
 * placement by ID. When the value-unit pattern does not match, two fixed phrases are still
 * accepted; anything else returns an EmptyNode.
 */
using EasyDirect.Framework.PH.Parsers.CommonNodes;
using System;
using System.Collections.Specialized;
using System.Linq;

namespace EasyDirect.Framework.PH.Parsers.SevenCompactDuo.PHParser
{
    /// <summary>
    /// This class is used for checking ion during calibrarion
    /// </summary>
    internal class PhCalibrationIonDeciderNode : BaseNode
    {
        /// <summary>
        /// This Ion regex is followed by a space and the ion txt
        /// </summary>
        private const string IonRegex = "^(?<ION>(?i:Ion:))\\s?(?<TYPE>.*)";

        /// <summary>
        /// Buffer regex
        /// </summary>
        private const string BufferRegex = "^(?<BUFFER>(?i:B)(?<ID>\\d)(?:\\(.*\\))?:)\\s*" + "(?<VALUE>[+-]?\\d+[\\.,]\\d+|\\d+[\\.,]\\d+(?i:e)[+-]\\d*|[+-]?\\d+)\\s*" + "(?<UNIT>\\D*)$";        

        /// <summary>
        /// Standard regular expression
        /// </summary>
        private const string StandardRegex = "^(?<STANDARD>^)(?<VALUE>[+-]?\\d+[\\.,]\\d+(?i:e)[+-]\\d+|[+-]?\\d+[\\.,]\\d+|[+-]?\\d+|[-]+)\\s*(?<UNIT>\\D+)$";

        /// <summary>
        /// This method checks Ion in receivedResult and decides what needs to be done
        /// and pushes to next node
        /// </summary>
        /// <param name="receivedResult">received value that needs to be decoded</param>
        /// <param name="parsedData">Response data</param>
        /// <returns>Next node</returns>
        internal override BaseNode ProcessAndReturnNextNode(string receivedResult, ParsedData parsedData)
        {
            NameValueCollection nameValueCollection;
            // Everything after 'Ion:' and one optional space becomes the ion type, so 'Ion: Na+'
            // gives 'Na+'.
            if (RegexParser.ParseReceivedResult(receivedResult, IonRegex, out nameValueCollection))
            {
                if (nameValueCollection != null && nameValueCollection.Count >= 2)
                {
                    parsedData.CalibrationData.IonType = nameValueCollection.Get(1);
                    return NextNodeSelector();
                }
            }

            if (RegexParser.ParseReceivedResult(receivedResult, BufferRegex, out nameValueCollection))
            {
                if (nameValueCollection != null && nameValueCollection.Count >= 4)
                {
                    // Unlike PhCalibrationBufferStandardDeciderNode, this node ignores the ID, and
                    // every buffer line adds a new entry, so a repeated ID produces a second
                    // entry.
                    var bufferInfo = new EasyDirect.PH.BusinessObjects.CalibrationInstrumentData
                    {
                        BufferStandardValue = nameValueCollection.Get(2),
                        BufferStandardUnit = nameValueCollection.Get(3)
                    };

                    if (parsedData.BufferValueSets == null)
                    {
                        parsedData.BufferValueSets = new System.Collections.Generic.List<EasyDirect.PH.BusinessObjects.CalibrationInstrumentData>();
                    }

                    parsedData.BufferValueSets.Add(bufferInfo);
                    return NextNodeSelector();
                }
            }

            // A standard line is a value, or a run of dashes, followed by a unit with no digits,
            // for example '12.88 mS/cm'. The else branch below handles only lines this pattern
            // rejects, not matches with too few captures.
            if (RegexParser.ParseReceivedResult(receivedResult, StandardRegex, out nameValueCollection))
            {
                if (nameValueCollection != null && nameValueCollection.Count >= 3)
                {
                    // The captured unit is checked against the conductivity unit lists; a listed
                    // unit keeps the value and unit as the regex split them.
                    if (IsValidStandard(nameValueCollection.Get(2).Trim()))
                    {
                        parsedData.CalibrationData.Standard = nameValueCollection.Get(1);
                        // Any backtick in the unit is replaced by a period.
                        parsedData.CalibrationData.StandardUnit = nameValueCollection.Get(2).Trim().Replace('`', '.');
                    }
                    else
                    {
                        // For units in neither list, the raw line is split on single spaces and
                        // its first two tokens become value and unit; '5 g x' gives '5' and 'g'.
                        string[] splitResult = receivedResult.Split(new char[] { ' ' });
                        if (splitResult.Length >= 2)
                        {
                            parsedData.CalibrationData.Standard = splitResult[0];
                            parsedData.CalibrationData.StandardUnit = splitResult[1].Trim().Replace('`', '.');
                        }
                    }

                    return NextNodeSelector();
                }
            }
            else
            { 
                // These phrases contain no digits or dashes, so the value pattern cannot match
                // them; they are recognised by exact, case-sensitive comparison.
                if (receivedResult.Equals("Saturated NaCl", StringComparison.Ordinal))
                {
                    parsedData.CalibrationData.Standard = receivedResult;
                    // The phrase carries no unit of its own, so 'mS/cm' is assigned here.
                    parsedData.CalibrationData.StandardUnit = "mS/cm";
                    return NextNodeSelector();
                }
                else if (receivedResult.Equals("Enter Cell Constant", StringComparison.Ordinal))
                {
                    // Standard gets a single space instead of the phrase, and the phrase is stored
                    // as CalibrationUnit, which the standard branches of the buffer/standard and
                    // slope nodes copy into each new entry.
                    parsedData.CalibrationData.Standard = " ";
                    parsedData.CalibrationUnit = receivedResult;
                    return NextNodeSelector();
                }
            }


            // Reached when no pattern matched with enough captures and neither fixed phrase
            // applied.
            return new EmptyNode();
        }

        /// <summary>
        /// Validate calibration with standard
        /// </summary>
        /// <param name="result">Received Result</param>
        /// <returns>BOOL checks unit present in list else false</returns>
        private bool IsValidStandard(string result)
        {
            // A unit is valid when it exactly equals an item of either conductivity list; the
            // lists are checked in turn and the first hit returns true.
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
