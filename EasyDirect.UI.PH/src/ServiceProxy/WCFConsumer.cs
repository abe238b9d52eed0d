/*
 * Client-side proxy for the pH service: it starts the service, opens a duplex channel that sends
 * service callbacks back to this object, and opens a separate streaming channel used only to
 * download measurement data. Plain calls are passed straight through to whichever duplex client is
 * current in `client`. Each callback is re-raised as an event from a new task, with every
 * subscriber invoked asynchronously on its own. `FetchInstrumentData` writes the filtered stream
 * to a temporary file and reads it back with `XmlSerializer`. When the duplex channel faults,
 * `WcfServiceFaulted` reconnects in a loop and subscribes again; when it closes, the application
 * shuts down.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq.Expressions;
using System.ServiceModel;
using System.Threading.Tasks;
using System.Windows;
using System.Xml;
using System.Xml.Serialization;
using CommunityToolkit.Mvvm.DependencyInjection;
using EasyDirect.Common.Enums;
using EasyDirect.Common.Exceptions;
using EasyDirect.Common.Logging;
using EasyDirect.Common.Utility;
using EasyDirect.PH.ServiceContracts;
using EasyDirect.PH.ServiceContracts.DataContracts;
using EasyDirect.PH.ServiceContracts.EventArguments;
using EasyDirect.UI.Common.Configuration;
using EasyDirect.UI.Common.Enums;
using EasyDirect.UI.Common.Helper;
using EasyDirect.UI.Controls.EasyDirectMsgBox;
using EasyDirect.UI.PH.EasyDirectpHServiceReference;
using EasyDirect.UI.PH.EasyDirectpHStreamServiceReference;
using EasyDirect.UI.PH.EventArguments;
using EasyDirect.UI.PH.Helpers;
using EasyDirect.UI.CyreNia.Localization;

using InstrumentConfigurationDto = EasyDirect.PH.ServiceContracts.DataContracts.InstrumentConfigurationDto;
using MeasurementInstrumentDataDto = EasyDirect.PH.ServiceContracts.DataContracts.MeasurementInstrumentDataDto;

namespace EasyDirect.UI.PH.ServiceProxy
{
    /// <summary>
    /// `UseSynchronizationContext = false` means callbacks are not marshalled to the UI thread, and
    /// `ConcurrencyMode.Multiple` lets several callbacks run at once, so every event below can fire
    /// on a worker thread and overlap with others.
    /// </summary>
    [CallbackBehavior(IncludeExceptionDetailInFaults = true, UseSynchronizationContext = false, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class WCFConsumer : IEasyDirectpHServiceCallback, IWCFConsumer, IDisposable
    {
        /// <summary>
        /// Request/response streaming client with no callback context; only `FetchInstrumentData`
        /// uses it.
        /// </summary>
        private IEasyDirectpHStreamService streamingClient;

        /// <summary>
        /// All these events are raised on thread-pool threads, so UI subscribers must dispatch to
        /// the UI thread themselves.
        /// </summary>
        public event EventHandler<InstrumentConfigurationEventArgs> InstrumentAddedEvent;
        public event EventHandler<InstrumentConfigurationEventArgs> InstrumentDeletedEvent;
        public event EventHandler<InstrumentPhDataEventArgs> DataReceivedEvent;
        public event EventHandler<InstrumentConfigurationEventArgs> InstrumentConnectionChangedEvent;
        public event EventHandler<NotifyProgressEventArgs> InstrumentNotifyProgressChangedEvent;
        public event EventHandler<AutoExportStatusEventArgs> AutoExportStatusChanged;
        public event EventHandler<InstrumentConfigurationEventArgs> InstrumentUpdatedEvent;

        /// <summary>
        /// Duplex service client. `WcfServiceFaulted` replaces it with a new channel, so each
        /// pass-through method uses whichever instance is current at the time of the call.
        /// </summary>
        private IEasyDirectpHService client;

        /// <summary>
        /// If the service cannot be started, an error box is shown, shutdown is requested and the
        /// constructor returns, so `client` and `streamingClient` remain null.
        /// </summary>
        public WCFConsumer()
        {
            if (!ServiceHelper.StartService())
            {
                EasyDirectMessageBox.Show(LocalizationService.Instance.Resources.Resource0046,
                    LocalizationService.Instance.Resources.Resource0001, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.None);
                Application.Current.Shutdown();
                return;
            }

            try
            {
                // `InstanceContext(this)` routes the service's callback messages to the callback
                // methods of this instance; the endpoint settings come from configuration by name.
                var currentCallbackClient = new EasyDirectpHServiceClient(new InstanceContext(this), "EasyDirectNetTcpBinding");
                // A closed channel leads to `WcfServiceClosed`, which shuts the application down.
                currentCallbackClient.InnerChannel.Closed += WcfServiceClosed;

                //You need to Subscribe to receive Callbacks
                client = currentCallbackClient;
                // The streaming client is created before the subscription call, so it exists even
                // if that call throws.
                streamingClient = new EasyDirectpHStreamServiceClient("EasyDirectStreamNetTcpBinding");

                //When the main program starts, we will subscribe instrument connection changed
                // Because initialize client is not success when the service is not running.
                client.SubscribeInstrumentConnectionChanged();
                // The Faulted handler is attached only after the subscription call returns; if
                // that call throws, the catch block below shuts the application down instead.
                currentCallbackClient.InnerChannel.Faulted += new EventHandler(WcfServiceFaulted);
            }
            catch (Exception ex)
            {
                // Any failure while creating the clients or subscribing is logged, shown to the
                // user and ends the application.
                Logger.LogError(new EasyDirectException("Failed when trying to connect to service.", ex));
                ServiceHelper.ShowErrorMessageBox(LocalizationService.Instance.Resources.Resource0031,
                    LocalizationService.Instance.Resources.Resource0001);
                Application.Current.Shutdown();
            }

        }

        /// <summary>
        /// This constructor overloading should be only called for unit testing purpose. 
        /// Do not call this overloded constructor for other purpose.
        /// </summary>
        public WCFConsumer(IEasyDirectpHService easyDirectpHServiceinstance, IEasyDirectpHStreamService easyDirectpHStreamService)
        {
            // This path skips the service start and attaches no Faulted or Closed handlers, so no
            // reconnect or shutdown logic runs.
            client = easyDirectpHServiceinstance;
            streamingClient = easyDirectpHStreamService;
        }

        //IPHService Implementation
        public InstrumentConfigurationDto[] GetAllInstruments()
        {
            return client.FetchAllInstruments();
        }

        public void ConnectInstrument(Guid instrumentId)
        {
            client.ConnectInstrument(instrumentId);
        }

        public void AddInstrument(InstrumentConfigurationDto instrumentConfigurationDto, PhInstrumentType instrumentType)
        {
            client.AddInstrument(instrumentConfigurationDto, instrumentType);
        }

        public void UpdateInstrument(InstrumentConfigurationDto instConfigDTO)
        {
            // A `FaultException` is written to the console and rethrown with its stack intact;
            // other exceptions propagate unchanged.
            try
            {
                client.UpdateInstrument(instConfigDTO);
            }
            catch (FaultException ex)
            {
                Console.WriteLine(ex.ToString());
                throw;
            }
        }

        public void DisconnectInstrument(Guid instrumentId)
        {
            client.DisconnectInstrument(instrumentId);
        }

        public bool SyncDateTimeOfInstrument(Guid instrumentId)
        {
            return client.SyncDateTimeOfInstrument(instrumentId);
        }

        public void ChangeLocalization(string cultureName)
        {
            client.ChangeLocalization(cultureName);
        }

        public DeviceInfo[] GetUsbInstrumentList()
        {
            return client.FetchUsbInstrumentsList();
        }

        public IEnumerable<BaseInstrumentDataDto> FetchInstrumentData(Guid instrumentId, MeasurementTypes measurementType,
            MeasurementModes measurementMode)
        {
            // `GetTempFileName` creates an empty file on disk, which is why `FileMode.Open`
            // succeeds here.
            string fileName = Path.GetTempFileName();
            using (FileStream fileStream = new FileStream(fileName, FileMode.Open))
            {
                // The filter is built from the user configuration as it stands at call time, so
                // changing the configuration affects the next fetch.
                FilterParameters filterParameters = new FilterParameters()
                {
                    MeasurementType = measurementType,
                    MeasurementMode = measurementMode,
                    FilterParmeters = GetCurrentFilter()
                };
                // The streamed response is copied into the temp file, which the `using` block
                // closes before it is read.
                streamingClient.FetchInstrumentDataUsingFilters(instrumentId, filterParameters).ConvertToStream(fileStream);
            }

            // The file is reopened for reading here, which works only because the write stream
            // above has already been disposed.
            return SerializeToStream(fileName);
        }

        //IEasyDirectpHServiceCallback Implementation
        public void InstrumentConnectionChanged(InstrumentConfigurationDto instrumentConfigurationDto)
        {
            // The callback returns to the service at once; the task then calls each subscriber
            // through `BeginInvoke`, so a slow or throwing handler does not hold up the others,
            // and `EndAsyncEvent` collects its result. Each handler receives its own args object
            // wrapping the same DTO.
            Task task = new Task(delegate
            {
                if (InstrumentConnectionChangedEvent != null)
                {
                    foreach (Delegate del in InstrumentConnectionChangedEvent.GetInvocationList())
                    {
                        EventHandler<InstrumentConfigurationEventArgs> handler = (EventHandler<InstrumentConfigurationEventArgs>) del;
                        handler.BeginInvoke(this, new InstrumentConfigurationEventArgs(instrumentConfigurationDto), EndAsyncEvent<InstrumentConfigurationEventArgs>, null);
                    }
                }
            });

            task.Start();
        }

        public void ConfirmDetectedNewInstrument(InstrumentConfigurationDto instrumentConfigurationDto)
        {
        }

        #region IDisposable Members

        /// <summary>
        /// Set after the first call so repeated `Dispose` calls do nothing.
        /// </summary>
        private bool disposed;

        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    // Only the duplex client is disposed, and only when it implements
                    // `IDisposable`; a test double that does not is skipped.
                    if (client is IDisposable disposableObj)
                    {
                        disposableObj.Dispose();
                    }
                }

                disposed = true;
            }
        }

        public void Dispose()
        {
            // Runs the managed cleanup path before suppressing finalization for this instance.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #region Instrumentation Event handlers

        public void NotifyProgressChanged(NotifyProgress notifyProgress)
        {
            // Same fan-out as the connection callback: a new args object for each handler,
            // delivered asynchronously with errors handled in `EndAsyncEvent`.
            Task task = new Task(delegate
            {
                if (InstrumentNotifyProgressChangedEvent != null)
                {
                    foreach (Delegate del in InstrumentNotifyProgressChangedEvent.GetInvocationList())
                    {
                        EventHandler<NotifyProgressEventArgs> handler = (EventHandler<NotifyProgressEventArgs>) del;
                        handler.BeginInvoke(this, new NotifyProgressEventArgs(notifyProgress), EndAsyncEvent<NotifyProgressEventArgs>, null);
                    }
                }
            });
            task.Start();
        }

        public void NotifyInstrumentAdded(InstrumentConfigurationDto instrumentConfigurationDto)
        {
            // Same fan-out pattern; the handlers run in no guaranteed order relative to each other
            // or to other callbacks.
            Task task = new Task(delegate
            {
                if (InstrumentAddedEvent != null)
                {
                    foreach (Delegate del in InstrumentAddedEvent.GetInvocationList())
                    {
                        EventHandler<InstrumentConfigurationEventArgs> handler = (EventHandler<InstrumentConfigurationEventArgs>) del;
                        handler.BeginInvoke(this, new InstrumentConfigurationEventArgs(instrumentConfigurationDto), EndAsyncEvent<InstrumentConfigurationEventArgs>, null);
                    }
                }
            });

            task.Start();
        }

        public void NotifyInstrumentDeleted(InstrumentConfigurationDto instrumentConfigurationDto)
        {
            // Same fan-out pattern as the other callbacks.
            Task task = new Task(delegate
            {
                if (InstrumentDeletedEvent != null)
                {
                    foreach (Delegate del in InstrumentDeletedEvent.GetInvocationList())
                    {
                        EventHandler<InstrumentConfigurationEventArgs> handler = (EventHandler<InstrumentConfigurationEventArgs>) del;
                        handler.BeginInvoke(this, new InstrumentConfigurationEventArgs(instrumentConfigurationDto), EndAsyncEvent<InstrumentConfigurationEventArgs>, null);
                    }
                }
            });
            task.Start();
        }

        public void NotifyAutoExportStatusChanged(AutoExportStatusDataDto argsAutoExportStatus)
        {
            // Same fan-out pattern, with the status DTO passed to every handler.
            Task task = new Task(delegate
            {
                if (AutoExportStatusChanged != null)
                {
                    foreach (Delegate del in AutoExportStatusChanged.GetInvocationList())
                    {
                        EventHandler<AutoExportStatusEventArgs> handler = (EventHandler<AutoExportStatusEventArgs>) del;
                        handler.BeginInvoke(this, new AutoExportStatusEventArgs(argsAutoExportStatus), EndAsyncEvent<AutoExportStatusEventArgs>, null);
                    }
                }
            });
            task.Start();
        }

        public void NotifyInstrumentUpdated(InstrumentConfigurationDto instrumentConfigurationDto)
        {
            // Same fan-out pattern as the other instrument callbacks.
            Task task = new Task(delegate
            {
                if (InstrumentUpdatedEvent != null)
                {
                    foreach (Delegate del in InstrumentUpdatedEvent.GetInvocationList())
                    {
                        EventHandler<InstrumentConfigurationEventArgs> handler = (EventHandler<InstrumentConfigurationEventArgs>) del;
                        handler.BeginInvoke(this, new InstrumentConfigurationEventArgs(instrumentConfigurationDto), EndAsyncEvent<InstrumentConfigurationEventArgs>, null);
                    }
                }
            });
            task.Start();
        }
        #endregion

        #region Starter Kit implementation
        public void SubscribeForInstrumentData(Guid instrumentId)
        {
            // After this call the service delivers readings for the instrument through
            // `DataReceived`.
            client.SubscribeInstrumentData(instrumentId);
        }
        public void DeleteInstrument(Guid instrumentId)
        {
            try
            {
                // Unsubscribing first stops data callbacks for the instrument before it is
                // removed; if this call throws, the delete is not attempted.
                client.UnSubscribeInstrumentData(instrumentId);
                client.DeleteInstrument(instrumentId);
            }
            catch (FaultException ex)
            {
                Console.WriteLine(ex.ToString());
                throw;
            }
        }


        public void DeleteInstrumentData(Guid[] instrumentDataIds)
        {
            client.DeleteInstrumentData(instrumentDataIds);
        }


        public void DataReceived(BaseInstrumentDataDto[] phdtos)
        {
            // All handlers get args that wrap the same array instance, so a handler that changes
            // the array affects what the others see.
            Task task = new Task(delegate
            {
                if (DataReceivedEvent != null)
                {
                    foreach (Delegate del in DataReceivedEvent.GetInvocationList())
                    {
                        EventHandler<InstrumentPhDataEventArgs> handler = (EventHandler<InstrumentPhDataEventArgs>) del;
                        handler.BeginInvoke(this, new InstrumentPhDataEventArgs(phdtos), EndAsyncEvent<InstrumentPhDataEventArgs>, null);
                    }
                }
            });
            task.Start();
        }

        private IEnumerable<BaseInstrumentDataDto> SerializeToStream(string fileName)
        {
            ObservableCollection<BaseInstrumentDataDto> baseInstrumentDataForExports;
            // `XmlSerializer` can read an element of a derived type only if that type is
            // registered, so every concrete DTO that can appear in the stream must be listed here.
            Type[] types =
            {
                typeof (PhBaseInstrumentDataDto),
                typeof (MeasurementInstrumentDataDto),
                typeof (CalibrationInstrumentDataDto),
                typeof (MultiMethodMeasurementDataDto),
                typeof (MultiMethodCalibrationDataDto),
                typeof (VerificationInstrumentDataDto)
            };


            var serializer = new XmlSerializer(
                typeof (ObservableCollection<BaseInstrumentDataDto>), types);

            // Setting `XmlResolver` to null stops the reader from resolving external DTDs or
            // entities referenced in the file.
            using (var stream = new StreamReader(fileName))
            using (var reader = XmlReader.Create(stream,
                new XmlReaderSettings()
                {
                    XmlResolver = null
                }))
            {
                // The cast matches the root type given to the serializer; a document with a
                // different root or an unregistered derived type throws
                // `InvalidOperationException`.
                baseInstrumentDataForExports = (ObservableCollection<BaseInstrumentDataDto>) serializer.Deserialize(reader);
            }
            return baseInstrumentDataForExports;
        }

        #endregion

        /// <summary>
        /// Turns the configured filter into at most one date-range parameter on
        /// `MeasurementDateTime`, so any filter type not handled here produces an empty array and
        /// no parameter is sent.
        /// </summary>
        private BaseFilterParameter[] GetCurrentFilter()
        {
            var filterList = new List<BaseFilterParameter>();
            FilterConfiguration filter = EasyDirectpHUsersConfiguration.Instance.FilterConfiguration;
            if (filter.FilterType == FilterTypes.BetweenDateTime)
            {
                // The field name is taken from the member expression, so it follows a rename of
                // `MeasurementDateTime` instead of relying on a literal string.
                filterList.Add(new BetweenDateTimeFilterParameter()
                {
                    FieldName = ReflectionHelper.GetMemberName<PhBaseInstrumentDataDto>(x => x.MeasurementDateTime),
                    FromDateTime = filter.FromDate,
                    ToDateTime = filter.ToDate
                });
            }
            else if (filter.FilterType == FilterTypes.LastNumberOfDays)
            {
                // The range ends at the moment of the call: with `NumberOfDays` = 7 it runs from
                // now minus 7×24 hours to now, not from a midnight boundary.
                filterList.Add(new BetweenDateTimeFilterParameter()
                {
                    FieldName = ReflectionHelper.GetMemberName<PhBaseInstrumentDataDto>(x => x.MeasurementDateTime),
                    FromDateTime = DateTime.Now.AddDays(-1 * filter.NumberOfDays),
                    ToDateTime = DateTime.Now
                });
            }
            else if (filter.FilterType == FilterTypes.Today)
            {
                // The range runs from local midnight today up to the moment of the call.
                filterList.Add(new BetweenDateTimeFilterParameter()
                {
                    FieldName = ReflectionHelper.GetMemberName<PhBaseInstrumentDataDto>(x => x.MeasurementDateTime),
                    FromDateTime = DateTime.Today,
                    ToDateTime = DateTime.Now
                }); ;
            }
            return filterList.ToArray();
        }

        public AutoExportConfigurationDto GetAutoExportConfiguration(Guid instrumentId)
        {
            return client.GetInstrumentAutoExportConfiguration(instrumentId);
        }

        public void SaveAutoExportConfiguration(AutoExportConfigurationDto autoExportConfiguration)
        {
            client.SaveAutoExportConfiguration(autoExportConfiguration);
        }

        public bool IsFolderWritableFromService(string filePath)
        {
            return client.IsFolderWritableFromService(filePath);
        }

        public AutoExportStatusDataDto FetchLatestAutoExportStatus()
        {
            return client.FetchLatestAutoExportStatus();
        }

        private void WcfServiceFaulted(object sender, EventArgs e)
        {
            // Reconnection works only for the concrete generated client, so a test double injected
            // through the second constructor is left as it is.
            if (client is EasyDirectpHServiceClient currentCallbackClient)
            {
                // Both handlers are detached first because `Abort` below moves the channel to
                // Closed, which would otherwise run `WcfServiceClosed` and shut the application
                // down.
                currentCallbackClient.InnerChannel.Faulted -= WcfServiceFaulted;
                currentCallbackClient.InnerChannel.Closed -= WcfServiceClosed;

                // Connection Reestablishment.

                while (currentCallbackClient.State != CommunicationState.Opened)
                {
                    try
                    {
                        currentCallbackClient.Abort();
                        // The 2-second wait comes after the new client is created and before the
                        // subscription attempt.
                        currentCallbackClient = new EasyDirectpHServiceClient(new InstanceContext(this), "EasyDirectNetTcpBinding");
                        System.Threading.Thread.Sleep(2000);
                    }
                    catch (Exception ex)
                    {
                        Logger.LogError(ex);
                    }

                    try
                    {
                        // `client` is switched to the new instance before subscribing, so other
                        // methods use the new channel even while retries continue.
                        client = currentCallbackClient;
                        // This first call opens the channel; once it succeeds, `State` becomes
                        // Opened and the loop ends. A failure waits another 2 seconds and tries
                        // again, with no limit on the number of attempts.
                        client.SubscribeInstrumentConnectionChanged();
                    }
                    catch (Exception)
                    {
                        System.Threading.Thread.Sleep(2000);
                    }
                }

                if (currentCallbackClient.State == CommunicationState.Faulted)
                {
                    Logger.LogError("WCF App Service went to Faulted state");
                }

                // The handlers are attached to the new channel so that a later fault or close is
                // handled again.
                currentCallbackClient.InnerChannel.Faulted += new EventHandler(WcfServiceFaulted);
                currentCallbackClient.InnerChannel.Closed += WcfServiceClosed;
            }

        }

        private void WcfServiceClosed(object sender, EventArgs e)
        {
            // A closed duplex channel is logged as an error and the application is shut down.
            Logger.LogError(new EasyDirectException("The EasyDirect service closed."));

            IDispatcherHelper dispatcherHelper = Ioc.Default.GetService<IDispatcherHelper>();

            // The Closed event may fire on a worker thread, so shutdown is passed to the UI
            // dispatcher.
            dispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                Application.Current.Shutdown();
            });

        }

        private void EndAsyncEvent<TEventArgs>(IAsyncResult iar) where TEventArgs : EventArgs
        {
            // `BeginInvoke` on a delegate returns an `AsyncResult`, from which the original
            // handler is recovered so that `EndInvoke` can be called on it.
            EventHandler<TEventArgs> del = (EventHandler<TEventArgs>)((System.Runtime.Remoting.Messaging.AsyncResult)iar).AsyncDelegate;

            try
            {
                // `EndInvoke` rethrows any exception the handler threw; catching it here keeps a
                // faulty listener from affecting the callback path, and only the message is
                // logged.
                del.EndInvoke(iar);
            }
            catch (Exception ex)
            {
                Logger.LogError("An event listener threw exception " + ex.Message);
            }
        }
    }
}
