/*
 * Backs a calibration results tab: it loads calibration records for one instrument through the WCF
 * consumer, keeps them in Calibrations and exposes them to a tree grid through a RealTimeSource.
 * Records from related measurement modes are merged in, and records of other types are turned into
 * MultiMethodCalibrationDataDto objects by a JSON round trip. Selecting a tree row raises
 * SelectedTreeItems, which builds the buffer graph from the records linked to that row. Records
 * pushed live by the consumer are filtered and added on the dispatcher once any running fetch has
 * finished. Exports and printing reuse the same selection logic, which also pulls in linked child
 * records.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Data;
using EasyDirect.Common.Enums;
using EasyDirect.Common.SanityChecks;
using EasyDirect.Common.Exceptions;
using EasyDirect.PH.ServiceContracts.DataContracts;
using EasyDirect.PH.Export.EventArguments;
using EasyDirect.PH.Export.Exporter;
using EasyDirect.UI.PH.EventArguments;
using EasyDirect.UI.PH.ServiceProxy;
using EasyDirect.UI.PH.Utility;
using Newtonsoft.Json;

namespace EasyDirect.UI.PH.ViewModel
{
    public class MultiMethodCalibrationTabViewModel : BaseTabViewModal
    {
        private readonly IWCFConsumer wcfConsumer;
        private ObservableCollection<MultiMethodCalibrationDataDto> bufferValueSet;
        private ObservableCollection<BufferValueSets> graphBufferValueSet;
        private Visibility graphVisibility;
        private bool issegmentedGraph;
        /// <summary>
        /// Wraps Calibrations for the tree grid; each fetch disposes the old instance and replaces
        /// it.
        /// </summary>
        private RealTimeSource treeDataSource;

        public MultiMethodCalibrationTabViewModel(int headerTextResourceId, MeasurementModes measurementMode, PhInstrumentType instrumentType, IWCFConsumer wcfConsumer, InstrumentConfigurationDto instrumentConfig)
            : base(headerTextResourceId, measurementMode, instrumentType, instrumentConfig, MeasurementTypes.Calibration)
        {
            ContractChecks.Requires<EasyDirectFatalException>(measurementMode != MeasurementModes.None, "measurementMode is none");
            ContractChecks.Requires<EasyDirectFatalException>(wcfConsumer != null, "wcfConsumer is null");
            ContractChecks.Requires<EasyDirectFatalException>(instrumentConfig != null, "instrumentConfig is null");
            GraphVisibility = Visibility.Collapsed;
            if (ScreenResolution.IsWideScreen)
            {
                PanelOrientation = Orientation.Horizontal;
            }
            Calibrations = new ObservableCollection<MultiMethodCalibrationDataDto>();
            BufferValueSet = new ObservableCollection<MultiMethodCalibrationDataDto>();
            GraphBufferValueSet = new ObservableCollection<BufferValueSets>();
            // The view model listens to its own property changes so that a change of tree
            // selection can rebuild the graph.
            PropertyChanged += OnPropertyChanged;
            this.wcfConsumer = wcfConsumer;
            // Live records arrive through this event until Cleanup unsubscribes it.
            this.wcfConsumer.DataReceivedEvent += OnDataReceivedEvent;
        }

        public ObservableCollection<MultiMethodCalibrationDataDto> Calibrations { get; set; }

        public RealTimeSource TreeDataSource
        {
            get
            {
                return treeDataSource;
            }
            set
            {
                treeDataSource = value;
                OnPropertyChanged("TreeDataSource");
            }
        }

        public ObservableCollection<MultiMethodCalibrationDataDto> BufferValueSet
        {
            get
            {
                return bufferValueSet;
            }
            set
            {
                bufferValueSet = value;
                OnPropertyChanged("BufferValueSet");
            }
        }

        public ObservableCollection<BufferValueSets> GraphBufferValueSet
        {
            get
            {
                return graphBufferValueSet;
            }
            set
            {
                graphBufferValueSet = value;
                OnPropertyChanged("GraphBufferValueSet");
            }
        }

        public Visibility GraphVisibility
        {
            get
            {
                return graphVisibility;
            }
            set
            {
                graphVisibility = value;
                OnPropertyChanged("GraphVisibility");
            }
        }

        public bool IsSegmentedGraph
        {
            get
            {
                return issegmentedGraph;
            }
            set
            {
                issegmentedGraph = value;
                OnPropertyChanged("IsSegmentedGraph");
            }
        }

        public override void Cleanup()
        {
            // Unsubscribes first so the consumer no longer calls into this tab after it is closed.
            wcfConsumer.DataReceivedEvent -= OnDataReceivedEvent;
            base.Cleanup();
        }

        public sealed override void FetchData(IWCFConsumer wcfConsumer)
        {
            // The reset makes OnDataReceivedEvent wait while this fetch is rebuilding
            // Calibrations; the finally block sets it again even if a call throws.
            FetchDataDone.Reset();
            try
            {
                var resData = new List<MultiMethodCalibrationDataDto>();
                var instrumentdata = wcfConsumer.FetchInstrumentData(InstrumentId, MeasurementType, MeasurementMode);
                // Materialising once avoids enumerating the service result twice, once for Any and
                // once for Select.
                var baseInstrumentDataDtos = instrumentdata as BaseInstrumentDataDto[] ?? instrumentdata.ToArray();
                if (baseInstrumentDataDtos.Any()) resData.AddRange(baseInstrumentDataDtos.Select(CastToMultiCalibrationDataDto()));
                // A Selective tab also loads Automatic and Manual records, an Automatic tab also
                // loads Selective records, and any other mode loads only its own records.
                if (MeasurementMode == MeasurementModes.Selective)
                {
                    instrumentdata = wcfConsumer.FetchInstrumentData(InstrumentId, MeasurementType, MeasurementModes.Automatic);
                    var instrumentDataDtos = instrumentdata as BaseInstrumentDataDto[] ?? instrumentdata.ToArray();
                    if (instrumentDataDtos.Any())
                    {
                        resData.AddRange(instrumentDataDtos.Select(CastToMultiCalibrationDataDto()));
                    }
                    instrumentdata = wcfConsumer.FetchInstrumentData(InstrumentId, MeasurementType, MeasurementModes.Manual);
                    instrumentDataDtos = instrumentdata as BaseInstrumentDataDto[] ?? instrumentdata.ToArray();
                    if (instrumentDataDtos.Any())
                    {
                        resData.AddRange(instrumentDataDtos.Select(CastToMultiCalibrationDataDto()));
                    }
                }
                else if (MeasurementMode == MeasurementModes.Automatic)
                {
                    instrumentdata = wcfConsumer.FetchInstrumentData(InstrumentId, MeasurementType, MeasurementModes.Selective);
                    var instrumentDataDtos = instrumentdata as BaseInstrumentDataDto[] ?? instrumentdata.ToArray();
                    if (instrumentDataDtos.Any())
                    {
                        resData.AddRange(instrumentDataDtos.Select(CastToMultiCalibrationDataDto()));
                    }
                }
                // Calibrations is replaced rather than refilled, and its setter raises no
                // notification, so the new TreeDataSource assignment is what updates the bound
                // view.
                Calibrations = new ObservableCollection<MultiMethodCalibrationDataDto>(resData);
                TreeDataSource?.Dispose();
                TreeDataSource = new RealTimeSource { DataSource = Calibrations };
            }
            finally
            {
                FetchDataDone.Set();
            }
        }

        /// <summary>
        /// The returned function keeps an existing MultiMethodCalibrationDataDto as the same
        /// object; any other record is serialised and read back, so only the public members whose
        /// names match are copied into a new object.
        /// </summary>
        private Func<BaseInstrumentDataDto, MultiMethodCalibrationDataDto> CastToMultiCalibrationDataDto()
        {
            return dto =>
            {
                var multiDto = dto as MultiMethodCalibrationDataDto;
                if (multiDto != null)
                {
                    return multiDto;
                }
                var castedDto = JsonConvert.DeserializeObject<MultiMethodCalibrationDataDto>(JsonConvert.SerializeObject(dto));
                // Marks records converted from another type, as opposed to ones that already were
                // multi-method records.
                castedDto.IsMultiMethodCalibrationDto = false;
                return castedDto;
            };
        }

        public override List<Guid> GetSelectedInstrumentDataIds()
        {
            List<Guid> techniqueDataIds = new List<Guid>();
            List<Guid> selectedInstrumentDataIds = new List<Guid>();
            foreach (var selectedTreeItem in SelectedTreeItems)
            {
                // Tree rows that are not RealTimeProxyForObject, or whose Content is null or
                // empty, are skipped.
                if (!(selectedTreeItem is RealTimeProxyForObject temp)) continue;

                var dictContent = temp.Content;
                if (dictContent == null || !dictContent.Any())
                {
                    continue;
                }
                // First throws if the row has no InstrumentDataId entry.
                var content = dictContent.First(n => n.Key.Name == "InstrumentDataId");
                var dataId = (Guid)content.Value;
                selectedInstrumentDataIds.Add(dataId);
            }
            // Adds every record that points to a selected row through ChildInstrumentDataId;
            // selecting A, with B and C linked to A, gives A, B and C.
            foreach (var dataId in selectedInstrumentDataIds)
            {
                var childData = Calibrations.ToList().Where(x => x.ChildInstrumentDataId == dataId);
                techniqueDataIds.AddRange(childData.Select(data => data.InstrumentDataId).ToList());
            }
            if (techniqueDataIds.Any())
            {
                selectedInstrumentDataIds.AddRange(techniqueDataIds);
            }
            // Distinct removes ids added twice, for example when B was also selected by itself.
            return selectedInstrumentDataIds.Distinct().ToList();
        }

        public override void ExportToCsv(string filePath, string delimiterType, string tabheaderText, bool boolPrintSelectedRows)
        {
            var fieldPhraseMap = GetVisibleFieldPhraseMap();
            var sortedAsc = IsSortedAscending();
            var exporter = new CsvFileExporter(delimiterType);
            exporter.ExportProgressChanged += ExportProgressChanged;
            // Exports only the selected rows and their linked records when asked, otherwise every
            // loaded record.
            var instrumentDatas = boolPrintSelectedRows ? GetInstrumentDatasForPrint() : Calibrations;
            // Cast needs each record to be a PhBaseInstrumentDataDto, or enumeration throws.
            exporter.CreateCsvDocument(instrumentDatas.Cast<PhBaseInstrumentDataDto>().ToList(), filePath, fieldPhraseMap,
                sortedAsc);
        }

        public override void ExportToExcel(string filePath, string tabheaderText, bool boolPrintSelectedRows)
        {
            var fieldPhraseMap = GetVisibleFieldPhraseMap();
            var sortedAsc = IsSortedAscending();
            var exporter = new ExcelFileExporter();
            exporter.ExportProgressChanged += ExportProgressChanged;
            // Uses the same record choice and field map as the CSV export.
            var instrumentDatas = boolPrintSelectedRows ? GetInstrumentDatasForPrint() : Calibrations;
            exporter.CreateExcelDocument(instrumentDatas.Cast<PhBaseInstrumentDataDto>().ToList(), filePath,
                fieldPhraseMap,
                sortedAsc);
        }
        
        public override IEnumerable<BaseInstrumentDataDto> GetInstrumentDatasForPrint()
        {
            var selectedGuids = GetSelectedInstrumentDataIds();
            // The result keeps the order of Calibrations, not the order of selection.
            return Calibrations.Where(data => selectedGuids.Contains(data.InstrumentDataId)).ToList();
        }

        public override void RemoveDeletedInstrumentData(List<Guid> instrumentDataIds)
        {
            // Ids with no loaded record are ignored, and only the first record matching each id is
            // removed.
            foreach (var dataId in instrumentDataIds)
            {
                var calibrationDataDto =
                    Calibrations.FirstOrDefault(data => data.InstrumentDataId == dataId);
                if (calibrationDataDto != null)
                {
                    Calibrations.Remove(calibrationDataDto);
                }
            }
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // The name check matters because the setters below raise PropertyChanged on this same
            // handler; without it, setting BufferValueSet would re-enter this code.
            if (string.Compare(args.PropertyName, "SelectedTreeItems", StringComparison.Ordinal) == 0)
            {
                // Only the first selected item drives the graph; when no usable item is found, the
                // graph is collapsed.
                if (!(SelectedTreeItems.FirstOrDefault() is RealTimeProxyForObject temp))
                {
                    GraphVisibility = Visibility.Collapsed;
                    return;
                }
                var dictContent = temp.Content;
                if (dictContent == null || !dictContent.Any())
                {
                    GraphVisibility = Visibility.Collapsed;
                    return;
                }
                var content = dictContent.First(n => n.Key.Name == "InstrumentDataId");
                var instrumentDataId = (Guid) content.Value;
                var firstItem = Calibrations.FirstOrDefault(dto => dto.InstrumentDataId == instrumentDataId);
                if (firstItem == null)
                {
                    GraphVisibility = Visibility.Collapsed;
                    return;
                }
                // The buffer points are the records that refer to the selected record through
                // ChildInstrumentDataId, not the selected record itself.
                BufferValueSet = new ObservableCollection<MultiMethodCalibrationDataDto>(
                    Calibrations.Where(dto => (dto).ChildInstrumentDataId == firstItem.InstrumentDataId));
                var bufferValueSetDetail = bufferValueSet.Select(bufferValueSetDto => new BufferValueSets(
                    bufferValueSetDto.BufferStandardValue, bufferValueSetDto.BufferStandardUnit,
                    bufferValueSetDto.CellConstanstResultmV,
                    bufferValueSetDto.CellConstanstResultmVUnit)).ToList();
                // A record with no linked records has nothing to plot, so the graph stays hidden.
                if (!bufferValueSetDetail.Any())
                {
                    GraphVisibility = Visibility.Collapsed;
                    return;
                }
                // The segmented style is used only when CalibrationMode is exactly "Segmented",
                // compared case-sensitively; null counts as not segmented.
                IsSegmentedGraph = firstItem.CalibrationMode != null && firstItem.CalibrationMode.Equals("Segmented", StringComparison.Ordinal);
                // Axis titles come from the first point's units, so all points are taken to share
                // those units.
                XaxisTitle = bufferValueSetDetail.First().BufferStandardUnit;
                YaxisTitle = bufferValueSetDetail.First().CellConstanstResultmVUnit;
                GraphBufferValueSet = new ObservableCollection<BufferValueSets>(bufferValueSetDetail);
                GraphVisibility = Visibility.Visible;
            }
        }

        private void OnDataReceivedEvent(object sender, InstrumentPhDataEventArgs e)
        {
            foreach (var phDataDto in e.InstrumentPhDataDto)
            {
                // The cast throws if a pushed record is not a PhBaseInstrumentDataDto.
                var instrumentDataDto = (PhBaseInstrumentDataDto) phDataDto;
                var measurementModeMatched = instrumentDataDto.MeasurementMode.Equals(MeasurementMode);
                // For Selective and Automatic tabs, a record in any of the Selective, Automatic or
                // Manual modes is accepted; other tabs need an exact mode match.
                if (MeasurementMode.Equals(MeasurementModes.Selective) || MeasurementMode.Equals(MeasurementModes.Automatic))
                {
                    measurementModeMatched =
                        instrumentDataDto.MeasurementMode.Equals(MeasurementModes.Selective) ||
                        instrumentDataDto.MeasurementMode.Equals(MeasurementModes.Automatic) ||
                        instrumentDataDto.MeasurementMode.Equals(MeasurementModes.Manual);
                }
                Thread.Sleep(1);
                // Waits up to 30 seconds for a running fetch so the record is checked against the
                // new Calibrations rather than one about to be replaced; after the timeout it goes
                // on anyway.
                FetchDataDone.Wait(TimeSpan.FromSeconds(30));
                // Skips records for another instrument (unless this tab has no InstrumentId),
                // records that are not calibrations and records from another mode; records already
                // listed are skipped on the dispatcher below, so repeated events add nothing twice.
                if (instrumentDataDto.InstrumentId != InstrumentId && InstrumentId != Guid.Empty ||
                    instrumentDataDto.MeasurementType != MeasurementTypes.Calibration || !measurementModeMatched)
                {
                    continue;
                }
                // Converted on the event thread, so only the duplicate check and the add run on
                // the dispatcher.
                var calibrationDTO = CastToMultiCalibrationDataDto().Invoke(instrumentDataDto);
                // Calibrations is bound to the UI, so the duplicate check and the add are
                // marshalled through the dispatcher instead of being done on the event thread.
                base.DispatcherHelperInstance.Invoke(() =>
                {
                    // The check by InstrumentDataId keeps a record that a fetch has already loaded
                    // from being added a second time.
                    if (!Calibrations.Any(dto => dto.InstrumentDataId.Equals(instrumentDataDto.InstrumentDataId)))
                    {
                        Calibrations.Add(calibrationDTO);
                    }
                });
            }
        }
    }
}
