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
            this.Client.SubscribeInstrumentData(added.InstrumentId);

            instrument.Print(PhMeasurementPrintout);

            var measurement = Assert.IsType<MeasurementInstrumentDataDto>(Assert.Single(Callback.Next(this.Callback.Data)));
            Assert.Equal(added.InstrumentId, measurement.InstrumentId);
            Assert.Equal("-45.6", measurement.Result);
            Assert.Equal("mV", measurement.ResultUnit);
            Assert.Equal("B3000001", measurement.InstrumentSerialNumber);
            Assert.Equal(new DateTime(2024, 1, 5, 22, 30, 0), measurement.MeasurementDateTime);
        }

        [Fact]
        public void StoredDataIsFetchedThroughTheStreamServiceWithFiltersAndDeleted()
        {
            var instrument = this.Instrument("SevenCompact S220", "B3000002");
            var added = this.AddInstrument(instrument, PhInstrumentType.SevenCompact);
            this.Client.SubscribeInstrumentData(added.InstrumentId);
            instrument.Print(PhMeasurementPrintout);
            Callback.Next(this.Callback.Data);

            var all = ReadData(ServiceHostFixture.Fetch().FetchInstrumentData(added.InstrumentId, MeasurementTypes.Measurement, MeasurementModes.Ph));
            var stored = Assert.IsType<MeasurementInstrumentDataDto>(Assert.Single(all));
            Assert.Equal("-45.6", stored.Result);

            var january = Filter(new DateTime(2024, 1, 1), new DateTime(2024, 1, 31));
            Assert.Single(ReadData(ServiceHostFixture.Fetch().FetchInstrumentDataUsingFilters(added.InstrumentId, january)));
            var february = Filter(new DateTime(2024, 2, 1), new DateTime(2024, 2, 29));
            Assert.Empty(ReadData(ServiceHostFixture.Fetch().FetchInstrumentDataUsingFilters(added.InstrumentId, february)));
            Assert.Empty(ReadData(ServiceHostFixture.Fetch().FetchInstrumentData(added.InstrumentId, MeasurementTypes.Calibration, MeasurementModes.Ph)));

            this.Client.DeleteInstrumentData(new[] { stored.InstrumentDataId });
            Assert.Empty(ReadData(ServiceHostFixture.Fetch().FetchInstrumentData(added.InstrumentId, MeasurementTypes.Measurement, MeasurementModes.Ph)));
        }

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
