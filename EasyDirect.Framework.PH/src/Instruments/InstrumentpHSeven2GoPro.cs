/*
 * Handles a pH meter that pushes print-data results over the link. StartListening subscribes to
 * raw terminal responses and installs a print-data driver after the SICS driver. Each incoming
 * response has three characters remapped, is parsed by that last driver and is written to a
 * per-device log. When the driver reports a result, OnParsingCompleted stamps the records with
 * this instrument's id, type and serial number, stores them through the DAO and forwards the
 * event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using EasyDirect.Common.Configuration;
using EasyDirect.Common.Enums;
using EasyDirect.Common.Exceptions;
using EasyDirect.Common.SanityChecks;
using EasyDirect.Framework.Common.EventArguments;
using EasyDirect.Framework.Common.InstrumentDataLogging;
using EasyDirect.Framework.Communication.HardwareLink;
using EasyDirect.Framework.Core;
using EasyDirect.Framework.Core.EventArguments;
using EasyDirect.Framework.Core.Interfaces;
using EasyDirect.Framework.PH.Database;
using EasyDirect.PH.BusinessObjects;
using EasyDirect.Framework.PH.ProtocolDriver;

namespace EasyDirect.Framework.PH.Instruments
{
    public class InstrumentpHSeven2GoPro : InstrumentpH
    {
        /// <summary>
        /// Store for parsed results, also used by DeleteInstrumentData.
        /// </summary>
        private readonly PhInstrumentDataDao instrumentDataDao;
        private readonly InstrumentCommunicationLogger communicationLogger;
        private bool disposed;

        /// <summary>
        /// Parameterized constructor for InstrumentpHSeven2GoPro class
        /// </summary>
        /// <param name="instrumentConfiguration">instruent Configuration</param>
        /// <param name="hardwareLinkFactory">IHardwareLinkFactory</param>
        /// <param name="phinstrumentDataDao">PhInstrumentDataDao</param>
        public InstrumentpHSeven2GoPro(InstrumentConfiguration instrumentConfiguration, IHardwareLinkFactory hardwareLinkFactory, PhInstrumentDataDao phinstrumentDataDao) : base(instrumentConfiguration?.ConnectionSettings, hardwareLinkFactory)
        {
            // A null configuration passes null settings to the base constructor, whose own check
            // fails before this line runs.
            ContractChecks.Requires<EasyDirectFatalException>(instrumentConfiguration != null, $"{nameof(instrumentConfiguration)} is null");
            ContractChecks.Requires<EasyDirectFatalException>(instrumentConfiguration.ConnectionSettings != null, "instrumentConfiguration.ConnectionSettings is null");
            ContractChecks.Requires<EasyDirectFatalException>(hardwareLinkFactory != null, $"{nameof(hardwareLinkFactory)} is null");
            ContractChecks.Requires<EasyDirectFatalException>(phinstrumentDataDao != null, $"{nameof(phinstrumentDataDao)} is null");
            // Replaces the configuration the base class works with by the full one passed in, so
            // the details and instrument id come from it.
            InstrumentConfig = instrumentConfiguration;
            instrumentDataDao = phinstrumentDataDao;
            // The file name is fixed at construction from the current type and serial number; for
            // example, type A and serial 1 give PublicFolder\InstrumentLog\A_1.log, and values
            // detected later do not rename it.
            communicationLogger = new InstrumentCommunicationLogger(ConfigurationHelper.PublicFolder + "\\InstrumentLog\\" + instrumentConfiguration.Details.InstrumentType + "_" + instrumentConfiguration.Details.SerialNumber + ".log");
        }

        private void OnParsingCompleted(object sender, ParsingCompletedEventArgs e)
        {
            try
            {
                // The state goes to ReceivedData while processing; the finally block always
                // restores Ready, even if storing throws.
                InstrumentConfig.Details.CurrentConnectionState = ConnectionStates.ReceivedData;
                SendInstrumentConnectionChangedNotification();
                if (e.ParsedObject is IEnumerable<PhBaseInstrumentData> phInstrumentDataList)
                {
                    // Converted once so the same record objects that are stamped are the ones
                    // stored.
                    var array = phInstrumentDataList as PhBaseInstrumentData[] ?? phInstrumentDataList.ToArray();
                    foreach (var instrumentData in array)
                    {
                        instrumentData.InstrumentId = InstrumentConfig.InstrumentId;
                        instrumentData.InstrumentType = InstrumentConfig.Details.InstrumentType;
                        instrumentData.InstrumentSerialNumber = InstrumentConfig.Details.SerialNumber;
                    }

                    instrumentDataDao.AddInstrumentData(array);
                }

                // Listeners are notified whether or not the parsed object was a list of pH
                // records.
                NotifyDataArrived(e);
            }
            finally
            {
                InstrumentConfig.Details.CurrentConnectionState = ConnectionStates.Ready;
            }
        }

        public override void StartListening()
        {
            // Removing before adding keeps a single subscription when StartListening is called
            // more than once.
            this.TerminialResponseReceived -= OnTerminialResponseReceived;
            this.TerminialResponseReceived += OnTerminialResponseReceived;

            var prinDataProtocolDriver = new PrintDataProtocolDriver(InstrumentConfig.Details);
            prinDataProtocolDriver.ParsingCompleted += OnParsingCompleted;
            // The SICS driver stays first for SendAndWaitForResponse, and the print-data driver
            // goes last because OnTerminialResponseReceived parses with the last entry.
            ProtocolDrivers = new System.Collections.Generic.List<IProtocolDriver> { new SicsProtocolDriver(), prinDataProtocolDriver };
            InstrumentConfig.Details.CurrentConnectionState = ConnectionStates.Ready;
            communicationLogger.WriteInstrumentInformation(InstrumentConfig.Details);
        }

        public override void DeleteInstrumentData()
        {
            instrumentDataDao.DeleteInstrumentData(InstrumentConfig.InstrumentId);
        }

        private void OnTerminialResponseReceived(object sender, TerminialResponseReceivedEventArgs e)
        {
            var responseData = new StringBuilder(e.ResponseData);
            // Received ø, æ and ê become the degree, micro and ohm signs before parsing, and the
            // log gets the mapped text.
            responseData.Replace('ø', '°');
            responseData.Replace('æ', 'µ');
            responseData.Replace('ê', 'Ω');
            ProtocolDrivers.Last().ParseResonse(responseData.ToString());
            communicationLogger.WriteResponseLogData(responseData.ToString());
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (!disposed)
            {
                if (disposing)
                {
                    // Only the response subscription is removed; the base class handles the rest.
                    TerminialResponseReceived -= OnTerminialResponseReceived;
                    disposed = true;
                }
            }
        }
    }
}
