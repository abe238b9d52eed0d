/*
 * Declares the client-side contract the UI uses to reach the pH service. It has synchronous calls
 * to list, add, update, connect, disconnect and delete instruments and their data, and calls to
 * read and save auto-export settings. Its events are named after the service's one-way callback
 * notifications, so UI code can react to instrument, progress, data and export changes.
 */
using System;
using System.Collections.Generic;
using EasyDirect.Common.Enums;
using EasyDirect.PH.ServiceContracts.DataContracts;
using EasyDirect.PH.ServiceContracts.EventArguments;
using EasyDirect.UI.PH.EasyDirectpHServiceReference;
using EasyDirect.UI.PH.EventArguments;

namespace EasyDirect.UI.PH.ServiceProxy
{
    public interface IWCFConsumer
    {
        InstrumentConfigurationDto[] GetAllInstruments();

        void ConnectInstrument(Guid instrumentId);

        void DisconnectInstrument(Guid instrumentId);

        DeviceInfo[] GetUsbInstrumentList();

        void AddInstrument(InstrumentConfigurationDto instrumentConfigurationDto, PhInstrumentType instrumentType);

        void UpdateInstrument(InstrumentConfigurationDto instConfigDTO);

        /// <summary>
        /// The stream-service contract of the same name returns a System.IO.Stream, but this
        /// signature exposes the result as BaseInstrumentDataDto items.
        /// </summary>
        IEnumerable<BaseInstrumentDataDto> FetchInstrumentData(Guid instrumentId, MeasurementTypes measurementType,
            MeasurementModes measurementMode);

        void DeleteInstrument(Guid instrumentId);

        /// <summary>
        /// Takes an array of data record ids, so several records can be removed in one call.
        /// </summary>
        void DeleteInstrumentData(Guid[] instrumentDataIds);

        /// <summary>
        /// Four events share InstrumentConfigurationEventArgs: added, deleted, connection changed
        /// and updated.
        /// </summary>
        event EventHandler<InstrumentConfigurationEventArgs> InstrumentAddedEvent;

        event EventHandler<InstrumentConfigurationEventArgs> InstrumentDeletedEvent;

        event EventHandler<InstrumentPhDataEventArgs> DataReceivedEvent;

        event EventHandler<InstrumentConfigurationEventArgs> InstrumentConnectionChangedEvent;

        event EventHandler<NotifyProgressEventArgs> InstrumentNotifyProgressChangedEvent;

        event EventHandler<AutoExportStatusEventArgs> AutoExportStatusChanged;

        event EventHandler<InstrumentConfigurationEventArgs> InstrumentUpdatedEvent;
        
        void SubscribeForInstrumentData(Guid instrumentId);

        AutoExportConfigurationDto GetAutoExportConfiguration(Guid instrumentId);

        void SaveAutoExportConfiguration(AutoExportConfigurationDto autoExportConfiguration);

        bool IsFolderWritableFromService(string filePath);

        AutoExportStatusDataDto FetchLatestAutoExportStatus();

        bool SyncDateTimeOfInstrument(Guid instrumentId);

        void ChangeLocalization(string cultureName);
    }
}
