/*
 * Parses text into a DateTime with invariant culture rules; text that cannot be parsed throws
 * FormatException.
 */
using System;
using System.Globalization;

namespace EasyDirect.Framework.PH.Parsers.SevenExcellence
{
    internal static class DateTimeConversion
    {
        internal static DateTime StringToDateTime(string dateTime) => DateTime.Parse(dateTime, CultureInfo.InvariantCulture);
    }
}
