/*
 * Decides whether a numeric reading string can be shown as it is or must be replaced by the
 * placeholder ---. CheckRangeAndReturnValueToDisplay is the entry point: it blanks NaN, parses the
 * value with the invariant culture, picks the range table for the given firmware version and tests
 * the value against the inclusive range for its unit. Any exception on that path is logged and the
 * original string is returned unchanged.
 */
using EasyDirect.Common.Exceptions;
using EasyDirect.Common.Logging;
using EasyDirect.Export.Framework.PH.Parsers.SevenDirect.ClassFromXsd;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace EasyDirect.Framework.PH.Parsers.SevenDirect
{
    internal static class ValueRangeChecker
    {
        private const string EmptyValueString = @"---";
        private const string NotANumber = "NaN";

        /// <summary>
        /// Inclusive (min, max) limits per unit for the first supported firmware table.
        /// eCommonUnit_None allows only 0.
        /// </summary>
        private static readonly Dictionary<ECommonUnit, (double, double)> UnitToValueRangeMapV1 = new Dictionary<ECommonUnit, (double, double)>
        {
            [ECommonUnit.eCommonUnit_None] = (0, 0),
            [ECommonUnit.eCommonUnit_pH] = (-2.009, 20.009),
            [ECommonUnit.eCommonUnit_mV] = (-2000.9, 2000.9),
            [ECommonUnit.eCommonUnit_Rel_mV] = (-2000.9, 2000.9),
            [ECommonUnit.eCommonUnit_mg_L] = (0, 999999),
            [ECommonUnit.eCommonUnit_ppm] = (0, 999999),
            [ECommonUnit.eCommonUnit_mol_L] = (0, 100),
            [ECommonUnit.eCommonUnit_mmol_L] = (0, 100000),
            [ECommonUnit.eCommonUnit_pX] = (-2, 20),
            [ECommonUnit.eCommonUnit_Percent] = (0, 100),
            [ECommonUnit.eCommonUnit_uS_cm] = (0, 999999),
            [ECommonUnit.eCommonUnit_mS_cm] = (0, 2000),
            [ECommonUnit.eCommonUnit_S_m] = (0, 200),
            [ECommonUnit.eCommonUnit_uS_m] = (0, 200000),
            [ECommonUnit.eCommonUnit_mS_m] = (0, 200000),
            [ECommonUnit.eCommonUnit_g_L] = (0, 1000),
            [ECommonUnit.eCommonUnit_ppt_permillage] = (0, 1000),
            [ECommonUnit.eCommonUnit_ppt] = (0, 80),
            [ECommonUnit.eCommonUnit_psu] = (0, 80),
            [ECommonUnit.eCommonUnit_Ash_Percent] = (0, 2022),
            [ECommonUnit.eCommonUnit_MOhm_cm] = (0, 100),
            [ECommonUnit.eCommonUnit_kOhm_cm] = (0, 999999),
            [ECommonUnit.eCommonUnit_Ohm_cm] = (0, 999999),
            [ECommonUnit.eCommonUnit_Centigrade] = (-30, 130),
            [ECommonUnit.eCommonUnit_degree_fahrenheit] = (-22, 266),
            [ECommonUnit.eCommonUnit_MOhm] = (0.00000001, 1200),
            [ECommonUnit.eCommonUnit_kOhm] = (0.00001, 1200000),
            [ECommonUnit.eCommonUnit_Ohm] = (0.01, 1200000000)
        };

        private static readonly Version SupportedVersion1 = new Version(1, 0, 0);

        /// <summary>
        /// Range tables keyed by firmware version. GetSupportedRangeMap picks the first key that is
        /// not lower than the device version and otherwise falls back to the last table. With one
        /// entry, every version, such as 0.9 or 2.3, resolves to UnitToValueRangeMapV1.
        /// </summary>
        private static readonly Dictionary<Version, Dictionary<ECommonUnit, (double, double)>> FirmwareVersionRangeMap
            = new Dictionary<Version, Dictionary<ECommonUnit,
                    (double, double)>>()
            {
                [SupportedVersion1] = UnitToValueRangeMapV1,
            };

        /// <summary>
        /// Null input returns null. The catch covers a firmware string that Version.Parse rejects,
        /// a value that Double.Parse rejects, and a unit with no entry in the chosen table, and in
        /// each case the raw fieldValue is kept. Example: 14.5 with eCommonUnit_pH stays 14.5,
        /// while 25 becomes ---.
        /// </summary>
        public static string CheckRangeAndReturnValueToDisplay(string fieldValue, ECommonUnit unit, string firmwareVersionString)
        {
            if (fieldValue == null)
            {
                return null;
            }

            var valueToDisplay = fieldValue;

            try
            {
                // The NaN test runs first and short-circuits, so the text NaN in any letter case
                // never reaches parsing.
                if (CheckIfNotANumber(fieldValue) ||
                    !CheckIfValueInRange(fieldValue, unit, firmwareVersionString))
                {
                    valueToDisplay = EmptyValueString;
                }
            }
            catch (Exception e)
            {
                Logger.LogError(new EasyDirectException("Error while checking whether value is within range.", e));
            }

            return valueToDisplay;
        }

        private static bool CheckIfValueInRange(string fieldValue, ECommonUnit unit, string firmwareVersionString)
        {
            var supportedRangeMap = GetSupportedRangeMap(Version.Parse(firmwareVersionString));

            return CheckWithinRange(ConvertFieldValue(fieldValue), supportedRangeMap[unit]);
        }

        private static Dictionary<ECommonUnit, (double, double)> GetSupportedRangeMap(Version firmwareVersion)
        {
            foreach (var firmwareVersionKey in FirmwareVersionRangeMap.Keys)
            {
                if (firmwareVersion <= firmwareVersionKey)
                {
                    return FirmwareVersionRangeMap[firmwareVersionKey];
                }
            }

            return FirmwareVersionRangeMap.Values.LastOrDefault();
        }

        /// <summary>
        /// Both bounds are inclusive: for mV, 2000.9 passes and 2000.91 does not.
        /// </summary>
        private static bool CheckWithinRange(double value, (double minValue, double maxValue) rangeTuple)
        {
            var (minValue, maxValue) = rangeTuple;
            return maxValue >= value && value >= minValue;
        }

        private static double ConvertFieldValue(string fieldValue)
        {
            // NumberStyles.Any accepts signs, exponents, thousands separators and currency
            // symbols, and the invariant culture fixes the decimal point, so 1,234.5 reads as
            // 1234.5 on any machine.
            return Double.Parse(fieldValue, NumberStyles.Any, CultureInfo.InvariantCulture);
        }

        private static bool CheckIfNotANumber(string value)
        {
            return value.Equals(NotANumber, StringComparison.OrdinalIgnoreCase);
        }
    }
}
