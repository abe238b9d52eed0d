/*
 * Classifies one received line of a calibration report as a buffer line, a standard line, or
 * anything else, and records it in the shared ParsedData. Buffer and standard lines create or
 * update an item in BufferValueSets keyed by their one-digit ID. Buffer lines keep their own unit,
 * while standard lines take ParsedData.CalibrationUnit, so that unit must be set before standard
 * lines arrive. Any other line becomes the calibration mode and drops the last buffer entry.
 * Control moves to NextNodeSelector, unless a pattern matches with fewer than four captures, which
 * yields an EmptyNode.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using EasyDirect.Framework.PH.Parsers.CommonNodes;
using EasyDirect.PH.BusinessObjects;

namespace EasyDirect.Framework.PH.Parsers.Seven2GoParser.PHParser
{
    internal class PhCalibrationBufferStandardDeciderNode : BaseNode
    {
        /// <summary>
        /// Matches lines like "B1: 4.01 pH" or "b2(x): 7,00": a B, a one-digit ID, optional
        /// parenthesised text, a colon, then a value with a dot or comma decimal (or exponent or
        /// integer form) and trailing non-digit unit text.
        /// </summary>
        private const string BufferRegex = @"^(?<BUFFER>(?i:B)(?<ID>\d)(?:\(.*\))?:)\s*(?<VALUE>[+-]?\d+[\.,]\d+|\d+[\.,]\d+(?i:e)[+-]\d*|[+-]?\d+)\s*(?<UNIT>\D*)$";

        /// <summary>
        /// Matches lines like "Standard 1: 4.01" with a one-digit ID and a signed decimal, exponent
        /// or integer value; the captured unit is not used below.
        /// </summary>
        private const string StandardRegex = @"^(?<STD>^(?i:Standard|Std.)\s?(?<ID>\d):)\s*(?<VALUE>[+-]?\d+[\.,]\d+(?i:e)[+-]?\d+|[+-]?\d+[\.,]\d+|[+-]?\d+)\s*(?<UNIT>\D*)$";

        internal override BaseNode ProcessAndReturnNextNode(string receivedResult, ParsedData parsedData)
        {
            NameValueCollection keyValuePairCollection;
            if (RegexParser.ParseReceivedResult(receivedResult, BufferRegex, out keyValuePairCollection))
            {
                if (keyValuePairCollection != null && keyValuePairCollection.Count >= 4)
                {
                    if (parsedData.BufferValueSets == null)
                    {
                        parsedData.BufferValueSets = new List<CalibrationInstrumentData>();
                    }

                    // The ID is 1-based; "B0" gives -1, which fails both branches below, so
                    // nothing is stored but the line still counts as handled.
                    var index = Convert.ToInt32(keyValuePairCollection.Get("ID").Trim(), CultureInfo.InvariantCulture) - 1;
                    // Appends rather than inserting at the ID position: with one stored entry,
                    // "B3" (index 2) becomes the second item. Value and unit are read from
                    // positions 2 and 3 of the parsed collection.
                    if (parsedData.BufferValueSets.Count <= index)
                    {
                        var newCalibrationInstrumentData = new CalibrationInstrumentData
                        {
                            BufferStandardValue = keyValuePairCollection.Get(2),
                            BufferStandardUnit = keyValuePairCollection.Get(3)
                        };
                        parsedData.BufferValueSets.Add(newCalibrationInstrumentData);
                    }
                    else if (index >= 0 && parsedData?.BufferValueSets?.Count > index && parsedData?.BufferValueSets?.ElementAt(index) != null)
                    {
                        // A known ID overwrites its entry in place, so a repeated buffer line
                        // replaces the earlier value.
                        parsedData.BufferValueSets.ElementAt(index).BufferStandardValue = keyValuePairCollection.Get(2);
                        parsedData.BufferValueSets.ElementAt(index).BufferStandardUnit = keyValuePairCollection.Get(3);
                    }
                    return this.NextNodeSelector();
                }
            }
            else if (RegexParser.ParseReceivedResult(receivedResult, StandardRegex, out keyValuePairCollection))
            {
                if (keyValuePairCollection != null && keyValuePairCollection.Count >= 4)
                {
                    if (parsedData.BufferValueSets == null)
                    {
                        parsedData.BufferValueSets = new List<CalibrationInstrumentData>();
                    }

                    var index = Convert.ToInt32(keyValuePairCollection.Get("ID").Trim(), CultureInfo.InvariantCulture) - 1;
                    if (parsedData.BufferValueSets.Count <= index)
                    {
                        // The unit comes from the previously parsed calibration unit, not from
                        // this line.
                        var newCalibrationInstrumentData = new CalibrationInstrumentData()
                        {
                            BufferStandardValue = keyValuePairCollection.Get(2),
                            BufferStandardUnit = parsedData.CalibrationUnit
                        };
                        parsedData.BufferValueSets.Add(newCalibrationInstrumentData);
                    }
                    else if (index >= 0 && parsedData?.BufferValueSets?.Count > index && parsedData?.BufferValueSets?.ElementAt(index) != null)
                    {
                        parsedData.BufferValueSets.ElementAt(index).BufferStandardValue = keyValuePairCollection.Get(2);
                        parsedData.BufferValueSets.ElementAt(index).BufferStandardUnit = parsedData.CalibrationUnit;
                    }

                    return this.NextNodeSelector();
                }
            }
            else
            {
                // A line that matches neither pattern is taken as the calibration mode.
                parsedData.CalibrationData.CalibrationMode = receivedResult;
                if (parsedData.BufferValueSets?.Count > 0)
                {
                    // Skipped when the list is null or empty.
                    parsedData.BufferValueSets.Remove(parsedData.BufferValueSets.Last());
                }
                return this.NextNodeSelector();
            }

            // Reached only when a pattern matched but produced fewer than four entries.
            return new EmptyNode();
        }
    }
}
