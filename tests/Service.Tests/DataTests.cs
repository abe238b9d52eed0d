/*
 * Checks that a printout sent by a fake instrument reaches its data subscribers as a parsed
 * measurement and is stored. The stored row can be fetched through the stream service with type,
 * mode and date-range filters, then edited and deleted. Each fetch opens a new stream client, and
 * ReadData deserializes its XML answer into the data types.
 */
namespace EasyDirect.Tests.Service
{
    using System;
    using System.Linq;
    using EasyDirect.Common.Enums;
    using EasyDirect.PH.ServiceContracts.DataContracts;
    using EasyDirect.UI.PH.EasyDirectpHStreamServiceReference;
    using Xunit;

    [Collection("Service")]
    public class DataTests : ServiceTestBase
    {
        public DataTests(ServiceHostFixture service)
            : base(service)
        {
        }

        [Fact]
        public void PrintoutIsStoredAndSentToTheInstrumentsSubscribers()
        {
            var instrument = this.Instrument("SevenCompact S220", "B3000001");
            var added = this.AddInstrument(instrument, PhInstrumentType.SevenCompact);
            // Subscribing this session makes the service deliver the instrument's data to the
            // callback's Data queue.
            this.Client.SubscribeInstrumentData(added.InstrumentId);

            // Writes each printout line, CR LF terminated, on the connection the service opened.
            instrument.Print(PhMeasurementPrintout);

            // The callback must carry exactly one item, of the measurement type, for this one
            // printout.
            var measurement = Assert.IsType<MeasurementInstrumentDataDto>(Assert.Single(Callback.Next(this.Callback.Data)));
            Assert.Equal(added.InstrumentId, measurement.InstrumentId);
            Assert.Equal("-45.6", measurement.Result);
            // The printout's measurement line holds both value and unit, which come back in
            // separate fields.
            Assert.Equal("mV", measurement.ResultUnit);
            // The serial matches what the fake returned to the serial-number request, not the
            // other serial numbers inside the printout.
            Assert.Equal("B3000001", measurement.InstrumentSerialNumber);
            // The printout's 12-hour time of 10:30 PM appears here as hour 22.
            Assert.Equal(new DateTime(2024, 1, 5, 22, 30, 0), measurement.MeasurementDateTime);
        }

        [Fact]
        public void StoredDataIsFetchedThroughTheStreamServiceWithFiltersAndDeleted()
        {
            var added = this.AddAndStoreMeasurement("B3000002");

            // A new stream client is created for each call because the streamed channel serves a
            // single request.
            var all = ReadData(ServiceHostFixture.Fetch().FetchInstrumentData(added.InstrumentId, MeasurementTypes.Measurement, MeasurementModes.Ph));
            var stored = Assert.IsType<MeasurementInstrumentDataDto>(Assert.Single(all));
            Assert.Equal("-45.6", stored.Result);

            // Only a range that includes the measurement's timestamp returns the row; the later
            // range returns none.
            var january = Filter(new DateTime(2024, 1, 1), new DateTime(2024, 1, 31));
            Assert.Single(ReadData(ServiceHostFixture.Fetch().FetchInstrumentDataUsingFilters(added.InstrumentId, january)));
            var february = Filter(new DateTime(2024, 2, 1), new DateTime(2024, 2, 29));
            Assert.Empty(ReadData(ServiceHostFixture.Fetch().FetchInstrumentDataUsingFilters(added.InstrumentId, february)));
            // Filtering by calibration type finds nothing, since only a measurement was stored.
            Assert.Empty(ReadData(ServiceHostFixture.Fetch().FetchInstrumentData(added.InstrumentId, MeasurementTypes.Calibration, MeasurementModes.Ph)));

            this.Client.DeleteInstrumentData(new[] { stored.InstrumentDataId });
            Assert.Empty(ReadData(ServiceHostFixture.Fetch().FetchInstrumentData(added.InstrumentId, MeasurementTypes.Measurement, MeasurementModes.Ph)));
        }

        [Fact]
        public void ChangedSampleIdAndCommentOfAStoredRowAreStored()
        {
            var added = this.AddAndStoreMeasurement("B3000003");
            var stored = (MeasurementInstrumentDataDto)Assert.Single(ReadData(ServiceHostFixture.Fetch().FetchInstrumentData(added.InstrumentId, MeasurementTypes.Measurement, MeasurementModes.Ph)));

            stored.SampleId = "Tank 7";
            stored.SampleComment = "rinsed";
            this.Client.UpdateInstrumentData(stored);

            var changed = Assert.IsType<MeasurementInstrumentDataDto>(Assert.Single(ReadData(ServiceHostFixture.Fetch().FetchInstrumentData(added.InstrumentId, MeasurementTypes.Measurement, MeasurementModes.Ph))));
            Assert.Equal("Tank 7", changed.SampleId);
            Assert.Equal("rinsed", changed.SampleComment);
            // The result stays as printed, since only the sample fields were changed.
            Assert.Equal("-45.6", changed.Result);
        }

        /// <summary>
        /// Adds an instrument that prints one measurement and waits until the service has received it.
        /// </summary>
        private InstrumentConfigurationDto AddAndStoreMeasurement(string serial)
        {
            var instrument = this.Instrument("SevenCompact S220", serial);
            var added = this.AddInstrument(instrument, PhInstrumentType.SevenCompact);
            this.Client.SubscribeInstrumentData(added.InstrumentId);
            instrument.Print(PhMeasurementPrintout);
            // The Data callback serves as the signal that the printout was processed before the
            // tests fetch stored rows.
            Callback.Next(this.Callback.Data);
            return added;
        }

        /// <summary>
        /// Builds pH measurement filter parameters holding one between-date-time filter on the
        /// MeasurementDateTime field, with both bounds passed as given.
        /// </summary>
        private static FilterParameters Filter(DateTime from, DateTime to)
        {
            return new FilterParameters
            {
                MeasurementMode = MeasurementModes.Ph,
                MeasurementType = MeasurementTypes.Measurement,
                FilterParmeters = new BaseFilterParameter[]
                {
                    new BetweenDateTimeFilterParameter { FieldName = "MeasurementDateTime", FromDateTime = from, ToDateTime = to, SelectedSelectionType = ParameterFilterSelectionTypes.BetweenDateTime }
                }
            };
        }
    }
}
