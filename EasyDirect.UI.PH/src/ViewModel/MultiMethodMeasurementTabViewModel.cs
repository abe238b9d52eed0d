/*
 * Holds the measurement rows for one instrument tab that shows several measurement modes together,
 * and feeds them to a tree grid through a DevExpress RealTimeSource. FetchData loads rows over the
 * WCF consumer and adds related modes: Automatic also loads Intrinsic and StringAndEmission, and
 * Intrinsic also loads Automatic. It then replaces Measurements and the data source. Live rows
 * arrive through DataReceivedEvent, which the constructor subscribes and Cleanup removes; the
 * handler waits up to 30 seconds on FetchDataDone before adding rows. Selection, print and
 * CSV/Excel export all work on InstrumentDataId values, and a selected parent also pulls in rows
 * whose ChildInstrumentDataId points to it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Data;
using EasyDirect.Common.Enums;
using EasyDirect.Common.Exceptions;
using EasyDirect.Common.SanityChecks;
using EasyDirect.PH.ServiceContracts.DataContracts;
using EasyDirect.UI.Common.Helper;
using EasyDirect.UI.PH.EventArguments;
using EasyDirect.UI.PH.ServiceProxy;
using EasyDirect.UI.PH.Utility;
using EasyDirect.PH.Export.Exporter;
using EasyDirect.PH.Export.EventArguments;
using Newtonsoft.Json;

namespace EasyDirect.UI.PH.ViewModel
{
    public class MultiMethodMeasurementTabViewModel : BaseTabViewModal
    {
        private readonly IWCFConsumer wcfConsumer;
        private Visibility intervalDataVisibility;
        private RealTimeSource treeDataSource;

        public MultiMethodMeasurementTabViewModel(int headerTextResourceId, MeasurementModes measurementMode, PhInstrumentType instrumentType, IWCFConsumer wcfConsumer, InstrumentConfigurationDto instrumentConfig)
            : base(headerTextResourceId, measurementMode, instrumentType, instrumentConfig, MeasurementTypes.Measurement)
        {
            // Each failed precondition throws EasyDirectFatalException, so a tab can't be built
            // without a mode, a consumer or a configuration.
            ContractChecks.Requires<EasyDirectFatalException>(measurementMode != MeasurementModes.None, "measurementMode is none");
            ContractChecks.Requires<EasyDirectFatalException>(wcfConsumer != null, "wcfConsumer is null");
            ContractChecks.Requires<EasyDirectFatalException>(instrumentConfig != null, "instrumentConfig is null");

            // The interval panel starts hidden, and wide screens lay the panels out horizontally.
            IntervalDataVisibility = Visibility.Collapsed;
            if (ScreenResolution.IsWideScreen)
            {
                PanelOrientation = Orientation.Horizontal;
            }

            this.Measurements = new ObservableCollection<MultiMethodMeasurementDataDto>();
            this.wcfConsumer = wcfConsumer;
            // The consumer keeps this handler reachable until Cleanup detaches it, so Cleanup must
            // run when the tab closes.
            this.wcfConsumer.DataReceivedEvent += OnDataReceivedEvent;
        }

        public override void Cleanup()
        {
            this.wcfConsumer.DataReceivedEvent -= this.OnDataReceivedEvent;
            base.Cleanup();
        }

        public sealed override void FetchData(IWCFConsumer wcfConsumer)
        {
            // Reset here and Set in finally: OnDataReceivedEvent waits while the load runs, and is
            // released even if a fetch throws.
            this.FetchDataDone.Reset();
            try
            {
                List<MultiMethodMeasurementDataDto> result = new List<MultiMethodMeasurementDataDto>();

                IEnumerable<BaseInstrumentDataDto> data = wcfConsumer.FetchInstrumentData(this.InstrumentId, this.MeasurementType, this.MeasurementMode);
                // Reuses the sequence if it already is an array; otherwise it is materialised
                // once, so Any and Select don't enumerate the service result twice.
                BaseInstrumentDataDto[] dataArray = data as BaseInstrumentDataDto[] ?? data.ToArray();
                if (dataArray.Any())
                {
                    result.AddRange(dataArray.Select(CastToMultiMeasurementDataDto()));
                }

                // Automatic tabs also show Intrinsic and StringAndEmission rows, and Intrinsic
                // tabs also show Automatic rows. Other modes load only their own rows.
                if (this.MeasurementMode == MeasurementModes.Automatic)
                {
                    data = wcfConsumer.FetchInstrumentData(this.InstrumentId, this.MeasurementType, MeasurementModes.Intrinsic);
                    BaseInstrumentDataDto[] dataArrayI = data as BaseInstrumentDataDto[] ?? data.ToArray();
                    if (dataArrayI.Any())
                    {
                        result.AddRange(dataArrayI.Select(CastToMultiMeasurementDataDto()));
                    }

                    data = wcfConsumer.FetchInstrumentData(this.InstrumentId, this.MeasurementType, MeasurementModes.StringAndEmission);
                    BaseInstrumentDataDto[] dataArrayS = data as BaseInstrumentDataDto[] ?? data.ToArray();
                    if (dataArrayS.Any())
                    {
                        result.AddRange(dataArrayS.Select(CastToMultiMeasurementDataDto()));
                    }
                }            
                else if (this.MeasurementMode == MeasurementModes.Intrinsic)
                {
                    data = wcfConsumer.FetchInstrumentData(this.InstrumentId, this.MeasurementType, MeasurementModes.Automatic);
                    BaseInstrumentDataDto[] dataArrayA = data as BaseInstrumentDataDto[] ?? data.ToArray();
                    if (dataArrayA.Any())
                    {
                        result.AddRange(dataArrayA.Select(CastToMultiMeasurementDataDto()));
                    }
                }

                // A new collection replaces the old one instead of clearing it, so rows left from
                // an earlier fetch are dropped.
                this.Measurements = new ObservableCollection<MultiMethodMeasurementDataDto>(result);
                // The old source is disposed before it is replaced; on the first fetch it is null
                // and the null-conditional call skips it.
                this.TreeDataSource?.Dispose();
                // whenever we create a new data source we must assign a DataSource property, too
                this.TreeDataSource = new RealTimeSource
                {
                    DataSource = this.Measurements
                };

            }
            finally
            {
                this.FetchDataDone.Set();
            }
        }

        /// <summary>
        /// Returns a converter. A row that already is a MultiMethodMeasurementDataDto passes
        /// through as the same instance. Any other DTO is round-tripped through JSON, which yields
        /// a new object carrying only the properties whose names match.
        /// </summary>
        private Func<BaseInstrumentDataDto, MultiMethodMeasurementDataDto> CastToMultiMeasurementDataDto()
        {
            return dto =>
            {
                MultiMethodMeasurementDataDto result = dto as MultiMethodMeasurementDataDto;
                if (result != null)
                {
                    return result;
                }
                else
                {
                    String json = JsonConvert.SerializeObject(dto);
                    return JsonConvert.DeserializeObject<MultiMethodMeasurementDataDto>(json);
                }
            };
        }

        /// <summary>
        /// Selected tree rows arrive as DevExpress proxies, so their InstrumentDataId is read from
        /// the proxy's property map. Rows whose ChildInstrumentDataId equals a selected id are then
        /// added. Example: selecting A, where B and C have ChildInstrumentDataId A, yields A, B, C.
        /// Distinct drops an id that appears twice, as when a child was also selected.
        /// </summary>
        public override List<Guid> GetSelectedInstrumentDataIds()
        {
            List<Guid> selectedGuids = new List<Guid>();
            List<Guid> childlessGuids = new List<Guid>();

            foreach (object selectedItem in this.SelectedTreeItems)
            {
                RealTimeProxyForObject obj = selectedItem as RealTimeProxyForObject;
                if (obj != null)
                {
                    var objContent = obj.Content;
                    if (objContent != null && objContent.Any())
                    {
                        // First throws if the proxy has no InstrumentDataId entry, and the value
                        // is unboxed as a Guid.
                        var dataProperty = objContent.First(n =>
                            n.Key.Name == nameof(MultiMethodMeasurementDataDto.InstrumentDataId));
                        childlessGuids.Add((Guid)dataProperty.Value);
                    }
                }
            }

            // add those data that are part of subnodes
            foreach (Guid dataId in childlessGuids)
            {
                // Only one level is followed: children of the added children are not looked up.
                var subData = this.Measurements.ToList()
                        .Where(x => x.ChildInstrumentDataId == dataId);
                selectedGuids.AddRange(subData
                    .Select(data => data.InstrumentDataId)
                    .ToList());
            }

            if (selectedGuids.Any())
            {
                childlessGuids.AddRange(selectedGuids);
            }

            return childlessGuids.Distinct().ToList();
        }

        public override void ExportToCsv(String filePath, String delimiterType, String tabheaderText, bool boolPrintSelectedRows)
        {
            Dictionary<String, String> currentLayout = GetVisibleFieldPhraseMap();
            var boolSortColumnsAsc = this.IsSortedAscending();
            CsvFileExporter exporter = new CsvFileExporter(delimiterType);
            exporter.ExportProgressChanged += this.ExportProgressChanged;
            // With selected rows only, GetInstrumentDatasForPrint is used, so children of selected
            // rows are exported too. The Cast requires every row to be a PhBaseInstrumentDataDto.
            var data = !boolPrintSelectedRows ? this.Measurements : this.GetInstrumentDatasForPrint();

            exporter.CreateCsvDocument(data.Cast<PhBaseInstrumentDataDto>().ToList(), filePath, currentLayout, boolSortColumnsAsc);
        }

        public override void ExportToExcel(String filePath, String tabheaderText, bool boolPrintSelectedRows)
        {
            Dictionary<String, String> currentLayout = GetVisibleFieldPhraseMap();
            var boolSortColumnsAsc = this.IsSortedAscending();
            ExcelFileExporter exporter = new ExcelFileExporter();
            exporter.ExportProgressChanged += this.ExportProgressChanged;
            // Same row choice as the CSV export, so both formats export the same rows.
            var data = !boolPrintSelectedRows ? this.Measurements : this.GetInstrumentDatasForPrint();

            exporter.CreateExcelDocument(data.Cast<PhBaseInstrumentDataDto>().ToList(), filePath, currentLayout, boolSortColumnsAsc);
        }

        public override IEnumerable<BaseInstrumentDataDto> GetInstrumentDatasForPrint()
        {
            List<Guid> selectedGuids = GetSelectedInstrumentDataIds();
            // The result keeps the order of Measurements, not the order of selection.
            return this.Measurements.Where(data => selectedGuids.Contains(data.InstrumentDataId)).ToList();
        }

        public override void RemoveDeletedInstrumentData(List<Guid> instrumentDataIds)
        {
            foreach (var dataId in instrumentDataIds)
            {
                // Ids with no matching row are ignored.
                var item = this.Measurements.FirstOrDefault(data => data.InstrumentDataId == dataId);
                if (item != null)
                {
                    this.Measurements.Remove(item);
                }
            }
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
        /// No change notification here: after a fetch, the tree sees the new collection through the
        /// new TreeDataSource.
        /// </summary>
        public ObservableCollection<MultiMethodMeasurementDataDto> Measurements { get; set; }

        public RealTimeSource TreeDataSource
        {
            get { return this.treeDataSource; }
            set
            {
                treeDataSource = value;
                this.OnPropertyChanged("TreeDataSource");
            }
        }

        private void OnDataReceivedEvent(object sender, InstrumentPhDataEventArgs e)
        {
            foreach (BaseInstrumentDataDto data in e.InstrumentPhDataDto)
            {
                // A direct cast, so a DTO that is not a PhBaseInstrumentDataDto throws
                // InvalidCastException and stops the loop.
                PhBaseInstrumentDataDto instrumentDataDto = (PhBaseInstrumentDataDto)data;

                bool sameMeasurementmode = instrumentDataDto.MeasurementMode.Equals(this.MeasurementMode);
                // In Automatic and Intrinsic tabs the mode test is widened to match what FetchData
                // loads. Automatic and Intrinsic rows match both tabs, and StringAndEmission rows
                // match only the Automatic tab.
                if (MeasurementMode.Equals(MeasurementModes.Automatic) ||
                    MeasurementMode.Equals(MeasurementModes.Intrinsic))
                {
                    sameMeasurementmode = instrumentDataDto.MeasurementMode.Equals(MeasurementModes.Automatic) ||
                                          instrumentDataDto.MeasurementMode.Equals(MeasurementModes.Intrinsic) ||
                                          (MeasurementMode.Equals(MeasurementModes.Automatic) &&
                                           instrumentDataDto.MeasurementMode.Equals(MeasurementModes.StringAndEmission));
                }
                Thread.Sleep(1);
                // Waits while FetchData is rebuilding the collection; after 30 seconds processing
                // continues anyway.
                this.FetchDataDone.Wait(TimeSpan.FromSeconds(30));
                // An empty InstrumentId accepts rows from any instrument, and only rows of type
                // Measurement are taken.
                if ((instrumentDataDto.InstrumentId == this.InstrumentId || this.InstrumentId == Guid.Empty) &&
                    instrumentDataDto.MeasurementType == MeasurementTypes.Measurement &&
                    sameMeasurementmode)
                {
                    MultiMethodMeasurementDataDto measurmentDTO = CastToMultiMeasurementDataDto()(instrumentDataDto);
                    // The check and the add are marshalled to the UI thread because the bound
                    // ObservableCollection must be read and changed only there.
                    DispatcherHelper.UIDispatcher.Invoke(() =>
                    {
                        // The check by InstrumentDataId keeps a row that FetchData already loaded,
                        // or that arrived twice, from appearing twice.
                        if (!Measurements.Any(dto=> dto.InstrumentDataId.Equals(instrumentDataDto.InstrumentDataId)))
                        {
                            this.Measurements.Add(measurmentDTO);
                        }
                    });
                }
            }
        }
    }
}
