/*
 * Maps a print settings item to the font style its text is shown in, italic when the item's
 * IsItalic flag is set.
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
    public class FontStyleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var fontStyle = FontStyles.Normal;

            // Null or a value of any other type stays Normal.
            if ((value is PrintSettingsItem) && ((PrintSettingsItem)value).IsItalic)
            {
                fontStyle = FontStyles.Italic;
            }

            return fontStyle;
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
