/*
 * Base view model for one measurement tab. It holds the tab's instrument identity, localized
 * header, axis titles, search text and the user's tree selection, and it provides fetch, export
 * and print hooks that derived tabs override. The view's Loaded event passes its TreeListView
 * through LoadedCommand. PrintPreview, GetVisibleFieldPhraseMap and IsSortedAscending all read
 * that stored view, so Loaded must have fired before any of them is called. The last two read the
 * columns on the UI dispatcher and block the caller until that work finishes, so a worker thread
 * can call them and still get a result. Export progress goes to the shared status bar through
 * ExportProgressChanged, which unhooks itself from the exporter when the export completes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Data;
using DevExpress.Data.Extensions;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Printing;
using EasyDirect.Common.Enums;
using EasyDirect.Common.Exceptions;
using EasyDirect.Common.SanityChecks;
using EasyDirect.PH.Export.EventArguments;
using EasyDirect.PH.Export.Exporter;
using EasyDirect.PH.ServiceContracts.DataContracts;
using EasyDirect.UI.Common.Commands;
using EasyDirect.UI.Common.ViewModel;
using EasyDirect.UI.Common.Enums;
using EasyDirect.UI.PH.Messages;
using DevExpress.Xpf.Grid;
using EasyDirect.UI.Common.Helper;
using EasyDirect.UI.PH.ServiceProxy;

namespace EasyDirect.UI.PH.ViewModel
{
    public class BaseTabViewModal : EasyDirectPhViewModelBase
    {
        #region Properties

        /// <summary>
        /// Selected TreeListView in the view model.
        /// </summary>
        protected TreeListView SelectedTreeListView { get; set; }

        /// <summary>
        /// Gets or sets the grid layout selector view model.
        /// </summary>
        public LayoutSelectorViewModel GridLayoutSelectorViewModel { get; set; }

        /// <summary>
        /// Bound to the view's Loaded event. Its handler keeps the TreeListView that raised the
        /// event for later printing and column reads.
        /// </summary>
        public RelayCommand<RoutedEventArgs> LoadedCommand { get; private set; }

        private MeasurementModes measurementMode;

        public MeasurementModes MeasurementMode
        {
            get { return measurementMode; }
            set
            {
                measurementMode = value;
                OnPropertyChanged("MeasurementMode");
            }
        }

        public MeasurementTypes MeasurementType { get; set; }

        private PhInstrumentType instrumentType;

        public PhInstrumentType InstrumentType
        {
            get { return instrumentType; }
            set
            {
                instrumentType = value;
                OnPropertyChanged("InstrumentType");
            }
        }

        private Guid instrumentId;

        public Guid InstrumentId
        {
            get { return instrumentId; }
            set
            {
                instrumentId = value;
                OnPropertyChanged("InstrumentId");
            }
        }

        private string serialNumber;

        public string SerialNumber
        {
            get { return serialNumber; }
            set
            {
                serialNumber = value;
                OnPropertyChanged("SerialNumber");
            }
        }

        private string tabHeaderText;

        public string TabHeaderText
        {
            get { return tabHeaderText; }
            set
            {
                tabHeaderText = value;
                OnPropertyChanged("TabHeaderText");
            }
        }

        private int tabHeaderTextResourceId;
        /// <summary>
        /// Setting the id raises no change notification of its own. Instead it resolves
        /// TabHeaderText through the localization service, and that is the property the view shows.
        /// The stored id is resolved again whenever the culture changes.
        /// </summary>
        public int TabHeaderTextResourceId
        {
            get { return tabHeaderTextResourceId; }
            set
            {
                tabHeaderTextResourceId = value;
                this.TabHeaderText = LocalizationService.GetLocalizedString(tabHeaderTextResourceId);
            }
        }

        private string searchText;

        public string SearchText
        {
            get { return searchText; }
            set
            {
                searchText = value;
                OnPropertyChanged("SearchText");
            }
        }

        private Orientation panelOrientation;

        public Orientation PanelOrientation
        {
            get { return panelOrientation; }
            set
            {
                panelOrientation = value;
                OnPropertyChanged("PanelOrientation");
            }
        }

        private bool isselected;

        public bool IsSelected
        {
            get { return isselected; }
            set
            {
                isselected = value;
                OnPropertyChanged("IsSelected");

                // Only a tab that becomes selected broadcasts a SelectionChangedMessage.
                // Deselecting a tab just updates the property.
                if (isselected)
                {
                    this.Messenger.Send(new SelectionChangedMessage(isselected));
                }
            }
        }

        /// <summary>
        /// Items the user selected in the tree. IsDataSelected and UpdateStatusMessage use this
        /// collection to decide whether anything is selected and how many items are.
        /// </summary>
        private ObservableCollectionCore<object> selectedTreeItems;

        public ObservableCollectionCore<object> SelectedTreeItems
        {
            get { return selectedTreeItems; }
            set
            {
                selectedTreeItems = value;
                OnPropertyChanged("SelectedTreeItems");
            }
        }

        private string xaxisTitle;
        public string XaxisTitle
        {
            get { return xaxisTitle; }
            set
            {
                xaxisTitle = value;
                OnPropertyChanged("XaxisTitle");
            }
        }

        private string yaxisTitle;
        public string YaxisTitle
        {
            get { return yaxisTitle; }
            set
            {
                yaxisTitle = value;
                OnPropertyChanged("YaxisTitle");
            }
        }

        /// <summary>
        /// Walks the tree list's currently visible rows in display order. It collects
        /// InstrumentDataId from each row whose ChildInstrumentDataId is Guid.Empty. It skips rows
        /// that are not real-time proxies and rows whose content is null or empty. When there is no
        /// tree list control, the result is an empty list.
        /// </summary>
        public List<Guid> VisibleParentDataIds
        {
            get
            {
                List<Guid> instrumentDataIds = new List<Guid>();
                var treeList = this.GridLayoutSelectorViewModel.LayoutTabViewHelper.GetTreeListControl;
                if (treeList != null)
                {
                    for (int i = 0; i < treeList.VisibleRowCount; i++)
                    {

                        // A visible index is first turned into a row handle. The row is then read
                        // as a proxy whose Content exposes the row's fields as pairs, and each
                        // pair's key carries the field name.
                        var row = treeList.GetRow(treeList.GetRowHandleByVisibleIndex(i)) as DevExpress.Data.RealTimeProxyForObject;
                        if (row != null)
                        {
                            var rowContent = row.Content;
                            if (rowContent != null)
                            {
                                // A non-empty row must contain both the ChildInstrumentDataId and
                                // the InstrumentDataId fields, because First throws when no pair
                                // matches.
                                if (rowContent.Any() &&
                                    rowContent.First(n => n.Key.Name == "ChildInstrumentDataId").Value.Equals(Guid.Empty))
                                {
                                    var keyValuePair = rowContent.First(n => n.Key.Name == "InstrumentDataId");

                                    instrumentDataIds.Add((Guid)keyValuePair.Value);
                                }
                            }
                        }

                    }
                }
                return instrumentDataIds;
            }
        }
        
        #endregion

        #region Members

        /// <summary>
        /// Starts unset; the second constructor argument is a spin count, not a timeout. Cleanup
        /// sets the event, which releases any waiting thread, and then disposes it.
        /// </summary>
        protected ManualResetEventSlim FetchDataDone { get; }

        #endregion

        #region Constructors

        public BaseTabViewModal(int headerTextResourceId, MeasurementModes measurementMode, PhInstrumentType instrumentType, InstrumentConfigurationDto instrumentConfig, MeasurementTypes measurementType)
        {
            // A mode of None and a null configuration are both rejected before any property is
            // assigned.
            ContractChecks.Requires<EasyDirectFatalException>(measurementMode != MeasurementModes.None, "measurementMode is none");
            ContractChecks.Requires<EasyDirectFatalException>(instrumentConfig != null, "instrumentConfig is null");
            // Assigning the resource id also fills TabHeaderText through the localization lookup.
            this.TabHeaderTextResourceId = headerTextResourceId;
            this.PanelOrientation = Orientation.Vertical;
            this.MeasurementMode = measurementMode;
            this.InstrumentType = instrumentType;
            this.InstrumentId = instrumentConfig.InstrumentId;
            this.SerialNumber=instrumentConfig.Details.SerialNumber;
            this.MeasurementType = measurementType;
            this.SelectedTreeItems = new ObservableCollectionCore<object>();
            this.GridLayoutSelectorViewModel = new LayoutSelectorViewModel(instrumentType, measurementMode,measurementType);
            this.LoadedCommand = new RelayCommand<RoutedEventArgs>(ExecuteLoadedCommand);
            // This subscription lets a culture change re-localize the header through the private
            // OnPropertyChanged overload below.
            this.LocalizationService.PropertyChanged += this.OnPropertyChanged;
            this.FetchDataDone = new ManualResetEventSlim(false, 2000);
        }

       

        /// <summary>
        /// Reacts only to the localization service's CurrentCulture change, compared ordinally. It
        /// re-resolves the header from the stored resource id and ignores every other property.
        /// </summary>
        private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs args)
        {
            if (String.Compare(args.PropertyName, "CurrentCulture", StringComparison.Ordinal) == 0)
            {
                this.TabHeaderText = LocalizationService.GetLocalizedString(tabHeaderTextResourceId);
            }
        }
        #endregion

        #region Implementation
        /// <summary>
        /// Sets FetchDataDone before disposing it, so any thread waiting on it is released first.
        /// The null-conditional calls allow for a missing event. An override that skips the base
        /// call leaves the event undisposed.
        /// </summary>
        public virtual void Cleanup()
        {
            this.FetchDataDone?.Set();
            this.FetchDataDone?.Dispose();
            this.OnDeactivated();
        }

        /// <summary>
        /// Returns whether at least one tree item is selected. As a side effect it refreshes the
        /// status bar to match the selection.
        /// </summary>
        public bool IsDataSelected()
        {
            var isItemSelected = this.selectedTreeItems != null && this.selectedTreeItems.Any();
            this.UpdateStatusMessage();
            return isItemSelected;
        }

        /// <summary>
        /// With a selection, the status bar shows Resource0290 formatted with the count; for
        /// example, three selected items fill the placeholder with 3. With nothing selected, the
        /// message is cleared.
        /// </summary>
        public void UpdateStatusMessage()
        {
            if (this.selectedTreeItems != null && this.selectedTreeItems.Any())
            {
                StatusBarViewModel.Instance.StatusBarMessage = string.Format(CultureInfo.InvariantCulture,
                    Resources.Resource0290, this.selectedTreeItems.Count);
            }
            else
            {
                StatusBarViewModel.Instance.StatusBarMessage = string.Empty;
            }
        }

        #endregion

        #region Virtual Methods

        /// <summary>
        /// Base implementations do nothing or return an empty list. Derived tabs override the ones
        /// they support.
        /// </summary>
        public virtual void FetchData(IWCFConsumer wcfConsumer)
        {

        }

        public virtual List<Guid> GetSelectedInstrumentDataIds()
        {
            return new List<Guid>();
        }

        public virtual void RemoveDeletedInstrumentData(List<Guid> instrumentDataIds)
        {

        }

        public virtual void ExportToCsv(string filePath, string delimiterType, string tabheaderText, bool boolPrintSelectedRows)
        {
        }
        public virtual void ExportToExcel(string filePath, string tabheaderText, bool boolPrintSelectedRows)
        {
        }


        #endregion

        #region Protected Methods

        /// <summary>
        /// Handles progress from CsvFileExporter and ExcelFileExporter. When the export completes,
        /// the handler unsubscribes from whichever of those two raised the event. A sender of any
        /// other type stays subscribed.
        /// </summary>
        protected void ExportProgressChanged(object sender, ExportProgressEventArgs exportProgressArgs)
        {
            if (exportProgressArgs.IsExportprogressComplete)
            {
                var csvFileExporter = sender as CsvFileExporter;
                if (csvFileExporter != null)
                {
                    csvFileExporter.ExportProgressChanged -= ExportProgressChanged;
                }
                else
                {
                    var excelFileExporter = sender as ExcelFileExporter;
                    if (excelFileExporter != null)
                    {
                        excelFileExporter.ExportProgressChanged -= ExportProgressChanged;
                    }
                }
            }
            else
            {
                // PercentageTotalCount acts as the row count per percent, and the message updates
                // only when ExportedCount is an exact multiple of it. For example, with 50 per
                // percent, 250 exported gives 250 % 50 == 0 and shows 5%, while 260 exported
                // changes nothing. A zero count skips the division, and 0% and 100% are never
                // shown.
                int exportedCount = exportProgressArgs.ExportedCount;
                int percentageTotalCount = exportProgressArgs.PercentageTotalCount;
                if (percentageTotalCount > 0)
                {
                    if (exportedCount % percentageTotalCount == 0)
                    {
                        int percentage = exportedCount / percentageTotalCount;
                        if (percentage > 0 && percentage < 100)
                        {
                            StatusBarViewModel.Instance.StatusBarMessage = LocalizationService.Resources.Resource0311 + " " + percentage.ToString() +
                                                                    "%";
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns an empty list by default; derived tabs supply the data to print.
        /// </summary>
        public virtual IEnumerable<BaseInstrumentDataDto> GetInstrumentDatasForPrint()
        {
            return new List<BaseInstrumentDataDto>();
        }

        /// <summary>
        /// Requires SelectedTreeListView to have been set by LoadedCommand. The
        /// PrintSelectedRowsOnly flag is written to the view itself, so it stays set after the
        /// preview.
        /// </summary>
        public virtual PrintableControlLink PrintPreview(bool printSelectedOnly)
        {
            this.SelectedTreeListView.PrintSelectedRowsOnly = printSelectedOnly;
            PrintableControlLink printableLink = new PrintableControlLink(this.SelectedTreeListView);
            
            return (printableLink);
        }

        /// <summary>
        /// Runs on the UI dispatcher and waits for the result, because the columns belong to the UI
        /// thread. Keys are field names with the RowData.Row. prefix removed, and values are the
        /// header captions; for example, RowData.Row.MeasurementDateTime becomes the key
        /// MeasurementDateTime. Field names must stay unique after the prefix is stripped, since
        /// Dictionary.Add rejects a duplicate key.
        /// </summary>
        public Dictionary<string, string> GetVisibleFieldPhraseMap()
        {
            Dictionary<string, string> fieldPhraseMap = new Dictionary<string, string>();

            DispatcherHelper.UIDispatcher.BeginInvoke(new Action(() =>
            {
                foreach (ColumnBase columnBase in this.SelectedTreeListView.VisibleColumns)
                {
                    fieldPhraseMap.Add(columnBase.FieldName.Replace("RowData.Row.", string.Empty), columnBase.HeaderCaption.ToString());
                }
            })).Wait();
            return fieldPhraseMap;
        }

        /// <summary>
        /// Reads the sort order of the visible MeasurementDateTime column on the UI thread and
        /// waits for the answer. It returns false when that column is hidden, unsorted or sorted
        /// descending.
        /// </summary>
        public bool IsSortedAscending()
        {
            bool issortedAscending = false;
            DispatcherHelper.UIDispatcher.BeginInvoke(new Action(() =>
           {
               var columnIndex = this.SelectedTreeListView.VisibleColumns.FindIndex(
                   columnbase => columnbase.FieldName == "MeasurementDateTime");
               if (columnIndex >= 0)
               {
                   ColumnBase column = this.SelectedTreeListView.VisibleColumns[columnIndex];
                   if (column != null)
                   {
                       issortedAscending = column.SortOrder == ColumnSortOrder.Ascending;

                   }
               }
           })).Wait();
            return issortedAscending;
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Executes the LoadedCommand.
        /// Holds the reference to the selected treelist view, used for printing and reading the visible columns.
        /// </summary>

        private void ExecuteLoadedCommand(RoutedEventArgs args)
        {
            // Only a TreeListView source replaces the stored view; any other source leaves the
            // previous view in place.
            var treeList = args.Source as TreeListView;
            if (treeList != null)
            {
                this.SelectedTreeListView = treeList;
            }
        }
        #endregion
    }
}
