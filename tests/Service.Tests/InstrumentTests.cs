/*
 * Runs the pH service's instrument management end to end against the host that the shared fixture
 * runs under mono-service. Each test makes fake instruments through the base class and adds them
 * with an Ethernet configuration aimed at the fake's port. It then checks the callback notices the
 * recorder collects and what FetchAllInstruments lists. The base class deletes the added
 * instruments still listed when each test is disposed. Each test uses serial numbers of its own.
 */
namespace EasyDirect.Tests.Service
{
    using System;
    using System.Linq;
    using System.Threading;
    using EasyDirect.Common.Enums;
    using EasyDirect.PH.ServiceContracts.DataContracts;
    using EasyDirect.UI.PH.EasyDirectpHServiceReference;
    using Xunit;

    /// <summary>
    /// The collection attaches the one ServiceHostFixture, and xUnit runs its tests one after
    /// another, so they share the host process, its ports and its database.
    /// </summary>
    [Collection("Service")]
    public class InstrumentTests : ServiceTestBase
    {
        public InstrumentTests(ServiceHostFixture service)
            : base(service)
        {
        }

        [Fact]
        public void AddedInstrumentIsDetectedListedAndRenamed()
        {
            var instrument = this.Instrument("SevenCompact S220", "B1000001");

            var added = this.AddInstrument(instrument, PhInstrumentType.SevenCompact);

            // Waits for the detection and the completed-add progress notices of the AddInstrument
            // operation.
            Callback.Next(this.Callback.Progress, progress => progress.Operation == Operations.AddInstrument && progress.ProgressState == ProgressStates.InstrumentDetected);
            Callback.Next(this.Callback.Progress, progress => progress.Operation == Operations.AddInstrument && progress.ProgressState == ProgressStates.InstrumentAdded);
            // These details come from the fake instrument's answers, since the configuration sent
            // had empty details.
            Assert.Equal("B1000001", added.Details.SerialNumber);
            Assert.Equal("SevenCompact S220", added.Details.InstrumentData);
            Assert.Equal("1.02", added.Details.InstrumentSoftwareVersion);

            var listed = Assert.Single(this.Client.FetchAllInstruments(), dto => dto.InstrumentId == added.InstrumentId);
            Assert.Equal(HardwareInterfaceTypes.Ethernet, listed.ConnectionSettings.ConnectionType);
            Assert.Equal(ConnectionStates.Disconnecting, listed.Details.CurrentConnectionState);

            // The rename is checked twice, in the Updated callback and in a fresh listing, so it
            // is both sent out and stored.
            listed.Details.InstrumentFriendlyName = "Lab bench";
            this.Client.UpdateInstrument(listed);
            Assert.Equal("Lab bench", Callback.Next(this.Callback.Updated).Details.InstrumentFriendlyName);
            Assert.Equal("Lab bench", this.Client.FetchAllInstruments().Single(dto => dto.InstrumentId == added.InstrumentId).Details.InstrumentFriendlyName);
        }

        [Fact]
        public void NewInstrumentIsNumberedAfterTheHighestNumberInUse()
        {
            var first = this.AddInstrument(this.Instrument("SevenCompact S220", "B1000008"), PhInstrumentType.SevenCompact);
            var second = this.AddInstrument(this.Instrument("SevenCompact S220", "B1000009"), PhInstrumentType.SevenCompact);
            string name = first.Details.InstrumentFriendlyName;
            Assert.EndsWith(" 1", name);
            // Dropping the two characters of " 1" leaves the base name, so "Name 1" becomes
            // "Name".
            string baseName = name.Substring(0, name.Length - 2);

            // After these renames the highest number in use is 10, while only two instruments
            // carry the base name.
            foreach (var (instrument, number) in new[] { (first, 9), (second, 10) })
            {
                var listed = this.Client.FetchAllInstruments().Single(dto => dto.InstrumentId == instrument.InstrumentId);
                listed.Details.InstrumentFriendlyName = baseName + " " + number;
                this.Client.UpdateInstrument(listed);
                Callback.Next(this.Callback.Updated);
            }

            var third = this.AddInstrument(this.Instrument("SevenCompact S220", "B1000010"), PhInstrumentType.SevenCompact);
            // The new number is the highest in use plus one, so 11; counting instruments would
            // give 3.
            Assert.Equal(baseName + " 11", third.Details.InstrumentFriendlyName);
        }

