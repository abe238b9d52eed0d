/*
 * Checks that disconnect and connect requests reach the connection-changed subscribers. It also
 * checks that an instrument whose stored address now answers with another serial number does not
 * become connected.
 */
namespace EasyDirect.Tests.Service
{
    using System.Linq;
    using EasyDirect.Common.Enums;
    using Xunit;

    [Collection("Service")]
    public class ConnectionTests : ServiceTestBase
    {
        public ConnectionTests(ServiceHostFixture service)
            : base(service)
        {
        }

        [Fact]
        public void DisconnectAndConnectAreReportedToSubscribers()
        {
            var instrument = this.Instrument("SevenCompact S220", "B2000001");
            // Waits for the added callback and records the id, so the base class deletes the
            // instrument after the test.
            var added = this.AddInstrument(instrument, PhInstrumentType.SevenCompact);

            this.Client.DisconnectInstrument(added.InstrumentId);
            var disconnected = Callback.Next(this.Callback.ConnectionChanged);
            Assert.Equal(added.InstrumentId, disconnected.InstrumentId);
            Assert.Equal(ConnectionStates.DisConnected, disconnected.Details.CurrentConnectionState);

            this.Client.ConnectInstrument(added.InstrumentId);
            var connected = Callback.Next(this.Callback.ConnectionChanged);
            Assert.Equal(ConnectionStates.Disconnecting, connected.Details.CurrentConnectionState);
            Assert.Equal(ConnectionStates.Disconnecting, this.Client.FetchAllInstruments().Single(dto => dto.InstrumentId == added.InstrumentId).Details.CurrentConnectionState);
        }

        [Fact]
        public void ConnectingAnotherInstrumentOnTheSameLinkFailsVerification()
        {
            var instrument = this.Instrument("SevenCompact S220", "B2000002");
            var added = this.AddInstrument(instrument, PhInstrumentType.SevenCompact);
            this.Client.DisconnectInstrument(added.InstrumentId);
            // Disposing stops the listener and closes its stream, freeing the port for the
            // replacement.
            instrument.Dispose();

            // Another meter now answers on the stored address.
            var replacement = new FakeInstrument("SevenCompact S220", "B9999999", instrument.Port);
            try
            {
                this.Client.ConnectInstrument(added.InstrumentId);
                // The state is read right after the connect call, without waiting for a callback,
                // and must still be disconnected.
                Assert.Equal(ConnectionStates.DisConnected, this.Client.FetchAllInstruments().Single(dto => dto.InstrumentId == added.InstrumentId).Details.CurrentConnectionState);
            }
            finally
            {
                // Disposed in finally, so the port is released even when the assertion fails.
                replacement.Dispose();
            }
        }
    }
}
