namespace EasyDirect.Framework.PH.BussinessLogic
{
    using System;
    using System.Collections.Generic;

    using EasyDirect.Common.Enums;
    using EasyDirect.Framework.Core.Interfaces;
    using EasyDirect.Framework.PH.EventArguments;
    using EasyDirect.Framework.PH.Filters;
    using EasyDirect.PH.ServiceContracts.DataContracts;
    using EasyDirect.PH.ServiceContracts.EventArguments;

    /// <summary>
    /// Core engine for pH and CND: the instrument operations plus measurement data and auto-export.
    /// </summary>
    /// <seealso cref="EasyDirect.Framework.Core.Interfaces.IInstrumentCoreEngine" />
    public interface IPhCoreEngine : IInstrumentCoreEngine
    {
        /// <summary>
        /// Occurs when [instrument data arrived].
        /// </summary>
        event EventHandler<DataArrivedEventArgs> InstrumentDataArrived;

        /// <summary>
        /// Occurs when [auto export status changed].
        /// </summary>
        event EventHandler<AutoExportStatusEventArgs> AutoExportStatusChanged;

        /// <summary>
        /// Fetches the instrument data of one measurement type and mode.
        /// </summary>
        /// <param name="instrumentId">The instrument identifier.</param>
        /// <param name="measurementType">Type of the measurement.</param>
        /// <param name="measurementMode">The measurement mode.</param>
        /// <returns>List of instrument datas</returns>
        IEnumerable<BaseInstrumentDataDto> FetchInstrumentData(Guid instrumentId, MeasurementTypes measurementType, MeasurementModes measurementMode);

        /// <summary>
        /// Fetches the instrument data that pass the filters.
        /// </summary>
        /// <param name="instrumentId">The instrument identifier.</param>
        /// <param name="filterParameters">The filter parameters.</param>
        /// <returns>List of instrument datas</returns>
        IEnumerable<BaseInstrumentDataDto> FetchInstrumentData(Guid instrumentId, FilterParameters filterParameters);

        /// <summary>
        /// Updates the instrument data.
        /// </summary>
        /// <param name="data">The data.</param>
        void UpdateInstrumentData(BaseInstrumentDataDto data);

        /// <summary>
        /// Deletes the instrument data.
        /// </summary>
        /// <param name="instrumentDataIds">The instrument data ids.</param>
        void DeleteInstrumentData(IEnumerable<Guid> instrumentDataIds);

        /// <summary>
        /// Gets the auto export configuration of the instrument.
        /// </summary>
        /// <param name="instrumentId">Instrument identifier.</param>
        /// <returns>The auto export configuration, or null if none exists</returns>
        AutoExportConfigurationDto GetAutoExportConfiguration(Guid instrumentId);

        /// <summary>
        /// Saves the auto export configuration data.
        /// </summary>
        /// <param name="autoExportConfiguration">The auto export configuration.</param>
        void SaveAutoExportConfigurationData(AutoExportConfigurationDto autoExportConfiguration);

        /// <summary>
        /// Determines whether the service can write to the folder.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <returns><c>true</c> if the folder is writable; otherwise, <c>false</c>.</returns>
        bool IsFolderWritableFromService(string filePath);

        /// <summary>
        /// Gets the latest auto export status.
        /// </summary>
        /// <returns>Latest auto export status</returns>
        AutoExportStatusDataDto GetLatestAutoExportStatus();

        /// <summary>
        /// Changes the localization.
        /// </summary>
        /// <param name="cultureName">Name of the culture.</param>
        void ChangeLocalization(string cultureName);
    }
}
