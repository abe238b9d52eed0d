/*
 * Reads an offset line in one of four layouts and writes its value and unit onto a set in
 * parsedData.BufferValueSets. The patterns are tried in a fixed order, and the first match decides
 * the handler. The two plain forms target the last buffer set, while the two numbered forms pick a
 * set by the digit in the line. If no pattern matches, or a plain form finds no buffer set, an
 * EmptyNode is returned.
 */
namespace EasyDirect.Framework.PH.Parsers.CommonNodes
{
    using System;
    using System.Collections.Specialized;
    using System.Globalization;
    using System.Linq;
    using EasyDirect.PH.BusinessObjects;

    class OffsetCalibrationNode : BaseNode
    {
        /// <summary>
        /// Colon form with a decimal value, for example 'Offset: -1.5 mV'.
        /// </summary>
        private const string OffsetRegex = @"^(?<OFFSET>(?i:Offset:))\s*(?<VALUE>[+-]?\d+[\.,]\d+)\s*(?<UNIT>\D+)$";

        /// <summary>
        /// Space form with an integer value, for example 'offset -12 mV'. Because it is tried
        /// second, 'offset 1 mV' is read here as value 1, not as buffer 1.
        /// </summary>
        private const string OffsetAbsoluteRegex = @"^(?<OFFSET>(?i:offset))\s+(?<VALUE>[-]*[0-9]+)\s*(?<UNIT>[^\d]*)$";

        /// <summary>
        /// Matches lines such as 'Off.(B1-B2): 0.5mV'. ID is the digit after the second B or s, so
        /// ID is 2 in this example.
        /// </summary>
        private const string OffsetBufferRegex = @"^(?<OFFSET1>(?i:Off.\([Bs]\d.[Bs](?<ID>\d)\))):\s+(?<VAL>[+-]?\d+[\.,]\d+|[+-]?\d+)(?<UNIT>\D+)$";

        /// <summary>
        /// Matches lines such as 'offset1 -5 mV', which the space form rejects because it needs
        /// whitespace after 'offset'.
        /// </summary>
        private const string OffsetAbsoluteBufferRegex = @"^(?<OFFSET1>(?i:offset\s*(?<ID>\d)))\s*(?<VALUE>[-]*[0-9]+)\s*(?<UNIT>[^\d]*)$";
        
        internal override BaseNode ProcessAndReturnNextNode(string receivedResult, ParsedData parsedData)
        {
            NameValueCollection dataCollection = null;
            if (RegexParser.ParseReceivedResult(receivedResult, OffsetRegex, out dataCollection))
            {
                return ProcessOffsetRegexMatch(parsedData, dataCollection);
            }

            if(RegexParser.ParseReceivedResult(receivedResult, OffsetAbsoluteRegex, out dataCollection))
            {
                return ProcessOffsetAbsoluteRegexMatch(parsedData, dataCollection);
            }

            if(RegexParser.ParseReceivedResult(receivedResult, OffsetBufferRegex, out dataCollection))
            {
                return ProcessOffsetBufferRegexMatch(parsedData, dataCollection);                                   
            }

            if (RegexParser.ParseReceivedResult(receivedResult, OffsetAbsoluteBufferRegex, out dataCollection))
            {
                return ProcessOffsetAbsoluteBufferRegexMatch(parsedData, dataCollection);
            }

            return new EmptyNode();
        }

        private BaseNode ProcessOffsetAbsoluteBufferRegexMatch(ParsedData parsedData, NameValueCollection dataCollection)
        {
            if(dataCollection != null && dataCollection.Count >= 4)
            {
                // ID is used unchanged as an index, so 'offset1' writes to the second buffer set,
                // not the first.
                var bufferNumber = System.Convert.ToInt32(dataCollection.Get("ID").Trim(), CultureInfo.InvariantCulture);
                if(bufferNumber >= 0 && parsedData.BufferValueSets != null && parsedData.BufferValueSets.Count > bufferNumber && parsedData.BufferValueSets.ElementAt(bufferNumber) != null)
                {
                    parsedData.BufferValueSets.ElementAt(bufferNumber).Offset = dataCollection.Get(2);
                    parsedData.BufferValueSets.ElementAt(bufferNumber).OffsetUnit = dataCollection.Get(3);
                }

                // Advances even when the indexed set was missing and nothing was written.
                return this.NextNodeSelector();
            }

            return new EmptyNode();
        }

        private BaseNode ProcessOffsetBufferRegexMatch(ParsedData parsedData, NameValueCollection dataCollection)
        {
            if(dataCollection != null && dataCollection.Count >= 4)
            {
                // Here the digit is one-based: ID 2 becomes index 1. ID 0 gives -1, which the next
                // check rejects.
                var bufferNumber = System.Convert.ToInt32(dataCollection.Get("ID").Trim(), CultureInfo.InvariantCulture) - 1;
                if (bufferNumber >= 0 && parsedData.BufferValueSets != null && parsedData.BufferValueSets.Count > bufferNumber && parsedData.BufferValueSets.ElementAt(bufferNumber) != null)
                {
                    parsedData.BufferValueSets.ElementAt(bufferNumber).Offset = dataCollection.Get(2);
                    parsedData.BufferValueSets.ElementAt(bufferNumber).OffsetUnit = dataCollection.Get(3);
                    // After a successful write an empty CalibrationInstrumentData is appended, so
                    // the list grows by one for each matched line.
                    parsedData.BufferValueSets.Add(new CalibrationInstrumentData());
                }

                return this.NextNodeSelector();
            }

            return new EmptyNode();
        }

        private BaseNode ProcessOffsetAbsoluteRegexMatch(ParsedData parsedData, NameValueCollection dataCollection)
        {
            // Needs at least one buffer set. The offset goes to the last set, which is the one
            // most recently added.
            if (dataCollection != null && dataCollection.Count >= 3 && parsedData.BufferValueSets != null && parsedData.BufferValueSets.Count > 0 && parsedData.BufferValueSets.Last() != null)
            {
                parsedData.BufferValueSets.Last().Offset = dataCollection.Get(1);
                parsedData.BufferValueSets.Last().OffsetUnit = dataCollection.Get(2);
                return NextNodeSelector();
            }

            return new EmptyNode();
        }

        private BaseNode ProcessOffsetRegexMatch(ParsedData parsedData, NameValueCollection dataCollection)
        {
            // Same handling as the space form: entries 1 and 2 go to the last buffer set.
            if (dataCollection != null && dataCollection.Count >= 3 && parsedData.BufferValueSets != null && parsedData.BufferValueSets.Count > 0 && parsedData.BufferValueSets.Last() != null)
            {
                parsedData.BufferValueSets.Last().Offset = dataCollection.Get(1);
                parsedData.BufferValueSets.Last().OffsetUnit = dataCollection.Get(2);
                return NextNodeSelector();
            }

            return new EmptyNode();
        }
    }
}
