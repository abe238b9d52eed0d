/*
 * Receives instrument responses, queues them, and parses them on a background task with an XML
 * protocol driver, so the event thread only enqueues and logs. Parsed records get this
 * instrument's id, type and serial number and are checked against stored data through the DAO;
 * only new ones are saved and reported. StartListening builds the driver list and starts the queue
 * consumer, and it must precede StopListening, which unwires handlers, discards queued responses
 * and waits for the task to end. SyncDateAndTime writes the current date and then the time to the
 * instrument and turns the status in each reply into a result or an exception.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO.Ports;
using System.Threading;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using EasyDirect.Common.Configuration;
using EasyDirect.Common.Exceptions;
using EasyDirect.Common.Logging;
using EasyDirect.Common.SanityChecks;
using EasyDirect.Framework.Common.EventArguments;
using EasyDirect.Framework.Common.InstrumentDataLogging;
using EasyDirect.Framework.Communication.HardwareLink;
using EasyDirect.Framework.Core.EventArguments;
using EasyDirect.Framework.PH.Database;
using EasyDirect.Framework.PH.Enums;
using EasyDirect.Framework.PH.ProtocolDriver;
using EasyDirect.PH.BusinessObjects;

namespace EasyDirect.Framework.PH.Instruments
{
    /// <summary>
    /// An implementation of <see cref="InstrumentpH"/> represents a PhometerTM SevenDirectTM
    /// </summary>
    /// <seealso cref="EasyDirect.Common.SanityChecks.ContractChecks.Requires&lt;EasyDirect.Common.Exceptions.EasyDirectFatalException&gt;(bool, string, object[])" />
    /// <seealso cref="EasyDirect.Framework.PH.Instruments.InstrumentpH" />
    public class InstrumentpHSevenDirect : InstrumentpH
    {
        /// <summary>
        /// Taken by the parse loop around each dequeue-and-parse step.
        /// </summary>
        private readonly object parseLockObj = new object();

        private readonly PhInstrumentDataDao instrumentDataDao;

        private readonly InstrumentCommunicationLogger communicationLogger;

        /// <summary>
        /// OnTerminialResponseReceived fills it on the event thread, and ParseQueueData drains it
        /// on the parser task; StopListening empties it, and a concurrent queue lets these run on
        /// different threads.
        /// </summary>
        private readonly ConcurrentQueue<string> receivedDataQueue;

        /// <summary>
        /// StartListening creates and starts it; StopListening and Dispose wait for it to finish
        /// before disposing it and setting it to null.
        /// </summary>
        private Task parserTask;

        /// <summary>
        /// Cancelling it ends ParseQueueData's polling loop; it is null before StartListening and
        /// after StopListening or Dispose, which the loop also treats as a stop.
        /// </summary>
        private CancellationTokenSource parserTaskCancellationSource;
        
        private bool disposed;
        /// <summary>
        /// Initializes a new instance of the <see cref="InstrumentpHSevenDirect" /> class
        /// </summary>
        /// <param name="instrumentConfiguration">Instrument Configuration details</param>
        /// <param name="hardwareLinkFactory">Hardware link factory</param>        
        /// <param name="phinstrumentDataDao">Ph instrument specific DAO object</param>
        public InstrumentpHSevenDirect(InstrumentConfiguration instrumentConfiguration, IHardwareLinkFactory hardwareLinkFactory, PhInstrumentDataDao phinstrumentDataDao)
            : base(instrumentConfiguration?.ConnectionSettings, hardwareLinkFactory)
        {
            ContractChecks.Requires<EasyDirectFatalException>(instrumentConfiguration != null, "instrumentConfiguration is null");
            ContractChecks.Requires<EasyDirectFatalException>(instrumentConfiguration.ConnectionSettings != null, "instrumentConfiguration.ConnectionSettings is null");
            ContractChecks.Requires<EasyDirectFatalException>(hardwareLinkFactory!= null ,"hardwareLinkFactory is null");
            ContractChecks.Requires<EasyDirectFatalException>(phinstrumentDataDao != null, "phinstrumentDataDao is null");
            this.InstrumentConfig = instrumentConfiguration;
            this.instrumentDataDao = phinstrumentDataDao;
            // Created once here, not in StartListening, so the same queue is reused across
            // restarts; StopListening empties it.
            this.receivedDataQueue = new ConcurrentQueue<string>();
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
                // Connected is set and announced even when every record later turns out to be
                // already stored.
                this.InstrumentConfig.Details.CurrentConnectionState = EasyDirect.Common.Enums.ConnectionStates.Connected;
                this.SendInstrumentConnectionChangedNotification();

                // save Data to database
                var finalParsedObject = new List<PhBaseInstrumentData>();
                var parseTaskResult = e.ParsedObject as IEnumerable<PhBaseInstrumentData>;
                if (parseTaskResult != null)
                {
                    foreach (var phInstrumentData in parseTaskResult as PhBaseInstrumentData[] ?? parseTaskResult.ToArray())
                    {
                        // Identity fields are set before DoesDataExist, so the existence check
                        // sees this instrument's id, type and serial.
                        phInstrumentData.InstrumentId = this.InstrumentConfig.InstrumentId;
                        phInstrumentData.InstrumentType = this.InstrumentConfig.Details.InstrumentType;
                        phInstrumentData.InstrumentSerialNumber = this.InstrumentConfig.Details.SerialNumber;

                        // Each record is checked against stored data before any of this batch is
                        // written, so a record repeated within one batch passes every time.
                        if (!this.instrumentDataDao.DoesDataExist(phInstrumentData))
                        {
                            finalParsedObject.Add(phInstrumentData);
                        }
                    }
                }

                // When nothing is new, the DAO is not called and DataArrived is not raised.
                if (finalParsedObject.Any())
                {
                    this.instrumentDataDao.AddInstrumentData(finalParsedObject);
                    // Listeners get new args holding only the new records, not the driver's
                    // original ParsedObject.
                    this.NotifyDataArrived(new ParsingCompletedEventArgs(finalParsedObject));
                }
            }
            finally
            {
                // Runs even if the DAO throws, and returns the state to Disconnecting without
                // announcing it.
                this.InstrumentConfig.Details.CurrentConnectionState = EasyDirect.Common.Enums.ConnectionStates.Disconnecting;
            }
        }

        /// <summary>
        /// Starts listening for instrument output
        /// </summary>
        /// <exception cref="EasyDirectCommunicationException"></exception>
        public override void StartListening()
        {
            // Removing first keeps a single subscription across repeated calls.
            this.TerminialResponseReceived -= this.OnTerminialResponseReceived;
            this.TerminialResponseReceived += this.OnTerminialResponseReceived;

            // The loop stops by polling this source's IsCancellationRequested.
            this.parserTaskCancellationSource = new CancellationTokenSource();
            // The task is created unstarted and started only after the driver list exists, because
            // ParseData reads ProtocolDrivers.Last().
            this.parserTask = new Task(this.ParseQueueData, this.parserTaskCancellationSource.Token);
            var xmlProtocolDriver = new XmlProtocolDriver(this.InstrumentConfig.Details);
            xmlProtocolDriver.ParsingCompleted += this.OnParsingCompleted;
            // The XML driver must stay last, because ParseData and StopListening both use Last().
            this.ProtocolDrivers = new List<EasyDirect.Framework.Core.Interfaces.IProtocolDriver>
            {
                new SicsProtocolDriver(),
                xmlProtocolDriver
            };
            
            this.parserTask.Start();
            // Listening starts in Disconnecting; OnParsingCompleted switches to Connected only
            // while it handles a result.
            this.InstrumentConfig.Details.CurrentConnectionState = EasyDirect.Common.Enums.ConnectionStates.Disconnecting;
            this.communicationLogger.WriteInstrumentInformation(this.InstrumentConfig.Details);
        }

        /// <summary>
        /// Stops listening for instrument output
        /// </summary>
        public override void StopListening()
        {
            // Unsubscribing first stops new responses from being queued while the queue is
            // drained.
            this.TerminialResponseReceived -= this.OnTerminialResponseReceived;
            // Last() is the XML driver added by StartListening, so StartListening must have run.
            this.ProtocolDrivers.Last().ParsingCompleted -= this.OnParsingCompleted;
            // Queued responses that have not been parsed are discarded.
            while (!this.receivedDataQueue.IsEmpty)
            {
                string queueItem;
                this.receivedDataQueue.TryDequeue(out queueItem);
            }
            if (this.parserTask != null && this.parserTaskCancellationSource != null)
            {
                // Cancel only sets the flag; the loop sees it at its next check, which can come
                // after the current parse or a 100 ms sleep.
                this.parserTaskCancellationSource.Cancel();
                // Task.Dispose needs a completed task, so this checks every 10 ms until the task
                // reaches any final state.
                while (this.parserTask.Status != TaskStatus.RanToCompletion && this.parserTask.Status != TaskStatus.Canceled && this.parserTask.Status != TaskStatus.Faulted)
                {
                    Thread.Sleep(10);
                }
                // Both are set to null so that a later StopListening or Dispose skips this block.
                parserTask.Dispose();
                this.parserTask = null;
                this.parserTaskCancellationSource.Dispose();
                this.parserTaskCancellationSource = null;
            }
            // The base class is stopped last, after the parse task has ended.
            base.StopListening();
        }

        /// <summary>
        /// Deletes all the existing data of the instrument
        /// </summary>
        public override void DeleteInstrumentData()
        {
            // Removes every stored record for this InstrumentId.
            this.instrumentDataDao.DeleteInstrumentData(this.InstrumentConfig.InstrumentId);
        }

        /// <summary>
        /// Syncs the date and time.
        /// </summary>
        /// <returns>
        /// True if the command is successfully executed, otherwise false
        /// </returns>
        /// <exception cref="EasyDirectException">
        /// </exception>
        public override bool SyncDateAndTime()
        {
            string[] response;
            List<object> commandArgs = new List<object>();
            // Now is read once, so the date and the time sent come from the same instant; if the
            // clock passes midnight between the two requests, the time sent still matches the date
            // already written.
            var now = DateTime.Now;
            commandArgs.Add(now.Day);
            commandArgs.Add(now.Month);
            commandArgs.Add(now.Year);
            // A failed send returns false without throwing.
            if (this.SendAndWaitForResponse(Framework.Common.Enums.RequestOperation.Write, RequestType.DAT, out response, commandArgs, false))
            {
                if (response != null && response.Length!=0)
                {
                    if (response.Length >= 3 && response[2] == "A")
                    {
                        commandArgs.Clear();
                        commandArgs.Add(now.Hour);
                        commandArgs.Add(now.Minute);
                        commandArgs.Add(now.Second);
                        // The date has already been written when the time is sent, so a failure
                        // here leaves the new date with the instrument's old time.
                        if (this.SendAndWaitForResponse(Framework.Common.Enums.RequestOperation.Write, RequestType.TIM, out response, commandArgs, false))
                        {
                            if (response != null && response.Length != 0)
                            {
                                if (response.Length >= 3 && response[2] == "A")
                                {
                                    // True only when both the DAT and TIM replies carry status A.
                                    return true;
                                }
                        
                                else if (response.Length >= 3 && response[2] == "I")
                                {
                                    throw new EasyDirectException("TIM command understood but currently not executable as instrument is currently executing another command.");
                                }
                                else if (response.Length >= 3 && response[2] == "L")
                                {
                                    throw new EasyDirectException("TIM command understood but not executable due to incorrect parameter.");
                                }
                            }
                        }
                       
                    }
                    else
                    {
                        // After a DAT failure the TIM request is never sent.
                        if (response.Length >= 3 && response[2] == "I")
                        {
                            throw new EasyDirectException("DAT command understood but currently not executable as instrument is currently executing another command.");
                        }
                        else if (response.Length >= 3 && response[2] == "L")
                        {
                            throw new EasyDirectException("DAT command understood but not executable due to incorrect parameter.");
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// This event method is triggered when response is recieved from the instrument
        /// </summary>        
        private void OnTerminialResponseReceived(object sender, TerminialResponseReceivedEventArgs e)
        {
            // Runs on the event thread and only queues and logs, so parsing does not delay the
            // next response; the raw text is queued without character substitution.
            var resoponseData = new StringBuilder(e.ResponseData);
            receivedDataQueue.Enqueue(resoponseData.ToString());
            // Logging happens at queue time, so the log also holds responses that later fail to
            // parse or are discarded by StopListening.
            this.communicationLogger.WriteResponseLogData(resoponseData.ToString());
        }

        /// <summary>
        /// This method will dequeue the data from the receivedDataQueue and call method for parse data
        /// </summary>        
        private void ParseQueueData()
        {
            // Exits when the source is cancelled or null; when the queue is empty, the 100 ms
            // sleep sets the polling interval.
            while (this.parserTaskCancellationSource != null && !this.parserTaskCancellationSource.IsCancellationRequested)
            {
                // Drains everything queued before sleeping, and checks cancellation between items
                // so that StopListening does not wait for a long queue.
                while (!this.receivedDataQueue.IsEmpty && !this.parserTaskCancellationSource.IsCancellationRequested)
                {
                    lock (this.parseLockObj)
                    {
                        string dataToParse;
                        // TryDequeue can fail if StopListening emptied the queue after the IsEmpty
                        // check; the loop then just goes on.
                        if (this.receivedDataQueue.TryDequeue(out dataToParse))
                        {
                            if (dataToParse != null)
                            {
                                try
                                {
                                    this.ParseData(dataToParse);
                                }
                                catch (Exception exception)
                                {
                                    // A failure for one response is logged and skips only that
                                    // response; the loop keeps handling later data.
                                    Logger.LogError(exception);
                                }
                            }
                        }
                    }
                }
                Thread.Sleep(100);
            }
        }
        
        /// <summary>
        /// This method will parse the data received
        /// </summary>
        /// <param name="dataToParse">data to parse</param>
        private void ParseData(string dataToParse)
        {
            // Relies on ProtocolDrivers, which StartListening sets before it starts this task.
            this.ProtocolDrivers.Last().ParseResonse(dataToParse);
        }

        protected override void Dispose(bool disposing)
        {
            // The base class is disposed first on every call; the steps below run once and only on
            // Dispose(true).
            base.Dispose(disposing);
            if (!disposed)
            {
                if (disposing)
                {
                    //unsubscribe events
                    this.TerminialResponseReceived -= this.OnTerminialResponseReceived;
                    if (parserTaskCancellationSource != null)
                    {
                        // Task.Dispose throws unless the task has completed, so the parse loop is
                        // cancelled and let finish first, as in StopListening.
                        this.parserTaskCancellationSource.Cancel();
                        while (this.parserTask != null && !this.parserTask.IsCompleted)
                        {
                            Thread.Sleep(10);
                        }

                        // Setting the source to null also keeps StopListening from running its
                        // cancel-and-wait block again.
                        this.parserTaskCancellationSource.Dispose();
                        this.parserTaskCancellationSource = null;
                    }
                    if (this.parserTask != null)
                    {
                        // Nulled so that a StopListening after Dispose skips its task block.
                        this.parserTask.Dispose();
                        this.parserTask = null;
                    }

                    this.disposed = true;
                }
            }
        }
    }
}
