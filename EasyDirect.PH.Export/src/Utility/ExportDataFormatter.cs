/*
 * Turns readings grouped by measurement mode and type into formatted export data, pairing each
 * group with a header field map looked up for the instrument type, measurement type and mode. One
 * ExportHeaderDataUtility instance is created with the formatter and reused for every group.
 */
using EasyDirect.Common.Enums;
using EasyDirect.PH.Export.Data;
using EasyDirect.PH.ServiceContracts.DataContracts;
using System.Collections.Generic;

namespace EasyDirect.PH.Export.Utility
{
    public class ExportDataFormatter
    {
        private readonly ExportHeaderDataUtility headerFieldMapUtility;

        public ExportDataFormatter()
        {
            headerFieldMapUtility = new ExportHeaderDataUtility();
        }

        public Dictionary<(MeasurementModes mode, MeasurementTypes type), FormattedExportData> FormatExportData(PhInstrumentType instrumentType, Dictionary<(MeasurementModes mode, MeasurementTypes type), List<PhBaseInstrumentDataDto>> dataToBeExported)
        {
            var formattedExportData = new Dictionary<(MeasurementModes mode, MeasurementTypes type), FormattedExportData>();

            foreach (var measurementPair in dataToBeExported.Keys)
            {
                var headerFieldMap = headerFieldMapUtility.GetHeaderFieldMap(instrumentType, measurementPair.type, measurementPair.mode);

                var instrumentReadingDtos = dataToBeExported[measurementPair];

                var exportData = new FormattedExportData(headerFieldMap, instrumentReadingDtos);

                // The result has exactly one entry per input key, and an empty input gives an
                // empty dictionary.
                formattedExportData[measurementPair] = exportData;
            }

            return formattedExportData;
        }
    }
}
