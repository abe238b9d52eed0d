/*
 * Parses a result line of a number and a unit into the measurement's mV result fields. When the
 * captured unit appears in one of the known unit lists, the captured value and unit are stored.
 * Otherwise the line is split on spaces and its first two parts are used instead. Any match
 * advances, even if nothing was stored, and a line that does not match returns an EmptyNode.
 */
namespace EasyDirect.Framework.PH.Parsers.CommonNodes
{
    using System;
    using System.Collections.Specialized;
    using System.Linq;

    class ResultmVNode : BaseNode
    {
        /// <summary>
        /// Accepts scientific, decimal, integer or dash-only values, for example '-152.3 mV' or
        /// '--- mV'.
        /// </summary>
        private const string ResultRegex = @"^(?<RESULT>^)(?<VALUE>[+-]?\d+[\.,]\d+(?i:e)[+-]\d+|[+-]?\d+[\.,]\d+|[+-]?\d+|[-]+)\s*(?<UNIT>\D+)$";

        internal override BaseNode ProcessAndReturnNextNode(string receivedResult, ParsedData parsedData)
        {
            NameValueCollection dataCollection = null;
            if (RegexParser.ParseReceivedResult(receivedResult, ResultRegex, out dataCollection) && dataCollection != null && dataCollection.Count >= 3)
            {
                if (this.IsValidResult(dataCollection.Get(2).Trim()))
                {
                    parsedData.MeasurementData.ResultInmV = dataCollection.Get(1);
                    parsedData.MeasurementData.ResultInmVUnit = dataCollection.Get(2).Trim().Replace('`', '.');
                }
                else
                {
                    // For example, if '7.00 pH ATC' yields the unit 'pH ATC' and that text is in
                    // none of the lists, the split gives '7.00' and 'pH'.
                    var separateResults = receivedResult.Split(' ');
                    if (separateResults.Length >= 2)
                    {
                        parsedData.MeasurementData.ResultInmV = separateResults[0];
                        parsedData.MeasurementData.ResultInmVUnit = (separateResults[1]).Trim().Replace('`', '.');
                    }
                }

                return this.NextNodeSelector();
            }

             return new EmptyNode();
        }

        /// <summary>
        /// Compares the unit exactly and case-sensitively against each list in turn, and returns
        /// true at the first list that contains it.
        /// </summary>
        private bool IsValidResult(string result)
        {
            if(ParserTokenConstants.UnitsForpH.Any(result.Equals))
            {
                return true;
            }

            if(ParserTokenConstants.UnitsFormV.Any(result.Equals))
            {
                return true;
            }

            if(ParserTokenConstants.UnitsForRelativemV.Any(result.Equals))
            {
                return true;
            }

            if (ParserTokenConstants.UnitsForCondtivity.Any(result.Equals))
            {
                return true;
            }

            if (ParserTokenConstants.SpecialUnitsForCondtivity.Any(result.Equals))
            {
                return true;
            }

            return false;
        }
    }
}
