// Test double of the two WCF contracts of the service, as the desktop app's proxies see them
// (011 EasyDirectpHServiceReference / EasyDirectpHStreamServiceReference): keeps what the
// jobs send and answers from in-memory data.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Serialization;
using EasyDirect.Common.Enums;
using EasyDirect.PH.ServiceContracts.DataContracts;
using EasyDirect.UI.PH.EasyDirectpHServiceReference;
using EasyDirect.UI.PH.EasyDirectpHStreamServiceReference;

namespace UI.Tests
{
    /// <summary>
    /// With Single instance mode and Multiple concurrency, one object serves every call when WCF
    /// hosts it, so all callers share these fields. Calls is synchronized, but Instruments and Data
    /// are plain lists.
    /// </summary>
    [System.ServiceModel.ServiceBehavior(InstanceContextMode = System.ServiceModel.InstanceContextMode.Single, ConcurrencyMode = System.ServiceModel.ConcurrencyMode.Multiple)]
    internal sealed class ServiceDouble : IEasyDirectpHService, IEasyDirectpHStreamService
    {
        /// <summary>
        /// FetchAllInstruments returns a copy of this list. UpdateInstrument removes every entry
        /// with the same InstrumentId and then appends the new one, so an updated instrument moves
        /// to the end of the list.
        /// </summary>
        public readonly List<InstrumentConfigurationDto> Instruments = new List<InstrumentConfigurationDto>();
        /// <summary>
        /// FetchInstrumentDataUsingFilters reads rows from this list and DeleteInstrumentData
        /// removes them. Only rows of type PhBaseInstrumentDataDto are ever returned.
        /// </summary>
        public readonly List<BaseInstrumentDataDto> Data = new List<BaseInstrumentDataDto>();
        /// <summary>
        /// Holds each operation name in call order. AddInstrument appends its instrument type, for
        /// example "AddInstrument SevenCompact", and the tests match that text exactly.
        /// </summary>
        public readonly SynchronizedCollection<string> Calls = new SynchronizedCollection<string>();
        /// <summary>
        /// GetInstrumentAutoExportConfiguration returns this object as it is, and
        /// SaveAutoExportConfiguration replaces it with the object passed in, so a test reads back
        /// exactly what was saved.
        /// </summary>
        public AutoExportConfigurationDto AutoExportConfiguration = new AutoExportConfigurationDto();
        /// <summary>
        /// These hold the last argument seen by their operation, and each call overwrites them.
        /// </summary>
        public FilterParameters LastFilter;
        public string LastCulture;
        public Guid[] LastDeletedIds;

