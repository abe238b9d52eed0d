using System.Collections.Generic;
using System.Linq;
using EasyDirect.Common.Enums;
using EasyDirect.Common.Exceptions;
using EasyDirect.Common.SanityChecks;
using EasyDirect.Framework.Database;
using EasyDirect.Framework.Core.EventArguments;
using EasyDirect.Framework.Core.Interfaces;
using EasyDirect.PH.BusinessObjects;

namespace EasyDirect.Framework.Core
{
    /// <summary>
    /// This class has the instruments Session.
    /// </summary>
    /// <seealso cref="EasyDirect.Framework.Core.Interfaces.IInstrumentSessionContainer" />
    public class InstrumentSessionContainer : IInstrumentSessionContainer, System.IDisposable
    {
        /// <summary>
        /// The instrument dictionary
        /// </summary>
        private readonly Dictionary<InstrumentType, List<InstrumentBase>> instrumentDictionary;

        /// <summary>
        /// Get  the  Max count of instrument related  to instrument type.
        /// </summary>
        private readonly Dictionary<InstrumentType, int> instrumentMaxCountDictionary;

        /// <summary>
        /// The application identifier
        /// </summary>
        private readonly Dictionary<InstrumentType, System.Guid> applicationIdDictionary;

        /// <summary>
        /// The main database data access object.
        /// </summary>
        private readonly MainDatabaseDao mainDatabaseDao;

        /// <summary>
        /// Initializes a new instance of the <see cref="InstrumentSessionContainer"/> class.
        /// </summary>
        /// <param name="mainDatabaseDao">The main database data access object.</param>
        /// <exception cref="EasyDirectFatalException">mainDatabaseDao is null</exception>
        public InstrumentSessionContainer(MainDatabaseDao mainDatabaseDao)
        {
            // The data access object is required because adding, updating and deleting all persist
            // through it, and Dispose disposes it.
            ContractChecks.Requires<EasyDirectFatalException>(mainDatabaseDao != null, "mainDatabaseDao is null");

            this.mainDatabaseDao = mainDatabaseDao;
            // One list per module type. Methods that index this dictionary directly throw
            // KeyNotFoundException for any other InstrumentType.
            this.instrumentDictionary = new Dictionary<InstrumentType, List<InstrumentBase>>
            {
                { InstrumentType.InstrumentpH, new List<InstrumentBase>()},
                { InstrumentType.InstrumentMoisture, new List<InstrumentBase>()},
                { InstrumentType.InstrumentBalance, new List<InstrumentBase>()},
                { InstrumentType.InstrumentPipette, new List<InstrumentBase>()},
                { InstrumentType.InstrumentQuantos, new List<InstrumentBase>()}
            };

            // Only pH has an application identifier. GetApplicationId returns Guid.Empty for
            // every other type.
            this.applicationIdDictionary = new Dictionary<InstrumentType, System.Guid>
            {
                {InstrumentType.InstrumentpH, new System.Guid(@"{E075CAE9-FCFE-4192-A747-6D9029042892}")}
            };


            // Only pH has a limit, of three instruments. CanAddNewInstrument returns false for
            // every type without an entry here, so those types can never be added through that
            // check.
            this.instrumentMaxCountDictionary = new Dictionary<InstrumentType, int>
                                                {
                                                    {InstrumentType.InstrumentpH  , 3}
                                                };
        }

        /// <summary>
        /// Occurs when [instrument connection changed].
        /// </summary>
        public event System.EventHandler<ConnectionChangedEventArgs> InstrumentConnectionChanged;

        /// <summary>
        /// Occurs when [data arrived].
        /// </summary>
        public event System.EventHandler<ParsingCompletedEventArgs> DataArrived;

        /// <summary>
        /// Gets the application identifier.
        /// </summary>
        /// <param name="instrumentType">Type of the instrument.</param>
        /// <returns></returns>
        public System.Guid GetApplicationId(InstrumentType instrumentType)
        {
            return !this.applicationIdDictionary.ContainsKey(instrumentType)
                ? System.Guid.Empty
                : this.applicationIdDictionary[instrumentType];
        }

