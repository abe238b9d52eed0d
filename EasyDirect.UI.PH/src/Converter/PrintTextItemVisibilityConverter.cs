/*
 * Shows a print text element only when it is bound to a print settings item; none of the item's
 * own settings are checked.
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
    public class PrintTextItemVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var visibility = Visibility.Collapsed;

            // Null or any other type leaves the element Collapsed, so it takes no layout space.
            if (value is PrintSettingsItem)
            {
                visibility = Visibility.Visible;
            }

            return visibility;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
