/*
 * Stores the value of a calibration standard line such as Standard 1: 12.88 in the buffer list
 * slot named by the digit, overwriting that slot or appending a new one; a line that does not
 * match yields an EmptyNode.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using EasyDirect.Common.SanityChecks;
using EasyDirect.PH.BusinessObjects;

namespace EasyDirect.Framework.PH.Parsers.CommonNodes
{
    class CalibrationStandardNode : BaseNode
    {
        /// <summary>
        /// Accepts signed numbers with an optional exponent; the captured unit text is matched but
        /// never used below.
        /// </summary>
        const string StandardRegex = @"^(?<STD>^(?i:Standard|Std.)\s?(?<ID>\d):)\s*(?<VALUE>[+-]?\d+[\.,]\d+(?i:e)[+-]?\d+|[+-]?\d+[\.,]\d+|[+-]?\d+)\s*(?<UNIT>\D*)$";

        internal override BaseNode ProcessAndReturnNextNode(string receivedResult, ParsedData parsedData)
        {
            if (RegexParser.ParseReceivedResult(receivedResult, StandardRegex, out var matcheDataCollection))
            {
                if (matcheDataCollection is not null && matcheDataCollection.Count >= 4)
                {
                    parsedData.BufferValueSets ??= new List<CalibrationInstrumentData>();
                    // The one-based ID becomes an index, so Standard 2 gives 1, while an ID of 0
                    // gives -1 and stores nothing as parsing continues.
                    var intConvert = Convert.ToInt32(matcheDataCollection.Get("ID").Trim(), CultureInfo.InvariantCulture) - 1;
                    // An index at or past the end appends, so on an empty list Standard 3 lands at
                    // index 0.
                    if (parsedData.BufferValueSets.Count <= intConvert)
                    {
                        // New and overwritten entries alike take their unit from
                        // parsedData.CalibrationUnit instead of the line, so every slot written
                        // here carries the same unit.
                        var calInstControlledData = new CalibrationInstrumentData()
                        {
                            BufferStandardValue = matcheDataCollection.Get(2),
                            BufferStandardUnit = parsedData.CalibrationUnit
                        };
                        parsedData.BufferValueSets.Add(calInstControlledData);
                    }
                    else if (intConvert >= 0)
                    {
                        if (parsedData.BufferValueSets.Count > intConvert && parsedData.BufferValueSets.ElementAt(intConvert) is not null)
                        {
                            parsedData.BufferValueSets.ElementAt(intConvert).BufferStandardValue = matcheDataCollection.Get(2);
                            parsedData.BufferValueSets.ElementAt(intConvert).BufferStandardUnit = parsedData.CalibrationUnit;
                        }
                    }

                    return NextNodeSelector();
                }
            }
            return new EmptyNode();
        }
    }
}
