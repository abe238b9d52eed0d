/*
 * Builds the full path of an export file from the export settings, measurement mode and type, and
 * instrument details, stamped with the current local time. The name follows
 * prefix_instrument_report_timestamp.extension, has invalid file-name characters replaced by
 * underscores, and is joined to the export folder.
 */
using EasyDirect.Common.Enums;
using EasyDirect.PH.Export.Data;
using EasyDirect.PH.ServiceContracts.DataContracts;
using System;
using System.Globalization;
using System.IO;

namespace EasyDirect.PH.Export.Utility
{
    public class ExportFileNameGenerator
    {
        private readonly string exportFileNamePlaceholderFormat = "{0}_{1}_{2}_{3}.{4}";
        public string GetFileNameForExport(ExportSettings exportSettings, MeasurementModes measurementMode, MeasurementTypes measurementType, InstrumentDetailsDto instrumentDetails)
        {
            // For CSV, the report part is the mapped mode string and the type name joined by an
            // underscore. Any other export type uses the serial number and the xlsx extension.
            string reportType = exportSettings.ExportType.Equals(ExportType.Csv) ? $"{MeasurementModeMapUtility.MeasurementModeStringMap[measurementMode]}_{measurementType}" : instrumentDetails.SerialNumber;
            string reportExtension = exportSettings.ExportType.Equals(ExportType.Csv) ? "csv" : "xlsx";

            var fileName = string.Format(CultureInfo.InvariantCulture, exportFileNamePlaceholderFormat, exportSettings.FileNamePrefix, instrumentDetails.InstrumentFriendlyName, reportType, CleanDateTimeString(DateTime.Now), reportExtension);

            Array.ForEach(Path.GetInvalidFileNameChars(), character => fileName = fileName.Replace(character.ToString(CultureInfo.InvariantCulture), "_"));

            // Trimming leading underscores removes the one left when the prefix is empty.
            return Path.Combine(exportSettings.ExportPath, fileName.TrimStart('_'));
        }

        private string CleanDateTimeString(DateTime measurementDateTime)
        {
            // Day and month are unpadded while time fields are zero-padded: day 5, month 3 at
            // 9:07:03.045 gives 5_3_<year>_09_07_03_045.
            string datetimestring = string.Format(CultureInfo.InvariantCulture, "{0}_{1}_{2}_{3:00}_{4:00}_{5:00}_{6:000}", measurementDateTime.Day, measurementDateTime.Month, measurementDateTime.Year, measurementDateTime.Hour, measurementDateTime.Minute, measurementDateTime.Second, measurementDateTime.Millisecond);

            Array.ForEach(Path.GetInvalidFileNameChars(), character => datetimestring = datetimestring.Replace(character.ToString(CultureInfo.InvariantCulture), "_"));

            return datetimestring;
        }
    }
}
