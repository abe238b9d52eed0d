/*
 * Writes an integer result's value, formatted with the invariant culture, into the measurement
 * Result of the parsed data. The text "NaN" becomes an empty string.
 */
using EasyDirect.PH.BusinessObjects;
using System.Globalization;

namespace EasyDirect.Framework.PH.Parsers.SevenExcellence
{
    internal class IntegerResultParser
    {
        internal void Parse(IntegerResult integerResult, MultiMethodParsedData parsedData)
        {
            string result = integerResult.value.ToString(CultureInfo.InvariantCulture) == "NaN" ? string.Empty : integerResult.value.ToString(CultureInfo.InvariantCulture);
            parsedData.MultiMethodMeasurementData.Result = result;
        }
    }
}