        /// <summary>
        /// Gets all instruments from database.
        /// </summary>
        /// <param name="instrumentType">Type of the instrument.</param>
        /// <returns>List of InstrumentConfiguration</returns>
        public IEnumerable<InstrumentConfiguration> GetAllInstrumentsFromDatabase(InstrumentType instrumentType)
        {
            return this.mainDatabaseDao.GetAllInstrumentConfigurations(instrumentType);
        }

        /// <summary>
        /// Gets all instruments.
        /// </summary>
        /// <param name="instrumentType">Type of the instrument.</param>
        /// <returns></returns>
        public IEnumerable<InstrumentConfiguration> GetAllInstruments(InstrumentType instrumentType)
        {
            // This returns a snapshot ordered by creation time. Later changes to the session list
            // do not alter a list already returned.
            return this.instrumentDictionary[instrumentType]
                .Select(instrument => instrument.InstrumentConfig)
                .OrderBy(configuration => configuration.CreatedDateTime)
                .ToList();
        }

        /// <summary>
        /// Reinitializes the instrument.
        /// </summary>
        /// <param name="instrumentType">Type of the instrument.</param>
        /// <param name="instrumentBase">The instrument base.</param>
        public void ReinitializeInstrument(InstrumentType instrumentType, InstrumentBase instrumentBase)
        {
            ContractChecks.Requires<EasyDirectFatalException>(instrumentBase != null, "instrumentBase is null");

            var instrumentCollection = this.instrumentDictionary[instrumentType];

            // Subscribing before the add and connect ensures events raised during
            // ConnectInstrument are already relayed.
            instrumentBase.InstrumentConnectionChanged += this.OnInstrumentConnectionChanged;
            instrumentBase.DataArrived += this.OnDataArrived;

            instrumentCollection.Add(instrumentBase);

            ConnectInstrument(instrumentType, instrumentBase.InstrumentConfig.InstrumentId);
        }
        /// <summary>
        /// Adds the instrument.
        /// </summary>
        /// <param name="instrumentType">Type of the instrument.</param>
        /// <param name="instrumentBase">The instrument base.</param>
        public void AddInstrument(InstrumentType instrumentType, InstrumentBase instrumentBase)
        {
            ContractChecks.Requires<EasyDirectFatalException>(instrumentBase != null, "instrumentBase is null");

            var instrumentCollection = this.instrumentDictionary[instrumentType];

            var instrumentconfiguration = instrumentBase.InstrumentConfig;
            // The configuration is saved first. Any validation result means the instrument is
            // neither subscribed nor added to the session, and the caller gets an exception.
            var validationResults = this.mainDatabaseDao.AddInstrumentConfiguration(instrumentconfiguration);
            if (validationResults.Any())
            {
                throw new EasyDirectException(@"The instrument configuration failed validation and was not saved :" + instrumentType);
            }

            instrumentBase.InstrumentConnectionChanged += this.OnInstrumentConnectionChanged;
            instrumentBase.DataArrived += this.OnDataArrived;

            instrumentCollection.Add(instrumentBase);
        }

        /// <summary>
        /// Updates the instrument.
        /// </summary>
        /// <param name="instrumentType">Type of the instrument.</param>
        /// <param name="instrumentConfiguration">The instrument configuration.</param>
        /// <exception cref="EasyDirectFatalException">instrumentConfiguration, its ConnectionSettings or its Details is null</exception>
        public void UpdateInstrument(InstrumentType instrumentType, InstrumentConfiguration instrumentConfiguration)
        {
            ContractChecks.Requires<EasyDirectFatalException>(instrumentConfiguration != null, "instrumentConfiguration is null");
            ContractChecks.Requires<EasyDirectFatalException>(instrumentConfiguration.ConnectionSettings != null, "instrumentConfiguration.ConnectionSettings is null");
            ContractChecks.Requires<EasyDirectFatalException>(instrumentConfiguration.Details != null, "instrumentConfiguration.Details is null");

            // Only an instrument already in the session is updated. An unknown id is silently
            // ignored and nothing is written to the database.
            var instrBase = this.instrumentDictionary[instrumentType]
                .FirstOrDefault(ins => ins.InstrumentConfig.InstrumentId.Equals(instrumentConfiguration.InstrumentId));
            if (instrBase != null)
            {
                // The in-memory configuration is replaced before the database update, so it
                // changes even if the update reports validation errors.
                instrBase.InstrumentConfig = instrumentConfiguration;

                var validationErrors = this.mainDatabaseDao.UpdateInstrumentConfiguration(instrumentConfiguration);

                validationErrors.Any();
            }
        }

