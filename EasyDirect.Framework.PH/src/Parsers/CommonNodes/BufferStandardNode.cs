/*
 * Stores the number and unit of a buffer line such as B1: 4.01 pH in the shared ParsedData buffer
 * list. It overwrites the slot named by the digit if that slot exists and appends a new entry
 * otherwise; a line that does not match yields an EmptyNode.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using EasyDirect.Common.SanityChecks;
using EasyDirect.PH.BusinessObjects;

namespace EasyDirect.Framework.PH.Parsers.CommonNodes
{
    class BufferStandardNode : BaseNode
    {
        /// <summary>
        /// Values may be signed decimals with a dot or comma, unsigned decimals with a signed
        /// exponent, or signed integers; the unit is all trailing non-digit text.
        /// </summary>
        const string BufferRegex = @"^(?<BUFFER>(?i:B)(?<ID>\d)(?:\(.*\))?:)\s*(?<VALUE>[+-]?\d+[\.,]\d+|\d+[\.,]\d+(?i:e)[+-]\d*|[+-]?\d+)\s*(?<UNIT>\D*)$";
        internal override BaseNode ProcessAndReturnNextNode(string receivedResult, ParsedData parsedData)
        {
            if (RegexParser.ParseReceivedResult(receivedResult, BufferRegex, out var matcheDataCollection))
            {
                if (matcheDataCollection is not null && matcheDataCollection.Count >= 4)
                {
                    parsedData.BufferValueSets ??= new List<CalibrationInstrumentData>();
                     // The ID digit becomes a zero-based index: B1 gives 0, while B0 gives -1,
                     // which fits neither branch below, so nothing is stored but parsing still
                     // moves on.
                     var intConvert = Convert.ToInt32(matcheDataCollection.Get("ID").Trim(), CultureInfo.InvariantCulture) - 1;
                    // An index at or past the end appends rather than placing the entry at that
                    // slot, so on an empty list B3 ends up at index 0.
                    if (parsedData.BufferValueSets.Count <= intConvert)
                    {
                        var calInstControlledData = new CalibrationInstrumentData()
                        {
                            BufferStandardValue = matcheDataCollection.Get(2),
                            BufferStandardUnit = matcheDataCollection.Get(3),
                        };
                        parsedData.BufferValueSets.Add(calInstControlledData);
                    }
                    else if (intConvert >= 0)
                    {
                        if (parsedData.BufferValueSets.Count > intConvert && parsedData.BufferValueSets.ElementAt(intConvert) is not null)
                        {
                            parsedData.BufferValueSets.ElementAt(intConvert).BufferStandardValue = matcheDataCollection.Get(2);
                            parsedData.BufferValueSets.ElementAt(intConvert).BufferStandardUnit = matcheDataCollection.Get(3);
                        }
                    }

                    return NextNodeSelector();
                }
            }
            return new EmptyNode();
        }
    }
}
