/*
 * Attaches slope results to the calibration entries in ParsedData.BufferValueSets, and also
 * accepts buffer and standard lines that add entries. A plain 'Slope:' line writes to the last
 * entry. A pair line like 'S.(B1-B2): 97.5 %' writes to the entry of the second ID in the pair.
 * Patterns are tried in the order slope, pair slope, buffer, standard, and the first match with
 * enough captures returns NextNodeSelector(); otherwise the result is an EmptyNode. Buffer and
 * standard lines always append, so the order of entries follows the order of the lines received.
 */
using EasyDirect.PH.BusinessObjects;
using EasyDirect.Framework.PH.Parsers.CommonNodes;
using System;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;

namespace EasyDirect.Framework.PH.Parsers.SevenCompactDuo.PHParser
{
    /// <summary>
    /// This class is used for checking slope during calibration
    /// </summary>
    internal class PhCalibrationSlopeDeciderNode : BaseNode
    {
        /// <summary>
        /// Slope regular expression
        /// </summary>
        private const string SlopeRegex = "^(?<SLOPE_ABS>(?i:slope:))\\s*" + "(?<SLOPEVAL>[+-]?\\d*[\\.,]\\d*|[+-]?\\d*)" + "(?<Unit>.*)";

        /// <summary>
        /// Slope regular expression
        /// </summary>
        private const string SlopeBufferRegex = "^(?<SLOPE1>(?i:s[\\.,]\\([Bs]\\d.[Bs](?<ID>\\d)\\))):\\s+(?<VAL>[+-]?\\d+[\\.,]\\d+|[+-]?\\d+)(?<UNIT>\\D+)$";

        /// <summary>
        /// Buffer regex
        /// </summary>
        private const string BufferRegex = "^(?<BUFFER>(?i:B)(?<ID>\\d)(?:\\(.*\\))?:)\\s*" + "(?<VALUE>[+-]?\\d+[\\.,]\\d+|\\d+[\\.,]\\d+(?i:e)[+-]\\d*|[+-]?\\d+)\\s*" + "(?<UNIT>\\D*)$";

        /// <summary>
        /// Standard regular expression
        /// </summary>
        private const string StandardRegex = "^(?<STD>^(?i:Standard|Std.)\\s?(?<ID>\\d):)\\s*" + "(?<VALUE>[+-]?\\d+[\\.,]\\d+(?i:e)[+-]?\\d+|[+-]?\\d+[\\.,]\\d+|[+-]?\\d+)\\s*" + "(?<UNIT>\\D*)$";

        /// <summary>
        /// This method checks in receivedResult with Slope and decides what needs to be done
        /// and pushes to next node
        /// </summary>
        /// <param name="receivedResult">received value that needs to be decoded</param>
        /// <param name="parsedData">Response data</param>
        /// <returns>Next node</returns>
        internal override BaseNode ProcessAndReturnNextNode(string receivedResult, ParsedData parsedData)
        {
            NameValueCollection nameValueCollection;
            // Both value alternatives allow zero digits, so 'Slope:' on its own still matches with
            // an empty value; the unit is everything left on the line.
            if (RegexParser.ParseReceivedResult(receivedResult, SlopeRegex, out nameValueCollection))
            {
                if (nameValueCollection != null && nameValueCollection.Count >= 3)
                {
                    // The value is read by name and trimmed, while the unit below is read by
                    // position and left as captured.
                    string slope = nameValueCollection.Get("SLOPEVAL").Trim();

                    // With no entry stored, the line falls through; none of the later patterns
                    // accept text starting with 'slope:', so it ends at EmptyNode.
                    if (parsedData.BufferValueSets != null && parsedData.BufferValueSets.Count > 0 && parsedData.BufferValueSets.Last() != null)
                    {
                        parsedData.BufferValueSets.Last().Slope = slope;
                        parsedData.BufferValueSets.Last().SlopeUnit = nameValueCollection.Get(2);
                        return NextNodeSelector();
                    }
                }
            }

            if (RegexParser.ParseReceivedResult(receivedResult, SlopeBufferRegex, out nameValueCollection))
            {
                if (nameValueCollection != null && nameValueCollection.Count >= 4)
                {
                    // The second digit of the pair picks the entry: 'S.(B1-B2)' gives index 1, and
                    // pair ID 0 gives -1.
                    int currentBufferID = Convert.ToInt32(nameValueCollection.Get("ID").Trim(), CultureInfo.InvariantCulture) - 1;

                    // If that entry does not exist, nothing is written, but the line still counts
                    // as handled and moves on.
                    if (currentBufferID >= 0 && parsedData.BufferValueSets != null && parsedData.BufferValueSets.Count > currentBufferID && parsedData.BufferValueSets.ElementAt(currentBufferID) != null)
                    {
                        parsedData.BufferValueSets.ElementAt(currentBufferID).Slope = nameValueCollection.Get(2);
                        parsedData.BufferValueSets.ElementAt(currentBufferID).SlopeUnit = nameValueCollection.Get(3);
                    }

                    return NextNodeSelector();
                }
            }

            if (RegexParser.ParseReceivedResult(receivedResult, BufferRegex, out nameValueCollection))
            {
                if (nameValueCollection != null && nameValueCollection.Count >= 4)
                {
                    // Buffer lines append without looking at their ID, unlike
                    // PhCalibrationBufferStandardDeciderNode, which places them by ID.
                    var bufferInfo = new CalibrationInstrumentData
                    {
                        BufferStandardValue = nameValueCollection.Get(2),
                        BufferStandardUnit = nameValueCollection.Get(3)
                    };

                    if (parsedData.BufferValueSets == null)
                    {
                        parsedData.BufferValueSets = new System.Collections.Generic.List<CalibrationInstrumentData>();
                    }

                    parsedData.BufferValueSets.Add(bufferInfo);
                    return NextNodeSelector();
                }
            }

            // Lines like 'Standard 1: 12.88' or 'Std 1: 12.88' are only tried after the slope and
            // buffer patterns have failed.
            if (RegexParser.ParseReceivedResult(receivedResult, StandardRegex, out nameValueCollection))
            {
                if (nameValueCollection != null && nameValueCollection.Count >= 4)
                {
                    // The unit comes from ParsedData.CalibrationUnit, not from the unit captured
                    // on the line.
                    var bufferInfo = new CalibrationInstrumentData
                    {
                        BufferStandardValue = nameValueCollection.Get(2),
                        BufferStandardUnit = parsedData.CalibrationUnit
                    };

                    if (parsedData.BufferValueSets == null)
                    {
                        parsedData.BufferValueSets = new System.Collections.Generic.List<CalibrationInstrumentData>();
                    }

                    parsedData.BufferValueSets.Add(bufferInfo);
                    return NextNodeSelector();
                }
            }

            // Reached when no pattern produced enough captures, or when a plain slope line found
            // no entry to write to.
            return new EmptyNode();
        }
    }
}
