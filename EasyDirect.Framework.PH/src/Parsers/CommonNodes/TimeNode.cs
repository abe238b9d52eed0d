/*
 * Reads an hh:mm time, optionally followed by AM or PM. It sets that time of day on the
 * measurement timestamp and copies the timestamp to the calibration data. The year, month and day
 * already held in the measurement data are kept, so a date set before this node survives.
 */
using System;

namespace EasyDirect.Framework.PH.Parsers.CommonNodes
{
    /// <summary>
    /// Defines the <see cref="TimeNode" />
    /// </summary>
    internal class TimeNode : BaseNode
    {
        #region Regex

        /// <summary>
        /// Defines the TimeRegex
        /// </summary>
        private const string TimeRegex = @"^(?<TIME>)(?<VALUE>^\d{2}:\d{2}\s?(?i:AM|PM)?)\s*$";

        #endregion

        /// <summary>
        /// The ProcessAndReturnNextNode
        /// </summary>
        /// <param name="receivedResult">The <see cref="string"/></param>
        /// <param name="parsedData">The <see cref="ParsedData"/></param>
        /// <returns>The <see cref="BaseNode"/></returns>
        internal override BaseNode ProcessAndReturnNextNode(string receivedResult, ParsedData parsedData)
        {
            BaseNode nextNode = new EmptyNode();
            if (RegexParser.ParseReceivedResult(receivedResult, TimeRegex, out var matchedCollection)
                && matchedCollection != null && matchedCollection.Count >= 2)
            {
                // For "02:30 PM" this gives 14:30, with seconds and milliseconds of zero. A
                // matched but impossible time such as "25:00" makes DateTime.Parse throw a
                // FormatException.
                var measureDateTime = DateTime.Parse(matchedCollection.Get(1), System.Globalization.CultureInfo.InvariantCulture);

                parsedData.MeasurementData.MeasurementDateTime = new DateTime(parsedData.MeasurementData.MeasurementDateTime.Year, parsedData.MeasurementData.MeasurementDateTime.Month, parsedData.MeasurementData.MeasurementDateTime.Day,
                    measureDateTime.Hour, measureDateTime.Minute, measureDateTime.Second, measureDateTime.Millisecond);

                parsedData.CalibrationData.MeasurementDateTime = parsedData.MeasurementData.MeasurementDateTime;

                nextNode = NextNodeSelector();
            }

            // This stays an EmptyNode when the line is not a time.
            return nextNode;
        }
    }
}
