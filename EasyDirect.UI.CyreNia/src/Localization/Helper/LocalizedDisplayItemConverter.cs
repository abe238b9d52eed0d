/*
 * Turns a bound integer resource id into the current-culture text from the shared localization
 * service, for one-way display bindings.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace EasyDirect.UI.CyreNia.Localization.Helper
{
    public class LocalizedDisplayItemConverter : IValueConverter
    {
        #region Methods

        /// <summary>
        /// Only a boxed int is converted, so 7 reads property Resource0007; null, strings or other
        /// numeric types yield an empty string.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string result = string.Empty;
            if (value is int)
            {
                result = LocalizationService.Instance.GetLocalizedString((int)value);
            }
            
            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
        #endregion Methods
    }
}
