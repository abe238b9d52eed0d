/*
 * Sorts one calibration line into buffer, standard or calibration-mode data for the
 * SevenCompactDuo pH parser, with the same rules as the Pro2Go node of the same name. Buffer and
 * standard lines are tried in that order. Their one-digit ID chooses an entry in
 * ParsedData.BufferValueSets: the node appends when the ID lies past the end of the list and
 * updates the entry in place otherwise. A line matching neither pattern sets
 * CalibrationData.CalibrationMode and discards the last stored entry. The node keeps no state of
 * its own, so all results live in the ParsedData passed in.
 */
using EasyDirect.PH.BusinessObjects;
using EasyDirect.Framework.PH.Parsers.CommonNodes;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;

namespace EasyDirect.Framework.PH.Parsers.SevenCompactDuo.PHParser
{
    /// <summary>
    /// This class is used for checking buffer and standard in calibration
    /// </summary>
    internal class PhCalibrationBufferStandardDeciderNode : BaseNode
    {
        /// <summary>
        /// The node has no fields to set up; the patterns are constants and each call works only on
        /// its arguments.
        /// </summary>
        public PhCalibrationBufferStandardDeciderNode()
        {
        }

        /// <summary>
        /// Buffer regular expression
        /// </summary>
        private const string BufferRegex = "^(?<BUFFER>(?i:B)(?<ID>\\d)(?:\\(.*\\))?:)\\s*" + "(?<VALUE>[+-]?\\d+[\\.,]\\d+|\\d+[\\.,]\\d+(?i:e)[+-]\\d*|[+-]?\\d+)\\s*" + "(?<UNIT>\\D*)$";

        /// <summary>
        /// Standard regular expression
        /// </summary> 
        private const string StandardRegex = "^(?<STD>^(?i:Standard|Std.)\\s?(?<ID>\\d):)\\s*" + "(?<VALUE>[+-]?\\d+[\\.,]\\d+(?i:e)[+-]?\\d+|[+-]?\\d+[\\.,]\\d+|[+-]?\\d+)\\s*" + "(?<UNIT>\\D*)$";

        /// <summary>
        /// This method checks in receivedResult with buffer, standard and decides what needs to be done
        /// and pushes to next node
        /// </summary>
        /// <param name="receivedResult">received value that needs to be decoded</param>
        /// <param name="parsedData">Response data</param>
        /// <returns>Next node
        /// </returns>
        internal override BaseNode ProcessAndReturnNextNode(string receivedResult, ParsedData parsedData)
        {
            NameValueCollection nameValueCollection;
            // A buffer line is 'B', one digit, an optional bracketed label and a colon, then a
            // signed decimal, an exponent form or an integer, then a unit without digits, for
            // example 'B1: 4.01 pH'.
            if (RegexParser.ParseReceivedResult(receivedResult, BufferRegex, out nameValueCollection))
            {
                // Value and unit are read by position 2 and 3, so at least four captures must be
                // present; with fewer, the method ends at EmptyNode without trying the standard
                // pattern.
                if (nameValueCollection != null && nameValueCollection.Count >= 4)
                {
                    if (parsedData.BufferValueSets == null)
                    {
                        parsedData.BufferValueSets = new List<CalibrationInstrumentData>();
                    }

                    // 'B1' gives index 0, and a single digit limits the range to -1..8. ID 0
                    // yields -1, which fails both branches below, so the line passes to the next
                    // node with nothing stored.
                    int currentBufferID = Convert.ToInt32(nameValueCollection.Get("ID").Trim(), CultureInfo.InvariantCulture) - 1;
                    // A less-or-equal check appends the buffer. An ID that already has a slot
                    // overwrites that slot in the branch below.
                    if (parsedData.BufferValueSets.Count <= currentBufferID)
                    {
                        // Appending puts the entry at the end of the list whatever its ID: with no
                        // entries stored, 'B2' lands at index 0, and a later 'B1' then overwrites
                        // that same entry.
                        CalibrationInstrumentData bufferInfo = new CalibrationInstrumentData
                        {
                            BufferStandardValue = nameValueCollection.Get(2),
                            BufferStandardUnit = nameValueCollection.Get(3)
                        };
                        parsedData.BufferValueSets.Add(bufferInfo);
                    }
                    else if (currentBufferID >= 0 && parsedData.BufferValueSets.Count > currentBufferID
                        && parsedData.BufferValueSets.ElementAt(currentBufferID) != null)
                    {
                        // Only value and unit change; a slope already stored on this entry stays.
                        parsedData.BufferValueSets.ElementAt(currentBufferID).BufferStandardValue = nameValueCollection.Get(2);
                        parsedData.BufferValueSets.ElementAt(currentBufferID).BufferStandardUnit = nameValueCollection.Get(3);
                    }
                    
                    return NextNodeSelector();
                }
            }
            else if (RegexParser.ParseReceivedResult(receivedResult, StandardRegex, out nameValueCollection))
            {
                // Reached only when the buffer pattern failed; standard lines begin with
                // 'Standard' or 'Std', then an ID digit and a colon.
                if (nameValueCollection != null && nameValueCollection.Count >= 4)
                {
                    if (parsedData.BufferValueSets == null)
                    {
                        parsedData.BufferValueSets = new List<CalibrationInstrumentData>();
                    }

                    // The index rule is the same as for buffers: 'Standard 3' gives 2.
                    int currentBufferID = Convert.ToInt32(nameValueCollection.Get("ID").Trim(), CultureInfo.InvariantCulture) - 1;
                    if (parsedData.BufferValueSets.Count <= currentBufferID)
                    {
                        // The unit comes from ParsedData.CalibrationUnit, which
                        // PhCalibrationUnitNode fills from a raw line, not from the unit captured
                        // here.
                        CalibrationInstrumentData bufferInfo = new CalibrationInstrumentData
                        {
                            BufferStandardValue = nameValueCollection.Get(2),
                            BufferStandardUnit = parsedData.CalibrationUnit
                        };
                        parsedData.BufferValueSets.Add(bufferInfo);
                    }
                    else if(currentBufferID >= 0 && parsedData.BufferValueSets.Count > currentBufferID
                        && parsedData.BufferValueSets.ElementAt(currentBufferID) != null)
                    {
                        parsedData.BufferValueSets.ElementAt(currentBufferID).BufferStandardValue = nameValueCollection.Get(2);
                        parsedData.BufferValueSets.ElementAt(currentBufferID).BufferStandardUnit = parsedData.CalibrationUnit;
                    }
                    
                    return NextNodeSelector();
                }
            }
            else
            {
                // The whole unmatched line, untrimmed, becomes the mode.
                parsedData.CalibrationData.CalibrationMode = receivedResult;

                if (parsedData.BufferValueSets != null && parsedData.BufferValueSets.Count > 0)
                {
                    // The removal happens on every mode line, so two mode lines in one response
                    // drop two entries.
                    parsedData.BufferValueSets.Remove(parsedData.BufferValueSets.Last());
                }

                return NextNodeSelector();
            }

            // Only a pattern match with too few captures ends here.
            return new EmptyNode();
        }
    }
}
