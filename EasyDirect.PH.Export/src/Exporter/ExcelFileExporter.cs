/*
 * Writes pH instrument records to an .xlsx workbook using the Open XML SDK. The public overload
 * puts every record on one "Results" sheet. The internal overload builds one sheet per
 * (measurement mode, measurement type) key. Both follow the same steps: create the package, add
 * the workbook and the shared stylesheet, write a bold header row, sort by MeasurementDateTime and
 * append data rows. A record that other records point to through ChildInstrumentDataId becomes a
 * collapsible parent row, with those records nested beneath it at outline level 1.
 * ExportProgressChanged reports per-record progress in the public overload, and both overloads
 * signal completion.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using EasyDirect.Common.Enums;
using EasyDirect.Common.Exceptions;
using EasyDirect.Common.Logging;
using EasyDirect.Common.SanityChecks;
using EasyDirect.PH.Export.Data;
using EasyDirect.PH.Export.EventArguments;
using EasyDirect.PH.Export.Utility;
using EasyDirect.PH.ServiceContracts.DataContracts;
using Cell = DocumentFormat.OpenXml.Spreadsheet.Cell;
using Font = DocumentFormat.OpenXml.Spreadsheet.Font;
using Row = DocumentFormat.OpenXml.Spreadsheet.Row;
using Stylesheet = DocumentFormat.OpenXml.Spreadsheet.Stylesheet;

namespace EasyDirect.PH.Export.Exporter
{
    /// <summary>
    /// Holds one ExcelRowValueHelper for the lifetime of the instance, and it is shared by every
    /// row written by either overload.
    /// </summary>
    public class ExcelFileExporter
    {
        /// <summary>
        /// To create excel file at given space.
        /// </summary>
        /// <param name="datas">instrument data to write excel</param>
        /// <param name="xlsxFilePath">path for excel file</param>
        /// <param name="fieldPhraseMap">headers map</param>
        /// <exception cref="EasyDirectException"></exception>
        /// <exception cref="Exception"></exception>
        public void CreateExcelDocument(List<PhBaseInstrumentDataDto> datas, string xlsxFilePath, Dictionary<string, string> fieldPhraseMap, bool sortAscending)
        {
            // These checks run before SpreadsheetDocument.Create, so bad arguments throw
            // EasyDirectException without touching the target path. An empty datas list passes and
            // yields a sheet with only the header row.
            ContractChecks.Requires<EasyDirectException>(datas != null, "datas is null");
            ContractChecks.Requires<EasyDirectException>(!string.IsNullOrEmpty(xlsxFilePath), "xlsxFilePath is null or empty");
            ContractChecks.Requires<EasyDirectException>(fieldPhraseMap != null, "fieldPhraseMap is null");

            SpreadsheetDocument spreadsheet = SpreadsheetDocument.Create(xlsxFilePath, SpreadsheetDocumentType.Workbook);

            try
            {
                // Order matters here: AddStyleSheet needs the WorkbookPart, and
                // AddNewSheetWithName looks up the Sheets element through GetFirstChild, so both
                // must exist before a sheet is added.
                spreadsheet.AddWorkbookPart();
                spreadsheet.WorkbookPart.Workbook = new Workbook() { Sheets = new Sheets() };
                AddStyleSheet(spreadsheet);
                var sheetData = AddNewSheetWithName(spreadsheet, "Results");

                // The header columns follow the enumeration order of the map's values. The same
                // map is handed to the row helper for each data row.
                List<string> values = new List<string>();
                values.AddRange(fieldPhraseMap.Values);
                sheetData.AppendChild(GetHeaderRow(values));

                if (sortAscending)
                {
                    // OrderBy and OrderByDescending are stable, so records with equal
                    // MeasurementDateTime keep their input order. Nested rows inherit this order
                    // because they are picked from the sorted list.
                    datas = datas.OrderBy(x => x.MeasurementDateTime).ToList();
                }
                else
                {
                    datas = datas.OrderByDescending(x => x.MeasurementDateTime).ToList();
                }

                int exportedCount = 0;
                // Integer division by 100. For example, 250 records give 2, and any list under 100
                // records gives 0. The value is sent unchanged with every progress event.
                int percentageTotalCount = datas.Count / 100;
                foreach (var data in datas)
                {
                    // The counter is incremented before the skip check, so records that are later
                    // nested under a parent still advance the progress count.
                    exportedCount++;
                    ExportProgressChanged?.Invoke(this, new ExportProgressEventArgs { ExportedCount = exportedCount, PercentageTotalCount = percentageTotalCount, IsExportprogressComplete = false });
                    List<PhBaseInstrumentDataDto> relatedDatas = new List<PhBaseInstrumentDataDto>();
                    List<string> rowValues = new List<string>();
                    bool useExpander = false;
                    bool parent = true;
                    // A record whose ChildInstrumentDataId matches an InstrumentDataId in the list
                    // is not written here; it appears later as a nested row under that record.
                    // Both this check and the next scan the whole list, giving quadratic work in
                    // the record count.
                    if (datas.Any(dto => dto.InstrumentDataId == data.ChildInstrumentDataId))
                    {
                        //To Not Export this. Only Export when reference is null.
                        continue;
                    }

                    // Collects every record that points to the current one. Those records are
                    // written right after it, in the sorted order, with useExpander set so they
                    // form an outline group.
                    if (datas.Any(dto => dto.ChildInstrumentDataId == data.InstrumentDataId))
                    {
                        useExpander = true;
                        relatedDatas = datas.Where(dto => dto.ChildInstrumentDataId == data.InstrumentDataId).ToList();
                    }

                    // Writes the current record as the top row of its group. It is a plain row
                    // when no record references it.
                    CreateRow(fieldPhraseMap: fieldPhraseMap, data, rowValues, sheetData, useExpander, parent);

                    foreach (var reference in relatedDatas)
                    {
                        // From here on, rows are written as outline-level-1 members of the group.
                        parent = false;
                        rowValues = new List<string>();
                        CreateRow(fieldPhraseMap: fieldPhraseMap, reference, rowValues, sheetData, useExpander, parent);
                    }
                }
            }
            catch (Exception e)
            {
                // The exception is logged and rethrown with its original stack. The finally block
                // still runs afterward.
                Logger.LogError(e);
                throw;
            }
            finally
            {
                //Setting IsExportprogressComplete event args if some exception occurs while exporting.
                ExportProgressChanged?.Invoke(this, new ExportProgressEventArgs { IsExportprogressComplete = true });
                // Disposing the document writes the package and releases the file. It runs after
                // the completion event, whether the export succeeded or failed.
                spreadsheet.Dispose();
            }
        }

        #region [internal]
        /// <summary>
        /// Method to create excel
        /// </summary>
        /// <param name="formattedDataToExport">formatted data to export</param>
        /// <param name="excelFilePath">path to export excel</param>
        internal void CreateExcelDocument(Dictionary<(MeasurementModes, MeasurementTypes), FormattedExportData> formattedDataToExport, string excelFilePath, bool sortAscending)
        {
            // Unlike the public overload, an empty dictionary is rejected, so every workbook made
            // here has at least one sheet.
            ContractChecks.Requires<EasyDirectException>(formattedDataToExport != null, "formattedDataToExport is null");
            ContractChecks.Requires<EasyDirectException>(!string.IsNullOrEmpty(excelFilePath), "excelFilePath is null or empty");
            ContractChecks.Requires<EasyDirectException>(formattedDataToExport.Values.Count != 0, "formattedDataToExport is empty.");

            SpreadsheetDocument spreadsheet = SpreadsheetDocument.Create(excelFilePath, SpreadsheetDocumentType.Workbook);

            try
            {
                spreadsheet.AddWorkbookPart();
                spreadsheet.WorkbookPart.Workbook = new Workbook { Sheets = new Sheets() };
                AddStyleSheet(spreadsheet);

                // One worksheet is created per key, and each has its own header row and sorted
                // data.
                foreach (var (measurementMode, measurementType) in formattedDataToExport.Keys)
                {
                    var instrumentData = formattedDataToExport[(measurementMode, measurementType)].ExportData.ToList();
                    // The null-forgiving operator only silences the compiler; a null
                    // HeaderFieldMap would fail when its Values are read.
                    var valueMap = formattedDataToExport[(measurementMode, measurementType)].HeaderFieldMap!;

                    // The sheet name is the mode's mapped string, a space, then the enum name of
                    // the measurement type.
                    var sheetName = MeasurementModeMapUtility.MeasurementModeStringMap[measurementMode] + " " + measurementType;
                    var sheetData = AddNewSheetWithName(spreadsheet, sheetName);

                    List<string> values = new List<string>();
                    values.AddRange(valueMap.Values);
                    sheetData.AppendChild(GetHeaderRow(values));

                    // Sorting happens before rows are written, so parent rows appear in date
                    // order. Nested rows come out in date order too, except calibration children,
                    // which CreateRowsForIndividualData reorders by buffer value.
                    instrumentData = sortAscending ? instrumentData.OrderBy(x => x.MeasurementDateTime).ToList() : instrumentData.OrderByDescending(x => x.MeasurementDateTime).ToList();

                    foreach (var data in instrumentData)
                    {
                        // Every record is passed on. Records that point to another record in the
                        // list return early inside the callee, so they are written only beneath
                        // their parent.
                        CreateRowsForIndividualData(instrumentData, data, valueMap, sheetData);
                    }
                }
            }
            catch (Exception e)
            {
                Logger.LogError(e);
                throw;
            }
            finally
            {
                //Setting IsExportprogressComplete event args if some exception occurs while exporting.
                ExportProgressChanged?.Invoke(this, new ExportProgressEventArgs { IsExportprogressComplete = true });
                spreadsheet.Dispose();
            }
        }
        #endregion

        #region [private]
        /// <summary>
        /// Method to add sheet
        /// </summary>
        /// <param name="spreadsheetDocument">file type</param>
        /// <param name="sheetName">sheet name</param>
        /// <returns></returns>
        private static SheetData AddNewSheetWithName(SpreadsheetDocument spreadsheetDocument, string sheetName)
        {
            // Each sheet gets its own WorksheetPart. The part's relationship id links it to the
            // Sheet entry appended below.
            var worksheetpart = spreadsheetDocument.WorkbookPart.AddNewPart<WorksheetPart>();
            var sheetData = new SheetData();
            worksheetpart.Worksheet = new Worksheet(sheetData);
            worksheetpart.Worksheet.SheetProperties = new SheetProperties { OutlineProperties = new OutlineProperties() };
            // SummaryBelow is false, so Excel puts an outline group's summary row above its detail
            // rows. This matches parent rows being written before their nested rows.
            worksheetpart.Worksheet.SheetProperties.OutlineProperties.SummaryBelow = false;

            var sheets = spreadsheetDocument.WorkbookPart.Workbook.GetFirstChild<Sheets>();

            var relationShipId = spreadsheetDocument.WorkbookPart.GetIdOfPart(worksheetpart);

            uint sheetId = 1;
            // New sheet ids are one above the current maximum. For example, existing ids 1 and 2
            // give 3, and an empty workbook starts at 1.
            if (sheets.Elements<Sheet>().Any())
            {
                sheetId = sheets.Elements<Sheet>().Select(s => s.SheetId.Value).Max() + 1;
            }

            var sheet = new Sheet { Id = relationShipId, SheetId = sheetId, Name = sheetName };

            sheets.Append(sheet);

            return sheetData;
        }

        /// <summary>
        /// To create individual data
        /// </summary>
        /// <param name="datas">datas</param>
        /// <param name="data">data</param>
        /// <param name="fieldPhraseMap">map</param>
        /// <param name="sheetData">Sheet data</param>
        /// <returns></returns>
        private void CreateRowsForIndividualData(List<PhBaseInstrumentDataDto> datas, PhBaseInstrumentDataDto data, Dictionary<string, string> fieldPhraseMap, SheetData sheetData)
        {
            List<PhBaseInstrumentDataDto> childParameters = new List<PhBaseInstrumentDataDto>();
            List<string> rowValues = new List<string>();

            bool useExpander = false;
            bool parent = true;
            // Same grouping rule as the public overload: a record that points to another record in
            // the list is skipped here.
            if (datas.Any(dto => dto.InstrumentDataId == data.ChildInstrumentDataId))
            {
                //To Not Export this. Only Export when reference is null.
                return;
            }

            if (datas.Any(dto => dto.ChildInstrumentDataId == data.InstrumentDataId))
            {
                useExpander = true;
                childParameters = datas.Where(dto => dto.ChildInstrumentDataId == data.InstrumentDataId).ToList();

                // Only calibration parents reorder their nested rows, ascending by the parsed
                // BufferStandardValue instead of by date.
                if (data is CalibrationInstrumentDataDto)
                {
                    childParameters = childParameters.OrderBy(x =>
                    {
                        // Parsing uses the invariant culture. A value that is null, not a
                        // calibration record or fails to parse leaves bufferStandardValue at 0, so
                        // it sorts first. For example, "7.00", "abc" and "4.01" come out as "abc",
                        // "4.01", "7.00".
                        double.TryParse((x as CalibrationInstrumentDataDto)?.BufferStandardValue, NumberStyles.Any, CultureInfo.InvariantCulture, out var bufferStandardValue);
                        return bufferStandardValue;
                    }).ToList();
                }
            }

            CreateRow(fieldPhraseMap: fieldPhraseMap, data, rowValues, sheetData, useExpander, parent);

            foreach (var childParameter in childParameters)
            {
                parent = false;
                rowValues = new List<string>();
                CreateRow(fieldPhraseMap: fieldPhraseMap, childParameter, rowValues, sheetData, useExpander, parent);
            }
        }

        /// <summary>
        /// To Create individual row
        /// </summary>
        /// <param name="fieldPhraseMap">map</param>
        /// <param name="data">data</param>
        /// <param name="rowValues">row values</param>
        /// <param name="sheetData">sheet data</param>
        private void CreateRow(Dictionary<string, string> fieldPhraseMap, PhBaseInstrumentDataDto data, List<string> rowValues, SheetData sheetData, bool useExpander, bool parent)
        {
            // The first matching type test wins. A record of none of these types adds no values,
            // and an empty row is still appended.
            if (data is MultiMethodCalibrationDataDto)
            {
                rowValues.AddRange(excelRowValueHelper.GetRowValues(data as MultiMethodCalibrationDataDto, fieldPhraseMap));
            }
            else if (data is MultiMethodMeasurementDataDto)
            {
                rowValues.AddRange(excelRowValueHelper.GetRowValues(data as MultiMethodMeasurementDataDto, fieldPhraseMap));
            }
            else if (data is CalibrationInstrumentDataDto)
            {
                rowValues.AddRange(excelRowValueHelper.GetRowValues(data as CalibrationInstrumentDataDto, fieldPhraseMap));
            }
            else if (data is MeasurementInstrumentDataDto)
            {
                rowValues.AddRange(excelRowValueHelper.GetRowValues(data as MeasurementInstrumentDataDto, fieldPhraseMap));
            }
            else if (data is VerificationInstrumentDataDto)
            {
                rowValues.AddRange(excelRowValueHelper.GetRowValues(data as VerificationInstrumentDataDto, fieldPhraseMap));
            }

            // Rows carry no row index and their cells no cell reference, so their position in the
            // sheet comes purely from the order of AppendChild calls.
            sheetData.AppendChild(GetRow(rowValues, useExpander, parent));
        }

        /// <summary>
        /// To get a row
        /// </summary>
        /// <param name="parameters">parameters</param>
        /// <returns></returns>
        private Row GetRow(IEnumerable<object> parameters, bool useExpander, bool parent)
        {
            Row row = new Row();

            // Rows outside a group get no outline attributes. In a group, the parent row is marked
            // collapsed and the nested rows get outline level 1 with Hidden left false.
            if (useExpander)
            {
                if (parent)
                {
                    row.Collapsed = true;
                }
                else
                {
                    row.OutlineLevel = 1;
                    row.Hidden = false;
                }
            }

            foreach (var parameter in parameters)
            {
                var cellValue = CellValues.String;

                // Only boxed double, int or float become numeric cells. CreateRow always passes a
                // List of string, so data rows are written as string cells.
                if (parameter is double || parameter is int || parameter is float)
                {
                    cellValue = CellValues.Number;
                }

                // No StyleIndex is set, so the cell uses cell format 0: the regular font with the
                // thin border.
                Cell cell = new Cell { DataType = cellValue, CellValue = new CellValue(parameter.ToString()) };

                row.AppendChild(cell);
            }

            return row;
        }

        /// <summary>
        /// To get header row
        /// </summary>
        /// <param name="parameters">values</param>
        /// <returns></returns>
        private Row GetHeaderRow(IEnumerable<object> parameters)
        {
            Row row = new Row();

            // Add cells for each sample
            foreach (var parameter in parameters)
            {
                var cellValue = CellValues.String;

                if (parameter is double || parameter is int || parameter is float)
                {
                    cellValue = CellValues.Number;
                }

                // StyleIndex 1 selects the second cell format: the bold font, fill index 3 and the
                // thin border.
                Cell cell = new Cell { DataType = cellValue, CellValue = new CellValue(parameter.ToString()), StyleIndex = 1 };

                row.AppendChild(cell);
            }

            return row;
        }

        /// <summary>
        /// Create cell style
        /// </summary>
        /// <param name="spreadsheet">worksheet</param>
        private void AddStyleSheet(SpreadsheetDocument spreadsheet)
        {
            // Builds one stylesheet per workbook; both overloads call it once before any sheet is
            // added. The index of each font, fill, border and format in its list is what cell
            // formats and cells refer to.
            var workbookStylesPart = spreadsheet.WorkbookPart.AddNewPart<WorkbookStylesPart>();

            var stylesheet = new Stylesheet();

            // Create new font for bold
            var font0 = new Font();
            // Font 0 is the default font and font 1 adds bold; the header cell format refers to
            // font 1.
            var bold = new Bold();
            var font1 = new Font();
            font1.Append(bold);

            var fonts = new Fonts();
            fonts.Append(font0);
            fonts.Append(font1);

            // Create new fills for bg color
            var fills = new Fills();
            // Fills 0 and 1, with patterns None and Gray125, are the two entries Excel reserves at
            // the start of the fill list. The solid fills follow at indexes 2 and 3.
            var fill = new Fill();
            var patternFill = new PatternFill
            {
                PatternType = PatternValues.None
            };
            fill.PatternFill = patternFill;
            fills.Append(fill);

            fill = new Fill();
            patternFill = new PatternFill
            {
                PatternType = PatternValues.Gray125
            };
            fill.PatternFill = patternFill;
            fills.Append(fill);

            fill = new Fill();
            patternFill = new PatternFill
            {
                PatternType = PatternValues.Solid,
                ForegroundColor = new ForegroundColor
                {
                    Rgb = HexBinaryValue.FromString("FFFFFF00")
                }
            };
            // For a solid pattern the foreground color is what shows; the background is set to the
            // same value.
            patternFill.BackgroundColor = new BackgroundColor
            {
                Rgb = patternFill.ForegroundColor.Rgb
            };
            fill.PatternFill = patternFill;
            fills.Append(fill);

            fill = new Fill();
            patternFill = new PatternFill
            {
                PatternType = PatternValues.Solid,
                ForegroundColor = new ForegroundColor
                {
                    Rgb = HexBinaryValue.FromString("FFC0C0C0")
                }
            };
            patternFill.BackgroundColor = new BackgroundColor
            {
                Rgb = patternFill.ForegroundColor.Rgb
            };
            fill.PatternFill = patternFill;
            fills.Append(fill);

            // Count is set from the number of appended fills, which is 4 here.
            fills.Count = UInt32Value.FromUInt32((uint)fills.ChildElements.Count);

            // create border
            var borders = new Borders();

            // Border 0 is empty and border 1 has thin lines on all four sides. Both cell formats
            // use border 1, so every written cell is outlined.
            var emptyBorder = new Border();
            var border = new Border();
            var leftBorder = new LeftBorder { Style = BorderStyleValues.Thin };
            var color = new Color { Indexed = (UInt32Value)64U };
            leftBorder.Append(color);
            var rightBorder = new RightBorder { Style = BorderStyleValues.Thin };
            color = new Color { Indexed = (UInt32Value)64U };
            rightBorder.Append(color);
            var topBorder = new TopBorder { Style = BorderStyleValues.Thin };
            color = new Color { Indexed = (UInt32Value)64U };
            topBorder.Append(color);
            var bottomBorder = new BottomBorder { Style = BorderStyleValues.Thin };
            color = new Color { Indexed = (UInt32Value)64U };
            bottomBorder.Append(color);
            border.Append(leftBorder);
            border.Append(rightBorder);
            border.Append(topBorder);
            border.Append(bottomBorder);

            borders.Append(emptyBorder);
            borders.Append(border);

            // Cell format 0 is the default for any cell without a StyleIndex, so all data cells
            // get it.
            CellFormat cellFormat0 = new CellFormat { FontId = 0, BorderId = 1 };
            CellFormat cellFormat1 = new CellFormat { FontId = 1, FillId = 3, BorderId = 1 };

            CellFormats cellFormats = new CellFormats();
            cellFormats.Append(cellFormat0);
            cellFormats.Append(cellFormat1);

            stylesheet.Append(fonts);
            stylesheet.Append(fills);
            stylesheet.Append(borders);
            stylesheet.Append(cellFormats);
            workbookStylesPart.Stylesheet = stylesheet;
            workbookStylesPart.Stylesheet.Save();
        }
        #endregion

        /// <summary>
        ///  Event to notify UI about export progress
        /// </summary>
        public event EventHandler<ExportProgressEventArgs>? ExportProgressChanged;

        /// <summary>
        /// For excel row value
        /// </summary>
        private readonly ExcelRowValueHelper excelRowValueHelper = new ExcelRowValueHelper();
    }
}
