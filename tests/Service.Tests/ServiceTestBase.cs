namespace EasyDirect.Tests.Service
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Linq;
    using System.Xml.Serialization;
    using EasyDirect.Common.Enums;
    using EasyDirect.PH.ServiceContracts.DataContracts;
    using EasyDirect.UI.PH.EasyDirectpHServiceReference;

    /// <summary>
    /// One client connected to the running service with its callback recorder; instruments added through
    /// it are deleted again at the end of the test (the service holds at most three).
    /// </summary>
    public abstract class ServiceTestBase : IDisposable
    {
        /// <summary>
        /// A pH measurement printout of a SevenCompact S220.
        /// </summary>
        internal static readonly string[] PhMeasurementPrintout =
        {
            "SevenCompact S220", "GLP", "05-Jan-2024", "10:30 PM", "Sample 2", "-45.6 mV", "25.0 °C MTC", "Manual EP",
            "InLab Redox", "B555", "SevenCompact S220", "B666", "User 2", string.Empty, "outside limits", "Cal. due in 3 days"
        };

        private readonly List<Guid> added = new List<Guid>();
        private readonly List<FakeInstrument> instruments = new List<FakeInstrument>();

        protected ServiceTestBase(ServiceHostFixture service)
        {
            this.Service = service;
            this.Callback = new Callback();
            this.Reconnect();
        }

        internal ServiceHostFixture Service { get; }

        internal Callback Callback { get; }

        internal EasyDirectpHServiceClient Client { get; private set; }

        /// <summary>
        /// Adds an instrument played by a fake on an Ethernet link and returns it as the service reports it.
        /// </summary>
        internal InstrumentConfigurationDto AddInstrument(FakeInstrument instrument, PhInstrumentType type)
        {
            this.Client.AddInstrument(EthernetConfiguration(instrument), type);
            var dto = Callback.Next(this.Callback.Added);
            this.added.Add(dto.InstrumentId);
            return dto;
        }

        /// <summary>
        /// Opens a new session with the service (after a restart the old one is gone).
        /// </summary>
        internal void Reconnect()
        {
            this.Client?.Abort();
            this.Client = ServiceHostFixture.CreateClient(this.Callback);
            this.Client.SubscribeInstrumentConnectionChanged();
        }

        internal FakeInstrument Instrument(string model, string serial)
        {
            var instrument = new FakeInstrument(model, serial);
            this.instruments.Add(instrument);
            return instrument;
        }

        internal FakeInstrument SerialInstrument(string model, string serial)
        {
            var instrument = new FakeInstrument(model, serial, this.Service.Folder);
            this.instruments.Add(instrument);
            return instrument;
        }

        internal static InstrumentConfigurationDto EthernetConfiguration(FakeInstrument instrument)
        {
            return new InstrumentConfigurationDto
            {
                InstrumentId = Guid.NewGuid(),
                ConnectionSettings = new EthernetSettingsDto { IpAddress = "127.0.0.1", Port = instrument.Port.ToString() },
                Details = new InstrumentDetailsDto()
            };
        }

        /// <summary>
        /// Reads a stream service answer as the desktop app does.
        /// </summary>
        internal static List<BaseInstrumentDataDto> ReadData(Stream stream)
        {
            var serializer = new XmlSerializer(typeof(ObservableCollection<BaseInstrumentDataDto>), new[]
            {
                typeof(PhBaseInstrumentDataDto), typeof(MeasurementInstrumentDataDto), typeof(CalibrationInstrumentDataDto),
                typeof(MultiMethodMeasurementDataDto), typeof(MultiMethodCalibrationDataDto), typeof(VerificationInstrumentDataDto)
            });
            using (stream)
            {
                return ((ObservableCollection<BaseInstrumentDataDto>)serializer.Deserialize(stream)).ToList();
            }
        }

        public void Dispose()
        {
            foreach (var id in this.added.Where(id => this.Client.FetchAllInstruments().Any(dto => dto.InstrumentId == id)))
            {
                this.Client.DeleteInstrument(id);
            }

            this.Client.UnSubscribeInstrumentConnectionChanged();
            // Mono's net.tcp duplex channel does not finish a graceful close; the session is dropped instead.
            this.Client.Abort();
            this.instruments.ForEach(instrument => instrument.Dispose());
        }
    }
}
