/*
 * Formats DateTime values for display with the configured ConfigurationHelper.DateTimePattern, and
 * passes any other value, including null, through unchanged.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows.Data;
using EasyDirect.Common.Configuration;

namespace EasyDirect.UI.PH.Utility
{
    [ExcludeFromCodeCoverage]
    public class DateTimeDisplayFormat : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is DateTime)
            {
                // The round trip through the culture's default text form drops fractional seconds
                // before the configured pattern is applied.
                return DateTime.Parse(((DateTime)value).ToString(culture), culture).ToString(ConfigurationHelper.DateTimePattern, culture);
            }

            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
