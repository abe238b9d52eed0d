using System;
using System.Collections.Generic;
using EasyDirect.Common.Enums;
using EasyDirect.UI.CyreNia.Localization;

namespace EasyDirect.PH.Export.Utility
{
    /// <summary>
    /// Maps measurement modes to fixed names and to localized display names.
    /// </summary>
    internal static class MeasurementModeMapUtility
    {
        /// <summary>
        /// None maps to an empty name, so every listed mode has an entry here.
        /// </summary>
        internal static readonly Dictionary<MeasurementModes, string> MeasurementModeStringMap = new Dictionary<MeasurementModes, string>
        {
            { MeasurementModes.None,string.Empty },
            {MeasurementModes.Ph,"pH" },
            {MeasurementModes.PhIon,"Ion" },
            {MeasurementModes.Redox,"Redox" },
            {MeasurementModes.Conductivity,"Conductivity" },
            {MeasurementModes.Do,"DO" },
            {MeasurementModes.Bod,"BOD_BCV" }
        };


        /// <summary>
        /// Keyed by Enum, so lookups with a boxed MeasurementModes match. Each value is a function,
        /// so the text is read from the current localization when called, not when this map is
        /// built. None has no entry.
        /// </summary>
        internal static readonly Dictionary<Enum, Func<string>> MeasurementModesLocalizationMap =
            new Dictionary<Enum, Func<string>>
            {
                { MeasurementModes.Ph, () => LocalizationService.Instance.Resources.Resource0228 },
                { MeasurementModes.PhIon, () => LocalizationService.Instance.Resources.Resource0229 },
                { MeasurementModes.Redox, () => LocalizationService.Instance.Resources.Resource0509 },
                { MeasurementModes.Conductivity, () => LocalizationService.Instance.Resources.Resource0230 },
                { MeasurementModes.Do, () => LocalizationService.Instance.Resources.Resource0231 },
                { MeasurementModes.Bod, () => LocalizationService.Instance.Resources.Resource0232 }
            };
    }
}
