/*
 * Maps a print settings item to the font weight its text is shown in, bold when the item's IsBold
 * flag is set.
 */
namespace EasyDirect.UI.PH.Converter
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;
    using EasyDirect.UI.PH.Print;

    [ExcludeFromCodeCoverage]
    public class FontWeightConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {

            var FontWeight = FontWeights.Normal;

            // Null, values of other types and items without IsBold keep Normal weight.
            if ((value is PrintSettingsItem) && ((PrintSettingsItem)value).IsBold)
            {
                FontWeight = FontWeights.Bold;
            }

            return FontWeight;
        }

        /// <summary>
        /// Conversion back is not supported and yields null.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
