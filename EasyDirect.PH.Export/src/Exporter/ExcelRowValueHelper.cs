/*
 * Turns each instrument data record into a list of cell strings for an Excel row, reading the
 * record's properties by reflection in the order of the keys of a field-to-phrase map. Five
 * internal overloads, one per record type, share the same body and differ only in the type whose
 * properties they inspect, so a change to the formatting rules has to be repeated in each. Every
 * overload sends a property's type through IsNullableType to choose between a null-tolerant branch
 * and typed formatting for DateTime, MeasurementModes and everything else. Only strings come back;
 * the map's phrase values are not read here.
 */
using DocumentFormat.OpenXml.Drawing;
using EasyDirect.Common.Configuration;
using EasyDirect.Common.Enums;
using EasyDirect.PH.Export.Utility;
using EasyDirect.PH.ServiceContracts.DataContracts;
using EasyDirect.UI.CyreNia;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace EasyDirect.PH.Export.Exporter
{
    /// <summary>
    /// Holds no state, so one instance can build rows for any number of records.
    /// </summary>
    public class ExcelRowValueHelper
    {
        /// <summary>
        /// Builds one row for a calibration record. The result has one entry per map key that names
        /// a public property of the record, in the order the dictionary enumerates its keys. A key
        /// that matches no property adds nothing, so the row can be shorter than the map. An empty
        /// map yields an empty list.
        /// </summary>
        internal List<string> GetRowValues(CalibrationInstrumentDataDto data, Dictionary<string, string> fieldPhraseMap)
        {
            List<string> rowData = new List<string>();

            foreach (string key in fieldPhraseMap.Keys)
            {
                // Matching is exact, case-sensitive name equality against the public properties,
                // so a key that differs from a property name only in letter case matches nothing
                // and is skipped.
                var prop = typeof(CalibrationInstrumentDataDto).GetProperties().FirstOrDefault(propertyInfo => propertyInfo.Name == key);
                if (prop != null)
                {
                    // Types other than string, arrays and Nullable<T> go to the typed formatting
                    // below.
                    if (!IsNullableType(prop.PropertyType))
                    {
                        if (prop.PropertyType == typeof(DateTime))
                        {
                            // The DateTime is turned to text and parsed back in the current
                            // culture, then rendered with ConfigurationHelper.DateTimePattern, so
                            // the cell follows that pattern rather than the culture's default
                            // layout. A DateTime? property takes the nullable branch instead and
                            // is written with its default ToString.
                            rowData.Add((DateTime.Parse(prop.GetValue(data).ToString(), CultureInfo.CurrentCulture)).ToString(ConfigurationHelper.DateTimePattern, CultureInfo.CurrentCulture));
                        }
                        else if (prop.PropertyType == typeof(MeasurementModes))
                        {
                            // The boxed property value is unboxed to the enum and looked up in the
                            // localization map.
                            var MeasurementMode = (MeasurementModes)prop.GetValue(data);
                            if (MeasurementModeMapUtility.MeasurementModesLocalizationMap.ContainsKey(MeasurementMode))
                            {
                                // The stored delegate is invoked here, so the text reflects
                                // whatever it returns at the moment the row is built.
                                rowData.Add(MeasurementModeMapUtility.MeasurementModesLocalizationMap[MeasurementMode]());
                            }
                            else
                            {
                                // A mode with no map entry gives an empty cell rather than the
                                // enum member name, keeping the cell count equal to the matched
                                // keys.
                                rowData.Add(string.Empty);
                            }
                        }
                        else
                        {
                            // Any other property, such as a number or a different enum, is written
                            // with its own ToString.
                            rowData.Add(prop.GetValue(data).ToString());
                        }
                    }
                    else
                    {
                        // Null strings, null arrays and empty Nullable<T> values become empty
                        // cells; a present value uses ToString, so a nullable MeasurementModes
                        // gives the enum member name, not the localized text, and a nullable date
                        // ignores the configured pattern.
                        var val = prop.GetValue(data);
                        rowData.Add(val == null ? string.Empty : val.ToString());
                    }
                }
            }
            return rowData;
        }

        /// <summary>
        /// Same steps as the calibration overload, applied to the properties of
        /// MeasurementInstrumentDataDto; which overload runs is chosen at compile time from the
        /// static type of the argument.
        /// </summary>
        internal List<string> GetRowValues(MeasurementInstrumentDataDto data,Dictionary<string, string> fieldPhraseMap)
        {
            List<string> rowData = new List<string>();

            foreach (string key in fieldPhraseMap.Keys)
            {
                var prop = typeof(MeasurementInstrumentDataDto).GetProperties().FirstOrDefault(propertyInfo => propertyInfo.Name == key);
                if (prop != null)
                {
                    if (!IsNullableType(prop.PropertyType))
                    {
                        if (prop.PropertyType == typeof(DateTime))
                        {
                            rowData.Add((DateTime.Parse(prop.GetValue(data).ToString(), CultureInfo.CurrentCulture)).ToString(ConfigurationHelper.DateTimePattern, CultureInfo.CurrentCulture));
                        }
                        else if (prop.PropertyType == typeof(MeasurementModes))
                        {
                            var MeasurementMode = (MeasurementModes)prop.GetValue(data);
                            if (MeasurementModeMapUtility.MeasurementModesLocalizationMap.ContainsKey(MeasurementMode))
                            {
                                rowData.Add(MeasurementModeMapUtility.MeasurementModesLocalizationMap[MeasurementMode]());
                            }
                            else
                            {
                                rowData.Add(string.Empty);
                            }
                        }
                        else
                        {
                            rowData.Add(prop.GetValue(data).ToString());
                        }
                    }
                    else
                    {
                        var val = prop.GetValue(data);
                        rowData.Add(val == null ? string.Empty : val.ToString());
                    }
                }
            }
            return rowData;
        }

        /// <summary>
        /// Same steps as the calibration overload, applied to the properties of
        /// VerificationInstrumentDataDto.
        /// </summary>
        internal List<string> GetRowValues(VerificationInstrumentDataDto data, Dictionary<string, string> fieldPhraseMap)
        {
            List<string> rowData = new List<string>();

            foreach (string key in fieldPhraseMap.Keys)
            {
                var prop = typeof(VerificationInstrumentDataDto).GetProperties().FirstOrDefault(propertyInfo => propertyInfo.Name == key);
                if (prop != null)
                {
                    if (!IsNullableType(prop.PropertyType))
                    {
                        if (prop.PropertyType == typeof(DateTime))
                        {
                            rowData.Add((DateTime.Parse(prop.GetValue(data).ToString(), CultureInfo.CurrentCulture)).ToString(ConfigurationHelper.DateTimePattern, CultureInfo.CurrentCulture));
                        }
                        else if (prop.PropertyType == typeof(MeasurementModes))
                        {
                            var MeasurementMode = (MeasurementModes)prop.GetValue(data);
                            if (MeasurementModeMapUtility.MeasurementModesLocalizationMap.ContainsKey(MeasurementMode))
                            {
                                rowData.Add(MeasurementModeMapUtility.MeasurementModesLocalizationMap[MeasurementMode]());
                            }
                            else
                            {
                                rowData.Add(string.Empty);
                            }
                        }
                        else
                        {
                            rowData.Add(prop.GetValue(data).ToString());
                        }
                    }
                    else
                    {
                        var val = prop.GetValue(data);
                        rowData.Add(val == null ? string.Empty : val.ToString());
                    }
                }
            }
            return rowData;
        }

        /// <summary>
        /// Same steps as the calibration overload, applied to the properties of
        /// MultiMethodCalibrationDataDto.
        /// </summary>
        internal List<string> GetRowValues(MultiMethodCalibrationDataDto data, Dictionary<string, string> fieldPhraseMap)
        {
            List<string> rowData = new List<string>();

            foreach (string key in fieldPhraseMap.Keys)
            {
                var prop = typeof(MultiMethodCalibrationDataDto).GetProperties().FirstOrDefault(propertyInfo => propertyInfo.Name == key);
                if (prop != null)
                {
                    if (!IsNullableType(prop.PropertyType))
                    {
                        if (prop.PropertyType == typeof(DateTime))
                        {
                            rowData.Add((DateTime.Parse(prop.GetValue(data).ToString(), CultureInfo.CurrentCulture)).ToString(ConfigurationHelper.DateTimePattern, CultureInfo.CurrentCulture));
                        }
                        else if (prop.PropertyType == typeof(MeasurementModes))
                        {
                            var MeasurementMode = (MeasurementModes)prop.GetValue(data);
                            if (MeasurementModeMapUtility.MeasurementModesLocalizationMap.ContainsKey(MeasurementMode))
                            {
                                rowData.Add(MeasurementModeMapUtility.MeasurementModesLocalizationMap[MeasurementMode]());
                            }
                            else
                            {
                                rowData.Add(string.Empty);
                            }
                        }
                        else
                        {
                            rowData.Add(prop.GetValue(data).ToString());
                        }
                    }
                    else
                    {
                        var val = prop.GetValue(data);
                        rowData.Add(val == null ? string.Empty : val.ToString());
                    }
                }
            }
            return rowData;
        }

        /// <summary>
        /// Same steps as the calibration overload, applied to the properties of
        /// MultiMethodMeasurementDataDto.
        /// </summary>
        internal List<string> GetRowValues(MultiMethodMeasurementDataDto data, Dictionary<string, string> fieldPhraseMap)
        {
            List<string> rowData = new List<string>();

            foreach (string key in fieldPhraseMap.Keys)
            {
                var prop = typeof(MultiMethodMeasurementDataDto).GetProperties().FirstOrDefault(propertyInfo => propertyInfo.Name == key);
                if (prop != null)
                {
                    if (!IsNullableType(prop.PropertyType))
                    {
                        if (prop.PropertyType == typeof(DateTime))
                        {
                            rowData.Add((DateTime.Parse(prop.GetValue(data).ToString(), CultureInfo.CurrentCulture)).ToString(ConfigurationHelper.DateTimePattern, CultureInfo.CurrentCulture));
                        }
                        else if (prop.PropertyType == typeof(MeasurementModes))
                        {
                            var MeasurementMode = (MeasurementModes)prop.GetValue(data);
                            if (MeasurementModeMapUtility.MeasurementModesLocalizationMap.ContainsKey(MeasurementMode))
                            {
                                rowData.Add(MeasurementModeMapUtility.MeasurementModesLocalizationMap[MeasurementMode]());
                            }
                            else
                            {
                                rowData.Add(string.Empty);
                            }
                        }
                        else
                        {
                            rowData.Add(prop.GetValue(data).ToString());
                        }
                    }
                    else
                    {
                        var val = prop.GetValue(data);
                        rowData.Add(val == null ? string.Empty : val.ToString());
                    }
                }
            }
            return rowData;
        }

        /// <summary>
        /// Decides which branch GetRowValues uses for a property: true for string, any array type
        /// and a closed Nullable&lt;T&gt; such as int? or DateTime?. Every other type returns
        /// false, including reference types other than string and arrays, and is formatted by the
        /// typed branch.
        /// </summary>
        private bool IsNullableType(Type type)
        {
            // GetGenericTypeDefinition is called only after IsGenericType is confirmed, since it
            // throws for non-generic types; for example, typeof(int?) passes both tests and
            // returns true, while typeof(List<int>) is generic but not Nullable<> and returns
            // false.
            return type == typeof(string) ||
                   type.IsArray ||
                   (type.IsGenericType &&
                   type.GetGenericTypeDefinition() == typeof(Nullable<>));
        }
    }
}
