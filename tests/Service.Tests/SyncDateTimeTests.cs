/*
 * Checks that syncing an instrument's clock with the PC works for only one instrument type. The
 * first instrument, added with its type, returns true and receives a DAT request and then a TIM
 * request. The second instrument, added with the other type, returns false.
 */
namespace EasyDirect.Tests.Service
{
    using EasyDirect.Common.Enums;
    using Xunit;

    [Collection("Service")]
    public class SyncDateTimeTests : ServiceTestBase
    {
        public SyncDateTimeTests(ServiceHostFixture service)
            : base(service)
        {
        }

        [Fact]
        public void OnlySevenDirectTakesThePcDateAndTime()
        {
            var sevenDirect = this.Instrument("SevenDirect SD20", "B5000001");
            var direct = this.AddInstrument(sevenDirect, PhInstrumentType.SevenDirect);
            Assert.True(this.Client.SyncDateTimeOfInstrument(direct.InstrumentId));
            // The pattern accepts either CRLF or LF between the two requests. DAT carries two
            // numbers and a four-digit one, and TIM carries three numbers.
            Assert.Matches(@"DAT \d+ \d+ \d{4}\r?\nTIM \d+ \d+ \d+", sevenDirect.Requests.ToString());

            var sevenCompact = this.Instrument("SevenCompact S220", "B5000002");
            var compact = this.AddInstrument(sevenCompact, PhInstrumentType.SevenCompact);
            Assert.False(this.Client.SyncDateTimeOfInstrument(compact.InstrumentId));
        }
    }
}
