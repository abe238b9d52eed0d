/*
 * Keeps the verification records for one tab, loads them from a WCF consumer for four measurement
 * modes, and wraps them in a RealTimeSource that a DevExpress tree binds to. Live records arrive
 * through the consumer's DataReceivedEvent, which the constructor subscribes to and Cleanup
 * unsubscribes from. The handler waits on FetchDataDone, so pushed records are not merged while a
 * fetch is rebuilding the list. Selection, print and export all read Verifications, and a
 * selection is widened to include records whose ChildInstrumentDataId points at a selected row.
 */
#region Using Directive
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Data;
using DevExpress.Xpf.Grid;
using EasyDirect.Common.Enums;
using EasyDirect.Common.SanityChecks;
using EasyDirect.PH.ServiceContracts.DataContracts;
using EasyDirect.UI.PH.EventArguments;
using EasyDirect.UI.PH.ServiceProxy;
using EasyDirect.UI.PH.Utility;
#endregion

namespace EasyDirect.UI.PH.ViewModel
{
    public class VerificationTabViewModel : BaseTabViewModal
    {
        private readonly IWCFConsumer wcfConsumer;
        private Visibility intervalDataVisibility;
        private RealTimeSource treeDataSource;

        public VerificationTabViewModel(int headerTextResourceId, MeasurementModes measurementMode, PhInstrumentType instrumentType,
            IWCFConsumer wcfConsumer, InstrumentConfigurationDto instrumentConfig)
            : base(
                headerTextResourceId,
                measurementMode, instrumentType,
                instrumentConfig, MeasurementTypes.Verification)
        {
            // These guards reject a None mode, a null consumer or a null configuration before any
            // field is set.
            ContractChecks.Requires<EasyDirect.Common.Exceptions.EasyDirectFatalException>(!measurementMode.Equals(MeasurementModes.None), "measurementMode is none");
            ContractChecks.Requires<EasyDirect.Common.Exceptions.EasyDirectFatalException>(wcfConsumer != null, "wcfConsumer is null");
            ContractChecks.Requires<EasyDirect.Common.Exceptions.EasyDirectFatalException>(instrumentConfig != null, "instrumentConfig is null");

            IntervalDataVisibility = Visibility.Collapsed;
            // Only wide screens switch the panels to side by side; other screens keep whatever
            // orientation the base class sets.
            if (ScreenResolution.IsWideScreen)
            {
                PanelOrientation = Orientation.Horizontal;
            }

            // Starting with an empty collection means the handler, removal and export code can
            // read Verifications before the first fetch.
            Verifications = new ObservableCollection<VerificationInstrumentDataDto>();

            this.wcfConsumer = wcfConsumer;
            // This subscription is undone in Cleanup; without that, the consumer keeps calling a
            // closed tab.
            this.wcfConsumer.DataReceivedEvent += OnDataReceivedEvent;
        }

        public override void Cleanup()
        {
            wcfConsumer.DataReceivedEvent -= OnDataReceivedEvent;
            base.Cleanup();
        }

        public override sealed void FetchData(IWCFConsumer wcfConsumer)
        {
            // Reset holds back OnDataReceivedEvent while the list is rebuilt, and the finally
            // block sets the event again even if a fetch throws.
            FetchDataDone.Reset();
            try
            {
                var verifications = new List<VerificationInstrumentDataDto>();
                // Results are concatenated in this mode order, and a mode that returns nothing
                // adds no rows.
                var measurementModes = new List<MeasurementModes> { MeasurementModes.Sp, MeasurementModes.Sr, MeasurementModes.Ltr, MeasurementModes.Sqr };

                foreach (var measurementMode in measurementModes)
                {
                    var verification = wcfConsumer.FetchInstrumentData(InstrumentId, MeasurementType, measurementMode);
                    // Materialising once avoids enumerating the result twice. The cast below
                    // throws if any returned record is not a VerificationInstrumentDataDto.
                    var phBaseInstrumentDataDtos = verification as BaseInstrumentDataDto[] ?? verification.ToArray();
                    if (phBaseInstrumentDataDtos.Any())
                    {
                        verifications.AddRange(phBaseInstrumentDataDtos.Cast<VerificationInstrumentDataDto>());
                    }
                }

                // The fetched list replaces the old collection rather than merging into it.
                Verifications = new ObservableCollection<VerificationInstrumentDataDto>(verifications);

                // The previous source is disposed before the tree is pointed at the new
                // collection; on the first fetch it is null and nothing happens.
                TreeDataSource?.Dispose();
                TreeDataSource = new RealTimeSource { DataSource = Verifications };
            }
            finally
            {
                FetchDataDone.Set();
            }
        }

        /// <summary>
        /// Ids come from two passes. For example, selecting row A (id a) while record B has
        /// ChildInstrumentDataId a gives the result {a, b}. Distinct drops ids found by both
        /// passes.
        /// </summary>
        public override List<Guid> GetSelectedInstrumentDataIds()
        {
            var instrumentDataIds = new List<Guid>();
            var selectedInstrumentDataIds = new List<Guid>();

            foreach (var selectedItem in SelectedTreeItems)
            {
                var selectedRow = selectedItem as RealTimeProxyForObject;
                if (selectedRow?.Content != null && selectedRow.Content.Any())
                {
                    // First throws if a selected row's content has no InstrumentDataId entry.
                    var dictionaryContentResult = selectedRow.Content.First(n => n.Key.Name == "InstrumentDataId");
                    selectedInstrumentDataIds.Add((Guid)dictionaryContentResult.Value);
                }
            }

            foreach (var dataId in selectedInstrumentDataIds)
            {
                var verificationToFind = Verifications.ToList().Where(x => x.ChildInstrumentDataId == dataId);
                instrumentDataIds.AddRange(verificationToFind.Select(data => data.InstrumentDataId).ToList());
            }

            if (instrumentDataIds.Any())
            {
                selectedInstrumentDataIds.AddRange(instrumentDataIds);
            }

            return selectedInstrumentDataIds.Distinct().ToList();
        }

