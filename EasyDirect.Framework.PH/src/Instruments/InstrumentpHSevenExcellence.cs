/*
 * Handles a pH meter whose results arrive as XML, which the factory pairs with Xml data mode.
 * StartListening subscribes to raw terminal responses and appends an XML driver after the SICS
 * driver. Each response goes unchanged to that last driver and into a per-device log. Parsed
 * results reach OnParsingCompleted, which marks them with this instrument's id, type and serial
 * number, saves them through the DAO and passes the event on. Detection and request/reply traffic
 * are inherited from InstrumentpH.
 */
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
using EasyDirect.Framework.PH.ProtocolDriver;
using EasyDirect.PH.BusinessObjects;

namespace EasyDirect.Framework.PH.Instruments
{
    public class InstrumentpHSevenExcellence : InstrumentpH
    {
        /// <summary>
        /// DAO that saves parsed records and deletes them by this instrument's id.
        /// </summary>
        private readonly PhInstrumentDataDao instrumentDataDao;
        private readonly InstrumentCommunicationLogger communicationLogger;
        private bool disposed;

        /// <summary>
        /// Parameterized constructor for InstrumentpHSevenExcellence class
        /// </summary>
        /// <param name="instrumentConfiguration">instruent Configuration</param>
        /// <param name="hardwareLinkFactory">IHardwareLinkFactory</param>
        /// <param name="phinstrumentDataDao">PhInstrumentDataDao</param>
        public InstrumentpHSevenExcellence(InstrumentConfiguration instrumentConfiguration ,IHardwareLinkFactory hardwareLinkFactory, PhInstrumentDataDao phinstrumentDataDao) : base(instrumentConfiguration?.ConnectionSettings, hardwareLinkFactory)
        {
            ContractChecks.Requires<EasyDirectFatalException>(instrumentConfiguration != null, $"{nameof(instrumentConfiguration)} is null");
            ContractChecks.Requires<EasyDirectFatalException>(instrumentConfiguration.ConnectionSettings != null, "instrumentConfiguration.ConnectionSettings is null");
            ContractChecks.Requires<EasyDirectFatalException>(hardwareLinkFactory != null, $"{nameof(hardwareLinkFactory)} is null");
            ContractChecks.Requires<EasyDirectFatalException>(phinstrumentDataDao != null, $"{nameof(phinstrumentDataDao)} is null");
            // From here on the base class reads the details and id from this full configuration
            // rather than from settings alone.
            InstrumentConfig = instrumentConfiguration;
            instrumentDataDao = phinstrumentDataDao;
            // Type and serial number are read now, so an instrument built before detection gets a
            // log name built from whatever values were set then.
            communicationLogger = new InstrumentCommunicationLogger(ConfigurationHelper.PublicFolder + "\\InstrumentLog\\" + instrumentConfiguration.Details.InstrumentType + "_" + instrumentConfiguration.Details.SerialNumber + ".log");
        }

        private void OnParsingCompleted(object sender, ParsingCompletedEventArgs e)
        {
            try
            {
                // The state goes to ReceivedData only while the result is processed; the
                // finally block always returns it to Ready, even when storing fails.
                InstrumentConfig.Details.CurrentConnectionState = ConnectionStates.ReceivedData;
                SendInstrumentConnectionChangedNotification();
                if (e.ParsedObject is IEnumerable<PhBaseInstrumentData> phInstrumentDataList)
                {
                    // Materialized once so the stamped objects are exactly the ones saved.
                    var array = phInstrumentDataList as PhBaseInstrumentData[] ?? phInstrumentDataList.ToArray();
                    foreach (var instrumentData in array)
                    {
                        instrumentData.InstrumentId = InstrumentConfig.InstrumentId;
                        instrumentData.InstrumentType = InstrumentConfig.Details.InstrumentType;
                        instrumentData.InstrumentSerialNumber = InstrumentConfig.Details.SerialNumber;
                    }

                    instrumentDataDao.AddInstrumentData(array);
                }

                // Called even when the parsed object is not a pH record list.
                NotifyDataArrived(e);
            }
            finally
            {
                InstrumentConfig.Details.CurrentConnectionState = ConnectionStates.Ready;
            }
        }

        public override void StartListening()
        {
            // Unsubscribing first prevents a duplicate handler on repeated StartListening calls.
            this.TerminialResponseReceived -= OnTerminialResponseReceived;
            this.TerminialResponseReceived += OnTerminialResponseReceived;

            var prinDataProtocolDriver = new XmlProtocolDriver(InstrumentConfig.Details);
            prinDataProtocolDriver.ParsingCompleted += OnParsingCompleted;
            // Order matters: SendAndWaitForResponse uses the first driver and
            // OnTerminialResponseReceived uses the last.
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
            // No character mapping is done here; the text reaches the XML driver and the log as
            // received.
            var responseData = new StringBuilder(e.ResponseData);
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
                    // Detaches the response handler once, on the first disposing call.
                    TerminialResponseReceived -= OnTerminialResponseReceived;
                    disposed = true;
                }
            }
        }
    }
}
