/*
 * Drives a measurement screen that shows one tab per instrument plus a leading combined tab, and
 * charts or exports the data of the selected measurement tab. The Loaded command starts a
 * BackgroundWorker that fetches the instrument list from the service consumer; its completed
 * handler replaces InstrumentTabs and relabels the headers. Instruments announced later by the
 * consumer's event are appended on the UI thread and subscribed for data. Chart commands and
 * exports find the selected instrument tab and its selected measurement tab, bracket the work with
 * busy and not-busy LoadingMessenger messages, and report errors through the dialog service.
 */
using CommunityToolkit.Mvvm.DependencyInjection;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Core;
using EasyDirect.Common;
using EasyDirect.Common.Enums;
using EasyDirect.Common.Exceptions;
using EasyDirect.Common.SanityChecks;
using EasyDirect.PH.ServiceContracts;
using EasyDirect.PH.ServiceContracts.DataContracts;
using EasyDirect.UI.Common.Commands;
using EasyDirect.UI.Common.Helper;
using EasyDirect.UI.Common.ViewModel;
using EasyDirect.UI.DialogService;
using EasyDirect.UI.PH.EventArguments;
using EasyDirect.UI.PH.Helpers;
using EasyDirect.UI.PH.ServiceProxy;
using EasyDirect.UI.CyreNia.Localization.Utility;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace EasyDirect.UI.PH.ViewModel
{
    /// <summary>
    /// Implements INavigationViewModel through CanConfigurationViewNavigateTo, which cleans up the
    /// tabs before leaving. It implements IDisposable so it can drop the event subscription the
    /// constructor places on the shared consumer.
    /// </summary>
    public class MeasurementViewModel:EasyDirectPhViewModelBase,INavigationViewModel,IDisposable
    {
       
        private IDialogService dialogService;

        private IWCFConsumer wcfConsumer;

        /// <summary>
        /// Bound tab list. The loader replaces it wholesale when loading finishes, while the
        /// instrument-added handler appends to the existing instance.
        /// </summary>
        private ObservableCollection<InstrumentsTabViewModel> instrumentTabs;

        private MeasurementViewModelHelper measurementViewModelHelper;

        /// <summary>
        /// Written on the worker thread when the service returns a fault. The completed handler
        /// reads it as the message to show when the result carries no exception.
        /// </summary>
        private string stringErrorMsg;

        public ObservableCollection<InstrumentsTabViewModel> InstrumentTabs
        {
            get
            {
                return instrumentTabs;
            }

            set
            {
                // Assigning the same reference returns early, so no change notification is raised.
                // Replacing the collection notifies the view, while Add on the existing instance
                // relies on the collection's own notifications.
                if (instrumentTabs == value)
                    return;

                instrumentTabs = value;
                OnPropertyChanged(nameof(InstrumentTabs));
            }
        }

        /// <summary>
        /// Gets the LoadedCommand.
        /// </summary>
        public RelayCommand LoadedCommand { get; private set; }

        /// <summary>
        /// Gets or sets the  OnSelectionChangedCommand.
        /// </summary>
        public RelayCommand<TabControlSelectionChangedEventArgs> OnSelectionChangedCommand { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="MeasurementViewModel"/> class.
        /// </summary>
        /// <param name="dialogService"></param>
        public MeasurementViewModel(IDialogService dialogService, IWCFConsumer wcfConsumer)
        {
            ContractChecks.Requires<EasyDirectFatalException>(wcfConsumer != null, "wcfConsumer is null");
            ContractChecks.Requires<EasyDirectFatalException>(dialogService != null, "dialogService is null");

            this.dialogService = dialogService;
            this.wcfConsumer = wcfConsumer;

            // Starts empty so the view and EnumerateHeader have a collection before the background
            // load finishes.
            instrumentTabs = new ObservableCollection<InstrumentsTabViewModel>();

            LoadedCommand=new RelayCommand(LoadedCommandExecute,CanWindowLoadedExecute);

            //OnselectionChanged Command Binding
            measurementViewModelHelper = new MeasurementViewModelHelper(this, this.dialogService, Resources, this.wcfConsumer);

            // The tab control's selection event reaches ExecuteOnSelectionChangedCommand through
            // this command.
            OnSelectionChangedCommand = new RelayCommand<TabControlSelectionChangedEventArgs>(ExecuteOnSelectionChangedCommand);
            // Subscribed last, once the helper and commands exist. The consumer holds this view
            // model through the handler until Dispose removes it.
            this.wcfConsumer.InstrumentAddedEvent += OnInstrumentAdded;
        }

        private void OnInstrumentAdded(object sender, InstrumentConfigurationEventArgs e)
        {
            //Adding tabs
            var instrumentConfiguration = e.InstrumentConfigurationDto;
            // A null configuration is ignored, so no tab is added and no data subscription is
            // made.
            if (instrumentConfiguration is not null)
            {
                InstrumentsTabViewModel instrumentTabViewModel = new InstrumentsTabViewModel(wcfConsumer, instrumentConfiguration);
                // The add, the header relabelling and the data subscription are queued onto the UI
                // thread in that order, whichever thread raised the event, because the collection
                // is bound to the view.
                DispatcherHelperInstance.CheckBeginInvokeOnUI(() =>
                {
                    InstrumentTabs.Add(instrumentTabViewModel);
                    // Adding a second instrument of a type relabels both tabs. For example, with
                    // no friendly names the existing pH tab becomes pH 1 and the new one pH 2.
                    EnumerateHeader();
                    this.wcfConsumer.SubscribeForInstrumentData(instrumentConfiguration.InstrumentId);
                });
                
            }
        }

        /// <summary>
        /// ExecuteOnSelectionChangedCommand 
        /// </summary>
        /// <param name="args"></param>
        private void ExecuteOnSelectionChangedCommand(TabControlSelectionChangedEventArgs args)
        {
            // Anything other than an instrument tab, including a cleared selection, is ignored.
            // Otherwise the newly selected tab loads its content on every selection.
            if (args.NewSelectedItem is InstrumentsTabViewModel instrumentsTabViewModel)
            {
                instrumentsTabViewModel.LoadInstrumentTab();
            }
        }

        /// <summary>
        /// OpenControlChart 
        /// </summary>
        public void OpenControlChart()
        {
            // Selection is resolved fresh on each call: first the instrument tab marked selected,
            // then its first selected measurement tab. Without such a tab, or with no data
            // selected, the method does nothing, not even the busy message.
            var selectedInstrumentTab = InstrumentTabs.FirstOrDefault(model => model.IsSelected);
            var selectedMeasurementTab = selectedInstrumentTab?.MeasurementTabs.FirstOrDefault(model => model.IsSelected);
            if (selectedMeasurementTab is not null && selectedMeasurementTab.IsDataSelected())
            {
                BusyMessage = Resources.Resource0007;
                Messenger.Send<LoadingMessenger>(new LoadingMessenger() { MessengerEnum = Enums.MessengerStates.IsBusy, StrToDisplay = Resources.Resource0007 });
                string errorString = string.Empty;
                // The finally sends the not-busy message whether the helper succeeded or threw.
                // The error box is opened only after that message has gone out.
                try
                {
                    measurementViewModelHelper.OpenControlChart(selectedMeasurementTab);
                }
                catch (EasyDirectException ex)
                {
                    // Application exceptions are shown but not logged; any other exception is both
                    // logged and shown.
                    errorString = ex.Message;
                }
                catch (Exception ex)
                {
                    errorString = ex.Message;
                    Logger.LogError(ex);
                }
                finally
                {
                    Messenger.Send<LoadingMessenger>(new LoadingMessenger() { MessengerEnum = Enums.MessengerStates.IsNotBusy });
                }
                if (!string.IsNullOrWhiteSpace(errorString))
                {
                    dialogService.ShowMessageBox(this, errorString, Resources.Resource0001, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.None);
                }
            }
        }

        /// <summary>
        /// OpenCalibrationChart 
        /// </summary>
        public void OpenCalibrationChart()
        {
            // Uses the same selection rule, busy bracketing and error handling as
            // OpenControlChart; only the helper call differs.
            var selectedInstrumentTab = InstrumentTabs.FirstOrDefault(model => model.IsSelected);
            var selectedMeasurementTab = selectedInstrumentTab?.MeasurementTabs.FirstOrDefault(model => model.IsSelected);
            if (selectedMeasurementTab is not null && selectedMeasurementTab.IsDataSelected())
            {
                BusyMessage = Resources.Resource0007;
                Messenger.Send<LoadingMessenger>(new LoadingMessenger() { MessengerEnum = Enums.MessengerStates.IsBusy, StrToDisplay = Resources.Resource0007 });
                string errorString = string.Empty;
                try
                {
                    measurementViewModelHelper.OpenCalibrationChart(selectedMeasurementTab);
                }
                catch (EasyDirectException ex)
                {
                    errorString = ex.Message;
                }
                catch (Exception ex)
                {
                    errorString = ex.Message;
                    Logger.LogError(ex);
                }
                finally
                {
                    Messenger.Send<LoadingMessenger>(new LoadingMessenger() { MessengerEnum = Enums.MessengerStates.IsNotBusy });
                }

                if (!string.IsNullOrWhiteSpace(errorString))
                {
                    dialogService.ShowMessageBox(this, errorString, Resources.Resource0001, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.None);
                }
            }

        }

        /// <summary>
        /// OpenStatisticsChart 
        /// </summary>
        public void OpenStatisticsChart()
        {
            // Uses the same selection rule, busy bracketing and error handling as
            // OpenControlChart, calling the statistics helper instead.
            var selectedInstrumentTab = InstrumentTabs.FirstOrDefault(model => model.IsSelected);
            var selectedMeasurementTab = selectedInstrumentTab?.MeasurementTabs.FirstOrDefault(model => model.IsSelected);
            if (selectedMeasurementTab is not null && selectedMeasurementTab.IsDataSelected())
            {
                BusyMessage = Resources.Resource0007;
                Messenger.Send<LoadingMessenger>(new LoadingMessenger() { MessengerEnum = Enums.MessengerStates.IsBusy, StrToDisplay = Resources.Resource0007 });
                string errorString = string.Empty;
                try
                {
                    measurementViewModelHelper.OpenStatisticsChart(selectedMeasurementTab);
                }
                catch (EasyDirectException ex)
                {
                    errorString = ex.Message;
                }
                catch (Exception ex)
                {
                    errorString = ex.Message;
                    Logger.LogError(ex);
                }
                finally
                {
                    Messenger.Send<LoadingMessenger>(new LoadingMessenger() { MessengerEnum = Enums.MessengerStates.IsNotBusy });
                }

                if (!string.IsNullOrWhiteSpace(errorString))
                {
                    dialogService.ShowMessageBox(this, errorString, Resources.Resource0001, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.None);
                }
            }
        }

        public void PerformExport()
        {
            ExportWindowViewModel exportWindowViewModel = new ExportWindowViewModel(dialogService);
            // Only an explicit true result proceeds; false or null exports nothing.
            bool? isOkay = dialogService.ShowDialog<View.ExportWindow>(this, exportWindowViewModel);
            if (isOkay == true)
            {
                // Selected-data and all-data modes both write the selected measurement tab to a
                // single file, with ExportSelectedData passed on to choose the rows.
                // All-instrument mode writes every measurement tab of the selected instrument into
                // a folder. With none of the three flags set, nothing happens.
                if (exportWindowViewModel.ExportSelectedData || exportWindowViewModel.ExportAllData)
                {
                    ExportToFile(exportWindowViewModel);
                }
                else if (exportWindowViewModel.ExportAllInstrumentData)
                {
                    ExportToFolder(exportWindowViewModel);
                }
            }
        }

        /// <summary>
        /// Writes one file per measurement tab of the selected instrument into the chosen folder,
        /// using a background worker. An empty path or no selected instrument returns before any
        /// busy message.
        /// </summary>
        public void ExportToFolder(ExportWindowViewModel viewModal)
        {
           string exportFolderPath = viewModal.ExportFileOrFolderPath;
            if (string.IsNullOrWhiteSpace(exportFolderPath))
                return;
            #region Export to single folder 
            string delimiterString;
            var selectedInstrumentTab = InstrumentTabs.FirstOrDefault(model => model.IsSelected);
            if (selectedInstrumentTab is not null)
            {
               
                BackgroundWorker worker = new BackgroundWorker();
                worker.DoWork += (sender, evtArgs) =>
                {
                    foreach (var baseTabViewModal in selectedInstrumentTab.MeasurementTabs)
                    {
                        // Name parts are the optional prefix with an underscore, the instrument
                        // header, the tab header, and a timestamp down to milliseconds. The
                        // extension is .xlsx when ExportFileType is 1 and .csv otherwise. For
                        // example, prefix Run, header pH 1 and tab Data give Run_pH 1_Data, then
                        // the timestamp digits and the extension.
                        var filePrefix = string.IsNullOrWhiteSpace(viewModal.FileNamePrefix) ? string.Empty : viewModal.FileNamePrefix + "_";
                        var nameofFile = filePrefix + selectedInstrumentTab.HeaderText + "_" + baseTabViewModal.TabHeaderText + DateTime.Now.ToString("_dd_MM_yyyy_hh_mm_ss_fff", CultureInfo.InvariantCulture) + (viewModal.ExportFileType == 1 ? ".xlsx" : ".csv");
                        // Every character that Path reports as invalid in a file name becomes an
                        // underscore, so a header such as A/B appears as A_B.
                        Array.ForEach(Path.GetInvalidFileNameChars(), c => nameofFile = nameofFile.Replace(c.ToString(CultureInfo.InvariantCulture), "_"));
                        string fileName = Path.Combine(exportFolderPath, nameofFile);
                        // The return leaves the whole DoWork lambda, not just this iteration, so a
                        // locked file stops the remaining tabs from being exported. Cancel has
                        // been set, so ExportCompleted shows no success message.
                        if(!ValidateFileState(fileName,evtArgs))
                            return;
                        // Read inside the worker for each file from the dialog's delimiter choice.
                        delimiterString = viewModal.SelectedDelimiterType.GetDescriptionString();
                        ExportToFile((ExportType)viewModal.ExportFileType, delimiterString, viewModal.ExportSelectedData, baseTabViewModal, fileName, selectedInstrumentTab.HeaderText);
                    }
                };
                // The completion handler and the busy message are set up before RunWorkerAsync, so
                // the busy message always precedes the clearing done in ExportCompleted.
                worker.RunWorkerCompleted += ExportCompleted;
                BusyMessage = Resources.Resource0214;
                StatusBarViewModel.StatusBarMessage = Resources.Resource0214;
                this.Messenger.Send<LoadingMessenger>(new LoadingMessenger() { MessengerEnum = Enums.MessengerStates.IsBusy, StrToDisplay=Resources.Resource0214 });
                worker.RunWorkerAsync();
            }
            #endregion
        }

        /// <summary>
        /// Runs on the worker thread. An existing file first raises a warning box on the UI thread,
        /// and Wait blocks the worker until that box is dismissed. The existence check is then
        /// repeated together with a lock probe. Only a locked file cancels the work and returns
        /// false; an existing unlocked file goes on to export after the warning.
        /// </summary>
        private bool ValidateFileState(string fileName,DoWorkEventArgs evtArgs)
        {
            if (File.Exists(fileName))
            {
                DispatcherHelper.UIDispatcher.BeginInvoke(new Action(() =>
                {
                    dialogService.ShowMessageBox(this, string.Format(CultureInfo.InvariantCulture, Resources.Resource0269, fileName), Resources.Resource0001, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
                })).Wait();
            }
            if (File.Exists(fileName) && IsFileLocked(fileName))
            {
                _=DispatcherHelper.UIDispatcher.BeginInvoke(new Action(() =>
                {
                    dialogService.ShowMessageBox(this, Resources.Resource0268, Resources.Resource0001, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                })).Wait();
                // Setting Cancel makes RunWorkerCompleted report Cancelled, which suppresses the
                // success message in ExportCompleted.
                evtArgs.Cancel = true;
                return false;
            }
            return true;
        }

        /// <summary>
        /// ExportToFile
        /// </summary>
        /// <param name="viewModal"></param>
        public void ExportToFile(ExportWindowViewModel viewModal)
        {
            string delimiterString;
            var exportFileNameWithPath = viewModal.ExportFileOrFolderPath;
            if (string.IsNullOrWhiteSpace(exportFileNameWithPath))
                return;

            // Here the lock probe runs on the UI thread before any work starts. Unlike the folder
            // export, an existing unlocked file gets no warning.
            if (File.Exists(exportFileNameWithPath) && IsFileLocked(exportFileNameWithPath))
            {
                dialogService.ShowMessageBox(this, Resources.Resource0268, Resources.Resource0001, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                return;
            }
            var selectedInstrumentTab = InstrumentTabs.FirstOrDefault(model => model.IsSelected);
            var selectedMeasurementTab = selectedInstrumentTab?.MeasurementTabs.FirstOrDefault(model => model.IsSelected);
            // The same selection rule as the chart commands applies; without a selected tab that
            // has data, the method returns without any message.
            if (selectedMeasurementTab is not null && selectedMeasurementTab.IsDataSelected())
            {
                BackgroundWorker worker = new BackgroundWorker();
                // The delimiter is read on the UI thread before the worker starts, while the other
                // dialog values are read inside DoWork.
                delimiterString = viewModal.SelectedDelimiterType.GetDescriptionString();
                worker.DoWork += (sender, evtArgs) =>
                {
                    // The lambda captures the tabs found above, so changing the selection during
                    // the export does not change what is written.
                    ExportToFile((ExportType)viewModal.ExportFileType, delimiterString, viewModal.ExportSelectedData, selectedMeasurementTab, exportFileNameWithPath, selectedInstrumentTab.HeaderText);
                };
                // What to do when worker completes its task (notify the user)
                worker.RunWorkerCompleted += ExportCompleted;
                BusyMessage = Resources.Resource0214;
                StatusBarViewModel.StatusBarMessage = Resources.Resource0214;
                this.Messenger.Send<LoadingMessenger>(new LoadingMessenger() { MessengerEnum = Enums.MessengerStates.IsBusy, StrToDisplay = Resources.Resource0214 });
                // Launch the worker thread
                worker.RunWorkerAsync();
            }
        }

        public IStatusBarViewModel StatusBarViewModel 
        {
            get
            {
                // Resolved from the Ioc container on every access rather than stored, so each read
                // returns whatever the container currently provides.
                return Ioc.Default.GetService<IStatusBarViewModel>();
            }
           
        }

        /// <summary>
        /// Raised on the thread that called RunWorkerAsync, the UI thread here, so it may show
        /// dialogs directly. Busy state is cleared whether the export succeeded, failed or was
        /// cancelled. An exception thrown inside DoWork shows up in e.Error and is shown as an error.
        /// </summary>
        private void ExportCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.Messenger.Send<LoadingMessenger>(new LoadingMessenger() { MessengerEnum = Enums.MessengerStates.IsNotBusy });
            if (e.Error != null)
            {
                dialogService.ShowMessageBox(this, e.Error.Message, Resources.Resource0001, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
            }
            else if (!e.Cancelled)
            {
                StatusBarViewModel.StatusBarMessage = Resources.Resource0266;
                dialogService.ShowMessageBox(this, Resources.Resource0266, Resources.Resource0001, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK);

            }
        }

        /// <summary>
        /// Probes the file by opening it for reading with FileShare.None. Any IOException, such as
        /// a sharing violation while another process holds the file, counts as locked. Other
        /// exception types, for example access denied, are not caught and reach the caller. Callers
        /// check File.Exists first, because a missing file also raises an IOException, which would
        /// report it as locked.
        /// </summary>
        private bool IsFileLocked(string filePath)
        {
            FileStream? stream = null;

            try
            {
                stream = File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.None);
            }
            catch (IOException)
            {
                return true;
            }
            finally
            {
                // Closing at once releases the exclusive handle so the export itself can open the
                // file.
                if (stream != null)
                {
                    stream.Close();
                }
            }

            return false;
        }

        /// <summary>
        /// ExportToFile
        /// </summary>
        /// <param name="exportType"></param>
        /// <param name="delimiterType"></param>
        /// <param name="exportSelectedData"></param>
        /// <param name="baseTabViewModal"></param>
        /// <param name="fileName"></param>
        /// <param name="headerText"></param>
        private void ExportToFile(ExportType exportType, string? delimiterType, bool exportSelectedData, BaseTabViewModal baseTabViewModal, string fileName, string headerText)
        {
            // An ExportType other than Csv or Excel writes nothing and raises no error. The
            // delimiter is used only for CSV.
            if (exportType == ExportType.Csv)
            {
                baseTabViewModal.ExportToCsv(fileName, delimiterType, headerText, exportSelectedData);
            }
            else if (exportType == ExportType.Excel)
            {
                baseTabViewModal.ExportToExcel(fileName, headerText, exportSelectedData);
            }
        }

        /// <summary>
        /// CanWindowLoadedExecute
        /// </summary>
        /// <returns><see cref="bool"/>.</returns>
        private bool CanWindowLoadedExecute()
        {
            return true;
        }

        /// <summary>
        /// LoadedCommandExecute
        /// </summary>
        private void LoadedCommandExecute()
        {
            // The command is always enabled, so each execution starts a fresh load that replaces
            // the tabs when it completes.
            LoadInstruments();
        }

        private void LoadInstruments()
        {
            // The DoWork handler signals a service fault itself by setting Cancel on its event
            // arguments.
            BackgroundWorker bgworker = new BackgroundWorker { WorkerSupportsCancellation = true };
            // Create a background worker thread that
            // SupportsCancellation
            // Hook up the appropriate events.
            bgworker.DoWork += new DoWorkEventHandler(LoadInstrumentsInBackground);
            bgworker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(LoadInstrumentsInBackgroundCompleted);
         
            // Kick off the worker thread to begin the async "DoWork” operation
            bgworker.RunWorkerAsync();
        }

        private void LoadInstrumentsInBackgroundCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Cancelled and Error are tested before Result is touched, because BackgroundWorker
            // throws when Result is read after a cancelled or failed run. A service fault arrives
            // as Cancelled, with stringErrorMsg holding the text; any other exception arrives in
            // e.Error.
            if (e.Cancelled || e.Error != null)
            {
                Messenger.Send<LoadingMessenger>(new LoadingMessenger() { MessengerEnum = Enums.MessengerStates.IsNotBusy });
                dialogService.ShowMessageBox(this, e.Error?.Message ?? stringErrorMsg, Resources.Resource0001, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.None);
            }
            else
            {
                if (e.Result as ObservableCollection<InstrumentsTabViewModel> is not null)
                {
                    var result = e.Result as ObservableCollection<InstrumentsTabViewModel>;
                    if (result is not null)
                    {
                        // A new collection is assigned through the property so the view is
                        // notified of the replacement. Headers are then recomputed for the whole
                        // set.
                        InstrumentTabs = new ObservableCollection<InstrumentsTabViewModel>(result);
                        EnumerateHeader();
                    }
                }
                // The not-busy message is sent from a started Task after a 5 ms sleep, not
                // directly inside this handler.
                Task task = new Task(() =>
                {
                    Thread.Sleep(5);
                    Messenger.Send<LoadingMessenger>(new LoadingMessenger() { MessengerEnum = Enums.MessengerStates.IsNotBusy});

                });
                task.Start();
            }
        }

        /// <summary>
        /// Runs on a worker thread. The overall tab, with an empty Guid and type "All", always
        /// comes first, and one tab per instrument follows. If the service returns null, the result
        /// is empty and the existing tabs are discarded. Only FaultException is caught; other
        /// exceptions reach e.Error, whose message the completed handler shows.
        /// </summary>
        private void LoadInstrumentsInBackground(object sender, DoWorkEventArgs evtArgs)
        {
            // A local collection is built on the worker thread and handed back through Result, so
            // the bound field is not touched from the worker.
            var instrumentTabs = new ObservableCollection<InstrumentsTabViewModel>();
            try
            {
                var instrumentNames = wcfConsumer.GetAllInstruments();
                if (instrumentNames is not null)
                {
                   
                    //Adding all tabs
                    var viewModel = new InstrumentsTabViewModel(wcfConsumer, new InstrumentConfigurationDto()
                    {
                        Details = new InstrumentDetailsDto() { InstrumentType = "All", SerialNumber = null, InstrumentData = "All" },
                        InstrumentId = Guid.Empty,
                    });
                    instrumentTabs.Add(viewModel);

                    foreach (var instrumentName in instrumentNames)
                    {
                        var instrumentTabViewModel = new InstrumentsTabViewModel(wcfConsumer, instrumentName);
                        instrumentTabs.Add(instrumentTabViewModel);
                    }
                }
            }
            catch (FaultException ex)
            {
                // The helper turns the fault into display text. Cancel then routes the completed
                // handler to its error branch, and Result is still assigned below even though that
                // branch does not read it.
                stringErrorMsg = measurementViewModelHelper.GetErrorMessageFromException(ex);
                evtArgs.Cancel = true;
            }

            evtArgs.Result = instrumentTabs;
        }

        /// <summary>
        /// Groups tabs by instrument type in first-seen order. A type with one tab is labelled with
        /// its friendly name, or with its type when no friendly name is set. In a larger group,
        /// named tabs keep their friendly name and unnamed tabs get the type plus a counter that
        /// advances only for unnamed tabs. Example: two pH tabs, the first named Lab and the second
        /// unnamed, become Lab and pH 1; three unnamed Cond tabs become Cond 1, Cond 2 and Cond 3.
        /// </summary>
        private void EnumerateHeader()
        {
            
            var groups = InstrumentTabs.GroupBy(tab => tab.InstrumentConfiguration.Details.InstrumentType).Select(grps => new { Value = grps });
            foreach (var map in groups)
            {
                var totalInstruments = map.Value.Count();
                if(totalInstruments == 1)
                {
                    var tab = map.Value.First();
                    tab.HeaderText = tab.InstrumentConfiguration.Details.InstrumentType;
                    if (!string.IsNullOrEmpty(tab.InstrumentConfiguration.Details.InstrumentFriendlyName))
                    {
                        tab.HeaderText = tab.InstrumentConfiguration.Details.InstrumentFriendlyName;
                    }
                    else
                    {
                        tab.HeaderText = tab.InstrumentConfiguration.Details.InstrumentType;
                    }
                }
                else
                {
                    var count = 0;
                    for (int i = 0; i < totalInstruments; i++)
                    {
                        var tab = map.Value.ElementAt(i);
                        tab.HeaderText = tab.InstrumentConfiguration.Details.InstrumentType;
                        if (!string.IsNullOrEmpty(tab.InstrumentConfiguration.Details.InstrumentFriendlyName))
                        {
                            tab.HeaderText = tab.InstrumentConfiguration.Details.InstrumentFriendlyName;
                        }
                        else
                        {
                            // The counter starts at zero for each group and advances before use,
                            // so the first unnamed tab of a shared type gets 1.
                            count++;
                            tab.HeaderText = tab.InstrumentConfiguration.Details.InstrumentType + " " + count.ToString(CultureInfo.InvariantCulture);
                        }
                    }
                }   
            }
        }
        
       
        /// <summary>
        /// Cleans up every tab before navigation. An exception from one Cleanup is logged and ends
        /// the loop, so later tabs are not cleaned up, and navigation is allowed either way because
        /// true is always returned.
        /// </summary>
        public bool CanConfigurationViewNavigateTo()
        {
            
            try
            {
                foreach(var instrumentTab in InstrumentTabs)
                {
                    instrumentTab.Cleanup();
                }

            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
            }
            return true;
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private bool disposed;

        /// <summary>
        /// The handler is removed and disposed is set only when called with disposing true; later
        /// calls do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    wcfConsumer.InstrumentAddedEvent -= OnInstrumentAdded;
                    disposed = true;
                }
            }
        }

        #endregion IDisposable Members
    }
}