        /// <summary>
        /// With boolPrintSelectedRows false, every record is exported. Otherwise only the widened
        /// selection from GetInstrumentDatasForPrint is exported.
        /// </summary>
        public override void ExportToCsv(string filePath, string delimiterType, string tabheaderText, bool boolPrintSelectedRows)
        {
            var visibleFieldPhraseMap = GetVisibleFieldPhraseMap();
            var isSortedAscending = IsSortedAscending();

            var csvFileExporter = new EasyDirect.PH.Export.Exporter.CsvFileExporter(delimiterType);
            csvFileExporter.ExportProgressChanged += ExportProgressChanged;
            var filteredData = !boolPrintSelectedRows ? Verifications : GetInstrumentDatasForPrint();
            csvFileExporter.CreateCsvDocument(filteredData.Cast<PhBaseInstrumentDataDto>().ToList(), filePath, visibleFieldPhraseMap, isSortedAscending);
        }

        /// <summary>
        /// This follows the same record choice as ExportToCsv but writes an Excel document.
        /// </summary>
        public override void ExportToExcel(string filePath, string tabheaderText, bool boolPrintSelectedRows)
        {
            var visibleFieldPhraseMap = GetVisibleFieldPhraseMap();
            var isSortedAscending = IsSortedAscending();

            var excelFileExporter = new EasyDirect.PH.Export.Exporter.ExcelFileExporter();
            excelFileExporter.ExportProgressChanged += ExportProgressChanged;
            var filteredData = !boolPrintSelectedRows ? Verifications : GetInstrumentDatasForPrint();
            excelFileExporter.CreateExcelDocument(filteredData.Cast<PhBaseInstrumentDataDto>().ToList(), filePath, visibleFieldPhraseMap, isSortedAscending);
        }

        public override IEnumerable<BaseInstrumentDataDto> GetInstrumentDatasForPrint()
        {
            var selectedGuids = GetSelectedInstrumentDataIds();
            // Because the ids come from GetSelectedInstrumentDataIds, linked child records are
            // printed along with the rows the user picked.
            return Verifications.Where(data => selectedGuids.Contains(data.InstrumentDataId)).ToList();
        }

        /// <summary>
        /// Ids with no matching record are skipped, and only the first record with a given id is
        /// removed.
        /// </summary>
        public override void RemoveDeletedInstrumentData(List<Guid> instrumentDataIds)
        {
            foreach (var dataId in instrumentDataIds)
            {
                var verificationToRemove = Verifications.FirstOrDefault(data => data.InstrumentDataId == dataId);
                if (verificationToRemove != null)
                {
                    Verifications.Remove(verificationToRemove);
                }
            }
        }

        #region Properties
        public Visibility IntervalDataVisibility
        {
            get { return intervalDataVisibility; }
            set
            {
                intervalDataVisibility = value;
                OnPropertyChanged("IntervalDataVisibility");
            }
        }

        public ObservableCollection<VerificationInstrumentDataDto> Verifications { get; set; }

        public RealTimeSource TreeDataSource
        {
            get { return treeDataSource; }
            set
            {
                treeDataSource = value;
                OnPropertyChanged("TreeDataSource");
            }
        }

        #endregion Properties

        /// <summary>
        /// Each pushed record waits up to 30 seconds for a running fetch to finish, then proceeds
        /// even if the wait timed out. An empty InstrumentId on this tab accepts records from any
        /// instrument.
        /// </summary>
        private void OnDataReceivedEvent(object sender, InstrumentPhDataEventArgs e)
        {
            foreach (var instrument in e.InstrumentPhDataDto)
            {
                var instrumentDataDto = (PhBaseInstrumentDataDto)instrument;
                // Despite its name, this is a flag that is true when the record has a mode other
                // than None.
                var measurementMode = !instrumentDataDto.MeasurementMode.Equals(MeasurementModes.None);
                System.Threading.Thread.Sleep(1);
                FetchDataDone.Wait(TimeSpan.FromSeconds(30));

                if (((instrumentDataDto.InstrumentId == InstrumentId || InstrumentId == Guid.Empty) &&
                     instrumentDataDto.MeasurementType == MeasurementTypes.Verification && measurementMode))
                {
                    var verificationDto = (VerificationInstrumentDataDto)instrument;
                    // Verifications feeds the bound tree, so it is read and changed only on the UI
                    // dispatcher; Invoke blocks this handler until the add is done.
                    UI.Common.Helper.DispatcherHelper.UIDispatcher.Invoke(() =>
                    {
                        // The duplicate check runs inside the dispatcher call, so the check and
                        // the add cannot interleave with other changes made on the UI thread.
                        if (!Verifications.Any(dto => dto.InstrumentDataId.Equals(instrumentDataDto.InstrumentDataId)))
                        {
                            Verifications.Add(verificationDto);
                        }
                    });
                }
            }
        }
    }
}
