/*
 * Records one calibration line into the shared ParsedData.BufferValueSets list, reading it as a
 * numbered buffer reading, a numbered standard reading, or, when neither pattern matches, the
 * calibration mode. Buffer and standard lines use their one-digit ID to pick an entry: an ID past
 * the end of the list appends a new entry, and an ID that already has an entry overwrites it.
 * Buffer entries take their unit from the line itself, while standard entries take
 * ParsedData.CalibrationUnit. A mode line also drops the last buffer entry. A pattern match with
 * too few captures returns an EmptyNode; every other line returns NextNodeSelector().
 */
using EasyDirect.PH.BusinessObjects;
using EasyDirect.Framework.PH.Parsers.CommonNodes;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;

namespace EasyDirect.Framework.PH.Parsers.Pro2Go.PHParser
{
    /// <summary>
    /// This class is used for checking buffer and standard in calibration
    /// </summary>
    internal class PhCalibrationBufferStandardDeciderNode : BaseNode
    {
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
            // Buffer lines look like 'B1: 4.01 pH': 'B', one digit, an optional bracketed label
            // and a colon, then a value with '.' or ',' as decimal mark, then a unit without
            // digits. Because the standard check is an else-if, a buffer match with too few
            // captures ends at EmptyNode without trying it.
            if (RegexParser.ParseReceivedResult(receivedResult, BufferRegex, out nameValueCollection))
            {
                // Four captures are needed because value and unit are read by position 2 and 3
                // below.
                if (nameValueCollection != null && nameValueCollection.Count >= 4)
                {
                    // Whichever line arrives first creates the list; the ion and slope nodes
                    // create it the same way.
                    if (parsedData.BufferValueSets == null)
                    {
                        parsedData.BufferValueSets = new List<CalibrationInstrumentData>();
                    }

                    // IDs are one digit, so currentBufferID runs from -1 to 8, and 'B1' maps to
                    // index 0. An ID of 0 gives -1, which neither branch below accepts, so the
                    // line is consumed with nothing stored.
                    int currentBufferID = Convert.ToInt32(nameValueCollection.Get("ID").Trim(), CultureInfo.InvariantCulture) - 1;
                    // A less-or-equal check appends the buffer. An ID with an existing slot
                    // overwrites that slot below.
                    if (parsedData.BufferValueSets.Count <= currentBufferID)
                    {
                        // The new entry goes at the end of the list, not at currentBufferID: with
                        // one entry stored, 'B3' (index 2) is added at index 1.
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
                        // Only value and unit are replaced; other fields already on the entry,
                        // such as a slope, stay as they are.
                        parsedData.BufferValueSets.ElementAt(currentBufferID).BufferStandardValue = nameValueCollection.Get(2);
                        parsedData.BufferValueSets.ElementAt(currentBufferID).BufferStandardUnit = nameValueCollection.Get(3);
                    }
                    
                    return NextNodeSelector();
                }
            }
            else if (RegexParser.ParseReceivedResult(receivedResult, StandardRegex, out nameValueCollection))
            {
                // Reached only when the buffer pattern did not match; standard lines read
                // 'Standard 1: 12.88' or 'Std 1: 12.88', followed by an optional unit.
                if (nameValueCollection != null && nameValueCollection.Count >= 4)
                {
                    if (parsedData.BufferValueSets == null)
                    {
                        parsedData.BufferValueSets = new List<CalibrationInstrumentData>();
                    }

                    // Same index rule as for buffers: 'Standard 2' maps to index 1.
                    int currentBufferID = Convert.ToInt32(nameValueCollection.Get("ID").Trim(), CultureInfo.InvariantCulture) - 1;
                    if (parsedData.BufferValueSets.Count <= currentBufferID)
                    {
                        // The unit is ParsedData.CalibrationUnit rather than the unit captured
                        // from the line, so the entry gets whatever that field holds at this
                        // point.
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
                // Any line matching neither pattern is stored, exactly as received, as the
                // calibration mode.
                parsedData.CalibrationData.CalibrationMode = receivedResult;

                if (parsedData.BufferValueSets != null && parsedData.BufferValueSets.Count > 0)
                {
                    // Each mode line drops the most recent entry; a null or empty list is left
                    // untouched.
                    parsedData.BufferValueSets.Remove(parsedData.BufferValueSets.Last());
                }

                return NextNodeSelector();
            }

            // Reached only when a pattern matched but yielded fewer than four captures.
            return new EmptyNode();
        }
    }
}
