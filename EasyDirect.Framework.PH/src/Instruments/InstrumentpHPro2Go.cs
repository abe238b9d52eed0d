/*
 * Links a pH instrument's terminal output to storage. StartListening sets up a SICS driver and a
 * print-data driver and hooks the base class's terminal response event. Each response has three
 * characters remapped, is handed to the last driver in the list, and is written to a
 * per-instrument log file. When the print-data driver finishes parsing, the records are stamped
 * with this instrument's id, type and serial number, saved through the DAO and passed on through
 * NotifyDataArrived. StartListening must run before any response arrives, since it creates
 * ProtocolDrivers.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using EasyDirect.Framework.PH.ProtocolDriver;
using EasyDirect.Common.Enums;
using EasyDirect.Common.SanityChecks;
using EasyDirect.Common.Exceptions;
using EasyDirect.Framework.PH.Database;
using EasyDirect.Common.Configuration;
using EasyDirect.PH.BusinessObjects;
using EasyDirect.Framework.Core.Interfaces;
using EasyDirect.Framework.Core.EventArguments;
using EasyDirect.Framework.Common.EventArguments;
using EasyDirect.Framework.Communication.HardwareLink;
using EasyDirect.Framework.Common.InstrumentDataLogging;

namespace EasyDirect.Framework.PH.Instruments {
    public class InstrumentpHPro2Go : InstrumentpH
    {

        #region Member Variables

        /// <summary>
        /// Stores the parsed records and deletes them by this instrument's InstrumentId.
        /// </summary>
        private readonly PhInstrumentDataDao instrumentDataDao;

        /// <summary>
        /// Log file for this instrument, written with the instrument details at StartListening and
        /// with every processed terminal response.
        /// </summary>
        private readonly InstrumentCommunicationLogger communicationLogger;

        /// <summary>
        /// reference to the current instance disposed
        /// </summary>
        private bool disposed;

        #endregion

        public InstrumentpHPro2Go(InstrumentConfiguration instrumentConfiguration, IHardwareLinkFactory hardwareLinkFactory, PhInstrumentDataDao phinstrumentDataDao)
            : base(instrumentConfiguration?.ConnectionSettings, hardwareLinkFactory) {
            ContractChecks.Requires<EasyDirectFatalException>(instrumentConfiguration != null, "instrumentConfiguration is null");
            ContractChecks.Requires<EasyDirectFatalException>(instrumentConfiguration.ConnectionSettings != null, "instrumentConfiguration.ConnectionSettings is null");
            ContractChecks.Requires<EasyDirectFatalException>(hardwareLinkFactory != null, "hardwareLinkFactory is null");
            ContractChecks.Requires<EasyDirectFatalException>(phinstrumentDataDao != null, "phinstrumentDataDao is null");
            
            InstrumentConfig = instrumentConfiguration;
            instrumentDataDao = phinstrumentDataDao;
            // The log path is PublicFolder\InstrumentLog\<type>_<serial>.log, so instruments that
            // differ in type or serial number write to separate files.
            communicationLogger = new InstrumentCommunicationLogger(ConfigurationHelper.PublicFolder + "\\" + "InstrumentLog" + "\\" + instrumentConfiguration.Details.InstrumentType + "_" + instrumentConfiguration.Details.SerialNumber + ".log");
        }

        private void OnParsingCompleted(object sender, ParsingCompletedEventArgs e) {
            try {
                // ReceivedData is only transient; the finally block always resets the state to
                // Ready, even when storing fails.
                InstrumentConfig.Details.CurrentConnectionState = ConnectionStates.ReceivedData;
                SendInstrumentConnectionChangedNotification();
                if (e.ParsedObject is IEnumerable<PhBaseInstrumentData> data) {
                    // Reuses the sequence if it is already an array, otherwise materializes it
                    // once so that stamping and storing see the same objects.
                    var arrayData = data as PhBaseInstrumentData[] ?? data.ToArray();
                    foreach (var instrumentData in arrayData)
                    {
                        // Stamping before saving lets the stored rows be found and removed by
                        // DeleteInstrumentData through InstrumentId.
                        instrumentData.InstrumentId = InstrumentConfig.InstrumentId;
                        instrumentData.InstrumentType = InstrumentConfig.Details.InstrumentType;
                        instrumentData.InstrumentSerialNumber = InstrumentConfig.Details.SerialNumber;
                    }

                    instrumentDataDao.AddInstrumentData(arrayData);
                }
                // Runs even when the parsed object is not instrument data, but is skipped if
                // storing throws.
                NotifyDataArrived(e);
            }
            finally{
                InstrumentConfig.Details.CurrentConnectionState = ConnectionStates.Ready;
            }
        }

        public override void StartListening() {
            // Removing before adding keeps exactly one subscription even when StartListening is
            // called repeatedly.
            TerminialResponseReceived -= OnTerminialResponseReceived;
            TerminialResponseReceived += OnTerminialResponseReceived;
            var printDataprotocolDriver = new PrintDataProtocolDriver(InstrumentConfig.Details);
            printDataprotocolDriver.ParsingCompleted += OnParsingCompleted;
            // The print-data driver must stay last, because OnTerminialResponseReceived sends
            // every response to ProtocolDrivers.Last().
            ProtocolDrivers = new List<IProtocolDriver> { new SicsProtocolDriver(), printDataprotocolDriver };
            InstrumentConfig.Details.CurrentConnectionState = ConnectionStates.Ready;
            communicationLogger.WriteInstrumentInformation(InstrumentConfig.Details);
        }

        public override void DeleteInstrumentData() {
            instrumentDataDao.DeleteInstrumentData(InstrumentConfig.InstrumentId);
        }

        private void OnTerminialResponseReceived(object sender, TerminialResponseReceivedEventArgs e)
        {
            StringBuilder sbData = new StringBuilder(e.ResponseData);
            // The mapping happens before parsing and logging, so both see the same converted text.
            sbData.Replace('ø', '°');
            sbData.Replace('æ', 'µ');
            sbData.Replace('ê', 'Ω');
            ProtocolDrivers.Last().ParseResonse(sbData.ToString());
            communicationLogger.WriteResponseLogData(sbData.ToString());
        }

        #region Dispose and Destructors

        /// <summary>
        /// Dispose base object resources
        /// </summary>
        /// <param name="disposing">is disposing</param>
        protected override void Dispose(bool disposing) {
            // Base cleanup runs on every call, while the unsubscription below happens only once,
            // on the first disposing call.
            base.Dispose(disposing);
            if (!disposed) {
                if (disposing) {
                    TerminialResponseReceived -= OnTerminialResponseReceived;
                    disposed = true;
                }
            }
        }
        #endregion
    }
}
