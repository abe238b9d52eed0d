/*
 * Shows one instrument's calibration results in a tree grid and draws a graph for the selected
 * calibration. FetchData loads the results from the service into Calibrations and wraps them in a
 * new TreeDataSource. Changes to SelectedTreeItems rebuild BufferValueSet and the graph points
 * from the selected row's children, and live results from the consumer's DataReceivedEvent are
 * appended once the FetchDataDone signal is set. Export and print use the selected rows plus their
 * children, and Cleanup must run to detach from the consumer.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using EasyDirect.Common.Enums;
using EasyDirect.Common.Exceptions;
using EasyDirect.Common.SanityChecks;
using EasyDirect.PH.Export.EventArguments;
using EasyDirect.PH.Export.Exporter;
using EasyDirect.PH.ServiceContracts.DataContracts;
using EasyDirect.UI.Common.Helper;
using EasyDirect.UI.PH.EventArguments;
using EasyDirect.UI.PH.ServiceProxy;
using EasyDirect.UI.PH.Utility;
using DevExpress.Data;
using DevExpress.Xpf.Grid;

namespace EasyDirect.UI.PH.ViewModel
{
    /// <summary>
    /// Rows form parent/child pairs: a child's ChildInstrumentDataId holds its parent's
    /// InstrumentDataId, and selection, graphing and export all follow that link.
    /// </summary>
    public class CalibrationTabViewModel : BaseTabViewModal
    {
        /// <summary>
        /// Kept only to unsubscribe in Cleanup; FetchData uses the consumer passed to it.
        /// </summary>
        private readonly IWCFConsumer wcfConsumer;
        private ObservableCollection<CalibrationInstrumentDataDto> bufferValueSet;
        private ObservableCollection<BufferValueSets> graphBufferValueSet;
        private Visibility graphVisibility;
        private bool issegmentedGraph;
        /// <summary>
        /// Replaced on every FetchData, and the previous instance is disposed first.
        /// </summary>
        private RealTimeSource treeDataSource;

        #region ctors
        public CalibrationTabViewModel(int headerTextResourceId, MeasurementModes measurementMode,
            PhInstrumentType instrumentType, IWCFConsumer wcfConsumer, InstrumentConfigurationDto instrumentConfig)
            : base(headerTextResourceId, measurementMode, instrumentType, instrumentConfig, MeasurementTypes.Calibration)
        {
            // These checks run after the base constructor, so a failure throws a fatal exception
            // only once the base setup has already happened.
            ContractChecks.Requires<EasyDirectFatalException>(measurementMode != MeasurementModes.None, "measurementMode is none");
            ContractChecks.Requires<EasyDirectFatalException>(wcfConsumer != null, "wcfConsumer is null");
            ContractChecks.Requires<EasyDirectFatalException>(instrumentConfig != null, "instrumentConfig is null");

            // The graph stays hidden until a selected parent has at least one child buffer value.
            GraphVisibility = Visibility.Collapsed;

            // On wide screens the panels sit side by side; otherwise the base class orientation is
            // kept.
            if (ScreenResolution.IsWideScreen)
            {
                PanelOrientation = Orientation.Horizontal;
            }
            // The collections are created here so bindings never see null before the first
            // FetchData.
            Calibrations = new ObservableCollection<CalibrationInstrumentDataDto>();
            BufferValueSet = new ObservableCollection<CalibrationInstrumentDataDto>();
            GraphBufferValueSet = new ObservableCollection<BufferValueSets>();
            // The view model listens to its own notifications so that it can react to
            // SelectedTreeItems changes.
            PropertyChanged += OnPropertyChanged;


            this.wcfConsumer = wcfConsumer;
            // While subscribed, the consumer keeps this instance alive, which is why Cleanup must
            // detach it.
            this.wcfConsumer.DataReceivedEvent += OnDataReceivedEvent;


        }
        #endregion

        #region Public Properties
        /// <summary>
        /// The setter raises no change notification. After a reload, views see the new list through
        /// TreeDataSource, which does notify.
        /// </summary>
        public ObservableCollection<CalibrationInstrumentDataDto> Calibrations { get; set; }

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

        public ObservableCollection<CalibrationInstrumentDataDto> BufferValueSet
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
        #endregion Public Properties

        #region Public methods

        public override void Cleanup()
        {
            // Detach before the base cleanup so that no live result reaches a half torn-down view
            // model.
            wcfConsumer.DataReceivedEvent -= OnDataReceivedEvent;

            // must be last
            base.Cleanup();
        }

        /// <summary>
        /// Resets FetchDataDone first so live results arriving during the reload wait for the new
        /// Calibrations list. The signal is set again when the fetch ends, also when a service
        /// call throws.
        /// </summary>
        public sealed override void FetchData(IWCFConsumer wcfConsumer)
        {
            FetchDataDone.Reset();
            try
            {
                // fetches ALL the instrument datas from the server db of a particular type - goodish, but could bomb out when the number of test results gets very large
                List<CalibrationInstrumentDataDto> instrumentDataDtos = new List<CalibrationInstrumentDataDto>();

                // The first fetch always uses the tab's own mode.
                IEnumerable<BaseInstrumentDataDto> dtos = wcfConsumer.FetchInstrumentData(InstrumentId, MeasurementType, MeasurementMode);
                // An array result is reused as is; any other sequence is materialised once, so it
                // is not enumerated twice.
                BaseInstrumentDataDto[] dtoArray = dtos as BaseInstrumentDataDto[] ?? dtos.ToArray();
                if (dtoArray.Any())
                {
                    // Cast throws InvalidCastException if the service returns any item that is not
                    // a CalibrationInstrumentDataDto.
                    instrumentDataDtos.AddRange(dtoArray.Cast<CalibrationInstrumentDataDto>());
                }

                // Based on mode fetching data for both buffer mode.
                if (MeasurementMode == MeasurementModes.BufferSet)
                {
                    // A BufferSet tab also loads BufferSetCheck and BufferSetCheckSwing results,
                    // so its list holds the three sets in that order.
                    dtos = wcfConsumer.FetchInstrumentData(InstrumentId, MeasurementType, MeasurementModes.BufferSetCheck);
                    dtoArray = dtos as BaseInstrumentDataDto[] ?? dtos.ToArray();
                    if (dtoArray.Any())
                    {
                        instrumentDataDtos.AddRange(dtoArray.Cast<CalibrationInstrumentDataDto>());
                    }

                    dtos = wcfConsumer.FetchInstrumentData(InstrumentId, MeasurementType, MeasurementModes.BufferSetCheckSwing);
                    dtoArray = dtos as BaseInstrumentDataDto[] ?? dtos.ToArray();
                    if (dtoArray.Any())
                    {
                        instrumentDataDtos.AddRange(dtoArray.Cast<CalibrationInstrumentDataDto>());
                    }
                }
                else if (MeasurementMode == MeasurementModes.BufferSetCheck)
                {
                    // A BufferSetCheck tab adds only the BufferSet results, not the
                    // BufferSetCheckSwing ones.
                    dtos = wcfConsumer.FetchInstrumentData(InstrumentId, MeasurementType, MeasurementModes.BufferSet);
                    dtoArray = dtos as BaseInstrumentDataDto[] ?? dtos.ToArray();
                    if (dtoArray.Any())
                    {
                        instrumentDataDtos.AddRange(dtoArray.Cast<CalibrationInstrumentDataDto>());
                    }
                }

                // A new collection replaces the old one, so any code that still holds the old
                // reference keeps stale rows.
                Calibrations = new ObservableCollection<CalibrationInstrumentDataDto>(instrumentDataDtos);

                // On the first fetch there is no previous source to dispose, hence the null check.
                TreeDataSource?.Dispose();
                TreeDataSource = new RealTimeSource() { DataSource = Calibrations };

            }
            finally
            {
                FetchDataDone.Set();
            }
        }

        /// <summary>
        /// Collects the selected parents' ids and then adds the ids of their children. For example,
        /// selecting parent P with children C1 and C2 returns [P, C1, C2].
        /// </summary>
        public override List<Guid> GetSelectedInstrumentDataIds()
        {
            List<Guid> selectedGuids = new List<Guid>();
            List<Guid> parentGuids = new List<Guid>();

            foreach (var item in SelectedTreeItems)
            {
                // Only non-empty RealTimeProxyForObject items count; any other selected object is
                // skipped.
                if (item is RealTimeProxyForObject proxy && proxy.Content != null && proxy.Content.Any())
                {
                    // First throws InvalidOperationException if the proxy has no property named
                    // InstrumentDataId.
                    var instrumentDataId = proxy.Content.First(n => n.Key.Name == "InstrumentDataId");
                    parentGuids.Add((Guid)instrumentDataId.Value);
                }
            }

            //Add Child Results
            foreach (var parentGuid in parentGuids)
            {
                var childResults = Calibrations.ToList().Where(x => x.ChildInstrumentDataId == parentGuid);
                selectedGuids.AddRange(childResults.Select(data => data.InstrumentDataId).ToList());
            }

            if (selectedGuids.Any())
            {
                parentGuids.AddRange(selectedGuids);
            }

            // Distinct keeps the first occurrence, so a child that was also selected directly
            // appears once, in its parent position.
            return parentGuids.Distinct().ToList();
        }

        public override void ExportToCsv(string filePath, string delimiterType, string tabheaderText,
          bool boolPrintSelectedRows)
        {
            // Columns and sort direction are taken from the base class, so the file matches what
            // the grid shows.
            Dictionary<string, string> fieldPhraseLookup = GetVisibleFieldPhraseMap();
            bool ascending = IsSortedAscending();

            CsvFileExporter csvFileExporter = new CsvFileExporter(delimiterType);
            csvFileExporter.ExportProgressChanged += ExportProgressChanged;

            // If the flag is false the whole loaded list is exported; if true, only the selected
            // rows and their children.
            var dataToExport = !boolPrintSelectedRows
                ? Calibrations
                : GetInstrumentDatasForPrint();

            csvFileExporter.CreateCsvDocument(dataToExport.Cast<PhBaseInstrumentDataDto>().ToList(), filePath, fieldPhraseLookup, ascending);
        }

        public override void ExportToExcel(string filePath, string tabheaderText, bool boolPrintSelectedRows)
        {
            Dictionary<string, string> fieldPhraseLookup = GetVisibleFieldPhraseMap();
            bool ascending = IsSortedAscending();

            ExcelFileExporter excelFileExporter = new ExcelFileExporter();
            // Progress from the exporter is forwarded through the base class handler.
            excelFileExporter.ExportProgressChanged += ExportProgressChanged;

            var dataToExport = !boolPrintSelectedRows
                ? Calibrations
                : GetInstrumentDatasForPrint();
            excelFileExporter.CreateExcelDocument(dataToExport.Cast<PhBaseInstrumentDataDto>().ToList(), filePath, fieldPhraseLookup, ascending);
        }

        /// <summary>
        /// The rows come back in Calibrations order, not in selection order, and ids that are not
        /// loaded are dropped.
        /// </summary>
        public override IEnumerable<BaseInstrumentDataDto> GetInstrumentDatasForPrint()
        {
            List<Guid> selectedGuids = GetSelectedInstrumentDataIds();

            return Calibrations.Where(data => selectedGuids.Contains(data.InstrumentDataId)).ToList();
        }
        #endregion

        #region Protected and private methods

        /// <summary>
        /// Reacts only to SelectedTreeItems, and only the first selected item drives the graph.
        /// Every path that does not end with a drawn graph collapses it.
        /// </summary>
        void OnPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            if (string.Compare(args.PropertyName, "SelectedTreeItems", StringComparison.Ordinal) == 0)
            {
                if (SelectedTreeItems.FirstOrDefault() is RealTimeProxyForObject firstItem)
                {
                    if (firstItem.Content != null && firstItem.Content.Any())
                    {
                        // As in GetSelectedInstrumentDataIds, this throws if the proxy has no
                        // InstrumentDataId entry.
                        var instrumentDataId = firstItem.Content.First(n => n.Key.Name == "InstrumentDataId");
                        Guid parentInstrumentDataId = (Guid)instrumentDataId.Value;

                        // A selected id that is no longer in Calibrations, for example after a
                        // reload, hides the graph.
                        var selectedCalibrationTreeDto = Calibrations.FirstOrDefault(dto => dto.InstrumentDataId == parentInstrumentDataId);
                        if (selectedCalibrationTreeDto != null)
                        {
                            // The children of the selected row become the buffer list. A child row
                            // normally has no children of its own, so selecting one hides the
                            // graph.
                            BufferValueSet = new ObservableCollection<CalibrationInstrumentDataDto>(Calibrations.Where(dto => dto.ChildInstrumentDataId == selectedCalibrationTreeDto.InstrumentDataId));
                            // Each child becomes one point: its buffer standard value and unit on
                            // X, and its mV result and unit on Y.
                            List<BufferValueSets> helperlist = bufferValueSet.Select(bufferValueSetDto => new BufferValueSets(bufferValueSetDto.BufferStandardValue, bufferValueSetDto.BufferStandardUnit, bufferValueSetDto.CellConstanstResultmV, bufferValueSetDto.CellConstanstResultmVUnit)).ToList();
                            if (helperlist.Any())
                            {
                                // The graph is segmented only when CalibrationMode is exactly
                                // "Segmented"; the comparison is case-sensitive and a null mode
                                // counts as not segmented.
                                IsSegmentedGraph = selectedCalibrationTreeDto.CalibrationMode != null && selectedCalibrationTreeDto.CalibrationMode.Equals("Segmented", StringComparison.Ordinal);
                                // Axis titles come from the first point's units, so all points are
                                // assumed to share them.
                                XaxisTitle = helperlist.First().BufferStandardUnit;
                                YaxisTitle = helperlist.First().CellConstanstResultmVUnit;
                                GraphBufferValueSet = new ObservableCollection<BufferValueSets>(helperlist);
                                GraphVisibility = Visibility.Visible;
                                return;
                            }

                            GraphVisibility = Visibility.Collapsed;
                            return;
                        }

                        GraphVisibility = Visibility.Collapsed;
                        return;
                    }

                    GraphVisibility = Visibility.Collapsed;
                    return;
                }

                GraphVisibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Ids that are not loaded are ignored, and repeated ids do nothing after the first
        /// removal.
        /// </summary>
        public override void RemoveDeletedInstrumentData(List<Guid> instrumentDataIds)
        {
            foreach (var dataId in instrumentDataIds)
            {
                var calibration = Calibrations.FirstOrDefault(data => data.InstrumentDataId == dataId);
                if (calibration != null)
                {
                    Calibrations.Remove(calibration);
                }
            }
        }



        /// <summary>
        /// Appends matching live results to Calibrations. Each item waits for any running FetchData
        /// so that a result is not lost when the reload replaces the list.
        /// </summary>
        private void OnDataReceivedEvent(object sender, InstrumentPhDataEventArgs e)
        {
            foreach (var instrumentdata in e.InstrumentPhDataDto)
            {
                PhBaseInstrumentDataDto instrumentDataDto = (PhBaseInstrumentDataDto)instrumentdata;
                // By default an item matches only when its mode equals the tab's mode.
                bool measurementModeMatches = instrumentDataDto.MeasurementMode.Equals(MeasurementMode);

                if (MeasurementMode.Equals(MeasurementModes.BufferSet) || MeasurementMode.Equals(MeasurementModes.BufferSetCheck))
                {
                    // BufferSet and BufferSetCheck tabs accept all three buffer modes. For
                    // example, a BufferSetCheckSwing result is accepted by a BufferSetCheck tab.
                    measurementModeMatches = instrumentDataDto.MeasurementMode.Equals(MeasurementModes.BufferSet) || instrumentDataDto.MeasurementMode.Equals(MeasurementModes.BufferSetCheck) || instrumentDataDto.MeasurementMode.Equals(MeasurementModes.BufferSetCheckSwing);
                }

                // Temporary workaround for issue where we adding a data change too soon after page shown, and the FetchData() call returns with data after the passed in Id
                System.Threading.Thread.Sleep(1);
                // Waits at most 30 seconds and then continues even if the signal is still not set;
                // the result of the wait is not checked.
                FetchDataDone.Wait(TimeSpan.FromSeconds(30));

                // An empty InstrumentId accepts results from any instrument; the measurement type
                // must always be Calibration.
                if ((instrumentDataDto.InstrumentId == InstrumentId || InstrumentId == Guid.Empty) && instrumentDataDto.MeasurementType == MeasurementTypes.Calibration && measurementModeMatches)
                {
                    // This cast throws if a calibration-typed item is not a
                    // CalibrationInstrumentDataDto.
                    CalibrationInstrumentDataDto calibrationDTO = (CalibrationInstrumentDataDto)instrumentDataDto;
                    // Calibrations is bound to the grid, so the check and the add are marshalled
                    // to the UI thread; Invoke blocks this callback until the add has run.
                    DispatcherHelper.UIDispatcher.Invoke(() =>
                    {
                        // The id check skips results that FetchData has already loaded, so the
                        // same result is never listed twice.
                        if (!Calibrations.Any(dto => dto.InstrumentDataId.Equals(instrumentDataDto.InstrumentDataId)))
                        {
                            Calibrations.Add(calibrationDTO);
                        }
                    });
                }
            }
        }
        #endregion






    }
}
