using EasyDirect.PH.BusinessObjects;

namespace EasyDirect.Framework.PH.Parsers.SevenExcellence
{
    /// <summary>
    /// Writes a decimal result and its unit into the parsed data.
    /// </summary>
    internal class DecimalResultParser
    {
        internal void Parse(DecimalResult decimalResult, MultiMethodParsedData parsedData)
        {
            string result = string.Empty;
            // A state not listed leaves the result empty, the same as NaN.
            switch (decimalResult.state)
            {
                case EDecimalResultState.eDecimalResultState_Valid:
                    result = decimalResult.value.Value;
                    break;
                case EDecimalResultState.eDecimalResultState_NaN:
                    result = string.Empty;
                    break;
                case EDecimalResultState.eDecimalResultState_INF:
                    result = "INF";
                    break;
            }
            // The value is the XML text, which always uses the invariant "." separator; a Valid
            // state holding "NaN" still ends up empty.
            result = result == "NaN" ? string.Empty : result;
            parsedData.MultiMethodMeasurementData.Result = result;
            parsedData.MultiMethodMeasurementData.ResultUnit = parsedData.DecimalUnitString;
        }
    }
}
