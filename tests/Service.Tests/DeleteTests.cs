/*
 * Checks that deleting an instrument reports progress and a deleted callback, and removes the
 * instrument from the list.
 */
namespace EasyDirect.Tests.Service
{
    using System.Linq;
    using EasyDirect.Common.Enums;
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

            this.Client.DeleteInstrument(added.InstrumentId);

            // Progress callbacks arrive in any order, so this waits for the delete progress state
            // and discards the others.
            Callback.Next(this.Callback.Progress, progress => progress.Operation == Operations.DeleteInstrument && progress.ProgressState == ProgressStates.InstrumentDeleted);
            Assert.Equal(added.InstrumentId, Callback.Next(this.Callback.Deleted).InstrumentId);
            // ServiceTestBase later skips ids that are no longer listed, so this instrument is not
            // deleted twice.
            Assert.DoesNotContain(this.Client.FetchAllInstruments(), dto => dto.InstrumentId == added.InstrumentId);
        }
    }
}