        [Fact]
        public void AddAfterARefusedAddIsReportedOnce()
        {
            var gone = this.Instrument("SevenCompact S220", "B1000006");
            // The configuration keeps the fake's port after the fake is disposed, so the service
            // finds nothing there and refuses the add.
            var refused = EthernetConfiguration(gone);
            gone.Dispose();
            // Mono's client cannot read the refusal's fault: it waits out its timeout and its session
            // breaks, so the refused add goes over a session of its own.
            var other = ServiceHostFixture.CreateClient(new Callback());
            // Bounds the wait for the refusal to 10 seconds instead of the binding's two-minute
            // send timeout.
            other.InnerChannel.OperationTimeout = TimeSpan.FromSeconds(10);
            Assert.ThrowsAny<Exception>(() => other.AddInstrument(refused, PhInstrumentType.SevenCompact));
            other.Abort();

            this.AddInstrument(this.Instrument("SevenCompact S220", "B1000007"), PhInstrumentType.SevenCompact);

            // Each notice comes on its own task; a repeated one would come along with the first.
            Thread.Sleep(1000);
            // Takes the notices so far after the wait; exactly one detection and one add must be
            // among them.
            var notices = this.Callback.Progress.ToArray();
            Assert.Single(notices, progress => progress.ProgressState == ProgressStates.InstrumentDetected);
            Assert.Single(notices, progress => progress.ProgressState == ProgressStates.InstrumentAdded);
        }

        [Fact]
        public void InstrumentMovedToAnotherKindOfLinkIsConnectedThere()
        {
            var ethernet = this.Instrument("SevenCompact S220", "B1000004");
            var added = this.AddInstrument(ethernet, PhInstrumentType.SevenCompact);
            var serial = this.SerialInstrument("SevenCompact S220", "B1000004");

            // The serial fake has the same serial number, so the same instrument is moved to its
            // pty COM port while its id stays.
            added.ConnectionSettings = new SerialPortSettingsDto { ComPort = serial.ComPort, BaudRate = 9600, DataBits = 8, StopBit = 1 };
            this.Client.UpdateInstrument(added);
            Callback.Next(this.Callback.Updated);

            var listed = this.Client.FetchAllInstruments().Single(dto => dto.InstrumentId == added.InstrumentId);
            Assert.Equal(HardwareInterfaceTypes.SerialCom, listed.ConnectionSettings.ConnectionType);
            Assert.Equal(ConnectionStates.Disconnecting, listed.Details.CurrentConnectionState);
            // The serial fake records what it was sent, which shows the service sent its request
            // over the new link.
            Assert.Contains("I4", serial.Requests.ToString());
        }

        [Fact]
        public void StoredInstrumentIsLoadedAgainAfterARestartAndKeptDisconnectedWithoutLicence()
        {
            var instrument = this.Instrument("SevenCompact S220", "B1000005");
            var added = this.AddInstrument(instrument, PhInstrumentType.SevenCompact);

            this.Service.Restart();
            // The restart ends the old session, so a new client connects and subscribes again.
            this.Reconnect();

            var listed = Assert.Single(this.Client.FetchAllInstruments(), dto => dto.InstrumentId == added.InstrumentId);
            Assert.Equal("B1000005", listed.Details.SerialNumber);
            Assert.Equal(ConnectionStates.DisConnected, listed.Details.CurrentConnectionState);
        }
    }
}