        /// <summary>
        /// Determines whether this instance [can add new instrument] the specified instrument type.
        /// </summary>
        /// <param name="instrumentType">Type of the instrument.</param>
        /// <returns>
        ///   <c>true</c> if this instance [can add new instrument] the specified instrument type; otherwise, <c>false</c>.
        /// </returns>
        public bool CanAddNewInstrument(InstrumentType instrumentType)
        {
            if (!this.instrumentDictionary.ContainsKey(instrumentType) || !this.instrumentMaxCountDictionary.ContainsKey(instrumentType))
            {
                return false;
            }

            // For example, with the pH limit of 3 and three instruments present, 3 >= 3 returns
            // false.
            if (this.instrumentDictionary[instrumentType].Count >= this.instrumentMaxCountDictionary[instrumentType])
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Deletes the instrument.
        /// </summary>
        /// <param name="instrumentType">Type of the instrument.</param>
        /// <param name="instrumentId">The instrument configuration.</param>
        /// <exception cref="EasyDirectFatalException"></exception>
        /// <exception cref="EasyDirectException">InstrumentId does not exists in this instrument type :" + instrumentType</exception>
        public void DeleteInstrument(InstrumentType instrumentType, System.Guid instrumentId)
        {
            // An empty id is rejected as fatal. An id of the right type that is not in the session
            // throws EasyDirectException instead.
            ContractChecks.Requires<EasyDirectFatalException>(!instrumentId.Equals(System.Guid.Empty), "instrumentId is empty");

            var list = this.instrumentDictionary[instrumentType];

            var instrumentBase = list.FirstOrDefault(ins => ins.InstrumentConfig.InstrumentId.Equals(instrumentId));
            if (instrumentBase != null)
            {
                // The configuration is deleted from the database before the instrument is
                // unsubscribed and removed. If the delete throws, the session still holds the
                // instrument.
                this.mainDatabaseDao.DeleteInstrumentConfiguration(instrumentId);

                instrumentBase.DataArrived -= this.OnDataArrived;
                instrumentBase.InstrumentConnectionChanged -= this.OnInstrumentConnectionChanged;

                // The instrument is removed before it is disposed, so disposal does not happen
                // while it is still reachable from the session.
                list.Remove(instrumentBase);
                instrumentBase.Dispose();
            }
            else
            {
                throw new EasyDirectException(@"InstrumentId does not exists in this instrument type :" + instrumentType);
            }

        }
        /// <summary>
        /// Deletes the instrument.
        /// </summary>
        /// <param name="instrumentType">Type of the instrument.</param>
        /// <param name="instrumentId">The instrument configuration.</param>
        /// <exception cref="EasyDirectFatalException"></exception>
        /// <exception cref="EasyDirectException">InstrumentId does not exists in this instrument type :" + instrumentType</exception>
        public void DeleteInstrumentAndData(InstrumentType instrumentType, System.Guid instrumentId)
        {
            ContractChecks.Requires<EasyDirectFatalException>(!instrumentId.Equals(System.Guid.Empty), "instrumentId is empty");

            var list = this.instrumentDictionary[instrumentType];

            var instrumentBase = list.FirstOrDefault(ins => ins.InstrumentConfig.InstrumentId.Equals(instrumentId));
            if (instrumentBase != null)
            {
                // Instrument-specific data is deleted before the configuration row. A failure here
                // leaves both the database record and the session entry in place.
                instrumentBase.DeleteInstrumentData();

                this.mainDatabaseDao.DeleteInstrumentConfiguration(instrumentId);

                instrumentBase.DataArrived -= this.OnDataArrived;
                instrumentBase.InstrumentConnectionChanged -= this.OnInstrumentConnectionChanged;

                list.Remove(instrumentBase);
                instrumentBase.Dispose();
            }
            else
            {
                throw new EasyDirectException(@"InstrumentId does not exists in this instrument type :" + instrumentType);
            }
        }

        /// <summary>
        /// Connects the instrument.
        /// </summary>
        /// <param name="instrumentType">Type of the instrument.</param>
        /// <param name="instrumentId">The instrument configuration.</param>
        /// <exception cref="EasyDirectFatalException"></exception>
        /// <exception cref="EasyDirectException">InstrumentId does not exists in this instrument type :" + instrumentType</exception>
        public void ConnectInstrument(InstrumentType instrumentType, System.Guid instrumentId)
        {
            ContractChecks.Requires<EasyDirectFatalException>(!instrumentId.Equals(System.Guid.Empty), "instrumentId is empty");

            var instrumentBase = this.instrumentDictionary[instrumentType].FirstOrDefault(ins => ins.InstrumentConfig.InstrumentId.Equals(instrumentId));
            if (instrumentBase != null)
            {
                // Only a verified instrument has its configuration persisted, starts listening and
                // raises a connection change. Otherwise it is disconnected without an event from
                // this class.
                if (instrumentBase.VerifyInstrument())
                {
                    UpdateInstrument(instrumentType, instrumentBase.InstrumentConfig);
                    instrumentBase.StartListening();
                    RaiseInstrumentConnectionChanged(instrumentBase.InstrumentConfig);
                }
                else
                {
                    instrumentBase.Disconnect();
                }
            }
            else
            {
                throw new EasyDirectException(@"InstrumentId does not exists in this instrument type :" + instrumentType);
            }
        }

        /// <summary>
        /// Disconnects the instrument.
        /// </summary>
        /// <param name="instrumentType">Type of the instrument.</param>
        /// <param name="instrumentId">The instrument id.</param>
        /// <exception cref="EasyDirectFatalException"></exception>
        /// <exception cref="EasyDirectException">InstrumentId does not exists in this instrument type :" + instrumentType</exception>
        public void DisconnectInstrument(InstrumentType instrumentType, System.Guid instrumentId)
        {
            ContractChecks.Requires<EasyDirectFatalException>(!instrumentId.Equals(System.Guid.Empty), "instrumentId is empty");

            var instrumentBase = this.instrumentDictionary[instrumentType].FirstOrDefault(ins => ins.InstrumentConfig.InstrumentId.Equals(instrumentId));
            if (instrumentBase != null)
            {
                // Listening stops before the port closes, so no read runs against a closed port.
                // The event is raised whether or not Disconnect succeeded.
                instrumentBase.StopListening();
                instrumentBase.Disconnect();
                RaiseInstrumentConnectionChanged(instrumentBase.InstrumentConfig);
            }
            else
            {
                throw new EasyDirectException(@"InstrumentId does not exists in this instrument type :" + instrumentType);
            }
        }

        /// <summary>
        /// Syncs date time of instrument.
        /// </summary>
        /// <param name="instrumentType">Type of the instrument.</param>
        /// <param name="instrumentId">The instrument id.</param>
        /// <exception cref="EasyDirectFatalException"></exception>
        /// <exception cref="EasyDirectException">InstrumentId does not exists in this instrument type :" + instrumentType</exception>
        public bool SyncDateTimeOfInstrument(InstrumentType instrumentType, System.Guid instrumentId)
        {
            ContractChecks.Requires<EasyDirectFatalException>(!instrumentId.Equals(System.Guid.Empty), "instrumentId is empty");

            var instrumentBase = this.instrumentDictionary[instrumentType].FirstOrDefault(ins => ins.InstrumentConfig.InstrumentId.Equals(instrumentId));
            if (instrumentBase != null)
            {
                return instrumentBase.SyncDateAndTime();
            }
            throw new EasyDirectException(@"InstrumentId does not exists in this instrument type :" + instrumentType);
        }

        /// <summary>
        /// Determines whether [is instrument already configured] [the specified instrument type].
        /// </summary>
        /// <param name="instrumentType">Type of the instrument.</param>
        /// <param name="instrumentConfiguration">The instrument configuration.</param>
        /// <returns>
        ///   <c>true</c> if [is instrument already configured] [the specified instrument type]; otherwise, <c>false</c>.
        /// </returns>
        /// <exception cref="EasyDirectFatalException">instrumentConfiguration is null</exception>
        public bool IsInstrumentAlreadyConfigured(InstrumentType instrumentType, InstrumentConfiguration instrumentConfiguration)
        {
            ContractChecks.Requires<EasyDirectFatalException>(instrumentConfiguration != null, "instrumentConfiguration is null");

            // Matching is by Details equality, not by id, so two configurations with equal details
            // count as the same instrument.
            return this.instrumentDictionary[instrumentType].Any(instrument => instrument.InstrumentConfig.Details.Equals(instrumentConfiguration.Details));
        }

        /// <summary>
        /// Checks the instrument details and connect instrument.
        /// </summary>
        /// <param name="instrumentType">Type of the instrument.</param>
        /// <param name="instrumentConfiguration">The instrument configuration.</param>
        /// <exception cref="EasyDirectFatalException">instrumentConfiguration is null</exception>
        /// <exception cref="Common.Exceptions.EasyDirectException">
        /// Instrument with the suppiled InstrumentConfiguration does not exists in this instrument type :" + instrumentType
        /// </exception>
        public void CheckInstrumentDetailsAndConnectInstrument(InstrumentType instrumentType, InstrumentConfiguration instrumentConfiguration)
        {
            ContractChecks.Requires<EasyDirectFatalException>(instrumentConfiguration != null, "instrumentConfiguration is null");

            // The instrument is located by Details equality and then connected by its own stored
            // id, which may differ from the id on the supplied configuration.
            var instrumentBase = this.instrumentDictionary[instrumentType].FirstOrDefault(ins => ins.InstrumentConfig.Details.Equals(instrumentConfiguration.Details));
            if (instrumentBase != null)
            {
                ConnectInstrument(instrumentType, instrumentBase.InstrumentConfig.InstrumentId);
                return;
            }
            throw new EasyDirectException(@"Instrument with the suppiled InstrumentConfiguration does not exists in this instrument type :" + instrumentType);
        }

        /// <summary>
        /// Gets the instrument configuration.
        /// </summary>
        /// <param name="instrumentType">Type of the instrument.</param>
        /// <param name="instrumentId">The instrument id.</param>
        /// <returns></returns>
        public InstrumentConfiguration GetInstrumentConfiguration(InstrumentType instrumentType, System.Guid instrumentId)
        {
            ContractChecks.Requires<EasyDirectFatalException>(!instrumentId.Equals(System.Guid.Empty), "instrumentId is empty");

            var instrumentBase = this.instrumentDictionary[instrumentType].FirstOrDefault(ins => ins.InstrumentConfig.InstrumentId.Equals(instrumentId));
            // This returns null when the id is not in the session, unlike the connect and delete
            // methods, which throw.
            return instrumentBase?.InstrumentConfig;
        }

        /// <summary>
        /// Called when [instrument connection changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="ConnectionChangedEventArgs" /> instance containing the event data.</param>
        private void OnInstrumentConnectionChanged(object sender, ConnectionChangedEventArgs args)
        {
            RaiseInstrumentConnectionChanged(args.InstrumentConfiguration);
        }

        /// <summary>
        /// Raises the instrument connection changed.
        /// </summary>
        /// <param name="instrumentConfiguration">The instrument configuration.</param>
        private void RaiseInstrumentConnectionChanged(InstrumentConfiguration instrumentConfiguration)
        {
            this.InstrumentConnectionChanged?.Invoke(this, new ConnectionChangedEventArgs(instrumentConfiguration));
        }

        /// <summary>
        /// Called when [data arrived].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ParsingCompletedEventArgs"/> instance containing the event data.</param>
        private void OnDataArrived(object sender, ParsingCompletedEventArgs e)
        {
            // The original instrument is passed on as sender, so subscribers can tell which
            // instrument produced the data.
            this.DataArrived?.Invoke(sender, e);
        }

        #region IDisposable Support
        /// <summary>
        /// The disposed
        /// </summary>
        private bool disposed;

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    // Only the data access object is disposed here. Instruments held in the lists
                    // are not disposed by this method.
                    this.mainDatabaseDao.Dispose();
                }

                this.disposed = true;
            }
        }

        /// <summary>
        /// This code added to correctly implement the disposable pattern.
        /// </summary>
        public void Dispose()
        {
            // Dispose of other managed disposable resources.
            this.Dispose(true);

            // This object will be cleaned up by the Dispose method.
            // Therefore, you should call GC.SupressFinalize to
            // take this object off the finalization queue
            // and prevent finalization code for this object
            // from executing a second time.
            System.GC.SuppressFinalize(this);
        }
        #endregion
    }
}
