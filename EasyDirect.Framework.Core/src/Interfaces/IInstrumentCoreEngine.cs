using EasyDirect.Framework.Core.EventArguments;
using EasyDirect.PH.BusinessObjects;
using EasyDirect.PH.ServiceContracts.DataContracts;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace EasyDirect.Framework.Core.Interfaces
{
    /// <summary>
    /// It holds information of all instruments and helps in managing high level operations
    /// </summary>
    public interface IInstrumentCoreEngine : IDisposable
    {
        #region Events

        /// <summary>
        /// It will gets raised when  will notify about the progress of any task
        /// </summary>
        event EventHandler<ProgressNotifyEventArgs> ReportProgressChanged;

        /// <summary>
        /// It will gets raised when new instrument detected
        /// </summary>
        event EventHandler<NewInstrumentDetectedEventArgs> NewInstrumentDetected;

        /// <summary>
        /// It will gets raised when connection status changes for any instrument
        /// </summary>
        event EventHandler<InstrumentConfigurationEventArgs> InstrumentConnectionChanged;

        /// <summary>
        /// It will gets raised when any new instrument added
        /// </summary>
        event EventHandler<InstrumentConfigurationEventArgs> InstrumentAdded;

        /// <summary>
        /// It will gets raised when any instrument deleted
        /// </summary>
        event EventHandler<InstrumentConfigurationEventArgs> InstrumentDeleted;

        /// <summary>
        /// It will gets raised when any instrument updated
        /// </summary>
        event EventHandler<InstrumentConfigurationEventArgs> InstrumentUpdated;

        #endregion Events

        #region Methods

        /// <summary>
        /// It will add a newinstrument
        /// </summary>
        /// <param name="instrumentConfigurationDto">instrumentConfigurationDto</param>
        /// <param name="instrumentType">instrumentType</param>
        void AddInstrument(InstrumentConfigurationDto instrumentConfigurationDto, Enum instrumentType);

        /// <summary>
        /// It will update and restart a particular instrument
        /// </summary>
        /// <param name="instrumentConfigurationDto">instrumentConfigurationDto</param>
        void UpdateInstrument(InstrumentConfigurationDto instrumentConfigurationDto);

        /// <summary>
        /// It will return all the instruments
        /// </summary>
        /// <returns>InstrumentConfigurationDto</returns>
        IEnumerable<InstrumentConfigurationDto> GetAllInstruments();

        /// <summary>
        /// It will delete a particular instrument
        /// </summary>
        /// <param name="instrumentId">instrumentId</param>
        void DeleteInstrument(Guid instrumentId);

        /// <summary>
        /// To connect a specific instrument
        /// </summary>
        /// <param name="instrumentId">instrumentId</param>
        void ConnectInstrument(Guid instrumentId);

        /// <summary>
        /// To disconnect a specific instrument
        /// </summary>
        /// <param name="instrumentId">instrumentId</param>
        void DisconnectInstrument(Guid instrumentId);

        /// <summary>
        /// To check whether instrument's date time equal to instrument's date time or not
        /// </summary>
        /// <param name="instrumentId">instrumentId</param>
        /// <returns>bool</returns>
        bool SyncDateTimeOfInstrument(Guid instrumentId);

        /// <summary>
        /// To check whether instrument's connection settings not not changed and new instrument confirmed 
        /// to start the instrument otherwise start it with previous configuration
        /// </summary>
        /// <param name="instrumentConfigurationDto">instrumentConfigurationDto</param>
        /// <param name="isConfirmed">isConfirmed</param>
        void InstrumentConfirmation(InstrumentConfigurationDto instrumentConfigurationDto, bool isConfirmed);
        #endregion Methods
    }
}
