/*
 * Copies a string result's value into the measurement Result of the parsed data, replacing the
 * exact text "NaN" with an empty string.
 */
using EasyDirect.PH.BusinessObjects;

namespace EasyDirect.Framework.PH.Parsers.SevenExcellence
{
    internal class StringResultParser
    {
        internal void Parse(StringResult stringResult, MultiMethodParsedData parsedData)
        {
            string result = stringResult.value == "NaN" ? string.Empty : stringResult.value;
            parsedData.MultiMethodMeasurementData.Result = result;
        }
    }
}
