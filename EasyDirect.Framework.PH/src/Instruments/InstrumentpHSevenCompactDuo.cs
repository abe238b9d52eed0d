/*
 * Listens for text responses from the instrument, replaces three characters in each one, parses it
 * with the print-data driver at the end of the driver list, and logs it to a file for this
 * instrument. When that driver reports parsed records, they are given this instrument's id, type
 * and serial number, saved through the DAO, and announced to listeners. StartListening has to run
 * first, because it creates the drivers and subscribes both handlers. This class moves the shared
 * connection state to Connected while a parse result is handled and back to Disconnecting
 * afterwards and when listening starts.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Text;
using EasyDirect.Common.Configuration;
using EasyDirect.Common.Exceptions;
using EasyDirect.Common.SanityChecks;
using EasyDirect.Framework.Common.InstrumentDataLogging;
using EasyDirect.Framework.Communication.HardwareLink;
using EasyDirect.Framework.Core.EventArguments;
using EasyDirect.Framework.PH.Database;
using EasyDirect.Framework.PH.ProtocolDriver;
using EasyDirect.PH.BusinessObjects;

namespace EasyDirect.Framework.PH.Instruments
{
    /// <summary>
    /// An implementation of <see cref="InstrumentpH"/> represents a PhometerTM SevenCompactDuoTM
    /// </summary>
    /// <seealso cref="EasyDirect.Common.SanityChecks.ContractChecks.Requires{EasyDirect.Common.Exceptions.EasyDirectFatalException}(bool,string,object[])" />
    /// <seealso cref="EasyDirect.Framework.PH.Instruments.InstrumentpH" />
    public class InstrumentpHSevenCompactDuo : InstrumentpH
    {
        /// <summary>
        /// Written to only from OnParsingCompleted; DeleteInstrumentData also uses it to clear this
        /// instrument's records.
        /// </summary>
        readonly PhInstrumentDataDao instrumentDataDao;

        /// <summary>
        /// Receives the instrument details once per StartListening and every response after its
        /// characters are replaced.
        /// </summary>
        readonly InstrumentCommunicationLogger communicationLogger;
        
        /// <summary>
        /// Becomes true only through Dispose(true), which keeps the unsubscription to a single run.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// Initializes a new instance of the <see cref="InstrumentpHSevenCompactDuo" /> class
        /// </summary>
        /// <param name="instrumentConfiguration">Instrument Configuration details</param>
        /// <param name="hardwareLinkFactory">Hardware link factory</param>
        /// <param name="phinstrumentDataDao">Ph instrument specific DAO object</param>
        public InstrumentpHSevenCompactDuo(InstrumentConfiguration instrumentConfiguration, IHardwareLinkFactory hardwareLinkFactory, PhInstrumentDataDao phinstrumentDataDao)
            : base(instrumentConfiguration?.ConnectionSettings, hardwareLinkFactory)
        {
            // Because the base call uses ?., a null configuration is not dereferenced there and is
            // reported by this check.
            ContractChecks.Requires<EasyDirectFatalException>(instrumentConfiguration != null, "instrumentConfiguration is null");
            ContractChecks.Requires<EasyDirectFatalException>(instrumentConfiguration.ConnectionSettings != null, "instrumentConfiguration.ConnectionSettings is null");
            ContractChecks.Requires<EasyDirectFatalException>(hardwareLinkFactory!= null ,"hardwareLinkFactory is null");
            ContractChecks.Requires<EasyDirectFatalException>(phinstrumentDataDao != null, "phinstrumentDataDao is null");
            this.InstrumentConfig = instrumentConfiguration;
            this.instrumentDataDao = phinstrumentDataDao;
            // The file name joins type and serial with an underscore under
            // PublicFolder\InstrumentLog, e.g. type T and serial 7 give T_7.log.
            this.communicationLogger = new InstrumentCommunicationLogger(ConfigurationHelper.PublicFolder + "\\InstrumentLog\\" + instrumentConfiguration.Details.InstrumentType + "_" + instrumentConfiguration.Details.SerialNumber + ".log");
        }

        /// <summary>
        /// This event method is triggered once the parsing is completed with the data available for notification and save to database
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ParsingCompletedEventArgs" /> instance containing the event data</param>
        private void OnParsingCompleted(object sender, ParsingCompletedEventArgs e)
        {
            try
            {
                // Set and announced before storing, so listeners see Connected while records are
                // written.
                this.InstrumentConfig.Details.CurrentConnectionState = EasyDirect.Common.Enums.ConnectionStates.Connected;
                this.SendInstrumentConnectionChangedNotification();

                // save Data to database
                var parseTaskResult = e.ParsedObject as IEnumerable<PhBaseInstrumentData>;
                // A ParsedObject of any other type skips storage, but NotifyDataArrived below
                // still runs.
                if (parseTaskResult != null)
                {
                    // One materialized array ensures the stamped instances are the ones stored,
                    // even when the driver supplied a lazily evaluated sequence.
                    var resultArray = parseTaskResult as PhBaseInstrumentData[] ?? parseTaskResult.ToArray();
                    foreach (var phInstrumentData in resultArray)
                    {
                        // These values replace whatever identity the driver put on each record.
                        phInstrumentData.InstrumentId = this.InstrumentConfig.InstrumentId;
                        phInstrumentData.InstrumentType = this.InstrumentConfig.Details.InstrumentType;
                        phInstrumentData.InstrumentSerialNumber = this.InstrumentConfig.Details.SerialNumber;
                    }
                    // All records of the batch are stored in one DAO call.
                    this.instrumentDataDao.AddInstrumentData(resultArray);
                }

                // Forwards the driver's original event args to listeners.
                this.NotifyDataArrived(e);
            }
            finally
            {
                // Also runs when storing or notifying throws, so Connected never outlasts this
                // handler; the exception then propagates to the raising driver and this change is
                // not announced.
                this.InstrumentConfig.Details.CurrentConnectionState = EasyDirect.Common.Enums.ConnectionStates.Disconnecting;
            }
        }

        /// <summary>
        /// Deletes all the existing data of the instrument
        /// </summary>
        public override void DeleteInstrumentData()
        {
            // Removes stored records by InstrumentId only.
            this.instrumentDataDao.DeleteInstrumentData(this.InstrumentConfig.InstrumentId);
        }

        /// <summary>
        /// Starts listening for instrument output
        /// </summary>
        /// <exception cref="EasyDirectCommunicationException"></exception>
        public override void StartListening()
        {
            // Unsubscribe-then-subscribe prevents a second handler when listening is started
            // again.
            this.TerminialResponseReceived -= this.OnTerminialResponseReceived;
            this.TerminialResponseReceived += this.OnTerminialResponseReceived;
            // A new driver is built and subscribed on every call.
            var printDataProtocolDriver = new PrintDataProtocolDriver(this.InstrumentConfig.Details);
            printDataProtocolDriver.ParsingCompleted += this.OnParsingCompleted;
            // The print-data driver has to remain last, because responses are handed only to
            // Last().
            this.ProtocolDrivers = new List<EasyDirect.Framework.Core.Interfaces.IProtocolDriver>
            {
                new SicsProtocolDriver(),
                printDataProtocolDriver
            };
            // The instrument is treated as Disconnecting until a parse result arrives.
            this.InstrumentConfig.Details.CurrentConnectionState = EasyDirect.Common.Enums.ConnectionStates.Disconnecting;
            this.communicationLogger.WriteInstrumentInformation(this.InstrumentConfig.Details);
        }

        /// <summary>
        /// This event method is triggered when response is recieved from the instrument
        /// </summary>        
        void OnTerminialResponseReceived(object sender, Common.EventArguments.TerminialResponseReceivedEventArgs e)
        {
            // Character replacement comes before both parsing and logging, so the log holds the
            // replaced text, e.g. "æS/cm" is logged as "µS/cm".
            var resoponseData = new StringBuilder(e.ResponseData);

            //DMS greek character replace issue fixed
            resoponseData.Replace('ø', '°');
            resoponseData.Replace('æ', 'µ');
            resoponseData.Replace('ê', 'Ω');

            // Requires StartListening to have set ProtocolDrivers; if parsing throws, the logging
            // call after it does not run.
            this.ProtocolDrivers.Last().ParseResonse(resoponseData.ToString());
            this.communicationLogger.WriteResponseLogData(resoponseData.ToString());
        }

        protected override void Dispose(bool disposing)
        {
            // The base class is disposed on every call; the unsubscription below happens only
            // once, on Dispose(true).
            base.Dispose(disposing);
            if (!disposed)
            {
                if (disposing)
                {
                    //unsubscribe events
                    this.TerminialResponseReceived -= this.OnTerminialResponseReceived;
                    disposed = true;
                }
            }
        }
    }
}
