/*
 * Receives text responses through the base class's TerminialResponseReceived event, replaces three
 * characters in each one, and passes it to the last protocol driver, a print-data parser, while
 * logging it to a file for this instrument. When that driver raises ParsingCompleted, the parsed
 * records get this instrument's id, type and serial number, are stored through the DAO, and are
 * forwarded with NotifyDataArrived. StartListening must run before responses arrive, because it
 * builds the driver list and wires both handlers. This class sets the shared connection state to
 * Connected only while a parse result is handled, and to Disconnecting at StartListening and after
 * each result.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Text;
using EasyDirect.Common.Configuration;
using EasyDirect.Common.Exceptions;
using EasyDirect.Common.SanityChecks;
using EasyDirect.Framework.Common.EventArguments;
using EasyDirect.Framework.Common.InstrumentDataLogging;
using EasyDirect.Framework.Communication.HardwareLink;
using EasyDirect.Framework.Core.EventArguments;
using EasyDirect.Framework.Core.Interfaces;
using EasyDirect.Framework.PH.Database;
using EasyDirect.Framework.PH.ProtocolDriver;
using EasyDirect.PH.BusinessObjects;

namespace EasyDirect.Framework.PH.Instruments
{
    /// <summary>
    /// An implementation of <see cref="InstrumentpH"/> represents a PhometerTM FiveEasyPlus
    /// </summary>
    /// <seealso cref="EasyDirect.Common.SanityChecks.ContractChecks.Requires{EasyDirect.Common.Exceptions.EasyDirectFatalException}(bool,string,object[])" />
    /// <seealso cref="EasyDirect.Framework.PH.Instruments.InstrumentpH" />
    public class InstrumentpHFiveEasyPlus : InstrumentpH
    {
        /// <summary>
        /// Stores parsed records from OnParsingCompleted and deletes them in DeleteInstrumentData.
        /// </summary>
        readonly PhInstrumentDataDao instrumentDataDao;

        /// <summary>
        /// Holds the instrument details written at StartListening and each response after character
        /// substitution, in one file per instrument type and serial number.
        /// </summary>
        readonly InstrumentCommunicationLogger communicationLogger;
        
        /// <summary>
        /// Set only on the Dispose(true) path, so the response handler is unsubscribed once.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// Initializes a new instance of the <see cref="InstrumentpHFiveEasyPlus" /> class
        /// </summary>
        /// <param name="instrumentConfiguration">Instrument Configuration details</param>
        /// <param name="hardwareLinkFactory">Hardware link factory</param>
        /// <param name="phinstrumentDataDao">Ph instrument specific DAO</param>
        public InstrumentpHFiveEasyPlus(InstrumentConfiguration instrumentConfiguration, IHardwareLinkFactory hardwareLinkFactory, PhInstrumentDataDao phinstrumentDataDao)
            : base(instrumentConfiguration?.ConnectionSettings, hardwareLinkFactory)
        {
            // The ?. in the base call keeps that call from dereferencing a null configuration, so
            // these checks are where a null argument is reported.
            ContractChecks.Requires<EasyDirectFatalException>(instrumentConfiguration != null, "instrumentConfiguration is null");
            ContractChecks.Requires<EasyDirectFatalException>(instrumentConfiguration.ConnectionSettings != null, "instrumentConfiguration.ConnectionSettings is null");
            ContractChecks.Requires<EasyDirectFatalException>(hardwareLinkFactory!= null ,"hardwareLinkFactory is null");
            ContractChecks.Requires<EasyDirectFatalException>(phinstrumentDataDao != null, "phinstrumentDataDao is null");
            this.InstrumentConfig = instrumentConfiguration;
            this.instrumentDataDao = phinstrumentDataDao;
            // The path is PublicFolder\InstrumentLog\<type>_<serial>.log, for example
            // ...\InstrumentLog\T_42.log for type T and serial 42, so configurations with equal
            // type and serial write to the same file.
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
                // Connected is set and announced before the save, so listeners see the instrument
                // as connected while data is stored.
                this.InstrumentConfig.Details.CurrentConnectionState = EasyDirect.Common.Enums.ConnectionStates.Connected;
                this.SendInstrumentConnectionChangedNotification();

                // save Data to database
                var parseTaskResult = e.ParsedObject as IEnumerable<PhBaseInstrumentData>;
                // If ParsedObject is not a sequence of PhBaseInstrumentData, nothing is saved, but
                // listeners are still notified below.
                if (parseTaskResult != null)
                {
                    // The sequence is materialized once, so the objects stamped below are the same
                    // instances given to the DAO; enumerating a lazy sequence twice could yield
                    // new, unstamped objects.
                    var resultArray = parseTaskResult as PhBaseInstrumentData[] ?? parseTaskResult.ToArray();
                    foreach (var phInstrumentData in resultArray)
                    {
                        // Identity fields come from this instrument's configuration and overwrite
                        // any values the driver set.
                        phInstrumentData.InstrumentId = this.InstrumentConfig.InstrumentId;
                        phInstrumentData.InstrumentType = this.InstrumentConfig.Details.InstrumentType;
                        phInstrumentData.InstrumentSerialNumber = this.InstrumentConfig.Details.SerialNumber;
                    }
                    this.instrumentDataDao.AddInstrumentData(resultArray);
                }

                // Listeners get the original event args, not resultArray.
                this.NotifyDataArrived(e);
            }
            finally
            {
                // Runs even if saving or notifying throws, so the state does not stay Connected;
                // unlike Connected, this change is not announced, and any exception still
                // propagates to the driver that raised the event.
                this.InstrumentConfig.Details.CurrentConnectionState = EasyDirect.Common.Enums.ConnectionStates.Disconnecting;
            }
        }
        
        /// <summary>
        /// Starts listening for instrument output
        /// </summary>
        /// <exception cref="EasyDirectCommunicationException"></exception>
        public override void StartListening()
        {
            // Removing before adding keeps one subscription when StartListening is called more
            // than once.
            this.TerminialResponseReceived -= this.OnTerminialResponseReceived;
            this.TerminialResponseReceived += this.OnTerminialResponseReceived;
            // Each call creates a new driver with its own ParsingCompleted subscription.
            var printDataProtocolDriver = new PrintDataProtocolDriver(this.InstrumentConfig.Details);
            printDataProtocolDriver.ParsingCompleted += this.OnParsingCompleted;
            // Order matters: responses go to Last(), so the print-data driver must stay at the
            // end; this class hands no responses to the SICS driver.
            this.ProtocolDrivers = new List<IProtocolDriver> { new SicsProtocolDriver(), printDataProtocolDriver };
           
            // Listening starts in Disconnecting; only OnParsingCompleted switches to Connected.
            this.InstrumentConfig.Details.CurrentConnectionState = EasyDirect.Common.Enums.ConnectionStates.Disconnecting;
            this.communicationLogger.WriteInstrumentInformation(this.InstrumentConfig.Details);
        }
        
        /// <summary>
        /// Deletes all the existing data of the instrument
        /// </summary>
        public override void DeleteInstrumentData()
        {
            // Deletion is keyed by InstrumentId alone.
            this.instrumentDataDao.DeleteInstrumentData(this.InstrumentConfig.InstrumentId);
        }

        /// <summary>
        /// This event method is triggered when response is recieved from the instrument
        /// </summary>        
        private void OnTerminialResponseReceived(object sender, TerminialResponseReceivedEventArgs e)
        {
            // The substitutions happen before both parsing and logging, so both see the same text;
            // for example "25.0 øC" becomes "25.0 °C".
            var resoponseData = new StringBuilder(e.ResponseData);
            //DMS greek character replace issue fixed
            resoponseData.Replace('ø', '°');
            resoponseData.Replace('æ', 'µ');
            resoponseData.Replace('ê', 'Ω');

            // Needs the driver list from StartListening; parsing runs before logging, so a
            // response whose parse throws is not logged.
            this.ProtocolDrivers.Last().ParseResonse(resoponseData.ToString());            
            this.communicationLogger.WriteResponseLogData(resoponseData.ToString());
        }

        protected override void Dispose(bool disposing)
        {
            // The base class is disposed first on every call, whatever the disposed flag says.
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
