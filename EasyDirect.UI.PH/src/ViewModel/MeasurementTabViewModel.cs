/*
 * Holds the measurement records of one instrument tab and keeps them current. FetchData loads the
 * records for the tab's mode, adding the related CurveMeasurement, PRecipeMeasurement or
 * QMeasurement records where the mode calls for them, then replaces Measurements and rebuilds
 * TreeDataSource over it. Live records arrive through the consumer's DataReceivedEvent, subscribed
 * in the constructor and removed in Cleanup. Each live record waits on the FetchDataDone signal,
 * which FetchData resets and sets, so it is not added while a fetch is replacing the collection.
 * Selection, export and print all work on ids read from the selected tree rows, widened by the
 * rows linked to them.
 */
namespace EasyDirect.UI.PH.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;

    using DevExpress.Data;
    using EasyDirect.Common.Enums;
    using EasyDirect.Common.Exceptions;
    using EasyDirect.Common.SanityChecks;
    using EasyDirect.PH.Export.EventArguments;
    using EasyDirect.PH.Export.Exporter;
    using EasyDirect.PH.ServiceContracts.DataContracts;
    using EasyDirect.UI.PH.EventArguments;
    using EasyDirect.UI.PH.ServiceProxy;
    using EasyDirect.UI.PH.Utility;

    public class MeasurementTabViewModel : BaseTabViewModal
    {
        /// <summary>
        /// Kept so that Cleanup can detach the same handler the constructor attached.
        /// </summary>
        private readonly IWCFConsumer wcfConsumer;

        private Visibility intervalDataVisibility;
        private RealTimeSource treeDataSource;

        public MeasurementTabViewModel(
            int headerTextResourceId,
            MeasurementModes measurementMode,
            PhInstrumentType instrumentType,
            IWCFConsumer wcfConsumer,
            InstrumentConfigurationDto instrumentConfig)
            : base(headerTextResourceId, measurementMode, instrumentType, instrumentConfig, MeasurementTypes.Measurement)
        {
            ContractChecks.Requires<EasyDirectFatalException>(measurementMode != MeasurementModes.None, "measurementMode is none");
            ContractChecks.Requires<EasyDirectFatalException>(wcfConsumer != null, "wcfConsumer is null");
            ContractChecks.Requires<EasyDirectFatalException>(instrumentConfig != null, "instrumentConfig is null");

            this.IntervalDataVisibility = Visibility.Collapsed;

            // Only wide screens change PanelOrientation; on other screens it is left as it is.
            if (ScreenResolution.IsWideScreen)
            {
                this.PanelOrientation = Orientation.Horizontal;
            }

            // An empty collection until the first FetchData, so handlers or exports that run
            // earlier do not meet a null Measurements.
            this.Measurements = new ObservableCollection<MeasurementInstrumentDataDto>();

            this.wcfConsumer = wcfConsumer;
            this.wcfConsumer.DataReceivedEvent += this.OnDataReceivedEvent;
        }

        public Visibility IntervalDataVisibility
        {
            get
            {
                return this.intervalDataVisibility;
            }

            set
            {
                this.intervalDataVisibility = value;
                this.OnPropertyChanged("IntervalDataVisibility");
            }
        }

        /// <summary>
        /// The setter raises no change notification. The collection that FetchData creates reaches
        /// the tree through the new TreeDataSource, which does notify.
        /// </summary>
        public ObservableCollection<MeasurementInstrumentDataDto> Measurements { get; set; }

        public RealTimeSource TreeDataSource
        {
            get
            {
                return this.treeDataSource;
            }

            set
            {
                this.treeDataSource = value;
                this.OnPropertyChanged("TreeDataSource");
            }
        }

        public override void Cleanup()
        {
            // Without this, the consumer's event would keep a reference to the tab and keep
            // delivering records to it after cleanup.
            this.wcfConsumer.DataReceivedEvent -= this.OnDataReceivedEvent;
            base.Cleanup();
        }

        public sealed override void FetchData(IWCFConsumer wcfConsumer)
        {
            // Reset first so that OnDataReceivedEvent blocks while the collection is rebuilt; the
            // finally block sets the signal again even if a service call or a cast throws.
            this.FetchDataDone.Reset();
            try
            {
                var measurementInstrumentData = new List<MeasurementInstrumentDataDto>();

                var instrumentDatas = wcfConsumer.FetchInstrumentData(this.InstrumentId, this.MeasurementType, this.MeasurementMode);
                var baseInstrumentDataDtos = instrumentDatas as BaseInstrumentDataDto[] ?? instrumentDatas.ToArray();
                if (baseInstrumentDataDtos.Any())
                {
                    // Cast throws InvalidCastException if any record is not a
                    // MeasurementInstrumentDataDto.
                    measurementInstrumentData.AddRange(baseInstrumentDataDtos.Cast<MeasurementInstrumentDataDto>());
                }

                // Example: a CurveMeasurement tab makes three calls, for CurveMeasurement,
                // PRecipeMeasurement and QMeasurement. A PRecipeMeasurement tab makes two, for
                // PRecipeMeasurement and CurveMeasurement, and any other mode makes only the first
                // call.
                if (this.MeasurementMode == MeasurementModes.CurveMeasurement)
                {
                    instrumentDatas = wcfConsumer.FetchInstrumentData(this.InstrumentId, this.MeasurementType, MeasurementModes.PRecipeMeasurement);
                    var measurementInstrumentDataDtos = instrumentDatas as BaseInstrumentDataDto[] ?? instrumentDatas.ToArray();
                    if (measurementInstrumentDataDtos.Any())
                    {
                        measurementInstrumentData.AddRange(measurementInstrumentDataDtos.Cast<MeasurementInstrumentDataDto>());
                    }

                    instrumentDatas = wcfConsumer.FetchInstrumentData(this.InstrumentId, this.MeasurementType, MeasurementModes.QMeasurement);
                    measurementInstrumentDataDtos = instrumentDatas as BaseInstrumentDataDto[] ?? instrumentDatas.ToArray();
                    if (measurementInstrumentDataDtos.Any())
                    {
                        measurementInstrumentData.AddRange(measurementInstrumentDataDtos.Cast<MeasurementInstrumentDataDto>());
                    }
                }
                else if (this.MeasurementMode == MeasurementModes.PRecipeMeasurement)
                {
                    instrumentDatas = wcfConsumer.FetchInstrumentData(this.InstrumentId, this.MeasurementType, MeasurementModes.CurveMeasurement);
                    var measurementInstrumentDataDtos = instrumentDatas as BaseInstrumentDataDto[] ?? instrumentDatas.ToArray();
                    if (measurementInstrumentDataDtos.Any())
                    {
                        measurementInstrumentData.AddRange(measurementInstrumentDataDtos.Cast<MeasurementInstrumentDataDto>());
                    }
                }

                // A new collection rather than a refill, so if a call above throws, the previous
                // records stay in place.
                this.Measurements = new ObservableCollection<MeasurementInstrumentDataDto>(measurementInstrumentData);

                // The old RealTimeSource is disposed before it is replaced; on the first fetch it
                // is still null.
                this.TreeDataSource?.Dispose();
                this.TreeDataSource = new RealTimeSource { DataSource = this.Measurements };

            }
            finally
            {
                this.FetchDataDone.Set();
            }
        }

        /// <summary>
        /// Collects the InstrumentDataId of every selected tree row, then adds each measurement
        /// whose ChildInstrumentDataId equals one of them. Example: selecting A, where B has
        /// ChildInstrumentDataId A, gives [A, B]. Selecting both A and B first gives [A, B, B],
        /// which Distinct reduces to [A, B].
        /// </summary>
        public override List<Guid> GetSelectedInstrumentDataIds()
        {
            var guids = new List<Guid>();
            var instrumentDataIds = new List<Guid>();

            foreach (var treeSelectedItem in this.SelectedTreeItems)
            {
                // Only RealTimeProxyForObject rows are read; other selected items and rows with
                // empty Content are skipped.
                if (treeSelectedItem is RealTimeProxyForObject item)
                {
                    var dict = item.Content;

                    if (dict != null && dict.Any())
                    {
                        // First throws InvalidOperationException when the row has no
                        // InstrumentDataId property, and the cast throws when its value is not a
                        // Guid.
                        var instrumentDataId = dict.First(x => x.Key.Name == "InstrumentDataId");
                        instrumentDataIds.Add((Guid)instrumentDataId.Value);
                    }
                }
            }

            foreach (var dataId in instrumentDataIds)
            {
                // Only one level is followed, so rows linked to an added child are not added.
                var childData = this.Measurements.ToList().Where(x => x.ChildInstrumentDataId == dataId);
                guids.AddRange(childData.Select(data => data.InstrumentDataId).ToList());
            }

            if (guids.Any())
            {
                instrumentDataIds.AddRange(guids);
            }

            return instrumentDataIds.Distinct().ToList();
        }

        /// <summary>
        /// Exports either the selected rows with their linked rows or all of Measurements, using
        /// the visible columns and the current sort direction. Each call creates its own exporter
        /// and subscribes it to ExportProgressChanged.
        /// </summary>
        public override void ExportToCsv(string filePath, string delimiterType, string tabheaderText, bool boolPrintSelectedRows)
        {
            var columnFilters = this.GetVisibleFieldPhraseMap();
            var sortAscending = this.IsSortedAscending();

            var csvFileExporter = new CsvFileExporter(delimiterType);
            csvFileExporter.ExportProgressChanged += this.ExportProgressChanged;
            csvFileExporter.CreateCsvDocument(
                (boolPrintSelectedRows ? this.GetInstrumentDatasForPrint() : this.Measurements).Cast<PhBaseInstrumentDataDto>().ToList(),
                filePath,
                columnFilters,
                sortAscending);
        }

        /// <summary>
        /// Uses the same row choice, columns and sort as ExportToCsv, written through
        /// ExcelFileExporter.
        /// </summary>
        public override void ExportToExcel(string filePath, string tabheaderText, bool boolPrintSelectedRows)
        {
            var columnFilters = this.GetVisibleFieldPhraseMap();

            var sortAscending = this.IsSortedAscending();

            var excelFileExporter = new ExcelFileExporter();
            excelFileExporter.ExportProgressChanged += this.ExportProgressChanged;
            excelFileExporter.CreateExcelDocument(
                (boolPrintSelectedRows ? this.GetInstrumentDatasForPrint() : this.Measurements).Cast<PhBaseInstrumentDataDto>().ToList(),
                filePath,
                columnFilters,
                sortAscending);
        }

        /// <summary>
        /// The result follows the order of Measurements, not the selection order, and ids with no
        /// matching record drop out.
        /// </summary>
        public override IEnumerable<BaseInstrumentDataDto> GetInstrumentDatasForPrint()
        {
            var selectedGuids = this.GetSelectedInstrumentDataIds();

            return this.Measurements.Where(data => selectedGuids.Contains(data.InstrumentDataId)).ToList();
        }

        /// <summary>
        /// Ids with no matching record are ignored, and for each id only the first matching record
        /// is removed.
        /// </summary>
        public override void RemoveDeletedInstrumentData(List<Guid> instrumentDataIds)
        {
            foreach (var dataId in instrumentDataIds)
            {
                var measurementInstrumentDataDto = this.Measurements.FirstOrDefault(data => data.InstrumentDataId == dataId);
                if (measurementInstrumentDataDto != null)
                {
                    this.Measurements.Remove(measurementInstrumentDataDto);
                }
            }
        }

        /// <summary>
        /// Handles each incoming record on its own. It is cast to PhBaseInstrumentDataDto, which
        /// throws for other types, then filtered by instrument, type and mode before it is added on
        /// the UI thread.
        /// </summary>
        private void OnDataReceivedEvent(object sender, InstrumentPhDataEventArgs e)
        {
            foreach (var instrumentDataDto in e.InstrumentPhDataDto)
            {
                var phBaseInstrumentDataDto = (PhBaseInstrumentDataDto)instrumentDataDto;

                var isCorrectMeasurementMode = phBaseInstrumentDataDto.MeasurementMode.Equals(this.MeasurementMode);
                // CurveMeasurement and PRecipeMeasurement tabs accept records of CurveMeasurement,
                // PRecipeMeasurement and QMeasurement; every other tab accepts only its own mode.
                if (this.MeasurementMode.Equals(MeasurementModes.CurveMeasurement) || this.MeasurementMode.Equals(MeasurementModes.PRecipeMeasurement))
                {
                    isCorrectMeasurementMode =
                        phBaseInstrumentDataDto.MeasurementMode.Equals(MeasurementModes.CurveMeasurement) ||
                        phBaseInstrumentDataDto.MeasurementMode.Equals(MeasurementModes.PRecipeMeasurement) ||
                        phBaseInstrumentDataDto.MeasurementMode.Equals(MeasurementModes.QMeasurement);
                }

                // We put a delay in data received event so that it does not happen before fetching of intvl/meas/single data
                System.Threading.Thread.Sleep(1);
                // The result of Wait is ignored, so after 30 seconds without the signal the record
                // is processed anyway. Once the signal is set, the wait returns at once for the
                // remaining records.
                this.FetchDataDone.Wait(TimeSpan.FromSeconds(30));

                // A tab whose InstrumentId is Guid.Empty accepts records from any instrument.
                if ((instrumentDataDto.InstrumentId == this.InstrumentId ||
                    this.InstrumentId == Guid.Empty) &&
                    phBaseInstrumentDataDto.MeasurementType == MeasurementTypes.Measurement &&
                    isCorrectMeasurementMode)
                {
                    // Cast before the dispatcher call; it throws when a record that passed the
                    // filter is not a MeasurementInstrumentDataDto.
                    var measurmentDTO = (MeasurementInstrumentDataDto)instrumentDataDto;
                    // The check and the add run together on the UI thread, and Invoke is
                    // synchronous, so the next record's duplicate check sees this add.
                    UI.Common.Helper.DispatcherHelper.UIDispatcher.Invoke(() =>
                    {
                        // The same check also skips records that FetchData has already loaded.
                        if (!this.Measurements.Any(dto => dto.InstrumentDataId.Equals(instrumentDataDto.InstrumentDataId)))
                        {
                            this.Measurements.Add(measurmentDTO);
                        }
                    });
                }
            }
        }
    }
}
