/*
 * Recognises a date line in one of three shapes and parses it to a DateTime. It stores the result
 * on both the measurement and calibration records, so the two share one timestamp. Any line that
 * fails either the pattern or the parse ends the chain with an EmptyNode.
 */
namespace EasyDirect.Framework.PH.Parsers.CommonNodes
{
    using System;
    using System.Collections.Specialized;
    using System.Globalization;

    class DateNode : BaseNode
    {
        /// <summary>
        /// Accepts forms such as 'Jan-05-2024', '05-Jan-2024' or '05/01/2024', and the whole line
        /// must be the date.
        /// </summary>
        private const string DateRegex = @"^(?<DATE>^)(?<VALUE>\w{3,}-\d{2}-\d{4}|\d{2}-\w*-\d{4}|\d{2}/\d{2}/\d{4})$";

        internal override BaseNode ProcessAndReturnNextNode(string receivedResult, ParsedData parsedData)
        {
            NameValueCollection dataCollection = null;
            if (RegexParser.ParseReceivedResult(receivedResult, DateRegex, out dataCollection) && dataCollection != null && dataCollection.Count >= 2)
            {
                // DateTime.TryParse with invariant culture reads "05/01/2024" month first and fails
                // on text it cannot parse.
                DateTime measurementDateTime;
                if (!DateTime.TryParse(dataCollection.Get(1), CultureInfo.InvariantCulture, DateTimeStyles.None, out measurementDateTime))
                {
                    return new EmptyNode();
                }

                parsedData.MeasurementData.MeasurementDateTime = measurementDateTime;
                // Copied from the measurement record so both records hold the same value.
                parsedData.CalibrationData.MeasurementDateTime = parsedData.MeasurementData.MeasurementDateTime;
                return this.NextNodeSelector();
            }

            return new EmptyNode();
        }
    }
}