        /// <summary>
        /// When this is set, FetchAllInstruments records the call and then throws this exception.
        /// It stays set until a test clears it, so every later fetch fails too.
        /// </summary>
        public Exception FetchFailure;
        public InstrumentConfigurationDto[] FetchAllInstruments() { Calls.Add("FetchAllInstruments"); if (FetchFailure != null) throw FetchFailure; return Instruments.ToArray(); }
        public void AddInstrument(InstrumentConfigurationDto dto, PhInstrumentType instrumentType) { Calls.Add("AddInstrument " + instrumentType); Instruments.Add(dto); }
        public void UpdateInstrument(InstrumentConfigurationDto dto) { Calls.Add("UpdateInstrument"); Instruments.RemoveAll(i => i.InstrumentId == dto.InstrumentId); Instruments.Add(dto); }
        public void DeleteInstrument(Guid instrumentId) { Calls.Add("DeleteInstrument"); Instruments.RemoveAll(i => i.InstrumentId == instrumentId); }
        public void ConnectInstrument(Guid instrumentId) { Calls.Add("ConnectInstrument"); }
        public void DisconnectInstrument(Guid instrumentId) { Calls.Add("DisconnectInstrument"); }
        public bool SyncDateTimeOfInstrument(Guid instrumentId) { Calls.Add("SyncDateTimeOfInstrument"); return true; }
        public void InstrumentConfirmation(InstrumentConfigurationDto dto, bool isConfirmed) { Calls.Add("InstrumentConfirmation"); }
        /// <summary>
        /// FetchUsbInstrumentsList returns this same array, not a copy.
        /// </summary>
        public DeviceInfo[] UsbDevices = new DeviceInfo[0];
        public DeviceInfo[] FetchUsbInstrumentsList() { Calls.Add("FetchUsbInstrumentsList"); return UsbDevices; }
        public void UpdateInstrumentData(BaseInstrumentDataDto data) { Calls.Add("UpdateInstrumentData"); }
        public void DeleteInstrumentData(Guid[] ids) { Calls.Add("DeleteInstrumentData"); LastDeletedIds = ids; Data.RemoveAll(d => ids.Contains(d.InstrumentDataId)); }
        public AutoExportConfigurationDto GetInstrumentAutoExportConfiguration(Guid instrumentId) { Calls.Add("GetInstrumentAutoExportConfiguration"); return AutoExportConfiguration; }
        public void SaveAutoExportConfiguration(AutoExportConfigurationDto dto) { Calls.Add("SaveAutoExportConfiguration"); AutoExportConfiguration = dto; }
        /// <summary>
        /// A folder counts as writable here only because the directory exists.
        /// </summary>
        public bool IsFolderWritableFromService(string filePath) { Calls.Add("IsFolderWritableFromService"); return Directory.Exists(filePath); }
        public AutoExportStatusDataDto FetchLatestAutoExportStatus() { Calls.Add("FetchLatestAutoExportStatus"); return new AutoExportStatusDataDto(); }
        public void SubscribeInstrumentConnectionChanged() { Calls.Add("SubscribeInstrumentConnectionChanged"); }
        public void UnSubscribeInstrumentConnectionChanged() { Calls.Add("UnSubscribeInstrumentConnectionChanged"); }
        public IEasyDirectpHServiceCallback Subscriber;
        /// <summary>
        /// Keeps the callback channel of the current WCF operation. Outside a WCF call,
        /// OperationContext.Current is null, so Subscriber becomes null.
        /// </summary>
        public void SubscribeInstrumentData(Guid instrumentId) { Calls.Add("SubscribeInstrumentData"); Subscriber = System.ServiceModel.OperationContext.Current?.GetCallbackChannel<IEasyDirectpHServiceCallback>(); }
        public void UnSubscribeInstrumentData(Guid instrumentId) { Calls.Add("UnSubscribeInstrumentData"); }
        public void ChangeLocalization(string cultureName) { Calls.Add("ChangeLocalization"); LastCulture = cultureName; }

        public Stream FetchInstrumentData(Guid instrumentId, MeasurementTypes measurementType, MeasurementModes measurementMode)
        {
            // Passes no date filters, so every row of that instrument, type and mode is returned.
            return FetchInstrumentDataUsingFilters(instrumentId, new FilterParameters { MeasurementType = measurementType, MeasurementMode = measurementMode });
        }

        /// <summary>Serializes the rows of the instrument, type and mode inside the date filter, as the service's stream does.</summary>
        public Stream FetchInstrumentDataUsingFilters(Guid instrumentId, FilterParameters filter)
        {
            // The call is recorded and the filter kept before any rows are read.
            Calls.Add("FetchInstrumentDataUsingFilters");
            LastFilter = filter;
            // Rows are matched on instrument, type and mode. A row then stays only if it lies
            // inside every BetweenDateTimeFilterParameter, bounds included. With a null or empty
            // filter list, All is true and no row is dropped. For example, a row at exactly the
            // ToDateTime of a filter is kept.
            IEnumerable<BaseInstrumentDataDto> rows = Data.OfType<PhBaseInstrumentDataDto>()
                .Where(d => d.InstrumentId == instrumentId && d.MeasurementType == filter.MeasurementType && d.MeasurementMode == filter.MeasurementMode)
                .Where(d => (filter.FilterParmeters ?? new BaseFilterParameter[0]).OfType<BetweenDateTimeFilterParameter>()
                    .All(f => d.MeasurementDateTime >= f.FromDateTime && d.MeasurementDateTime <= f.ToDateTime));
            // The derived DTO types are listed as extra types so XmlSerializer can write the
            // subclasses held in the base-typed collection. A row of a type not listed here would
            // make Serialize throw.
            var serializer = new XmlSerializer(typeof(ObservableCollection<BaseInstrumentDataDto>),
                new[] { typeof(PhBaseInstrumentDataDto), typeof(MeasurementInstrumentDataDto), typeof(CalibrationInstrumentDataDto), typeof(MultiMethodMeasurementDataDto), typeof(MultiMethodCalibrationDataDto), typeof(VerificationInstrumentDataDto) });
            var stream = new MemoryStream();
            serializer.Serialize(stream, new ObservableCollection<BaseInstrumentDataDto>(rows));
            // The stream is rewound so the caller reads the XML from the start.
            stream.Position = 0;
            return stream;
        }

