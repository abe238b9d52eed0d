namespace EasyDirect.Tests.Service
{
    using System.Linq;
    using System.ServiceModel;
    using EasyDirect.Common.Enums;
    using EasyDirect.Common.FailureContracts;
    using EasyDirect.UI.PH.EasyDirectpHServiceReference;
    using Xunit;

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

            var detected = Callback.Next(this.Callback.Progress);
            Assert.Equal(Operations.AddInstrument, detected.Operation);
            Assert.Equal(ProgressStates.InstrumentDetected, detected.ProgressState);
            Assert.Equal(ProgressStates.InstrumentAdded, Callback.Next(this.Callback.Progress).ProgressState);
            Assert.Equal("B1000001", added.Details.SerialNumber);
            Assert.Equal("SevenCompact S220", added.Details.InstrumentData);
            Assert.Equal("1.02", added.Details.InstrumentSoftwareVersion);

            var listed = Assert.Single(this.Client.FetchAllInstruments(), dto => dto.InstrumentId == added.InstrumentId);
            Assert.Equal(HardwareInterfaceTypes.Ethernet, listed.ConnectionSettings.ConnectionType);
            Assert.Equal(ConnectionStates.Disconnecting, listed.Details.CurrentConnectionState);

            listed.Details.InstrumentFriendlyName = "Lab bench";
            this.Client.UpdateInstrument(listed);
            Assert.Equal("Lab bench", Callback.Next(this.Callback.Updated).Details.InstrumentFriendlyName);
            Assert.Equal("Lab bench", this.Client.FetchAllInstruments().Single(dto => dto.InstrumentId == added.InstrumentId).Details.InstrumentFriendlyName);
        }

        [Fact]
        public void AddingRefusesADuplicateAndAWrongModel()
        {
            var instrument = this.Instrument("SevenCompact S220", "B1000002");
            this.AddInstrument(instrument, PhInstrumentType.SevenCompact);

            var duplicate = Assert.Throws<FaultException<FailureFault>>(() => this.Client.AddInstrument(EthernetConfiguration(instrument), PhInstrumentType.SevenCompact));
            Assert.Equal(ConnectivityFailureType.InstrumentAlreadyExits, Assert.Single(duplicate.Detail.ConnectivityFailures).FailureType);

            var other = this.Instrument("SevenCompact S220", "B1000003");
            var wrongModel = Assert.Throws<FaultException<FailureFault>>(() => this.Client.AddInstrument(EthernetConfiguration(other), PhInstrumentType.FiveEasy));
            Assert.Equal(ConnectivityFailureType.InstrumentDoesNotMatch, Assert.Single(wrongModel.Detail.ConnectivityFailures).FailureType);
        }
    }
}
