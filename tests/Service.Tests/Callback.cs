/*
 * Records the service's duplex callbacks in thread-safe queues so a test can block until a given
 * notification arrives. The service calls the recorder on its own threads without a
 * synchronization context. Next takes items off a queue and fails the test when its timeout
 * passes. The filtered Next discards items that don't match, so the arrival order of callbacks
 * does not matter.
 */
namespace EasyDirect.Tests.Service
{
    using System;
    using System.Collections.Concurrent;
    using System.ServiceModel;
    using EasyDirect.PH.ServiceContracts.DataContracts;
    using EasyDirect.UI.PH.EasyDirectpHServiceReference;
    using Xunit;

    /// <summary>
    /// Records the service's callbacks, one queue per callback operation that a test waits for.
    /// </summary>
    [CallbackBehavior(ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
    internal sealed class Callback : IEasyDirectpHServiceCallback
    {
        /// <summary>
        /// Filled only while the session is subscribed to connection changes, which
        /// ServiceTestBase.Reconnect does for each client it creates.
        /// </summary>
        internal BlockingCollection<InstrumentConfigurationDto> ConnectionChanged { get; } = new BlockingCollection<InstrumentConfigurationDto>();

        internal BlockingCollection<NotifyProgress> Progress { get; } = new BlockingCollection<NotifyProgress>();

        internal BlockingCollection<InstrumentConfigurationDto> Added { get; } = new BlockingCollection<InstrumentConfigurationDto>();

        internal BlockingCollection<InstrumentConfigurationDto> Deleted { get; } = new BlockingCollection<InstrumentConfigurationDto>();

        internal BlockingCollection<InstrumentConfigurationDto> Updated { get; } = new BlockingCollection<InstrumentConfigurationDto>();

        /// <summary>
        /// Each item is the whole array passed to one DataReceived call.
        /// </summary>
        internal BlockingCollection<BaseInstrumentDataDto[]> Data { get; } = new BlockingCollection<BaseInstrumentDataDto[]>();

        /// <summary>
        /// Not recorded, so no test can wait for this callback.
        /// </summary>
        public void ConfirmDetectedNewInstrument(InstrumentConfigurationDto instrumentConfigurationDto)
        {
        }

        public void InstrumentConnectionChanged(InstrumentConfigurationDto instrumentConfigurationDto) => this.ConnectionChanged.Add(instrumentConfigurationDto);

        public void NotifyProgressChanged(NotifyProgress notifyProgress) => this.Progress.Add(notifyProgress);

        public void NotifyInstrumentAdded(InstrumentConfigurationDto instrumentConfigurationDto) => this.Added.Add(instrumentConfigurationDto);

        public void NotifyInstrumentDeleted(InstrumentConfigurationDto instrumentConfigurationDto) => this.Deleted.Add(instrumentConfigurationDto);

        public void DataReceived(BaseInstrumentDataDto[] phdtos) => this.Data.Add(phdtos);

        public void NotifyAutoExportStatusChanged(AutoExportStatusDataDto argsAutoExportStatus)
        {
        }

        public void NotifyInstrumentUpdated(InstrumentConfigurationDto instrumentConfigurationDto) => this.Updated.Add(instrumentConfigurationDto);

        /// <summary>
        /// Waits for the next item of a queue.
        /// </summary>
        internal static T Next<T>(BlockingCollection<T> queue, int seconds = 30)
        {
            // TryTake returns false once the timeout passes, which fails the assertion with the
            // number of seconds waited.
            Assert.True(queue.TryTake(out T item, TimeSpan.FromSeconds(seconds)), "No callback within " + seconds + " s");
            return item;
        }

        /// <summary>
        /// Waits for the next item of a queue that matches; the service sends each callback on its own
        /// task, so their order is not fixed.
        /// </summary>
        internal static T Next<T>(BlockingCollection<T> queue, Func<T, bool> match, int seconds = 30)
        {
            var deadline = DateTime.Now.AddSeconds(seconds);
            // The remaining time is recomputed for each take and clamped to zero, so a passed
            // deadline gives one last non-blocking attempt instead of a negative timeout. For
            // example, after 12 of 30 seconds the next take waits at most 18.
            while (queue.TryTake(out T item, deadline - DateTime.Now > TimeSpan.Zero ? deadline - DateTime.Now : TimeSpan.Zero))
            {
                // Items that don't match are removed and lost, so a later Next on the same queue
                // will not see them.
                if (match(item))
                {
                    return item;
                }
            }

            // Assert.Fail throws, so the return only completes the method.
            Assert.Fail("No matching callback within " + seconds + " s");
            return default(T);
        }
    }
}