        /// <summary>
        /// Each async member runs its synchronous partner inline and returns a finished task. An
        /// exception such as FetchFailure is therefore thrown at the call itself, not stored in the
        /// task.
        /// </summary>
        public Task<InstrumentConfigurationDto[]> FetchAllInstrumentsAsync() => Task.FromResult(FetchAllInstruments());
        public Task AddInstrumentAsync(InstrumentConfigurationDto dto, PhInstrumentType instrumentType) { AddInstrument(dto, instrumentType); return Task.CompletedTask; }
        public Task UpdateInstrumentAsync(InstrumentConfigurationDto dto) { UpdateInstrument(dto); return Task.CompletedTask; }
        public Task DeleteInstrumentAsync(Guid instrumentId) { DeleteInstrument(instrumentId); return Task.CompletedTask; }
        public Task ConnectInstrumentAsync(Guid instrumentId) { ConnectInstrument(instrumentId); return Task.CompletedTask; }
        public Task DisconnectInstrumentAsync(Guid instrumentId) { DisconnectInstrument(instrumentId); return Task.CompletedTask; }
        public Task<bool> SyncDateTimeOfInstrumentAsync(Guid instrumentId) => Task.FromResult(SyncDateTimeOfInstrument(instrumentId));
        public Task InstrumentConfirmationAsync(InstrumentConfigurationDto dto, bool isConfirmed) { InstrumentConfirmation(dto, isConfirmed); return Task.CompletedTask; }
        public Task<DeviceInfo[]> FetchUsbInstrumentsListAsync() => Task.FromResult(FetchUsbInstrumentsList());
        public Task UpdateInstrumentDataAsync(BaseInstrumentDataDto data) { UpdateInstrumentData(data); return Task.CompletedTask; }
        public Task DeleteInstrumentDataAsync(Guid[] ids) { DeleteInstrumentData(ids); return Task.CompletedTask; }
        public Task<AutoExportConfigurationDto> GetInstrumentAutoExportConfigurationAsync(Guid instrumentId) => Task.FromResult(GetInstrumentAutoExportConfiguration(instrumentId));
        public Task SaveAutoExportConfigurationAsync(AutoExportConfigurationDto dto) { SaveAutoExportConfiguration(dto); return Task.CompletedTask; }
        public Task<bool> IsFolderWritableFromServiceAsync(string filePath) => Task.FromResult(IsFolderWritableFromService(filePath));
        public Task<AutoExportStatusDataDto> FetchLatestAutoExportStatusAsync() => Task.FromResult(FetchLatestAutoExportStatus());
        public Task SubscribeInstrumentConnectionChangedAsync() { SubscribeInstrumentConnectionChanged(); return Task.CompletedTask; }
        public Task UnSubscribeInstrumentConnectionChangedAsync() { UnSubscribeInstrumentConnectionChanged(); return Task.CompletedTask; }
        public Task SubscribeInstrumentDataAsync(Guid instrumentId) { SubscribeInstrumentData(instrumentId); return Task.CompletedTask; }
        public Task UnSubscribeInstrumentDataAsync(Guid instrumentId) { UnSubscribeInstrumentData(instrumentId); return Task.CompletedTask; }
        public Task ChangeLocalizationAsync(string cultureName) { ChangeLocalization(cultureName); return Task.CompletedTask; }
        public Task<Stream> FetchInstrumentDataAsync(Guid instrumentId, MeasurementTypes measurementType, MeasurementModes measurementMode) => Task.FromResult(FetchInstrumentData(instrumentId, measurementType, measurementMode));
        public Task<Stream> FetchInstrumentDataUsingFiltersAsync(Guid instrumentId, FilterParameters filter) => Task.FromResult(FetchInstrumentDataUsingFilters(instrumentId, filter));
    }
}
