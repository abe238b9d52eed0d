using System;
using System.Globalization;

namespace EasyDirect.UI.Common.Helper
{
    /// <summary>
    ///     It provides the facilities to convert the given string to double and int with the specific format
    /// </summary>
    public static class StringToNumberConverter
    {
        /// <summary>
        /// To Get the string to double
        /// </summary>
        /// <param name="value">The value to be converted</param>
        /// <returns>
        /// The converted value
        /// </returns>
        public static double GetDoubleValue(this string value)
        {
            try
            {
                // Invariant culture means the decimal point is always '.', e.g. "7.25" gives 7.25
                // on any locale.
                return Convert.ToDouble(value, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                // Any failure, including a badly formatted or out-of-range value, yields 0, so 0
                // cannot be told apart from an invalid input.
                return (double)0;
            }
        
        }

        /// <summary>
        /// To Get the string to decimal
        /// </summary>
        /// <param name="value">The value to be converted</param>
        /// <returns>
        /// The converted decimal value
        /// </returns>
        public static decimal GetDecimalValue(string value)
        {
            try
            {
                // Same rule as GetDoubleValue: invariant parsing, and 0 on any failure.
                return Convert.ToDecimal(value, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return (decimal)0;
            }
        }

        /// <summary>
        /// To Get the string to integer
        /// </summary>
        /// <param name="value">The value to be converted</param>
        /// <returns>
        /// The converted value to int 
        /// </returns>
        public static int GetInteger(string value)
        {
            try
            {
                // A fractional string such as "3.5" fails here and returns 0 rather than being
                // rounded.
                return Convert.ToInt32(value, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return 0;
            }
        }
    }
}
