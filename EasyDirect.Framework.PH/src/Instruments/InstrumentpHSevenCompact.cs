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
    /// An implementation of <see cref="InstrumentpH"/> represents a PhometerTM SevenCompactTM
    /// </summary>
    /// <seealso cref="EasyDirect.Common.SanityChecks.ContractChecks.Requires{EasyDirect.Common.Exceptions.EasyDirectFatalException}(bool,string,object[])" />
    /// <seealso cref="EasyDirect.Framework.PH.Instruments.InstrumentpH" />
    public class InstrumentpHSevenCompact : InstrumentpH
    {
        /// <summary>
        /// Stores parsed readings and deletes an instrument's stored readings; required non-null by
        /// the constructor.
        /// </summary>
        readonly PhInstrumentDataDao instrumentDataDao;

        /// <summary>
        /// Writes one log file per instrument, named from its type and serial number, so two meters
        /// of the same type with different serials log to separate files.
        /// </summary>
        readonly InstrumentCommunicationLogger communicationLogger;
        
        private bool disposed;

        /// <summary>
        /// Initializes a new instance of the <see cref="InstrumentpHSevenCompact" /> class
        /// </summary>
        /// <param name="instrumentConfiguration">Instrument Configuration details</param>
        /// <param name="hardwareLinkFactory">Hardware link factory</param>
        /// <param name="phinstrumentDataDao"> instrument data dao object for Ph instrument type</param>
        public InstrumentpHSevenCompact(InstrumentConfiguration instrumentConfiguration, IHardwareLinkFactory hardwareLinkFactory, PhInstrumentDataDao phinstrumentDataDao)
            : base(instrumentConfiguration?.ConnectionSettings, hardwareLinkFactory)
        {
            // The base constructor already received the connection settings through a
            // null-conditional access, so these checks are what turn a null configuration into an
            // EasyDirectFatalException rather than a later null dereference.
            ContractChecks.Requires<EasyDirectFatalException>(instrumentConfiguration != null, "instrumentConfiguration is null");
            ContractChecks.Requires<EasyDirectFatalException>(instrumentConfiguration.ConnectionSettings != null, "instrumentConfiguration.ConnectionSettings is null");
            ContractChecks.Requires<EasyDirectFatalException>(hardwareLinkFactory!= null ,"hardwareLinkFactory is null");
            ContractChecks.Requires<EasyDirectFatalException>(phinstrumentDataDao != null, "phinstrumentDataDao is null");
            this.InstrumentConfig = instrumentConfiguration;
            this.instrumentDataDao = phinstrumentDataDao;
            // Details is dereferenced here without a check, so the configuration must carry
            // Details before construction.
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
                // The state is Connected only while a parsed batch is being handled; the finally
                // block always sets it back to Disconnecting, even when saving or notifying
                // throws.
                this.InstrumentConfig.Details.CurrentConnectionState = EasyDirect.Common.Enums.ConnectionStates.Connected;
                this.SendInstrumentConnectionChangedNotification();

                // save Data to database
                var parseTaskResult = e.ParsedObject as IEnumerable<PhBaseInstrumentData>;
                if (parseTaskResult != null)
                {
                    // Materializes the sequence once so the stamping loop and the save see the
                    // same objects; a lazy sequence enumerated twice could yield fresh, unstamped
                    // items.
                    var resultArray = parseTaskResult as PhBaseInstrumentData[] ?? parseTaskResult.ToArray();
                    foreach (var phInstrumentData in resultArray)
                    {
                        // Each reading is stamped with this instrument's id, type and serial
                        // before saving, so deletion by InstrumentId later finds it.
                        phInstrumentData.InstrumentId = this.InstrumentConfig.InstrumentId;
                        phInstrumentData.InstrumentType = this.InstrumentConfig.Details.InstrumentType;
                        phInstrumentData.InstrumentSerialNumber = this.InstrumentConfig.Details.SerialNumber;
                    }
                    this.instrumentDataDao.AddInstrumentData(resultArray);
                }

                // Notification is sent whether or not the parsed object was a reading sequence,
                // and every reading is passed on without any duplicate check.
                this.NotifyDataArrived(e);
            }
            finally
            {
                this.InstrumentConfig.Details.CurrentConnectionState = EasyDirect.Common.Enums.ConnectionStates.Disconnecting;
            }
        }

        
        /// <summary>
        /// Starts listening for instrument output
        /// </summary>
        /// <exception cref="EasyDirectCommunicationException"></exception>
        ///  <exception cref="EasyDirectException"></exception>
        public override void StartListening()
        {
           
            // Removing before adding keeps a repeated StartListening from subscribing the handler
            // twice, which would parse and log every response twice.
            this.TerminialResponseReceived -= this.OnTerminialResponseReceived;
            this.TerminialResponseReceived += this.OnTerminialResponseReceived;
            // Each call builds a new print driver and protocol list, replacing the previous ones.
            var printDataProtocolDriver = new PrintDataProtocolDriver(this.InstrumentConfig.Details);
            printDataProtocolDriver.ParsingCompleted += this.OnParsingCompleted;
            // Order matters: the response handler always hands data to the last driver, so the
            // print-data driver must stay at the end of this list.
            this.ProtocolDrivers = new List<Core.Interfaces.IProtocolDriver>
            {
                new SicsProtocolDriver(),
                printDataProtocolDriver
            };
            // Listening starts in the Disconnecting state; it turns Connected only while a parsed
            // result is being handled.
            this.InstrumentConfig.Details.CurrentConnectionState = EasyDirect.Common.Enums.ConnectionStates.Disconnecting;
            this.communicationLogger.WriteInstrumentInformation(this.InstrumentConfig.Details);
        }
        /// <summary>
        /// Deletes all the existing data of the instrument
        /// </summary>
        public override void DeleteInstrumentData()
        {
            this.instrumentDataDao.DeleteInstrumentData(this.InstrumentConfig.InstrumentId);
        }
        
       
        /// <summary>
        /// This event method is triggered when response is recieved from the instrument
        /// </summary>        
        void OnTerminialResponseReceived(object sender, Common.EventArguments.TerminialResponseReceivedEventArgs e)
        {
            // The meter's serial output shows degree, micro and ohm signs as other characters;
            // they are mapped back before parsing, so the parser and the log both see the
            // corrected text.
            var resoponseData = new StringBuilder(e.ResponseData);
            //DMS greek character replace issue fixed
            resoponseData.Replace('ø', '°');
            resoponseData.Replace('æ', 'µ');
            resoponseData.Replace('ê', 'Ω');
            // Parsing runs on the thread that raised the response event, before the log write; if
            // parsing throws, this response is not logged.
            this.ProtocolDrivers.Last().ParseResonse(resoponseData.ToString());
            this.communicationLogger.WriteResponseLogData(resoponseData.ToString());
        }

        protected override void Dispose(bool disposing)
        {
            // The base class is disposed first on every call; the flag only guards unsubscribing
            // this handler.
            base.Dispose(disposing);
            if (!disposed)
            {
                if (disposing)
                {
                    //unsubscribe events
                    this.TerminialResponseReceived -= this.OnTerminialResponseReceived;
                    // The flag is set only for a managed-dispose call, so a finalizer-path call
                    // leaves it false.
                    disposed = true;
                }
            }
        }
    }
}
