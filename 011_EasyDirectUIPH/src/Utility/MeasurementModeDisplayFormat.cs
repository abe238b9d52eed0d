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
        /// Values are ids of localized resource strings; Selective uses a different range from the
        /// others.
        /// </summary>
        private readonly Dictionary<MeasurementModes, int> measurementModesLocalizationIds = new Dictionary<MeasurementModes, int>
        {
            { MeasurementModes.Manual, 228 },
            { MeasurementModes.Automatic, 229 },
            { MeasurementModes.Selective, 509 },
            { MeasurementModes.Batch, 230 },
            { MeasurementModes.Continuous, 231 },
            { MeasurementModes.Custom, 232 }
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
                        return LocalizationService.Instance.GetLocalizedResourceString(measurementModesLocalizationIds[mode], null);
                    }
                }
            }

            // Null, wrong types and modes missing from the map all show an empty string.
            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
