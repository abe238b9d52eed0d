/*
 * Hosts itself in-process over net.tcp as the service the tray talks to. Because the single
 * instance runs with multiple concurrency, every client call lands on this one object, possibly on
 * several threads at once. Two blocking collections hand what arrives to the test thread. A tray's
 * subscription puts its callback channel into Subscribers, and WaitForSubscriber gives that
 * channel to the test, which pushes notifications through it. The tray's answers to detected
 * instruments go into Confirmations, and every other contract operation throws
 * NotSupportedException.
 */
namespace Tray.Tests
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.ServiceModel;
    using EasyDirect.Common.Enums;
    using EasyDirect.Framework.PH.UsbHidHelper;
    using EasyDirect.PH.ServiceContracts.DataContracts;
    using EasyDirect.Service.PH.Contracts;

    /// <summary>
    /// The service side of the tray's calls, behind the service's own contract: keeps the
    /// subscribers' callback channels and records the confirmations; the tray calls nothing else.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    internal sealed class TrayTestService : IEasyDirectpHService
    {
        /// <summary>
        /// A fixed port, so a second instance in the same process would fail in Open on a port that
        /// is already bound; the test runs share one instance for this reason.
        /// </summary>
        public const string Address = "net.tcp://localhost:28653/EasyDirectpHService";

        private readonly ServiceHost host;

        public TrayTestService()
        {
            // Passing the object itself requires InstanceContextMode.Single, which the class
            // attribute sets; without it, ServiceHost refuses a service instance.
            this.host = new ServiceHost(this);
            // With no security, the client's binding must also use SecurityMode.None. The infinite
            // receive timeout keeps an idle duplex session open for the whole test run instead of
            // letting it fault after WCF's ten-minute default.
            var binding = new NetTcpBinding(SecurityMode.None) { ReceiveTimeout = TimeSpan.MaxValue };
            this.host.AddServiceEndpoint(typeof(IEasyDirectpHService), binding, Address);
            // Construction throws here if the port cannot be bound, so a failed host never reaches
            // a test.
            this.host.Open();
        }

        public BlockingCollection<INotificationpHCallBack> Subscribers { get; } = new BlockingCollection<INotificationpHCallBack>();

        public BlockingCollection<Tuple<InstrumentConfigurationDto, bool>> Confirmations { get; } = new BlockingCollection<Tuple<InstrumentConfigurationDto, bool>>();

        public INotificationpHCallBack WaitForSubscriber()
        {
            INotificationpHCallBack callback;
            // Take, not peek: each subscription is handed to exactly one waiter, so every TrayRun
            // needs its own subscription. A tray that never subscribes ends the wait after ten
            // seconds.
            if (!this.Subscribers.TryTake(out callback, TimeSpan.FromSeconds(10)))
            {
                throw new TimeoutException("The tray did not subscribe.");
            }

            return callback;
        }

        public void SubscribeInstrumentConnectionChanged()
        {
            // The channel must be read inside the call, because OperationContext.Current is set
            // only while this request is being served.
            this.Subscribers.Add(OperationContext.Current.GetCallbackChannel<INotificationpHCallBack>());
        }

        public void InstrumentConfirmation(InstrumentConfigurationDto instrumentConfigurationDto, bool isConfirmed)
        {
            // Stored as sent, with no check; the test takes it off the queue with its own timeout.
            this.Confirmations.Add(Tuple.Create(instrumentConfigurationDto, isConfirmed));
        }

        public IEnumerable<InstrumentConfigurationDto> FetchAllInstruments() => throw new NotSupportedException();

        public void AddInstrument(InstrumentConfigurationDto instrumentConfigurationDto, PhInstrumentType instrumentType) => throw new NotSupportedException();

        public void UpdateInstrument(InstrumentConfigurationDto instrumentConfigurationDto) => throw new NotSupportedException();

        public void DeleteInstrument(Guid instrumentId) => throw new NotSupportedException();

        public void ConnectInstrument(Guid instrumentId) => throw new NotSupportedException();

        public void DisconnectInstrument(Guid instrumentId) => throw new NotSupportedException();

        public bool SyncDateTimeOfInstrument(Guid instrumentId) => throw new NotSupportedException();

        public IEnumerable<DeviceInfo> FetchUsbInstrumentsList() => throw new NotSupportedException();

        public void UpdateInstrumentData(BaseInstrumentDataDto data) => throw new NotSupportedException();

        public void DeleteInstrumentData(IEnumerable<Guid> instrumentDataIds) => throw new NotSupportedException();

        public AutoExportConfigurationDto GetInstrumentAutoExportConfiguration(Guid instrumentId) => throw new NotSupportedException();

        public void SaveAutoExportConfiguration(AutoExportConfigurationDto autoExportConfigurationData) => throw new NotSupportedException();

        public bool IsFolderWritableFromService(string filePath) => throw new NotSupportedException();

        public AutoExportStatusDataDto FetchLatestAutoExportStatus() => throw new NotSupportedException();

        public void UnSubscribeInstrumentConnectionChanged() => throw new NotSupportedException();

        public void SubscribeInstrumentData(Guid instrumentId) => throw new NotSupportedException();

        public void UnSubscribeInstrumentData(Guid instrumentId) => throw new NotSupportedException();

        public void ChangeLocalization(string cultureName) => throw new NotSupportedException();
    }
}
