namespace EasyDirect.Tests.Service
{
    using System;
    using System.Linq;
    using System.ServiceModel;
    using EasyDirect.Common.Enums;
    using EasyDirect.Common.FailureContracts;
    using EasyDirect.UI.PH.EasyDirectpHServiceReference;
    using Xunit;

    [Collection("Service")]
    public class DeleteTests : ServiceTestBase
    {
        public DeleteTests(ServiceHostFixture service)
            : base(service)
        {
        }

        [Fact]
        public void DeletedInstrumentIsReportedAndNoLongerListed()
        {
            var instrument = this.Instrument("SevenCompact S220", "B4000001");
            var added = this.AddInstrument(instrument, PhInstrumentType.SevenCompact);
            Callback.Next(this.Callback.Progress);
            Callback.Next(this.Callback.Progress);

            this.Client.DeleteInstrument(added.InstrumentId);

            var progress = Callback.Next(this.Callback.Progress);
            Assert.Equal(Operations.DeleteInstrument, progress.Operation);
            Assert.Equal(ProgressStates.InstrumentDeleted, progress.ProgressState);
            Assert.Equal(added.InstrumentId, Callback.Next(this.Callback.Deleted).InstrumentId);
            Assert.DoesNotContain(this.Client.FetchAllInstruments(), dto => dto.InstrumentId == added.InstrumentId);

            var unknown = Assert.Throws<FaultException<FailureFault>>(() => this.Client.DeleteInstrument(Guid.NewGuid()));
            Assert.Equal(ValidationFailureType.InvalidInstrumentId, Assert.Single(unknown.Detail.ValidationFailures).FailureType);
        }
    }
}
