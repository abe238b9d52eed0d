using EasyDirect.Common.Enums;
using EasyDirect.Framework.Core.EventArguments;
using EasyDirect.PH.BusinessObjects;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace EasyDirect.Framework.Core.Interfaces
{
    /// <summary>
    /// Instrument container
    /// </summary>
    public interface IInstrumentSessionContainer : IDisposable
    {
        #region Events

        /// <summary>
        /// it will get raised when connection changed for any instrument
        /// </summary>
        event EventHandler<ConnectionChangedEventArgs> InstrumentConnectionChanged;

        /// <summary>
        /// it will get raised when any new data arrived from any instrument.
        /// </summary>
        event EventHandler<ParsingCompletedEventArgs> DataArrived;

        #endregion Events

        /// <summary>
        /// Method to get application ID
        /// </summary>
        /// <param name="instrumentType">instrumentType</param>
        /// <returns>Guid</returns>
        Guid GetApplicationId(InstrumentType instrumentType);


        /// <summary>
        /// Method to get all instruments from database
        /// </summary>
        /// <param name="instrumentType">instrumentType</param>
        /// <returns>instruments</returns>
        IEnumerable<InstrumentConfiguration> GetAllInstrumentsFromDatabase(InstrumentType instrumentType);


        /// <summary>
        /// Method to get all instruments
        /// </summary>
        /// <param name="instrumentType">instrumentType</param>
        /// <returns>instruments</returns>
		IEnumerable<InstrumentConfiguration> GetAllInstruments(InstrumentType instrumentType);

        /// <summary>
        /// Method to reinitialize a instrument
        /// </summary>
        /// <param name="instrumentType">instrumentType</param>
        /// <param name="instrumentBase">instrumentBase</param>
		void ReinitializeInstrument(InstrumentType instrumentType, InstrumentBase instrumentBase);

        /// <summary>
        /// Method to add a instrument
        /// </summary>
        /// <param name="instrumentType">instrumentType</param>
        /// <param name="instrumentBase">instrumentBase</param>
		void AddInstrument(InstrumentType instrumentType, InstrumentBase instrumentBase);

        /// <summary>
        /// Method to update a instrument
        /// </summary>
        /// <param name="instrumentType">instrumentType</param>
        /// <param name="instrumentConfiguration">instrumentConfiguration</param>
		void UpdateInstrument(InstrumentType instrumentType, InstrumentConfiguration instrumentConfiguration);

        /// <summary>
        /// To delete a instrument with specific id
        /// </summary>
        /// <param name="instrumentType">instrumentType</param>
        /// <param name="instrumentId">instrumentId</param>
		void DeleteInstrument(InstrumentType instrumentType, Guid instrumentId);

        /// <summary>
        /// To delete a instrument and data with specific id
        /// </summary>
        /// <param name="instrumentType">instrumentType</param>
        /// <param name="instrumentId">instrumentId</param>
        void DeleteInstrumentAndData(InstrumentType instrumentType, Guid instrumentId);

        /// <summary>
        /// To connect a instrument
        /// </summary>
        /// <param name="instrumentType">instrumentType</param>
        /// <param name="instrumentId">instrumentId</param>
		void ConnectInstrument(InstrumentType instrumentType, Guid instrumentId);

        /// <summary>
        /// To disconnect a instrument
        /// </summary>
        /// <param name="instrumentType">instrumentType</param>
        /// <param name="instrumentId">instrumentId</param>
		void DisconnectInstrument(InstrumentType instrumentType, Guid instrumentId);

        /// <summary>
        /// To check whether instrument's date time equal to instrument's date time or not
        /// </summary>
        /// <param name="instrumentType">instrumentType</param>
        /// <param name="instrumentId">instrumentId</param>
		bool SyncDateTimeOfInstrument(InstrumentType instrumentType, Guid instrumentId);

        /// <summary>
        /// To check whether instrument with same connection settings exist or not to avoid duplication
        /// </summary>
        /// <param name="instrumentType">instrumentType</param>
        /// <param name="instrumentConfiguration">instrumentConfiguration</param>
        /// <returns>bool</returns>
		bool IsInstrumentAlreadyConfigured(InstrumentType instrumentType, InstrumentConfiguration instrumentConfiguration);

        /// <summary>
        /// To check whether new instrument can be added
        /// </summary>
        /// <param name="instrumentType">instrumentType</param>
        /// <returns>bool</returns>
		bool CanAddNewInstrument(InstrumentType instrumentType);

        /// <summary>
        /// To check instrument detail and connect instrument
        /// </summary>
        /// <param name="instrumentType">instrumentType</param>
        /// <param name="instrumentConfiguration">instrumentConfiguration</param>
		void CheckInstrumentDetailsAndConnectInstrument(InstrumentType instrumentType, InstrumentConfiguration instrumentConfiguration);

        /// <summary>
        /// To get instrument configuration with specific id
        /// </summary>
        /// <param name="instrumentType">instrumentType</param>
        /// <param name="instrumentId">instrumentId</param>
        /// <returns>InstrumentConfiguration </returns>
		InstrumentConfiguration GetInstrumentConfiguration(InstrumentType instrumentType, Guid instrumentId);
    }
}
