/*
 * Exposes the pH service contract as one shared instance that checks arguments and passes
 * instrument, data and auto-export requests to an injected core engine. It also fans core events
 * out to duplex clients. Each client's callback comes from the injected factory and is registered
 * either in one list for connection, instrument and progress notices or in per-instrument lists
 * for measurement data, each list guarded by its own lock. Core event handlers copy or lock the
 * relevant list and call every callback on a thread-pool task. Subscribing hooks the caller's
 * channel Faulted and Closed events so a dropped client is purged from every list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Threading.Tasks;
using EasyDirect.Common.Enums;
using EasyDirect.Common.Exceptions;
using EasyDirect.Common.SanityChecks;
using EasyDirect.Framework.PH.BussinessLogic;
using EasyDirect.Framework.PH.EventArguments;
using EasyDirect.Framework.PH.UsbHidHelper;
using EasyDirect.PH.ServiceContracts.DataContracts;
using EasyDirect.Service.PH.Contracts;
using EasyDirect.Service.PH.DataContracts;
using EasyDirect.Framework.Core.EventArguments;

namespace EasyDirect.Service.PH.Implementation
{
    /// <summary>
    ///     Implementation of interface to communicate with
    ///     the ApplicationServer-addin instance of
    ///     easyDirect windows client
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single,
        ConcurrencyMode = ConcurrencyMode.Multiple)]
    public sealed class EasyDirectpHService :
        IEasyDirectpHService, IDisposable
    {
        /// <summary>
        /// Factory called on each subscribe or unsubscribe request to get the caller's callback;
        /// the results are compared by equality to spot repeat subscriptions.
        /// </summary>
        private readonly Func<INotificationpHCallBack> callbackChannel;
        private readonly IPhCoreEngine coreEngine;
        /// <summary>
        /// Receivers of connection, detection, progress, add, delete, update and auto-export
        /// notices; guarded by LockerInstrumentConnectionChanged.
        /// </summary>
        private readonly List<INotificationpHCallBack> instrumentConnectionChangedClientList;
        /// <summary>
        /// Maps an instrument id to the callbacks that receive its data; an entry is created by the
        /// first SubscribeInstrumentData call for that id and stays even after its list becomes
        /// empty. Guarded by LockerInstrumentDataArrived.
        /// </summary>
        private readonly Dictionary<Guid, List<INotificationpHCallBack>> instrumentDataArrivedClientList;
        /// <summary>
        /// The locks are static, so every instance of this class in the process shares them, while
        /// the lists they guard belong to each instance.
        /// </summary>
        private static readonly object LockerInstrumentConnectionChanged = new object();
        private static readonly object LockerInstrumentDataArrived = new object();
        /// <summary>
        /// Set once Dispose(bool) has run so later calls do nothing.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// A null for either argument throws EasyDirectException before anything is stored or
        /// subscribed.
        /// </summary>
        public EasyDirectpHService(Func<INotificationpHCallBack> callbackCreator, IPhCoreEngine coreEngineInstance)
        {
            ContractChecks.Requires<EasyDirectException>(coreEngineInstance != null,
                "coreEngineInstance is null");
            ContractChecks.Requires<EasyDirectException>(callbackCreator != null,
                "callbackCreator is null");

            // store instance members
            this.callbackChannel = callbackCreator;
            this.coreEngine = coreEngineInstance;

            // subscribe to core events
            this.coreEngine.NewInstrumentDetected += this.OnNewInstrumentDetected;
            // ReportProgressChanged is not among these subscriptions; it is attached only while
            // AddInstrument, DeleteInstrument or InstrumentConfirmation runs.
            this.coreEngine.InstrumentConnectionChanged += this.OnInstrumentConnectionChanged;
            this.coreEngine.InstrumentDataArrived += this.OnInstrumentDataArrived;
            this.coreEngine.InstrumentAdded += OnInstrumentAdded;
            this.coreEngine.InstrumentDeleted += OnInstrumentDeleted;
            this.coreEngine.AutoExportStatusChanged += OnAutoExportStatusChanged;
            this.coreEngine.InstrumentUpdated += OnInstrumentUpdated;

            // create new instance of client lists
            this.instrumentConnectionChangedClientList = new List<INotificationpHCallBack>();
            // The dictionary starts empty; each value is created holding exactly one callback.
            this.instrumentDataArrivedClientList = new Dictionary<Guid, List<INotificationpHCallBack>>();
        }

        public void Dispose()
        {
            // call overridden dispose
            this.Dispose(true);
            // suppress finalize according to dispose pattern
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Returns the live list, not a copy, to code in the same assembly; reading or changing it
        /// outside LockerInstrumentConnectionChanged bypasses the lock used by subscribe,
        /// unsubscribe and notification.
        /// </summary>
        internal List<INotificationpHCallBack> InstrumentConnectionChangedClientList
        {
            get { return this.instrumentConnectionChangedClientList; }
        }

        public IEnumerable<InstrumentConfigurationDto> FetchAllInstruments()
        {
            // Passes the engine's result through unchanged.
            return this.coreEngine.GetAllInstruments();
        }

        public void AddInstrument(InstrumentConfigurationDto instrumentConfigurationDto,
            PhInstrumentType instrumentType)
        {
            // check the contract
            ContractChecks.Requires<EasyDirectFatalException>(instrumentConfigurationDto != null,
                "instrumentConfigurationDto is null");
            // Both checks throw EasyDirectFatalException before the progress handler is attached,
            // so an invalid call sends no progress.
            ContractChecks.Requires<EasyDirectFatalException>(instrumentType != PhInstrumentType.UnKnown,
                "instrumentType is unknown");

            // Progress events are only forwarded while the add runs. The handler is attached and
            // removed around the call, also when the core throws.
            this.coreEngine.ReportProgressChanged += this.OnReportProgressChanged;
            // Because the service allows concurrent calls, overlapping operations each attach the
            // handler, so subscribers get each progress event once per operation still running.
            try
            {
                this.coreEngine.AddInstrument(instrumentConfigurationDto, instrumentType);
            }
            finally
            {
                this.coreEngine.ReportProgressChanged -= this.OnReportProgressChanged;
            }
        }

        /// <summary>
        /// Only null is rejected here; further validation is left to the engine.
        /// </summary>
        public void UpdateInstrument(InstrumentConfigurationDto instrumentConfigurationDto)
        {
            // check the contract
            ContractChecks.Requires<EasyDirectFatalException>(instrumentConfigurationDto != null,
                "instrumentConfigurationDto is null");

            this.coreEngine.UpdateInstrument(instrumentConfigurationDto);
        }

        /// <summary>
        /// Guid.Empty is rejected before the progress handler is attached.
        /// </summary>
        public void DeleteInstrument(Guid instrumentId)
        {
            // check the contract
            ContractChecks.Requires<EasyDirectFatalException>(!instrumentId.Equals(Guid.Empty),
                "instrumentId is empty");

            // Same attach, call, detach pattern as AddInstrument, also when the core call throws.
            this.coreEngine.ReportProgressChanged += this.OnReportProgressChanged;
            try
            {
                this.coreEngine.DeleteInstrument(instrumentId);
            }
            finally
            {
                this.coreEngine.ReportProgressChanged -= this.OnReportProgressChanged;
            }
        }

        /// <summary>
        /// Returns nothing; subscribers hear of a changed state only if the engine raises
        /// InstrumentConnectionChanged.
        /// </summary>
        public void ConnectInstrument(Guid instrumentId)
        {
            // check the contract
            ContractChecks.Requires<EasyDirectFatalException>(!instrumentId.Equals(Guid.Empty),
                "instrumentId is empty");

            this.coreEngine.ConnectInstrument(instrumentId);
        }

        public void DisconnectInstrument(Guid instrumentId)
        {
            // check the contract
            ContractChecks.Requires<EasyDirectFatalException>(!instrumentId.Equals(Guid.Empty),
                "instrumentId is empty");

            this.coreEngine.DisconnectInstrument(instrumentId);
        }

        /// <summary>
        /// Returns the engine's boolean unchanged after rejecting Guid.Empty.
        /// </summary>
        public bool SyncDateTimeOfInstrument(Guid instrumentId)
        {
            ContractChecks.Requires<EasyDirectFatalException>(!instrumentId.Equals(Guid.Empty),
               "instrumentId is empty");

            return coreEngine.SyncDateTimeOfInstrument(instrumentId);
        }

        public void InstrumentConfirmation(InstrumentConfigurationDto instrumentConfigurationDto,
            bool isConfirmed)
        {
            // check the contract
            ContractChecks.Requires<EasyDirectFatalException>(instrumentConfigurationDto != null,
                "instrumentConfigurationDto is null");

            // Progress from confirming or rejecting a detected instrument reaches connection
            // subscribers only while this call runs; the finally block detaches the handler even
            // when the engine throws.
            this.coreEngine.ReportProgressChanged += this.OnReportProgressChanged;
            try
            {
                this.coreEngine.InstrumentConfirmation(instrumentConfigurationDto, isConfirmed);
            }
            finally
            {
                this.coreEngine.ReportProgressChanged -= this.OnReportProgressChanged;
            }
        }

        /// <summary>
        /// Lists HID devices whose manufacturer, uppercased, equals a fixed string and whose serial
        /// number, with a fixed suffix removed, matches no configured instrument whose state is
        /// anything but Disabled.
        /// </summary>
        public IEnumerable<DeviceInfo> FetchUsbInstrumentsList()
        {
            DeviceInfo[] usbInstrumentList = UsbDeviceListHelper.GetDevicesInfoFromGuid(UsbDeviceListHelper.GetHidGuid());

            // Get already connected/disabled instrument serial numbers
            var connectedInstrumentList = coreEngine.GetAllInstruments()
                .Where(dto => dto.Details.CurrentConnectionState != ConnectionStates.Disabled).ToList();

            // Example: device serial "ABC_SerHID" becomes "ABC"; a connected instrument with
            // serial ABC hides the device, while a Disabled ABC leaves it listed. The serial
            // comparison is ordinal and case-sensitive.
            return usbInstrumentList
                .Where(info => info.Manufacturer.ToUpperInvariant() == "SYNEREX ALNOLOR" &&
                               !connectedInstrumentList.Any(
                                   dto => dto.Details.SerialNumber.Equals(info.SerialNumber.Replace("_SerHID", string.Empty),
                                                                           StringComparison.Ordinal))).ToArray();
        }

        #region service interface methods

        /// <summary>
        /// Adds the caller's callback once; a repeat call from the same client is ignored and does
        /// not hook the channel events again. A null callback throws EasyDirectFatalException.
        /// </summary>
        public void SubscribeInstrumentConnectionChanged()
        {
            // get callback instance
            INotificationpHCallBack callbackInstance = this.callbackChannel();

            if (callbackInstance == null)
            {
                throw new EasyDirectFatalException("Client CallBack is null");
            }

            lock (LockerInstrumentConnectionChanged)
            {
                if (!this.instrumentConnectionChangedClientList.Contains(callbackInstance))
                {
                    this.instrumentConnectionChangedClientList.Add(callbackInstance);
                    // Hooks Faulted and Closed on the current request's channel so a dropped
                    // client is later removed from all lists.
                    this.SubscribeClientFaultHandling();
                }
            }
        }

        /// <summary>
        /// Removes the caller if present and unhooks one Faulted and Closed pair from its channel;
        /// callers not in the list are ignored, but a null callback still throws.
        /// </summary>
        public void UnSubscribeInstrumentConnectionChanged()
        {
            // get callback instance
            INotificationpHCallBack callbackInstance = this.callbackChannel();

            if (callbackInstance == null)
            {
                throw new EasyDirectFatalException("Client CallBack is null");
            }

            lock (LockerInstrumentConnectionChanged)
            {
                if (this.instrumentConnectionChangedClientList.Contains(callbackInstance))
                {
                    this.instrumentConnectionChangedClientList.Remove(callbackInstance);
                    this.UnsubscribeClientFaultHandling();
                }
            }
        }

        /// <summary>
        /// Registers the caller for one instrument's data. If an entry for the id exists the caller
        /// is appended once; otherwise a new entry holding only this caller is created. A null
        /// callback is ignored here, unlike in SubscribeInstrumentConnectionChanged, which throws.
        /// </summary>
        public void SubscribeInstrumentData(Guid instrumentId)
        {
            // check the contract
            ContractChecks.Requires<EasyDirectFatalException>(!instrumentId.Equals(Guid.Empty),
                "instrumentId is empty");

            // get callback instance
            INotificationpHCallBack callbackInstance = this.callbackChannel();

            if (callbackInstance != null && this.instrumentDataArrivedClientList.ContainsKey(instrumentId))
            {
                lock (LockerInstrumentDataArrived)
                {
                    // get subscription list
                    List<INotificationpHCallBack> list = this.instrumentDataArrivedClientList[instrumentId];

                    // if list exist and not already subscribed
                    if (list != null && !list.Contains(callbackInstance))
                    {
                        list.Add(callbackInstance);
                        this.SubscribeClientFaultHandling();
                    }
                }
            }
            else if (callbackInstance != null)
            {
                // The first subscriber for an instrument creates its list and hooks the channel
                // Faulted and Closed events.
                lock (LockerInstrumentDataArrived)
                {
                    this.instrumentDataArrivedClientList.Add(instrumentId,
                        new List<INotificationpHCallBack>
                                            {
                                                callbackInstance
                                            });
                    this.SubscribeClientFaultHandling();
                }
            }
        }

        /// <summary>
        /// Removes the caller from one instrument's list; unknown ids, null callbacks and callers
        /// not in the list are ignored. The entry stays in the dictionary even when its list
        /// becomes empty.
        /// </summary>
        public void UnSubscribeInstrumentData(Guid instrumentId)
        {
            // check the contract
            ContractChecks.Requires<EasyDirectFatalException>(!instrumentId.Equals(Guid.Empty),
                "instrumentId is empty");

            // get callback instance
            INotificationpHCallBack callbackInstance = this.callbackChannel();

            if (callbackInstance != null && this.instrumentDataArrivedClientList.ContainsKey(instrumentId))
            {
                lock (LockerInstrumentDataArrived)
                {
                    // get subscription list
                    List<INotificationpHCallBack> list = this.instrumentDataArrivedClientList[instrumentId];

                    // if list exist and already subscribed
                    if (list != null && list.Contains(callbackInstance))
                    {
                        list.Remove(callbackInstance);
                        // Each successful subscribe adds one Faulted and Closed handler pair to
                        // the channel and each removal here takes one pair away.
                        this.UnsubscribeClientFaultHandling();
                    }
                }
            }
        }

        /// <summary>
        /// The device might return data back that needs to be stored.
        /// </summary>
        /// <param name="data"></param>
        public void UpdateInstrumentData(BaseInstrumentDataDto data)
        {
            // check the contract
            ContractChecks.Requires<EasyDirectFatalException>(data != null,
                "data is null");

            // Only null is rejected before the data goes to the engine.
            this.coreEngine.UpdateInstrumentData(data);
        }

        /// <summary>
        /// An empty sequence passes the check and is handed to the engine as is.
        /// </summary>
        public void DeleteInstrumentData(IEnumerable<Guid> instrumentDataIds)
        {
            // check the contract
            ContractChecks.Requires<EasyDirectFatalException>(instrumentDataIds != null,
                "instrumentDataIds is null");

            coreEngine.DeleteInstrumentData(instrumentDataIds);

        }

        public AutoExportConfigurationDto GetInstrumentAutoExportConfiguration(Guid instrumentId)
        {
            // The id is not checked here; Guid.Empty goes straight to the engine.
            return coreEngine.GetAutoExportConfiguration(instrumentId);
        }

        public void SaveAutoExportConfiguration(AutoExportConfigurationDto autoExportConfigurationData)
        {
            // check the contract
            ContractChecks.Requires<EasyDirectFatalException>(autoExportConfigurationData != null,
                "autoExportConfigurationData is null");

            // Only null is rejected; the configuration content is checked, if at all, by the
            // engine.
            coreEngine.SaveAutoExportConfigurationData(autoExportConfigurationData);
        }

        public bool IsFolderWritableFromService(string filePath)
        {
            // Delegates entirely to the engine; a null or empty path is not rejected here.
            return coreEngine.IsFolderWritableFromService(filePath);
        }

        public AutoExportStatusDataDto FetchLatestAutoExportStatus()
        {
            return this.coreEngine.GetLatestAutoExportStatus();
        }

        public void ChangeLocalization(string cultureName)
        {
            // The culture name is passed unchecked to the engine.
            this.coreEngine.ChangeLocalization(cultureName);
        }

        #endregion

        #region framework event handling

        /// <summary>
        /// Forwards progress to connection subscribers, building a new NotifyProgress for each
        /// callback from the event's operation, state and failure.
        /// </summary>
        private void OnReportProgressChanged(object sender, ProgressNotifyEventArgs args)
        {
            // notify all subscribers
            foreach (INotificationpHCallBack callbackInstance in this.GetConnectionChangedClients())
            {
                // Each callback runs on its own task so one slow or broken client does not block
                // the core event. A copy of the list taken under the lock is enumerated.
                Task.Run(() =>
                    callbackInstance.NotifyProgressChanged(
                        new NotifyProgress(args.Operation, args.ProgressState, args.Failure)));
            }
        }

        /// <summary>
        /// Each subscriber receives the detected configuration on its own task; the tasks are not
        /// awaited, so an exception thrown by a callback stays on its task and never reaches the
        /// engine.
        /// </summary>
        private void OnNewInstrumentDetected(object sender, NewInstrumentDetectedEventArgs args)
        {
            // notify all subscribers
            foreach (INotificationpHCallBack callbackInstance in this.GetConnectionChangedClients())
            {
                Task.Run(() => callbackInstance.ConfirmDetectedNewInstrument(args.DetectedInstrumentConfiguration));
            }
        }

        /// <summary>
        /// Sends the changed configuration to every connection subscriber captured in the copy,
        /// without waiting for any of them.
        /// </summary>
        private void OnInstrumentConnectionChanged(object sender, InstrumentConfigurationEventArgs args)
        {
            // notify all subscribers
            foreach (INotificationpHCallBack callbackInstance in this.GetConnectionChangedClients())
            {
                Task.Run(() => callbackInstance.InstrumentConnectionChanged(args.InstrumentConfigurationDto));
            }
        }

        /// <summary>
        /// Routes a batch by the InstrumentId of its first item only, and drops an empty batch.
        /// Example: a batch whose first item has id A goes entirely to A's subscribers, even if
        /// later items carry another id.
        /// </summary>
        private void OnInstrumentDataArrived(object sender, DataArrivedEventArgs args)
        {
            BaseInstrumentDataDto baseInstrumentData = args.PhInstrumentDatas.FirstOrDefault();
            if (baseInstrumentData != null)
            {
                Guid instrumentId = baseInstrumentData.InstrumentId;
                // Unlike the other handlers, this loops over the live list under the lock instead
                // of a copy; the lock is held only while the tasks are started, not while
                // callbacks run.
                lock (LockerInstrumentDataArrived)
                {
                    if (this.instrumentDataArrivedClientList.ContainsKey(instrumentId))
                    {
                        List<INotificationpHCallBack> instrumentDataClientList = this.instrumentDataArrivedClientList[instrumentId];

                        if (instrumentDataClientList != null)
                        {
                            // notify all subscribers
                            foreach (INotificationpHCallBack callbackInstance in instrumentDataClientList)
                            {
                                Task.Run(() => callbackInstance.DataReceived(args.PhInstrumentDatas));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Notifies connection subscribers, not per-instrument data subscribers, of a newly added
        /// instrument.
        /// </summary>
        private void OnInstrumentAdded(object sender, InstrumentConfigurationEventArgs args)
        {
            // notify all subscribers
            foreach (INotificationpHCallBack callbackInstance in this.GetConnectionChangedClients())
            {
                Task.Run(() => callbackInstance.NotifyInstrumentAdded(args.InstrumentConfigurationDto));
            }
        }

        /// <summary>
        /// Deleting an instrument does not remove its entry from the data subscription dictionary;
        /// only the notice is sent here.
        /// </summary>
        private void OnInstrumentDeleted(object sender, InstrumentConfigurationEventArgs args)
        {
            // notify all subscribers
            foreach (INotificationpHCallBack callbackInstance in this.GetConnectionChangedClients())
            {
                Task.Run(() => callbackInstance.NotifyInstrumentDeleted(args.InstrumentConfigurationDto));
            }
        }

        /// <summary>
        /// Auto-export status goes to the same connection subscriber list as instrument notices.
        /// </summary>
        private void OnAutoExportStatusChanged(object sender, EasyDirect.PH.ServiceContracts.EventArguments.AutoExportStatusEventArgs args)
        {
            //Notify all subscribers
            foreach (INotificationpHCallBack callbackInstance in this.GetConnectionChangedClients())
            {
                Task.Run(() => callbackInstance.NotifyAutoExportStatusChanged(args.AutoExportStatus));
            }
        }

        /// <summary>
        /// Same fan-out as the add and delete handlers, carrying the updated configuration.
        /// </summary>
        private void OnInstrumentUpdated(object sender, InstrumentConfigurationEventArgs args)
        {
            // notify all subscribers
            foreach (INotificationpHCallBack callbackInstance in this.GetConnectionChangedClients())
            {
                Task.Run(() => callbackInstance.NotifyInstrumentUpdated(args.InstrumentConfigurationDto));
            }
        }
        #endregion

        #region helpers

        /// <summary>
        /// True only for a callback that is also an ICommunicationObject in the Opened state; any
        /// other object, including null, gives false.
        /// </summary>
        private bool IsCallbackChannelActive(INotificationpHCallBack callBack)
        {
            // get communication object
            var communicationObject = callBack as ICommunicationObject;

            return communicationObject != null
                   && communicationObject.State == CommunicationState.Opened;
        }

        /// <summary>
        /// Copies the list under the lock so handlers can loop over it while subscriptions change;
        /// callbacks added or removed afterwards do not affect the copy.
        /// </summary>
        private INotificationpHCallBack[] GetConnectionChangedClients()
        {
            lock (LockerInstrumentConnectionChanged)
            {
                return this.instrumentConnectionChangedClientList.ToArray();
            }
        }

        /// <summary>
        /// Uses the channel of the request being served, so it only takes effect on a service
        /// operation thread; with no current operation context nothing is hooked.
        /// </summary>
        private void SubscribeClientFaultHandling()
        {
            if (OperationContext.Current != null && OperationContext.Current.Channel != null)
            {
                OperationContext.Current.Channel.Faulted += this.OnChannelFaulted;
                OperationContext.Current.Channel.Closed += this.OnChannelClosed;
            }
        }

        /// <summary>
        /// Removes one Faulted and Closed handler pair from the current request's channel and does
        /// nothing when no operation context is current.
        /// </summary>
        private void UnsubscribeClientFaultHandling()
        {
            if (OperationContext.Current != null && OperationContext.Current.Channel != null)
            {
                OperationContext.Current.Channel.Faulted -= this.OnChannelFaulted;
                OperationContext.Current.Channel.Closed -= this.OnChannelClosed;
            }
        }

        private void OnChannelClosed(object sender, EventArgs e)
        {
            // The sender is the channel that closed, cast to the callback type so it can be
            // matched against stored callbacks; if the cast gives null it matches no entry, since
            // null callbacks are never stored.
            var callbackInstance = sender as INotificationpHCallBack;
            this.RemoveClientSubscription(callbackInstance);
        }

        private void OnChannelFaulted(object sender, EventArgs e)
        {
            // A faulted channel is purged exactly like a closed one.
            var callbackInstance = sender as INotificationpHCallBack;
            this.RemoveClientSubscription(callbackInstance);
        }

        /// <summary>
        /// Removes the callback from the connection list and from every per-instrument list,
        /// leaving any emptied lists in the dictionary.
        /// </summary>
        private void RemoveClientSubscription(INotificationpHCallBack callbackInstance)
        {
            // now remove client subscription
            if (this.instrumentConnectionChangedClientList.Contains(callbackInstance))
            {
                lock (LockerInstrumentConnectionChanged)
                {
                    this.instrumentConnectionChangedClientList.Remove(callbackInstance);
                    this.UnsubscribeClientFaultHandling();
                }
            }

            // Every per-instrument list is searched because one client may have subscribed to
            // several instruments.
            lock (LockerInstrumentDataArrived)
            {
                // iterate over dictionary
                foreach (List<INotificationpHCallBack> dictionaryElement in
                    this.instrumentDataArrivedClientList.Values)
                {
                    // go down to concrete list
                    List<INotificationpHCallBack> clientList = dictionaryElement;

                    if (clientList != null)
                    {
                        // if client exist
                        if (clientList.Contains(callbackInstance))
                        {
                            clientList.Remove(callbackInstance);
                        }
                    }
                }
            }
        }
        #endregion

        #region dispose pattern

        /// <summary>
        /// Runs its body once. It detaches the detection, connection and update handlers and then
        /// disposes the engine, so the engine must not be used through this instance afterwards.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    if (this.coreEngine != null)
                    {
                        // unsubscribe from core events
                        this.coreEngine.NewInstrumentDetected -= this.OnNewInstrumentDetected;
                        this.coreEngine.InstrumentConnectionChanged -= this.OnInstrumentConnectionChanged;
                        this.coreEngine.InstrumentUpdated -= this.OnInstrumentUpdated;

                        // and dispose it
                        this.coreEngine.Dispose();
                    }
                }

                // note disposing has been done
                this.disposed = true;
            }
        }

        #endregion
    }
}
