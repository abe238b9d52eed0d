using EasyDirect.Common.Enums;
using EasyDirect.PH.Export.Data;
using EasyDirect.PH.ServiceContracts.DataContracts;
using System.Collections.Generic;

namespace EasyDirect.PH.Export.ExportHandler
{
    /// <summary>
    /// Defines the handler for Calibration, Measurement and Verification data export.
    /// </summary>
    public interface IDataExportHandler
    {
        /// <summary>
        /// Exports the Calibration, Measurement and Verification data using the given export format.
        /// </summary>
        /// <param name="dataToBeExported">The data to be exported.</param>
        /// <param name="exportSettings">The export settings.</param>
        /// <param name="instrumentType">Type of the instrument.</param>
        /// <param name="instrumentDetailsDto">The instrument details DTO.</param>
        /// <param name="sortAscending">if set to <c>true</c> [sort ascending].</param>
        void Export(Dictionary<(MeasurementModes measurementModes, MeasurementTypes measurementTypes), List<PhBaseInstrumentDataDto>> dataToBeExported, ExportSettings exportSettings, PhInstrumentType instrumentType, InstrumentDetailsDto instrumentDetailsDto, bool sortAscending);
    }
}
