/*
 * Supplies the item source for a list of an enum's values, given the enum Type as the converter
 * parameter.
 */
using System;
using System.Globalization;
using System.Windows.Data;

using EasyDirect.UI.CyreNia.Localization.Utility;

namespace EasyDirect.UI.CyreNia.Localization.Helper
{
    public class LocalizedEnumItemMemberConverter : IValueConverter
    {
        #region Methods

        /// <summary>
        /// With ConverterParameter set to an enum Type, returns EnumUtility's array of display
        /// members; a missing, non-Type or non-enum parameter gives an empty array, and the bound
        /// value is ignored.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (parameter is Type)
            {
                Type enumType = parameter as Type;
                if (enumType.IsEnum)
                {
                    return EnumUtility.GetLocalizedDisplayName(enumType);
                }
            }

            return Array.Empty<object>();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return 1;
        }

        #endregion Methods
    }
}
