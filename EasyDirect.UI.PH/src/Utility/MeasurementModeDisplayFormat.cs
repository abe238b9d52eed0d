/*
 * Shows a MeasurementModes value as its localized name by mapping the mode to a resource id and
 * asking the LocalizationService singleton for that string. Null, a value that is not a mode, or
 * an unmapped mode shows an empty string, and ConvertBack returns its input.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows.Data;
using EasyDirect.Common.Enums;
using EasyDirect.UI.CyreNia.Localization;

namespace EasyDirect.UI.PH.Utility
{
    [ExcludeFromCodeCoverage]
    public class MeasurementModeDisplayFormat : IValueConverter
    {
        /// <summary>
        /// Values are ids of localized resource strings; Redox uses a different range from the
        /// others.
        /// </summary>
        private readonly Dictionary<MeasurementModes, int> measurementModesLocalizationIds = new Dictionary<MeasurementModes, int>
        {
            { MeasurementModes.Ph, 228 },
            { MeasurementModes.PhIon, 229 },
            { MeasurementModes.Redox, 509 },
            { MeasurementModes.Conductivity, 230 },
            { MeasurementModes.Do, 231 },
            { MeasurementModes.Bod, 232 }
        };

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                if (value is MeasurementModes)
                {
                    MeasurementModes mode = (MeasurementModes)value;
                    if (measurementModesLocalizationIds.ContainsKey(mode))
                    {
                        // For example, MeasurementModes.Do maps to id 231, which is passed with a
                        // null second argument.
                        return LocalizationService.Instance.GetLocalizedResourceString(measurementModesLocalizationIds[mode], null);
                    }
                }
            }

            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
