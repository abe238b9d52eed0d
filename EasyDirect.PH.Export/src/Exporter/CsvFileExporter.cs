/*
 * Writes instrument data rows to a delimited text file. CreateCsvDocument checks its arguments,
 * writes a header, sorts the rows by measurement time, and writes each top-level row followed by
 * the rows linked beneath it, marked "+" and "-" in a leading column. CreateRow dispatches on the
 * runtime DTO type to a GetRowValues overload, which reads by reflection the properties named by
 * the field map's keys. GetRow then joins and quotes the values. A progress event fires for every
 * sorted item, and once more at the end, even when writing fails.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using EasyDirect.Common.Configuration;
using EasyDirect.Common.Exceptions;
using EasyDirect.Common.Logging;
using EasyDirect.Common.SanityChecks;
using EasyDirect.PH.Export.Configuration;
using EasyDirect.PH.Export.EventArguments;
using EasyDirect.PH.ServiceContracts.DataContracts;
using System;
using System.Collections.Generic;
using EasyDirect.Common.Enums;
using EasyDirect.PH.Export.Utility;

namespace EasyDirect.PH.Export.Exporter
{
    /// <summary>
    /// Handles export of data to csv file.
    /// </summary>
    public class CsvFileExporter
    {
        /// <summary>
        /// Besides the delimiter, a value holding one of these characters is quoted.
        /// </summary>
        private static readonly char[] CharactersToQuote = { '"', '\r', '\n' };

        /// <summary>
        /// Event to notify export progress changed.
        /// </summary>
        public event EventHandler<ExportProgressEventArgs> ExportProgressChanged;

        /// <summary>
        /// Holds the delimiter, the file encoding and the header-row switch; it is set once in the
        /// constructor and only read afterwards.
        /// </summary>
        private readonly CsvConverterConfiguration configuration;

        /// <summary>
        /// Initializes a new instance of the <see cref="CsvFileExporter" /> class.
        /// </summary>
        /// <param name="delimiterType">The delimiter type.</param>
        public CsvFileExporter(string delimiterType)
        {
            // Encoding.Unicode is UTF-16 little-endian; the third argument is always true here, so
            // only the delimiter text differs between instances.
            this.configuration = new CsvConverterConfiguration(delimiterType, Encoding.Unicode, true);
        }

        /// <summary>
        /// Creates the CSV document from the list of objects.
        /// </summary>
        /// <param name="datas">The data to be exported.</param>
        /// <param name="exportFilePath">The export file path.</param>
        /// <param name="fieldPhraseMap">
        /// The field phrase map. Key: Field name, Value: Excel sheet header phrase.
        /// </param>
        /// <param name="sortAscending">Set sort direction.</param>
        public void CreateCsvDocument(List<PhBaseInstrumentDataDto> datas, string exportFilePath,
            Dictionary<string, string> fieldPhraseMap, bool sortAscending)
        {
            // These checks run before the file is opened, so an invalid argument leaves no file
            // behind.
            ContractChecks.Requires<EasyDirectException>(datas != null, "datas is null");
            ContractChecks.Requires<EasyDirectException>(!string.IsNullOrEmpty(exportFilePath),
                "exportFilePath is null or empty");
            ContractChecks.Requires<EasyDirectException>(fieldPhraseMap != null, "fieldPhraseMap is null");

            StreamWriter sw = null;

            try
            {
                // Passing false for append overwrites any existing file at that path instead of
                // adding to it.
                sw = new StreamWriter(exportFilePath, false, this.configuration.CsvEncoding);

                if (this.configuration.CanWriteHeaderRow)
                {
                    // The leading empty cell sits above the marker column, so header phrases line
                    // up with the field values; Dictionary enumerates Values in the same order as
                    // the Keys that GetRowValues walks.
                    var headerRow = new List<string>
                    {
                        string.Empty
                    };
                    headerRow.AddRange(fieldPhraseMap.Values);

                    sw.WriteLine(GetRow(headerRow));
                }

                // Sorting comes before the parent and child pass, so children are also gathered in
                // time order before calibration children are reordered.
                datas = sortAscending
                    ? datas.OrderBy(x => x.MeasurementDateTime).ToList()
                    : datas.OrderByDescending(x => x.MeasurementDateTime).ToList();

                int exportedCount = 0;
                // This is the item count divided by 100 with integer division, so 250 rows give 2
                // and 99 rows give 0; listeners receive it with every running count.
                int totalCount = datas.Count / 100;

                foreach (var data in datas)
                {
                    // The count rises for every sorted item, including rows skipped below because
                    // they are written under another row, so it ends at datas.Count.
                    exportedCount++;
                    this.ExportProgressChanged?.Invoke(this,
                        new ExportProgressEventArgs { ExportedCount = exportedCount, PercentageTotalCount = totalCount });
                    List<PhBaseInstrumentDataDto> childData = new List<PhBaseInstrumentDataDto>();
                    List<string> rowValues = new List<string>();
                    // A row whose ChildInstrumentDataId matches some row's InstrumentDataId is not
                    // written at top level; it can only appear beneath that row. Each of these
                    // lookups scans the whole list for every item, so the pass grows with the
                    // square of the row count.
                    if (!datas.Any(dto => dto.InstrumentDataId == data.ChildInstrumentDataId))
                    {
                        // The rows whose ChildInstrumentDataId equals this row's InstrumentDataId
                        // become its children.
                        if (datas.Any(dto => dto.ChildInstrumentDataId == data.InstrumentDataId))
                        {
                            //parent data so child data must be inserted after.
                            rowValues.Add("+");//first row so show parent indicator if child exist
                            childData = datas.Where(dto => dto.ChildInstrumentDataId == data.InstrumentDataId).ToList();
                            if (data is CalibrationInstrumentDataDto)
                            {
                                // Children are ordered by BufferStandardValue parsed as an
                                // invariant-culture number; text that fails to parse counts as 0.
                                // For example "7.00", "4.01" and "abc" come out as "abc", "4.01",
                                // "7.00", and OrderBy keeps time order among ties.
                                childData = childData.OrderBy(dto =>{ double.TryParse((dto as CalibrationInstrumentDataDto)?.BufferStandardValue, NumberStyles.Any, CultureInfo.InvariantCulture, out double result); return result; }).ToList();
                            }
                        }
                        else if (data.ChildInstrumentDataId.Equals(Guid.Empty))
                        {
                            // A row with no link and no children gets an empty marker cell.
                            rowValues.Add(string.Empty);
                        }
                        else
                        {
                            // Here ChildInstrumentDataId is set but matches no row in this list,
                            // so the row is written as a standalone row, like an unlinked one.
                            rowValues.Add(string.Empty);
                        }

                        // The marker cell is already in rowValues, so the field values follow it
                        // on the same line.
                        CreateRow(fieldPhraseMap, data, rowValues, sw);

                        //childs
                        foreach (var child in childData)
                        {
                            // A fresh list per child keeps the parent's values out of the child's
                            // line.
                            rowValues = new List<string>();
                            rowValues.Add("-");

                            CreateRow(fieldPhraseMap, child, rowValues, sw);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
                // The bare throw rethrows the logged exception with its original stack trace.
                throw;
            }
            finally
            {
                // Because this runs in finally, listeners see completion after a failure too, and
                // the event fires before the writer is disposed.
                this.ExportProgressChanged?.Invoke(this,
                    new ExportProgressEventArgs { IsExportprogressComplete = true });

                // Disposing flushes and closes the file; sw is still null if the StreamWriter
                // constructor threw.
                sw?.Dispose();
            }
        }

        /// <summary>
        /// create row
        /// </summary>
        /// <param name="fieldPhraseMap"></param>
        /// <param name="data"></param>
        /// <param name="rowValues"></param>
        /// <param name="sw"></param>
        private void CreateRow(Dictionary<string, string> fieldPhraseMap, PhBaseInstrumentDataDto data, List<string> rowValues, StreamWriter sw)
        {
            // The first matching case wins, so a type that matches several cases uses the earliest
            // overload; a DTO that matches none adds no field values.
            switch (data)
            {
                case MultiMethodCalibrationDataDto _:
                    // The as cast gives the argument a static type, which picks the overload at
                    // compile time.
                    rowValues.AddRange(GetRowValues(data as MultiMethodCalibrationDataDto, fieldPhraseMap));
                    break;
                case MultiMethodMeasurementDataDto _:
                    rowValues.AddRange(GetRowValues(data as MultiMethodMeasurementDataDto, fieldPhraseMap));
                    break;
                case VerificationInstrumentDataDto _:
                    rowValues.AddRange(GetRowValues(data as VerificationInstrumentDataDto, fieldPhraseMap));
                    break;
                case CalibrationInstrumentDataDto _:
                    rowValues.AddRange(GetRowValues(data as CalibrationInstrumentDataDto, fieldPhraseMap));
                    break;
                case MeasurementInstrumentDataDto _:
                    rowValues.AddRange(GetRowValues(data as MeasurementInstrumentDataDto, fieldPhraseMap));
                    break;
            }

            // The line is written even when no field values were added, so such a row holds only
            // its marker cell.
            sw.WriteLine(GetRow(rowValues));
        }

        /// <summary>
        /// Gets the row values for a given data object.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="fieldPhraseMap">The field phrase map. Key: Field name, Value: Excel sheet header phrase.</param>
        /// <returns></returns>
        private List<string> GetRowValues(CalibrationInstrumentDataDto data,
            Dictionary<string, string> fieldPhraseMap)
        {
            var rowValues = new List<string>();
            foreach (string fieldName in fieldPhraseMap.Keys)
            {
                // The name match is exact and case-sensitive against the public properties; a map
                // key with no matching property adds no cell, so later values shift one column
                // left.
                PropertyInfo propertyInfo =
                    typeof(CalibrationInstrumentDataDto).GetProperties().FirstOrDefault(propertyInfo =>
                        propertyInfo.Name == fieldName);
                if (propertyInfo != null)
                {
                    // String, array and Nullable properties take the else branch; every other type
                    // is converted directly.
                    if (!IsNullableType(propertyInfo.PropertyType))
                    {
                        if (propertyInfo.PropertyType == typeof(DateTime))
                        {
                            // The value is printed with the current culture, parsed back, and then
                            // written in the configured pattern; the general format used by
                            // ToString carries whole seconds, so milliseconds are lost before the
                            // pattern applies.
                            rowValues.Add(DateTime.Parse(propertyInfo.GetValue(data).ToString(), CultureInfo.CurrentCulture).ToString(ConfigurationHelper.DateTimePattern, CultureInfo.CurrentCulture));
                        }
                        else if (propertyInfo.PropertyType == typeof(MeasurementModes))
                        {
                            MeasurementModes measurementMode =
                                (MeasurementModes)propertyInfo.GetValue(data);
                            // Modes missing from the localization map, such as None, produce an
                            // empty cell.
                            if (MeasurementModeMapUtility.MeasurementModesLocalizationMap.ContainsKey(measurementMode))
                            {
                                // The cell holds the localized mode name rather than the enum
                                // member name.
                                rowValues.Add(MeasurementModeMapUtility.MeasurementModesLocalizationMap[measurementMode]());
                            }
                            else
                            {
                                rowValues.Add(string.Empty);
                            }
                        }
                        else
                        {
                            // Other value types use their own ToString, so for numeric properties
                            // the decimal separator follows the current culture.
                            rowValues.Add(propertyInfo.GetValue(data).ToString());
                        }
                    }
                    else
                    {
                        // A null string, array or Nullable value gives an empty cell; an array's
                        // ToString yields its type name, not its items.
                        var value = propertyInfo.GetValue(data);
                        rowValues.Add(value == null ? string.Empty : value.ToString());
                    }
                }
            }

            return rowValues;
        }

        /// <summary>
        /// This follows the same steps as the calibration overload, reflecting over
        /// MeasurementInstrumentDataDto; typeof uses the declared type, so properties that only a
        /// subclass declares are not found.
        /// </summary>
        private List<string> GetRowValues(MeasurementInstrumentDataDto data,
            Dictionary<string, string> fieldPhraseMap)
        {
            var rowValues = new List<string>();
            foreach (string fieldName in fieldPhraseMap.Keys)
            {
                PropertyInfo propertyInfo =
                    typeof(MeasurementInstrumentDataDto).GetProperties().FirstOrDefault(propertyInfo =>
                        propertyInfo.Name == fieldName);
                if (propertyInfo != null)
                {
                    if (!IsNullableType(propertyInfo.PropertyType))
                    {
                        if (propertyInfo.PropertyType == typeof(DateTime))
                        {
                            rowValues.Add(DateTime.Parse(propertyInfo.GetValue(data).ToString(), CultureInfo.CurrentCulture).ToString(ConfigurationHelper.DateTimePattern, CultureInfo.CurrentCulture));
                        }
                        else if (propertyInfo.PropertyType == typeof(MeasurementModes))
                        {
                            MeasurementModes measurementMode =
                                (MeasurementModes)propertyInfo.GetValue(data);
                            if (MeasurementModeMapUtility.MeasurementModesLocalizationMap.ContainsKey(measurementMode))
                            {
                                rowValues.Add(MeasurementModeMapUtility.MeasurementModesLocalizationMap[measurementMode]());
                            }
                            else
                            {
                                rowValues.Add(string.Empty);
                            }
                        }
                        else
                        {
                            rowValues.Add(propertyInfo.GetValue(data).ToString());
                        }
                    }
                    else
                    {
                        var value = propertyInfo.GetValue(data);
                        rowValues.Add(value == null ? string.Empty : value.ToString());
                    }
                }
            }

            return rowValues;
        }

        /// <summary>
        /// This follows the same steps, reflecting over VerificationInstrumentDataDto; which map
        /// keys turn into cells depends on that type's public properties.
        /// </summary>
        private List<string> GetRowValues(VerificationInstrumentDataDto data,
            Dictionary<string, string> fieldPhraseMap)
        {
            var rowValues = new List<string>();
            foreach (string fieldName in fieldPhraseMap.Keys)
            {
                PropertyInfo propertyInfo =
                    typeof(VerificationInstrumentDataDto).GetProperties().FirstOrDefault(propertyInfo =>
                        propertyInfo.Name == fieldName);
                if (propertyInfo != null)
                {
                    if (!IsNullableType(propertyInfo.PropertyType))
                    {
                        if (propertyInfo.PropertyType == typeof(DateTime))
                        {
                            rowValues.Add(DateTime.Parse(propertyInfo.GetValue(data).ToString(), CultureInfo.CurrentCulture).ToString(ConfigurationHelper.DateTimePattern, CultureInfo.CurrentCulture));
                        }
                        else if (propertyInfo.PropertyType == typeof(MeasurementModes))
                        {
                            MeasurementModes measurementMode =
                                (MeasurementModes)propertyInfo.GetValue(data);
                            if (MeasurementModeMapUtility.MeasurementModesLocalizationMap.ContainsKey(measurementMode))
                            {
                                rowValues.Add(MeasurementModeMapUtility.MeasurementModesLocalizationMap[measurementMode]());
                            }
                            else
                            {
                                rowValues.Add(string.Empty);
                            }
                        }
                        else
                        {
                            rowValues.Add(propertyInfo.GetValue(data).ToString());
                        }
                    }
                    else
                    {
                        var value = propertyInfo.GetValue(data);
                        rowValues.Add(value == null ? string.Empty : value.ToString());
                    }
                }
            }

            return rowValues;
        }

        /// <summary>
        /// This follows the same steps, reflecting over MultiMethodCalibrationDataDto; unlike the
        /// calibration parent case, nothing here reorders its rows.
        /// </summary>
        private List<string> GetRowValues(MultiMethodCalibrationDataDto data,
            Dictionary<string, string> fieldPhraseMap)
        {
            var rowValues = new List<string>();
            foreach (var fieldName in fieldPhraseMap.Keys)
            {
                PropertyInfo propertyInfo =
                    typeof(MultiMethodCalibrationDataDto).GetProperties().FirstOrDefault(propertyInfo =>
                        propertyInfo.Name == fieldName);
                if (propertyInfo != null)
                {
                    if (!IsNullableType(propertyInfo.PropertyType))
                    {
                        if (propertyInfo.PropertyType == typeof(DateTime))
                        {
                            rowValues.Add(DateTime.Parse(propertyInfo.GetValue(data).ToString(), CultureInfo.CurrentCulture).ToString(ConfigurationHelper.DateTimePattern, CultureInfo.CurrentCulture));
                        }
                        else if (propertyInfo.PropertyType == typeof(MeasurementModes))
                        {
                            MeasurementModes measurementMode =
                                (MeasurementModes)propertyInfo.GetValue(data);
                            if (MeasurementModeMapUtility.MeasurementModesLocalizationMap.ContainsKey(measurementMode))
                            {
                                rowValues.Add(MeasurementModeMapUtility.MeasurementModesLocalizationMap[measurementMode]());
                            }
                            else
                            {
                                rowValues.Add(string.Empty);
                            }
                        }
                        else
                        {
                            rowValues.Add(propertyInfo.GetValue(data).ToString());
                        }
                    }
                    else
                    {
                        var value = propertyInfo.GetValue(data);
                        rowValues.Add(value == null ? string.Empty : value.ToString());
                    }
                }
            }

            return rowValues;
        }

        /// <summary>
        /// This follows the same steps, reflecting over MultiMethodMeasurementDataDto; a field
        /// missing from this type drops cells only for rows of this type.
        /// </summary>
        private List<string> GetRowValues(MultiMethodMeasurementDataDto data,
            Dictionary<string, string> fieldPhraseMap)
        {
            var rowValues = new List<string>();
            foreach (var fieldName in fieldPhraseMap.Keys)
            {
                PropertyInfo propertyInfo =
                    typeof(MultiMethodMeasurementDataDto).GetProperties().FirstOrDefault(propertyInfo =>
                        propertyInfo.Name == fieldName);
                if (propertyInfo != null)
                {
                    if (!IsNullableType(propertyInfo.PropertyType))
                    {
                        if (propertyInfo.PropertyType == typeof(DateTime))
                        {
                            rowValues.Add(DateTime.Parse(propertyInfo.GetValue(data).ToString(), CultureInfo.CurrentCulture).ToString(ConfigurationHelper.DateTimePattern, CultureInfo.CurrentCulture));
                        }
                        else if (propertyInfo.PropertyType == typeof(MeasurementModes))
                        {
                            MeasurementModes measurementMode =
                                (MeasurementModes)propertyInfo.GetValue(data);
                            if (MeasurementModeMapUtility.MeasurementModesLocalizationMap.ContainsKey(measurementMode))
                            {
                                rowValues.Add(MeasurementModeMapUtility.MeasurementModesLocalizationMap[measurementMode]());
                            }
                            else
                            {
                                rowValues.Add(string.Empty);
                            }
                        }
                        else
                        {
                            rowValues.Add(propertyInfo.GetValue(data).ToString());
                        }
                    }
                    else
                    {
                        var value = propertyInfo.GetValue(data);
                        rowValues.Add(value == null ? string.Empty : value.ToString());
                    }
                }
            }

            return rowValues;
        }

        /// <summary>
        /// Is nullable type
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        private bool IsNullableType(Type type)
        {
            // For example, string, int[] and int? give true, while int, Guid and DateTime give
            // false, as does any other class.
            return type == typeof(string)
                   || type.IsArray
                   || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>));

        }

        /// <summary>
        /// Gets the row content.
        /// </summary>
        /// <param name="parameters">Parameter list.</param>
        /// <returns></returns>
        private string GetRow(IEnumerable<object> parameters)
        {
            // Every value, the last included, is followed by a delimiter, so each line ends with
            // one; values holding the delimiter, a quote or a line break are quoted, with inner
            // quotes doubled.
            string rowValue = string.Empty;
            // A null delimiter is treated as empty here, so only quotes and line breaks can
            // trigger quoting.
            string delimiter = this.configuration.CsvDelimiter ?? string.Empty;
            foreach (var parameter in parameters)
            {
                // A null element still adds its delimiter, so it leaves an empty cell and keeps
                // later columns in place.
                if (parameter != null)
                {
                    string value = parameter.ToString() ?? string.Empty;
                    // With the delimiter ";", the value a;b becomes "a;b", and say "hi" becomes
                    // "say ""hi""" with its inner quotes doubled.
                    if ((delimiter.Length > 0 && value.Contains(delimiter)) ||
                        value.IndexOfAny(CharactersToQuote) >= 0)
                    {
                        value = "\"" + value.Replace("\"", "\"\"") + "\"";
                    }

                    // With ";" and the values "", "pH" and "7.0", the row is ;pH;7.0; so every
                    // line ends with a delimiter.
                    rowValue += value +
                                       this.configuration.CsvDelimiter;
                }
                else
                {
                    // Appending a null delimiter adds nothing, so with no delimiter a null element
                    // adds no text at all.
                    rowValue += this.configuration.CsvDelimiter;
                }
            }

            return rowValue;
        }
    }
}
