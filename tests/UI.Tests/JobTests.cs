/*
 * Drives the desktop app's WCFConsumer without a window against an in-memory contract double. It
 * checks that data fetches follow the filter saved in the user configuration, and that each
 * delimiter entry of the export window maps to its own character. It also checks that an
 * instrument type's available ports include only the USB devices matching that type. The class
 * joins the user-configuration collection so that filter changes to the shared singleton do not
 * race with other tests.
 */
using System;
using System.Linq;
using EasyDirect.Common.Enums;
using EasyDirect.PH.ServiceContracts.DataContracts;
using EasyDirect.UI.Common.Configuration;
using EasyDirect.UI.Common.Enums;
using EasyDirect.UI.CyreNia.Localization.Utility;
using EasyDirect.UI.PH.EasyDirectpHServiceReference;
using EasyDirect.UI.PH.ServiceProxy;
using EasyDirect.UI.PH.Utility;
using EasyDirect.UI.PH.ViewModel;
using Xunit;

namespace UI.Tests
{
    /// <summary>
    /// The jobs of the desktop app that run without a window, through WCFConsumer to the service's
    /// contract (the jobs started from the main window: WindowJobTests).
    /// </summary>
    [Collection("UsersConfiguration")]
    public class JobTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test starts with an empty double; the
        /// configuration singleton, by contrast, keeps its values between tests.
        /// </summary>
        private readonly ServiceDouble service = new ServiceDouble();
        private readonly WCFConsumer consumer;

        public JobTests()
        {
            // Moves the public folder into a temporary directory and confirms the licence check
            // refuses before any consumer is built.
            BehindLicenceCheck.Enter();
            consumer = new WCFConsumer(service, service);
        }

        private static MeasurementInstrumentDataDto Row(Guid instrumentId, DateTime at, MeasurementModes mode)
        {
            return new MeasurementInstrumentDataDto { InstrumentDataId = Guid.NewGuid(), InstrumentId = instrumentId, MeasurementDateTime = at, MeasurementType = MeasurementTypes.Measurement, MeasurementMode = mode };
        }

        /// <summary>
        /// Each case sees three rows: a pH row one minute old, a pH row five days old, and a
        /// conductivity row two minutes old. With a two-day window or Today, only the fresh pH row
        /// is expected. With no filter, two rows are expected, so the conductivity row must be
        /// dropped by the mode in every case.
        /// </summary>
        [Theory]
        [InlineData(FilterTypes.LastNumberOfDays, 1)]
        [InlineData(FilterTypes.Today, 1)]
        [InlineData(FilterTypes.None, 2)]
        public void TabDataIsFetchedThroughTheSavedFilter(FilterTypes filterType, int expectedRows)
        {
            var instrumentId = Guid.NewGuid();
            var recent = Row(instrumentId, DateTime.Now.AddMinutes(-1), MeasurementModes.Ph);
            service.Data.Add(recent);
            service.Data.Add(Row(instrumentId, DateTime.Now.AddDays(-5), MeasurementModes.Ph));
            service.Data.Add(Row(instrumentId, DateTime.Now.AddMinutes(-2), MeasurementModes.Conductivity));

            // What FilterViewModel.ApplyFilterCommand stores in the user configuration.
            var filterConfiguration = EasyDirectpHUsersConfiguration.Instance.FilterConfiguration;
            // Written straight to the singleton and never reset, so later tests in the collection
            // start with whichever filter ran last.
            filterConfiguration.FilterType = filterType;
            filterConfiguration.NumberOfDays = 2;
            var rows = consumer.FetchInstrumentData(instrumentId, MeasurementTypes.Measurement, MeasurementModes.Ph).ToList();

            Assert.Equal(expectedRows, rows.Count);
            Assert.Contains(rows, r => r.InstrumentDataId == recent.InstrumentDataId);
            Assert.All(rows, r => Assert.IsType<MeasurementInstrumentDataDto>(r));
        }

        [Fact]
        public void EachDelimiterTextOfTheExportWindowWritesItsOwnDelimiter()
        {
            var export = new ExportWindowViewModel(new DialogDouble());
            // What MeasurementViewModel hands the CSV exporter for the entry the user picks.
            var written = export.DelimiterTypesCollection.ToDictionary(d => d.Text, d => ((DelimiterTypes)d.Value).GetDescriptionString());

            // The dictionary is keyed by localized text, so ToDictionary would throw on a
            // duplicate key if two delimiter texts were equal.
            Assert.Equal("\t", written[export.Resources.Resource0514]);
            Assert.Equal(",", written[export.Resources.Resource0515]);
            Assert.Equal(";", written[export.Resources.Resource0516]);
        }

        [Fact]
        public void PortsOfAnInstrumentTypeAreItsOwnUsbDevices()
        {
            var usb = new[]
            {
                new DeviceInfo { InstrumentName = "SevenCompact S220", DevicePath = "usb1" },
                new DeviceInfo { InstrumentName = "SevenCompactDuo S213", DevicePath = "usb2" },
                new DeviceInfo { InstrumentName = "Pro2Go", DevicePath = "usb3" }
            };

            // Only the usb-prefixed paths are kept, so whatever other ports GetAvailablePorts adds
            // for the type are ignored.
            var compact = SupportedInstrumentsList.GetAvailablePorts(PhInstrumentType.SevenCompact, true, usb).Where(p => p.DevicePath.StartsWith("usb"));
            var duo = SupportedInstrumentsList.GetAvailablePorts(PhInstrumentType.SevenCompactDuo, true, usb).Where(p => p.DevicePath.StartsWith("usb"));

            // Each type must claim only its own device, although the second device's name begins
            // with the same text as the first's.
            Assert.Equal(new[] { "usb1" }, compact.Select(p => p.DevicePath));
            Assert.Equal(new[] { "usb2" }, duo.Select(p => p.DevicePath));
        }
    }
}
