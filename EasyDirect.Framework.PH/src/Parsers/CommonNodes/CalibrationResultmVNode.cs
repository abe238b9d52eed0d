/*
 * Copies the millivolt value and unit of a line such as mV1: 12.3 mV onto an existing buffer entry
 * in ParsedData, with the digit giving its one-based position; a line that does not match yields
 * an EmptyNode.
 */
using System;
using System.Globalization;
using System.Linq;
using EasyDirect.Common.SanityChecks;

namespace EasyDirect.Framework.PH.Parsers.CommonNodes
{
    class CalibrationResultmVNode : BaseNode
    {
        /// <summary>
        /// The value must contain a dot or comma decimal separator, so a plain integer does not
        /// match.
        /// </summary>
        const string ResultmVRegex = @"^(?<RESULT_MV>(?i:mv)(?<ID>\d):)\s*(?<VALUE>[+-]?\d+[\.,]\d+)\s*(?<UNIT>(?i:mv))$";

        internal override BaseNode ProcessAndReturnNextNode(string receivedResult, ParsedData parsedData)
        {
            if (RegexParser.ParseReceivedResult(receivedResult, ResultmVRegex, out var matcheDataCollection))
            {
                if (matcheDataCollection is not null && matcheDataCollection.Count >= 4)
                {
                    var intConvert = Convert.ToInt32(matcheDataCollection.Get("ID").Trim(), CultureInfo.InvariantCulture) - 1;
                    if (intConvert >= 0)
                    {
                        // This node never creates the list or an entry, so a line whose entry does
                        // not exist yet, or an ID of 0, is consumed with no effect.
                        if (parsedData.BufferValueSets is not null &&
                            parsedData.BufferValueSets.Count > intConvert && parsedData.BufferValueSets.ElementAt(intConvert) is not null)
                        {
                            parsedData.BufferValueSets.ElementAt(intConvert).CellConstanstResultmV = matcheDataCollection.Get(2);
                            parsedData.BufferValueSets.ElementAt(intConvert).CellConstanstResultmVUnit = matcheDataCollection.Get(3);
                        }
                    }
                    return NextNodeSelector();
                }
            }
            return new EmptyNode();
        }
    }
}
