/*
 * Turns instrument data grouped by (measurement mode, measurement type) into export files. The
 * formatter first reshapes the raw input per key, and then the export type picks the writer. CSV
 * writes one file per key, and the file-name generator names each file from that key. Excel writes
 * every key into one document, whose name is built from the first key only. When formatting yields
 * no entries, nothing is written. Both helpers are created once in the constructor and reused on
 * every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EasyDirect.Common.Enums;
using EasyDirect.PH.Export.Configuration;
using EasyDirect.PH.Export.Data;
using EasyDirect.PH.Export.Exporter;
using EasyDirect.PH.Export.Utility;
using EasyDirect.PH.ServiceContracts.DataContracts;
using EasyDirect.UI.CyreNia.Localization.Utility;

namespace EasyDirect.PH.Export.ExportHandler
{
    /// <summary>
    /// A <see cref="IDataExportHandler"/> implementation to export data in a specific format.
    /// </summary>
    public class ExportHandler : IDataExportHandler
    {
        /// <summary>
        /// Formats the data before export.
        /// </summary>
        private readonly ExportDataFormatter exportDataFormatter;

        /// <summary>
        /// Generates the export file names.
        /// </summary>
        private readonly ExportFileNameGenerator fileNameGenerator;

        /// <summary>
        /// Initializes a new instance of the <see cref="ExportHandler" /> class.
        /// </summary>
        public ExportHandler()
        {
            exportDataFormatter = new ExportDataFormatter();
            fileNameGenerator = new ExportFileNameGenerator();
        }

        /// <summary>
        /// Export data to file in the specified format.
        /// </summary>
        /// <param name="dataToBeExported">
        /// The data to be exported.
        /// </param>
        /// <param name="exportSettings">
        /// The export settings.
        /// </param>
        /// <param name="instrumentType">
        /// Type of the instrument.
        /// </param>
        /// <param name="instrumentDetailsDto">Instrument Details</param>
        /// <param name="sortAscending">Set sort direction.</param>
        public void Export(
            Dictionary<(MeasurementModes measurementModes, MeasurementTypes measurementTypes),
                List<PhBaseInstrumentDataDto>> dataToBeExported, ExportSettings exportSettings,
            PhInstrumentType instrumentType, InstrumentDetailsDto instrumentDetailsDto, bool sortAscending)
        {
            // The result keeps the same (mode, type) keys; for each key it carries the rows to
            // export and the header map that sets the columns.
            Dictionary<(MeasurementModes measurementModes, MeasurementTypes measurementTypes), FormattedExportData>
                filteredData = exportDataFormatter.FormatExportData(instrumentType, dataToBeExported);

            // Returning here means no file is created for empty input, and it keeps the Excel
            // branch's First() call from throwing on an empty key set.
            if (!filteredData.Any())
            {
                return;
            }

            switch (exportSettings.ExportType)
            {
                case ExportType.Csv:
                    // The delimiter text is the description string of the configured delimiter
                    // enum; one exporter instance serves every key.
                    var csvExporter = new CsvFileExporter(exportSettings.DelimiterType.GetDescriptionString());

                    foreach ((MeasurementModes measurementModes, MeasurementTypes measurementTypes) key in
                        filteredData.Keys)
                    {
                        // Each key gets its own path, so, for example, data under two keys ends up
                        // in two separate CSV files.
                        string outputFilePath = fileNameGenerator.GetFileNameForExport(
                            exportSettings,
                            key.measurementModes,
                            key.measurementTypes, instrumentDetailsDto);

                        FormattedExportData filteredDataForMeasurementModeAndType = filteredData[key];

                        // ToList hands the exporter a List, which is the type it takes.
                        csvExporter.CreateCsvDocument(
                            filteredDataForMeasurementModeAndType.ExportData.ToList(),
                            outputFilePath,
                            filteredDataForMeasurementModeAndType.HeaderFieldMap,
                            sortAscending);
                    }

                    break;
                case ExportType.Excel:
                    var excelExporter = new ExcelFileExporter();
                    (MeasurementModes measurementModes, MeasurementTypes measurementTypes) firstKey =
                        filteredData.Keys.First();
                    // Only the key that enumerates first feeds the file name; the remaining keys
                    // still go into the same document through the full dictionary passed below.
                    string excelOutputFilePath = fileNameGenerator.GetFileNameForExport(
                        exportSettings,
                        firstKey.measurementModes,
                        firstKey.measurementTypes, instrumentDetailsDto);

                    excelExporter.CreateExcelDocument(
                        filteredData,
                        excelOutputFilePath, sortAscending);
                    break;
                default:
                    // Any export type other than Csv and Excel throws; the settings object itself
                    // is reported as the out-of-range value.
                    throw new ArgumentOutOfRangeException(nameof(exportSettings), exportSettings,
                        "ExportType is not valid.");
            }
        }
    }
}
