/*
 * Helpers for building result and calibration data from text. They round numeric text, produce
 * placeholder text for "NaN", compare and scale numbers held as strings, and convert to
 * Fahrenheit. They also order and filter lists of calibration buffer sets. All members are static
 * and keep no state apart from the fixed resistance multiplier map, and the numbers they format
 * are written with the invariant culture.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using EasyDirect.Common.Configuration;

namespace EasyDirect.Framework.PH.Parsers.SevenExcellence
{
    static class ResultValueHelper
    {
        /// <summary>
        /// Factors that turn ohm, kilohm and megohm readings into ohms. GetStringValueInOhm leaves
        /// units that are not in this map unscaled.
        /// </summary>
        private static readonly Dictionary<ECommonUnit, double> ResistanceUnitMultiplierMap = new Dictionary<ECommonUnit, double>
        {
            { ECommonUnit.eCommonUnitid_CommonUnit_Ohm, 1 },
            { ECommonUnit.eCommonUnitid_CommonUnit_KOhm, 1000d },
            { ECommonUnit.eCommonUnitid_CommonUnit_MOhm, 1000000 }
        };

        /// <summary>
        /// Rounds numeric text to the given number of decimals, so "3.14159" with 2 gives "3.14".
        /// Math.Round rounds halves to even, so "2.5" with 0 gives "2". Blank input gives an empty
        /// string, the exact text "NaN" gives "--", and text that does not parse also gives an
        /// empty string.
        /// </summary>
        internal static string GetRoundedValue(string value, int numberOfDecimalPoints)
        {
            if (value == null || value.Trim().Length == 0)
            {
                return string.Empty;
            }

            if (value == "NaN")
            {
                return "--";
            }

            double result;
            string retValue = string.Empty;
            // Parsing uses ConfigurationHelper.ApplicationEngilshUsCulture with NumberStyles.Any.
            // The rounded result is written with the invariant culture instead.
            if (double.TryParse(value, NumberStyles.Any, ConfigurationHelper.ApplicationEngilshUsCulture, out result))
            {
                retValue = Math.Round(result, numberOfDecimalPoints).ToString(CultureInfo.InvariantCulture);
            }

            return retValue;
        }

        /// <summary>
        /// Sorts the list in place by BufferStandardValue, smallest first. For each position it
        /// swaps in any later entry with a smaller value, so after pass i that slot holds the
        /// smallest remaining value; for example, 7, 4, 10 becomes 4, 7, 10. Entries that are null,
        /// or whose value does not parse in the current culture, are never swapped and keep their
        /// positions.
        /// </summary>
        internal static void SortBufferValuesAscending(List<EasyDirect.PH.BusinessObjects.MultiMethodCalibrationData> bufferValueSets)
        {
            for (int index = 0; index < bufferValueSets.Count; index++)
            {
                for (int jindex = index; jindex < bufferValueSets.Count; jindex++)
                {
                    double dValue1;
                    double dValue2;
                    if (bufferValueSets[index] != null && double.TryParse(bufferValueSets[index].BufferStandardValue, out dValue1) &&
                        bufferValueSets[jindex] != null && double.TryParse(bufferValueSets[jindex].BufferStandardValue, out dValue2) && dValue1 > dValue2)
                    {
                        EasyDirect.PH.BusinessObjects.MultiMethodCalibrationData buffValueSet = bufferValueSets[jindex];
                        bufferValueSets[jindex] = bufferValueSets[index];
                        bufferValueSets[index] = buffValueSet;
                    }
                }
            }
        }

        /// <summary>
        /// Works like the ascending sort with the comparison reversed, so the largest value comes
        /// first. Null or unparsable entries likewise stay where they are.
        /// </summary>
        internal static void SortBufferValuesDescending(List<EasyDirect.PH.BusinessObjects.MultiMethodCalibrationData> bufferValueSets)
        {
            for (int index = 0; index < bufferValueSets.Count; index++)
            {
                for (int jindex = index; jindex < bufferValueSets.Count; jindex++)
                {
                    double dValue1;
                    double dValue2;
                    if (bufferValueSets[index] != null && double.TryParse(bufferValueSets[index].BufferStandardValue, out dValue1) &&
                        bufferValueSets[jindex] != null && double.TryParse(bufferValueSets[jindex].BufferStandardValue, out dValue2) && dValue1 < dValue2)
                    {
                        EasyDirect.PH.BusinessObjects.MultiMethodCalibrationData buffValueSet = bufferValueSets[jindex];
                        bufferValueSets[jindex] = bufferValueSets[index];
                        bufferValueSets[index] = buffValueSet;
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the exact text "NaN" with "--", the same placeholder GetRoundedValue uses. Any
        /// other value, including null, is returned unchanged.
        /// </summary>
        internal static string NotAnNumberToEmpty(string value)
        {
            if (value == "NaN")
            {
                value = "--";
            }
            return value;
        }

        /// <summary>
        /// True only when both strings parse as invariant numbers with the same value, so "1.0" and
        /// "1" are equal, while any unparsable text gives false. Equals compares the boxed doubles,
        /// which treats NaN as equal to NaN, so "NaN" against "NaN" gives true.
        /// </summary>
        internal static bool AreStringDoubleValuesEqual(string value1, string value2)
        {
            double val1;
            bool isVal1Double = double.TryParse(value1, NumberStyles.Any, CultureInfo.InvariantCulture, out val1);
            double val2;
            bool isVal2Double = double.TryParse(value2, NumberStyles.Any, CultureInfo.InvariantCulture, out val2);

            return (isVal1Double && isVal2Double) && Equals(val1, val2);
        }

        /// <summary>
        /// Scales a resistance reading to ohms, so "2.5" in KOhm gives 2.5 × 1000 = "2500". If the
        /// text does not parse, or the unit is not one of the three ohm units, the raw text is
        /// returned unchanged.
        /// </summary>
        internal static string GetStringValueInOhm(string resitanceRawValue, ECommonUnit rawValueUnit)
        {
            double doubleRawMeasr;
            if (double.TryParse(resitanceRawValue, NumberStyles.Any, CultureInfo.InvariantCulture, out doubleRawMeasr) &&
                ResistanceUnitMultiplierMap.ContainsKey(rawValueUnit))
            {
                return (doubleRawMeasr * ResistanceUnitMultiplierMap[rawValueUnit]).ToString(CultureInfo.InvariantCulture);
            }
            return resitanceRawValue;
        }

        internal static string ConvertTemperature(string temperature, string temperatureUnit)
        {
            double tempValue;
            string convertedTempString;

            // Only "°F" converts; any other unit, or text that does not parse as an invariant
            // number (such as an empty value), returns the input unrounded. E.g. 25 gives 1.8 ×
            // 25 + 32 = 77.
            if (temperatureUnit == "°F" && double.TryParse(temperature, NumberStyles.Any, CultureInfo.InvariantCulture, out tempValue))
            {
                double convertedTemp = (1.8 * tempValue) + 32;
                // Rounds to one decimal through GetRoundedValue, so 22.3 °C gives 72.14 and then
                // "72.1".
                convertedTempString = GetRoundedValue(convertedTemp.ToString(CultureInfo.InvariantCulture), 1);
            }
            else
            {
                convertedTempString = temperature;
            }

            return convertedTempString;
        }

        internal static List<EasyDirect.PH.BusinessObjects.MultiMethodCalibrationData> GetValidBufferValueSet(List<EasyDirect.PH.BusinessObjects.MultiMethodCalibrationData> collectionOfBufferValueSet)
        {
            // Keeps the entries with a non-empty BufferStandardValue in a new list and leaves the
            // input list unchanged. The entries themselves must not be null.
            return collectionOfBufferValueSet.Where(t => !string.IsNullOrEmpty(t.BufferStandardValue)).ToList();
        }
    }
}
