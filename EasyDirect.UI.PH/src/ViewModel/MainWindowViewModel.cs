/*
 * Drives the main window: it switches the main area between an asset view and a measurement view,
 * exposes the window's commands, and decides when each command may run from the current view and
 * its selection. Instrument actions read the asset view's selected instrument and call the service
 * consumer directly. Data actions first resolve the selected instrument tab and then its selected
 * measurement tab. Slow service calls run on BackgroundWorker instances, and their completion
 * handlers clear the busy flag and show results or errors; the shared worker and error-text fields
 * carry state between the two halves. A helper built in the constructor owns several dialogs and
 * raises collection and selection events, which make this class re-evaluate command availability;
 * busy state can also arrive as a loading message through the messenger.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.ServiceModel;
using System.Threading.Tasks;
using System.Windows;
using EasyDirect.Common.Enums;
using EasyDirect.Common.SanityChecks;
using EasyDirect.UI.Common.Commands;
using EasyDirect.UI.Common.ViewModel;
using EasyDirect.UI.DialogService;
using EasyDirect.UI.PH.Enums;
using EasyDirect.UI.PH.Helpers;
using EasyDirect.UI.PH.ServiceProxy;
using EasyDirect.UI.PH.View;
using CommunityToolkit.Mvvm.Messaging;
using CommunityToolkit.Mvvm.DependencyInjection;
using EasyDirect.UI.Common.Configuration;
using EasyDirect.UI.Common.Enums;
using EasyDirect.Common.Exceptions;

namespace EasyDirect.UI.PH.ViewModel
{
    /// <summary>
    /// Implements IDisposable so that Dispose can remove the event subscriptions the constructor
    /// makes on the service consumer and the helper, and can dispose the last background worker.
    /// </summary>
    public class MainWindowViewModel : EasyDirectPhViewModelBase, IDisposable
    {
        #region private members

        /// <summary>
        /// Shows every message box and modal dialog raised here; each call passes this view model
        /// as the owner argument.
        /// </summary>
        private readonly IDialogService dialogService;
        /// <summary>
        /// The service consumer is shared with the helper and with each new MeasurementViewModel
        /// and AddInstrumentViewModel built here; the constructor rejects null.
        /// </summary>
        private readonly IWCFConsumer wcfConsumerinstance;
        /// <summary>
        /// Created once in the constructor with this instance, so its events and the commands bound
        /// to its methods live as long as this view model.
        /// </summary>
        private readonly MainWindowCommandLogicHelper mainWindowHelper;
        /// <summary>
        /// Holds the most recently started delete, remove or filter-reload worker; each start
        /// replaces it, and Dispose disposes only the one held. The connect worker lives in a local
        /// variable and is never stored here.
        /// </summary>
        private BackgroundWorker worker;
        /// <summary>
        /// Written on the worker thread by DeleteSelectedData or LoadAfterFilterChanged when a
        /// FaultException is caught, and read by the matching completion handler, which is raised
        /// only after DoWork has returned.
        /// </summary>
        private string stringErrorMsg;
        /// <summary>
        /// Its FilterChanged event triggers the same worker-based reload as the callback handed to
        /// the filter dialog.
        /// </summary>
        private FilterViewModel filterViewModelInstance;
        /// <summary>
        /// Backing field for the content shown in the main area; the navigation methods test it
        /// directly to detect that the target view is already shown.
        /// </summary>
        private INavigationViewModel currentConfigurationViewModel;
        private bool isDefaultViewChecked;
        private bool isMeasurementView;
        private bool isAssetView;
        /// <summary>
        /// True only while the filter dialog opened by ExecuteFilterCommand is in progress.
        /// </summary>
        private bool isFilterApplied;
        /// <summary>
        /// Mirrors whether the saved filter configuration has a type other than None; refreshed by
        /// SetFilterIcon.
        /// </summary>
        private bool isFilterAppliedIcon;
        #endregion private members

        #region ctor

        /// <summary>
        /// Creates the main window view model
        /// </summary>
        /// <param name="dialogService"></param>
        /// <param name="wcfConsumer"></param>
        public MainWindowViewModel(IDialogService dialogService, IWCFConsumer wcfConsumer,IStatusBarViewModel statusBarViewModel)
        {
            // Both dependencies are checked before any field is assigned, so a missing one stops
            // construction through the contract check with the fatal exception type.
            ContractChecks.Requires<EasyDirectFatalException>(wcfConsumer != null,"wcfConsumer is null");
            ContractChecks.Requires<EasyDirectFatalException>(dialogService != null,"dialogService is null");
            this.dialogService = dialogService;
            wcfConsumerinstance = wcfConsumer;
            // Stored before the helper is built, because the helper receives this same status bar
            // instance as an argument.
            StatusBarViewModel = statusBarViewModel;

            // The helper must exist before the commands below, since several of them bind directly
            // to its methods, and the later event subscriptions target it.
            mainWindowHelper = new MainWindowCommandLogicHelper(this,this.dialogService,Logger,Resources, wcfConsumerinstance,Messenger,StatusBarViewModel);



            // The window starts busy, and this constructor never clears the flag; it stays set
            // until a later step, such as an IsNotBusy loading message, clears it.
            BusyMessage = Resources.Resource0009;
            IsBusy = true;

            filterViewModelInstance = new FilterViewModel();

            // Filter changes made through this instance start the same reload worker as changes
            // from the filter dialog.
            filterViewModelInstance.FilterChanged += OnFilterChanged;

            // Always enabled; the check against re-entering the asset view, or leaving a view that
            // refuses navigation, lives inside OpenInstrumentWindow.
            ShowInstrument = new RelayCommand(OpenInstrumentWindow, () => true);

            // Connect and disconnect use separate connection-state rules; see CanConnectInstrument
            // and CanDisonnectInstrument.
            ConnectInstrument = new RelayCommand(ConnectInstrumentExecute, CanConnectInstrument);
            // No CanExecute delegate, so this is always enabled; OpenMeasurementResultView applies
            // its own guard.
            OpenMeasurementResultsCommand = new RelayCommand(OpenMeasurementResultView);

            DisconnectInstrument = new RelayCommand(DisconnectInstrumentExecute, CanDisonnectInstrument);

            AddInstrumentCommand = new RelayCommand(OnAddInstrument, CanAddInstrument);

            EditInstrumentNameCommand = new RelayCommand(OnEditInstrumentName, CanEditInstrumentName);
            // Print, delete and export share ParentMeasurementSelected, so they enable together
            // and are refreshed together by DataActionRaiseExecuteChanged.
            PerformPrint = new RelayCommand(PerformPrintExecute, ParentMeasurementSelected);

            PerformDelete = new RelayCommand(PerformDeleteExecute, ParentMeasurementSelected);

            PerformExport = new RelayCommand(PerformExportExecute, ParentMeasurementSelected);

            // These helper-bound commands have no CanExecute delegate and are always enabled.
            OpenOptions = new RelayCommand(mainWindowHelper.OpenOptionsExecute);

            OpenHelp = new RelayCommand(mainWindowHelper.OpenHelpExecute);

            OpenAutoExportConfigCommand = new RelayCommand(mainWindowHelper.OpenAutoExportConfigWindow);

            // Enabled only for a selected instrument in the required connection state and with the
            // required type prefix; see CanPerformManualSync.
            ManualSyncCommand = new RelayCommand(PerformManualDateTimeSync, CanPerformManualSync);
            
            // Control chart and statistics chart share one enable rule, which limits both to
            // Measurement-type tabs with a valid selection.
            OpenControlChartCommand = new RelayCommand(OpenControlChartWindowExecute, CanShowControlChart);

            FilterCommand = new RelayCommand(ExecuteFilterCommand, () => true);

            // Calibration charts have their own rule, which excludes two calibration modes; see
            // CanShowCalibrationChart.
            OpenCalibrationHistoryChartCommand = new RelayCommand(OpenCalibrationChartWindowExecute, CanShowCalibrationChart);

            OpenStatisticsChartCommand = new RelayCommand(OpenStatisticsChartWindowExecute, CanShowControlChart);

            OpenAboutWindow = new RelayCommand(mainWindowHelper.OpenAboutWindowExecute);

            RemoveInstrumentCommand = new RelayCommand(OnRemoveInstrument, CanRemoveInstrument);

            // Generic form with an object parameter, which WindowLoadedCommandExecute ignores.
            WindowLoadedCommand = new RelayCommand<object>(WindowLoadedCommandExecute);

            LayoutSaveAsCommand = new RelayCommand(OnLayoutSaveAsCommand);

            // Save and delete share the rule that a non-default layout must be selected; Save As
            // has no CanExecute and is always enabled.
            LayoutSaveCommand = new RelayCommand(OnLayoutSaveCommand, CanLayoutSave);

            LayoutDeleteCommand = new RelayCommand(OnLayoutDeleteCommand, CanLayoutDelete);
            BestFitCommand = new RelayCommand(BestFitAllColumns);

            // Show and hide have opposite enable rules based on whether the selected tab's column
            // chooser is visible, so only one of them is enabled at a time.
            ColumnChooserCommand = new RelayCommand(ShowColumnChooser, CanShowShowColumnChooser);

            HideColumnChooserCommand = new RelayCommand(HideColumnChooser, CanShowHideColumnChooser);

            // Registers for LoadingMessenger messages; the messenger hands this instance back as
            // r, and ReceiveMessage runs on it.
            Messenger.Register<MainWindowViewModel, LoadingMessenger>(this, (r, m) => r.ReceiveMessage(m));

            // Auto-export status changes from the service consumer go straight to the helper;
            // Dispose removes this subscription.
            wcfConsumerinstance.AutoExportStatusChanged += mainWindowHelper.OnAutoExportStatusChanged;

            // Collection changes refresh only the data actions; selection changes below refresh
            // instrument actions, data actions and the layout chooser.
            mainWindowHelper.CollectionChanged += OnCollectionChanged;

            mainWindowHelper.SelectionChanged += OnSelectionChanged;

            // One initial refresh, so that bound controls evaluate the enable rules before any
            // selection or collection event arrives.
            InstrumentActionRaiseExceuteChanged();

            DataActionRaiseExecuteChanged();

            // Sets the filter icon from the saved configuration before any filter is run in this
            // session.
            SetFilterIcon();

            // Subscribed before the first language push, so later culture changes are also
            // forwarded to the service through OnPropertyChanged.
            LocalizationService.PropertyChanged += OnPropertyChanged;

            // A failed language push is logged and does not stop construction.
            try
            {
                wcfConsumerinstance.ChangeLocalization(LocalizationService.CurrentCulture.ToString());
            }
            catch (Exception e)
            {
                Logger.LogError("Error when trying to change language in service.", e);
            }


            // The update check runs only when it is enabled in the user options; it is started on
            // the thread pool and not awaited, so the constructor returns at once.
            if (EasyDirectpHUsersConfiguration.Instance.OptionsConfiguration.CheckForUpdates)
            {
                _ = Task.Run(async () =>
                    {
                        await CheckForUpdates().ConfigureAwait(false);
                    }
                );
            }
        }
        #endregion ctor

        #region Public properties

        /// <summary>
        ///  Returns Open Options Command
        /// </summary>
        public RelayCommand OpenOptions { get; private set; }

        ///<summary> 
        /// Returns Show Instrument Command 
        ///</summary> 
        public RelayCommand ShowInstrument { get; private set; }

        /// <summary>
        /// Returns Open Measurement Results Command
        /// </summary>
        public RelayCommand OpenMeasurementResultsCommand { get; set; }

        /// <summary>
        /// Returns Connect Command
        /// </summary>
        public RelayCommand ConnectInstrument { get; private set; }
        /// <summary>
        /// Returns Filter Command
        /// </summary>
        public RelayCommand FilterCommand { get; set; }
        /// <summary>
        /// Returns Disconnect Instrument Command
        /// </summary>
        public RelayCommand DisconnectInstrument { get; private set; }
        /// <summary>
        /// Returns Print Command
        /// </summary>
        public RelayCommand PerformPrint { get; private set; }

        /// <summary>
        /// Returns Delete Command
        /// </summary>
        public RelayCommand PerformDelete { get; private set; }
        /// <summary>
        /// Returns Export Command
        /// </summary>
        public RelayCommand PerformExport { get; private set; }

        /// <summary>
        /// Returns Open About Window command
        /// </summary>
        public RelayCommand OpenAboutWindow { get; private set; }

        /// <summary>
        /// Returns Open Help command
        /// </summary>
        public RelayCommand OpenHelp { get; private set; }

        /// <summary>
        /// Returns Open AutoExport Config Command
        /// </summary>
        public RelayCommand OpenAutoExportConfigCommand { get; private set; }

        /// <summary>
        /// Returns Manual Sync Command
        /// </summary>
        public RelayCommand ManualSyncCommand { get; private set; }
        /// <summary>
        /// Returns OpenControlChartCommand
        /// </summary>
        public RelayCommand OpenControlChartCommand { get; private set; }
        /// <summary>
        /// Opens the calibration-history chart of the measurement view; enabled by
        /// CanShowCalibrationChart.
        /// </summary>
        public RelayCommand OpenCalibrationHistoryChartCommand { get; private set; }
        /// <summary>
        /// Opens the statistics chart; it shares CanShowControlChart with the control chart
        /// command.
        /// </summary>
        public RelayCommand OpenStatisticsChartCommand { get; private set; }
        /// <summary>
        /// Bound to the window's loaded event; its object parameter is not used.
        /// </summary>
        public RelayCommand<object> WindowLoadedCommand { get; private set; }
        /// <summary>
        /// Returns Save As Layout Command
        /// </summary>
        public RelayCommand LayoutSaveAsCommand { get; private set; }

        /// <summary>
        /// Returns Save Layout Command
        /// </summary>
        public RelayCommand LayoutSaveCommand { get; private set; }
        /// <summary>
        /// Returns Delete Layout Command
        /// </summary>
        public RelayCommand LayoutDeleteCommand { get; private set; }
        /// <summary>
        /// Returns Best Fit AllColumns Command
        /// </summary>
        public RelayCommand BestFitCommand { get; set; }
        /// <summary>
        /// Returns Show Column Chooser Command
        /// </summary>
        public RelayCommand ColumnChooserCommand { get; set; }
        /// <summary>
        /// Returns Hide Column chooser tool window.
        /// </summary>
        public RelayCommand HideColumnChooserCommand { get; set; }

        /// <summary>
        /// Returns Add Instrument Command
        /// </summary>
        public RelayCommand AddInstrumentCommand { get; private set; }
        /// <summary>
        /// Returns Remove Instrument Command
        /// </summary>
        public RelayCommand RemoveInstrumentCommand { get; private set; }

        /// <summary>
        /// Returns Edit Instrement Name Command
        /// </summary>
        public RelayCommand EditInstrumentNameCommand { get; private set; }
        /// <summary>
        /// Set once in the constructor; ReceiveMessage writes its StatusBarMessage, and the helper
        /// holds the same instance.
        /// </summary>
        public IStatusBarViewModel StatusBarViewModel { get; }

        /// <summary>
        /// The grid layout selector of the selected measurement tab (null on the asset view), for
        /// the main window's layout chooser.
        /// </summary>
        public LayoutSelectorViewModel GridLayoutSelectorViewModel => GetSelectedMeasurementTab()?.GridLayoutSelectorViewModel;

        /// <summary>
        /// The content shown in the main area, either the asset view or a measurement view set by
        /// the navigation methods.
        /// </summary>
        public INavigationViewModel CurrentConfigurationViewModel
        {
            get => currentConfigurationViewModel;
            set
            {
                // Both branches assign the value, so selecting the same view again still reaches
                // the two notifications below.
                if (currentConfigurationViewModel != value)
                {
                    currentConfigurationViewModel = value;
                }
                else
                {       //Back selected
                    currentConfigurationViewModel = value;
                }
                // GridLayoutSelectorViewModel is computed from this view, so its change is
                // announced here too; without it the layout chooser would keep showing the
                // previous tab's selector.
                OnPropertyChanged(nameof(CurrentConfigurationViewModel));
                OnPropertyChanged(nameof(GridLayoutSelectorViewModel));
            }
        }

        /// <summary>
        /// Property to derive the state of the Measurement View ( Highlight the Measurement Results button)
        /// </summary>
        public bool IsMeasurementView
        {
            get => isMeasurementView;
            // Each assignment raises change notification, even when the value is unchanged; the
            // navigation methods set this and IsAssetView as an opposite pair.
            set
            {
                isMeasurementView = value;
                OnPropertyChanged(nameof(IsMeasurementView));
            }
        }

        /// <summary>
        /// Property to derive the state of the Asset View ( Highlight the ShowInstrument button)
        /// </summary>
        public bool IsAssetView
        {
            get => isAssetView;
            set
            {
                isAssetView = value;
                OnPropertyChanged(nameof(IsAssetView));
            }
        }

        /// <summary>
        /// Property to derive the state of the AssetView
        /// </summary>
        public bool IsDefaultViewChecked
        {
            get => isDefaultViewChecked;
            // Set to true with the asset view and to false with the measurement view; like the
            // other flags, it notifies on every assignment.
            set
            {
                isDefaultViewChecked = value;
                OnPropertyChanged(nameof(IsDefaultViewChecked));
            }
        }
        #endregion Public properties

        #region Public Methods

        /// <summary>
        /// Runs on window load: it shows the asset view first, then asks the helper to load the
        /// auto-export status.
        /// </summary>
        private void WindowLoadedCommandExecute(object state)
        {
            OpenInstrumentWindow();
            mainWindowHelper.LoadAutoExportStatus();

        }
        /// <summary>
        /// Opens Instrument Window
        /// </summary>
        private void OpenInstrumentWindow()
        {
            // Navigation stops when the asset view is already shown, or when the current view
            // reports through CanConfigurationViewNavigateTo that it cannot be left.
            if (currentConfigurationViewModel is AssetViewModel || CurrentConfigurationViewModel != null && !CurrentConfigurationViewModel.CanConfigurationViewNavigateTo())
            {
                return;
            }
            // Busy is set only when the flag is clear, so an existing busy message is not
            // replaced; this method never clears the flag.
            if (!(CurrentConfigurationViewModel is AssetViewModel) && !IsBusy)
            {
                IsBusy = true;
                BusyMessage = Resources.Resource0007;
            }

            // The asset view is resolved from the service container on each navigation, while
            // OpenMeasurementResultView builds a new measurement view each time.
            CurrentConfigurationViewModel = Ioc.Default.GetService<AssetViewModel>();
            // The three flags drive which navigation button is highlighted; they are set after the
            // view so bindings read the new content.
            IsMeasurementView = false;
            IsAssetView = true;
            IsDefaultViewChecked = true;
        }

        /// <summary>
        /// Opens Measurement Result Window
        /// </summary>
        private void OpenMeasurementResultView()
        {
            // Same guard as the asset navigation: there is nothing to do when the measurement view
            // is already shown or the current view refuses to be left.
            if (currentConfigurationViewModel is MeasurementViewModel || CurrentConfigurationViewModel != null && !CurrentConfigurationViewModel.CanConfigurationViewNavigateTo())
            {
                return;
            }
            // Busy is set only when the flag is clear, so an existing busy message is not
            // replaced.
            if (!(CurrentConfigurationViewModel is MeasurementViewModel) && !IsBusy)
            {
                IsBusy = true;
                BusyMessage = Resources.Resource0007;
            }

            // A new MeasurementViewModel is built on each switch, so its instrument tabs,
            // selections and layouts start over.
            CurrentConfigurationViewModel = new MeasurementViewModel(dialogService, wcfConsumerinstance);
            IsMeasurementView = true;
            IsAssetView = false;
            IsDefaultViewChecked = false;
        }

        /// <summary>
        /// Waits 10000 ms (ten seconds) after startup, then starts the download through the
        /// about-window view model taken from the container; any exception, including the one a
        /// null service result would cause, is logged and not rethrown.
        /// </summary>
        private async Task CheckForUpdates()
        {
            try
            {
                // ConfigureAwait(false) lets the rest of this method run on a pool thread instead
                // of returning to the UI thread.
                await Task.Delay(10000).ConfigureAwait(false);
                Ioc.Default.GetService<AboutWindowViewModel>().StartDownload();
            }
            catch (Exception e)
            {
                Logger.LogError(e);
            }
        }


        #endregion Public Methods

        #region Filter Methods

        public FilterViewModel FilterViewModelInstance
        {
            // The setter only stores the instance and raises notification.
            get => filterViewModelInstance;
            set
            {
                filterViewModelInstance = value;
                OnPropertyChanged(nameof(FilterViewModelInstance));
            }
        }

        /// <summary>
        /// Gets a value indicating whether is filter applied.
        /// </summary>
        public bool IsFilterApplied
        {
            // Raised on every assignment; ExecuteFilterCommand sets it true before opening the
            // filter and false afterwards.
            get => isFilterApplied;
            set
            {
                isFilterApplied = value;
                OnPropertyChanged(nameof(IsFilterApplied));
            }
        }
        /// <summary>
        /// Gets a value indicating whether is filter applied icon.
        /// </summary>
        public bool IsFilterAppliedIcon
        {
            get => isFilterAppliedIcon;
            // Bound to the filter icon; SetFilterIcon is the only writer here.
            set
            {
                isFilterAppliedIcon = value;
                OnPropertyChanged(nameof(IsFilterAppliedIcon));
            }
        }

        #endregion Filter Methods

        #region Private methods

        /// <summary>
        /// Only acts on the asset view with a selected instrument; on Yes the service call runs on
        /// the calling thread, outside any try/catch in this method.
        /// </summary>
        private void DisconnectInstrumentExecute()
        {
            if (CurrentConfigurationViewModel is AssetViewModel viewModel && viewModel.SelectedInstrumentConfigurationDto != null)
            {
                // The friendly name is formatted into the confirmation text with the invariant
                // culture; the box defaults to No.
                var msg = string.Format(CultureInfo.InvariantCulture, Resources.Resource0163, viewModel.SelectedInstrumentConfigurationDto.InstrumentFriendlyName);
                if (dialogService.ShowMessageBox(this, msg, Resources.Resource0001,
                        MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes)
                {
                    wcfConsumerinstance.DisconnectInstrument(viewModel.SelectedInstrumentConfigurationDto.InstrumentId);
                }

            }
        }

        /// <summary>
        /// Connects the selected instrument on a background worker. When the instrument still
        /// reports DisConnected afterwards, it either shows a warning for the two listed type
        /// prefixes or opens the connection editor through the helper.
        /// </summary>
        private void ConnectInstrumentExecute()
        {
            if (CurrentConfigurationViewModel is AssetViewModel viewModel && viewModel.SelectedInstrumentConfigurationDto != null)
            {
                // Busy text is set before the flag, so the overlay appears with its message
                // already in place.
                BusyMessage = Resources.Resource0201;
                IsBusy = true;

                // A local worker is used, so a connect run does not replace the shared worker
                // field that Dispose looks at.
                var wrkr = new BackgroundWorker();

                // On the worker thread: the service call runs first, then the worker blocks for a
                // further 1000 ms before completion is raised.
                wrkr.DoWork += (_, _) =>
                {
                    wcfConsumerinstance.ConnectInstrument(viewModel.SelectedInstrumentConfigurationDto.InstrumentId);
                    Task.Delay(1000).Wait();
                };

                // Runs after the worker finishes. The state check reads the selected instrument's
                // connection state after the service call, and the edit-connection view opens only
                // when that state is DisConnected.
                wrkr.RunWorkerCompleted += (_, _) =>
                {
                    // Busy is cleared first on every completion, whatever the outcome of the
                    // service call.
                    IsBusy = false;

                    // Only DisConnected leads on; any other state after the call ends the handler
                    // with busy already cleared.
                    if (viewModel.SelectedInstrumentConfigurationDto.CurrentConnectionState == ConnectionStates.DisConnected)
                    {

                        string strMsg;
                        // Type prefixes are compared ignoring case; an instrument matching either
                        // one gets only the warning below and no connection editor.
                        if (viewModel.SelectedInstrumentConfigurationDto.InstrumentType
                                .StartsWith("seven2go pro", StringComparison.OrdinalIgnoreCase) ||
                            viewModel.SelectedInstrumentConfigurationDto.InstrumentType
                                .StartsWith("pro2go ph", StringComparison.OrdinalIgnoreCase)

                           ) // if  instrument type is seven2go
                        {
                            strMsg = string.Format(CultureInfo.InvariantCulture, Resources.Resource0275, viewModel.SelectedInstrumentConfigurationDto.InstrumentFriendlyName);
                            dialogService.ShowMessageBox(this, strMsg, Resources.Resource0001,
                                MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
                            return;
                        }

                        // The editor gets the InstrumentConfigs entry with the selected id, which
                        // is null when no entry matches.
                        var selectedInstrument = viewModel.InstrumentConfigs.FirstOrDefault(w => w.InstrumentId == viewModel.SelectedInstrumentConfigurationDto.InstrumentId);

                        mainWindowHelper.ShowEditInstrumentConnectionView(selectedInstrument);
                    }
                };

                // Starting the worker from the UI thread lets the completion handler above run
                // back on that thread.
                wrkr.RunWorkerAsync();
            }
        }
        /// <summary>
        /// Executes the filter command.
        /// </summary>
        private void ExecuteFilterCommand()
        {
            // IsFilterApplied stays true only while OpenFilter runs; OnFilterChanged is passed as
            // the callback that starts a reload.
            IsFilterApplied = true;
            mainWindowHelper.OpenFilter(OnFilterChanged);
            // The icon is recomputed from the saved configuration after the dialog closes, so it
            // reflects whatever the dialog stored.
            SetFilterIcon();
            IsFilterApplied = false;
        }

        /// <summary>
        /// The icon shows as active for any saved filter type other than None.
        /// </summary>
        private void SetFilterIcon()
        {
            // The configuration is read on each call, so the icon has no cached state of its own.
            if (EasyDirectpHUsersConfiguration.Instance.FilterConfiguration
                    .FilterType == FilterTypes.None)
            {
                IsFilterAppliedIcon = false;
                return;
            }
            IsFilterAppliedIcon = true;
        }

        private void OnLayoutSaveAsCommand()
        {
            // Only in the measurement view; the pattern variable is not used beyond the type test.
            if (CurrentConfigurationViewModel != null && CurrentConfigurationViewModel is MeasurementViewModel viewModel)
            {
                var baseTabModal = GetSelectedMeasurementTab();
                // The null-conditional stops at the tab: with no selected tab, nothing runs.
                baseTabModal?.GridLayoutSelectorViewModel.SaveasCommand.Execute(null);
            }
        }


        /// <summary>
        /// Example: a selected layout with IsDefaultLayout true returns false and disables Save; a
        /// user layout returns true; no selected tab, no selector or no selected layout returns
        /// false.
        /// </summary>
        private bool CanLayoutSave()
        {
            if (CurrentConfigurationViewModel != null && CurrentConfigurationViewModel is MeasurementViewModel viewModel)
            {
                var baseTabModal = GetSelectedMeasurementTab();
                if (baseTabModal != null && baseTabModal.GridLayoutSelectorViewModel != null)
                {
                    return (baseTabModal.GridLayoutSelectorViewModel.SelectedLayout != null) &&
                           !baseTabModal.GridLayoutSelectorViewModel.SelectedLayout.IsDefaultLayout;
                }
            }
            return false;
        }

        private void OnLayoutSaveCommand()
        {
            if (CurrentConfigurationViewModel != null && CurrentConfigurationViewModel is MeasurementViewModel viewModel)
            {
                var baseTabModal = GetSelectedMeasurementTab();
                // Forwards to the selected tab's layout selector with a null parameter; the enable
                // rule is CanLayoutSave.
                baseTabModal?.GridLayoutSelectorViewModel.SaveCommand.Execute(null);
            }
        }

        /// <summary>
        /// Same rule as CanLayoutSave: a default layout can be neither saved nor deleted through
        /// the main window.
        /// </summary>
        private bool CanLayoutDelete()
        {
            if (CurrentConfigurationViewModel != null && CurrentConfigurationViewModel is MeasurementViewModel viewModel)
            {
                var baseTabModal = GetSelectedMeasurementTab();
                if (baseTabModal != null && baseTabModal.GridLayoutSelectorViewModel != null)
                {
                    return  (baseTabModal.GridLayoutSelectorViewModel.SelectedLayout != null) &&
                           !baseTabModal.GridLayoutSelectorViewModel.SelectedLayout.IsDefaultLayout;
                }
            }
            return false;
        }


        private void OnLayoutDeleteCommand()
        {
            if (CurrentConfigurationViewModel != null && CurrentConfigurationViewModel is MeasurementViewModel viewModel)
            {
                var baseTabModal = GetSelectedMeasurementTab();

                // Forwards to the selected tab's layout selector delete command; with no selected
                // tab, nothing runs.
                baseTabModal?.GridLayoutSelectorViewModel.DeleteCommand.Execute(null);
            }
        }

        /// <summary>
        /// Returns Base tab view model based on selection - UI
        /// </summary>
        /// <returns></returns>
        private BaseTabViewModal GetSelectedMeasurementTab()
        {
            // Two-level lookup: the first instrument tab with IsSelected, then the first of its
            // measurement tabs with IsSelected. It returns null outside the measurement view, or
            // when nothing is selected at either level.
            if (CurrentConfigurationViewModel is MeasurementViewModel viewModel1)
            {
                MeasurementViewModel viewModel = viewModel1;
                var instruemntModel = viewModel.InstrumentTabs.FirstOrDefault(model => model.IsSelected);
                if (instruemntModel == null)
                {
                    return null;
                }

                return instruemntModel.MeasurementTabs.FirstOrDefault(model => model.IsSelected);
            }

            return null;
        }


        /// <summary>
        ///  Best fit all Columns
        /// </summary>
        private void BestFitAllColumns()
        {
            try
            {
                // Busy is set inside try, so the finally below clears it on every path.
                IsBusy = true;
                BusyMessage = Resources.Resource0007;
                if (CurrentConfigurationViewModel is MeasurementViewModel)
                {
                    var baseTabModal = GetSelectedMeasurementTab();
                    // The null-conditional stops at the tab, so with no selected tab nothing runs,
                    // and finally still clears busy.
                    baseTabModal?.GridLayoutSelectorViewModel.LayoutTabViewHelper.BestFitAllColumns();
                }
            }

            catch (Exception e)
            {
                // Any exception is shown as its message in an error box instead of escaping from
                // the command.
                dialogService.ShowMessageBox(this, e.Message, Resources.Resource0001,
                    MessageBoxButton.OK, MessageBoxImage.Error, defaultResult: MessageBoxResult.None);
            }
            finally
            {
                // Clears both the flag and the message on success and failure alike.
                IsBusy = false;
                BusyMessage = string.Empty;
            }
        }

        /// <summary>
        /// Can Show Column Chooser
        /// </summary>
        /// <returns></returns>
        private bool CanShowShowColumnChooser()
        {
            // Enabled only when a tab is selected and its column chooser is hidden;
            // HideColumnChooser uses the opposite result.
            if (CurrentConfigurationViewModel is MeasurementViewModel)
            {
                var baseTabModal = GetSelectedMeasurementTab();
                if (baseTabModal != null)
                {
                    return !baseTabModal.GridLayoutSelectorViewModel.LayoutTabViewHelper.IsColumnChooserVisible();
                }
            }
            return false;
        }

        /// <summary>
        /// Can Hide Column Chooser
        /// </summary>
        /// <returns></returns>
        private bool CanShowHideColumnChooser()
        {
            // Enabled only when a tab is selected and its column chooser is visible.
            if (CurrentConfigurationViewModel is MeasurementViewModel)
            {
                var baseTabModal = GetSelectedMeasurementTab();
                if (baseTabModal != null)
                {
                    return baseTabModal.GridLayoutSelectorViewModel.LayoutTabViewHelper.IsColumnChooserVisible();
                }
            }
            return false;
        }



        /// <summary>
        /// Handles busy state pushed through the messenger from other view models; message states
        /// other than the two below are ignored.
        /// </summary>
        private void ReceiveMessage(LoadingMessenger loadingMessenger)
        {
            if (loadingMessenger.MessengerEnum == MessengerStates.IsBusy)
            {
                // The same text goes to the busy overlay and to the status bar.
                IsBusy = true;
                BusyMessage = loadingMessenger.StrToDisplay;
                StatusBarViewModel.StatusBarMessage = loadingMessenger.StrToDisplay;
            }
            else if (loadingMessenger.MessengerEnum == MessengerStates.IsNotBusy)
            {
                // Clears the flag and the status bar but leaves BusyMessage as it was.
                IsBusy = false;
                StatusBarViewModel.StatusBarMessage = string.Empty;
            }
        }
        /// <summary>
        ///  Show Column Chooser
        /// </summary>
        private void ShowColumnChooser()
        {
            // Same busy, try and finally pattern as BestFitAllColumns, forwarding to the selected
            // tab's layout helper.
            try
            {
                IsBusy = true;
                BusyMessage = Resources.Resource0007;
                if (CurrentConfigurationViewModel is MeasurementViewModel)
                {
                    var baseTabModal = GetSelectedMeasurementTab();
                    baseTabModal?.GridLayoutSelectorViewModel.LayoutTabViewHelper.ShowColumnChooser();
                }
            }

            catch (Exception e)
            {
                dialogService.ShowMessageBox(this, e.Message, Resources.Resource0001,
                    MessageBoxButton.OK, MessageBoxImage.Error, defaultResult: MessageBoxResult.None);
            }
            finally
            {
                IsBusy = false;
                BusyMessage = string.Empty;
            }
        }
        /// <summary>
        /// Hide Column Choose
        /// </summary>
        private void HideColumnChooser()
        {
            // Same busy, try and finally pattern as ShowColumnChooser, with the opposite action.
            try
            {
                IsBusy = true;
                BusyMessage = Resources.Resource0007;
                if (CurrentConfigurationViewModel is MeasurementViewModel)
                {
                    var baseTabModal = GetSelectedMeasurementTab();
                    baseTabModal?.GridLayoutSelectorViewModel.LayoutTabViewHelper.HideColumnChooser();
                }
            }

            catch (Exception e)
            {
                dialogService.ShowMessageBox(this, e.Message, Resources.Resource0001,
                    MessageBoxButton.OK, MessageBoxImage.Error, defaultResult: MessageBoxResult.None);
            }
            finally
            {
                IsBusy = false;
                BusyMessage = string.Empty;
            }
        }
        private void PerformPrintExecute()
        {
            // Only in the measurement view; the second type test repeats the first and always
            // succeeds.
            if (CurrentConfigurationViewModel != null && currentConfigurationViewModel is MeasurementViewModel viewModel)
            {
                if (viewModel is MeasurementViewModel mvm)

                {
                    try
                    {
                        BusyMessage = Resources.Resource0007;
                        IsBusy = true;
                        // The instrument and measurement tabs are resolved the same way as in
                        // GetSelectedMeasurementTab.
                        var instruemntModel = mvm.InstrumentTabs.FirstOrDefault(model => model.IsSelected);
                        var baseTabModal =
                            instruemntModel?.MeasurementTabs.FirstOrDefault(model => model.IsSelected);
                        // Printing needs selected data in the selected tab; otherwise the method
                        // only sets and clears busy.
                        if (baseTabModal != null && baseTabModal.IsDataSelected())
                        {
                            PrintSelectionWindowViewModel printSelectionWindowViewModel =
                                new PrintSelectionWindowViewModel();
                            // Busy is cleared while the modal selection dialog is shown and set
                            // again only when it returns true; Cancel or close, false or null,
                            // skips the preview.
                            IsBusy = false;
                            var result = dialogService.ShowDialog<PrintSelectionWindow>(this,
                                printSelectionWindowViewModel);
                            if (result == true)
                            {

                                IsBusy = true;
                                // The tab builds the preview from the selection chosen in the
                                // dialog, and the helper shows it together with the selected
                                // instrument's configuration.
                                mainWindowHelper.ShowPrintPreview(
                                    baseTabModal.PrintPreview(printSelectionWindowViewModel.PrintSelectedData),
                                    instruemntModel.InstrumentConfiguration);

                            }

                        }

                    }
                    finally
                    {
                        // There is no catch, so an exception still propagates, but only after busy
                        // and its message are cleared.
                        IsBusy = false;
                        BusyMessage = string.Empty;
                    }
                }
            }
        }


        /// <summary>
        /// Manual clock sync needs a selected instrument that is connected (a SevenDirect rests in
        /// Disconnecting and reports Connected while it handles a telegram) and whose type starts
        /// with "SevenDirect", ignoring case.
        /// </summary>
        private bool CanPerformManualSync()
        {
            // Example: Connected or Disconnecting with a matching type prefix gives true; Ready,
            // any other state, or another type prefix gives false.
            if (CurrentConfigurationViewModel is AssetViewModel viewModel && viewModel.SelectedInstrumentConfigurationDto != null)
            {
                return (viewModel.SelectedInstrumentConfigurationDto.CurrentConnectionState == ConnectionStates.Connected
                    || viewModel.SelectedInstrumentConfigurationDto.CurrentConnectionState == ConnectionStates.Disconnecting) &&
                viewModel.SelectedInstrumentConfigurationDto.InstrumentType.StartsWith("SevenDirect", StringComparison.OrdinalIgnoreCase);
            }

            return false;
        }

        /// <summary>
        /// Synchronises the selected instrument's clock through the service on the calling thread,
        /// then shows either a success box or an error box.
        /// </summary>
        private void PerformManualDateTimeSync()
        {
            if (CurrentConfigurationViewModel is AssetViewModel viewModel && viewModel.SelectedInstrumentConfigurationDto != null)
            {
                var errMsg = string.Empty;
                // Stays false unless the service reports success, so every failure path falls
                // through to the error branch in finally.
                var isSyncSuccess = false;
                try
                {
                    BusyMessage = Resources.Resource0455;
                    IsBusy = true;
                    // A false return from the service is a failure without an exception and gets
                    // the generic failure text.
                    isSyncSuccess = wcfConsumerinstance.SyncDateTimeOfInstrument(viewModel.SelectedInstrumentConfigurationDto.InstrumentId);
                    if (!isSyncSuccess)
                    {
                        errMsg = Resources.Resource0453;
                    }

                }
                catch (FaultException f)
                {
                    errMsg = mainWindowHelper.GetErrorMessageFromException(f);
                }
                catch (EasyDirectException ede)
                {
                    errMsg = Resources.Resource0453;
                    Logger.LogError(ede);
                }
                catch (Exception e)
                {
                    errMsg = Resources.Resource0453;
                    Logger.LogError(e);
                }
                finally
                {
                    IsBusy = false;
                    BusyMessage = string.Empty;

                    // Success comes first; otherwise a box appears only when errMsg is not blank,
                    // so a blank text from the helper shows nothing.
                    if (isSyncSuccess)
                    {
                        dialogService.ShowMessageBox(this, Resources.Resource0454, Resources.Resource0001,
                                                MessageBoxButton.OK, MessageBoxImage.Information,
                                                defaultResult: MessageBoxResult.None);
                    }
                    else if (!string.IsNullOrWhiteSpace(errMsg))
                    {
                        dialogService.ShowMessageBox(this, errMsg, Resources.Resource0001,
                                                MessageBoxButton.OK, MessageBoxImage.Error,
                                                defaultResult: MessageBoxResult.None);
                    }

                }
            }
        }

        private void OpenControlChartWindowExecute()
        {
            // Forwards to the measurement view, which opens the chart; the enable rule is
            // CanShowControlChart.
            if (CurrentConfigurationViewModel != null && currentConfigurationViewModel is MeasurementViewModel viewModel)
            {
                if (viewModel is MeasurementViewModel mvm)
                {
                    mvm.OpenControlChart();
                }
            }
        }

        /// <summary>
        /// Forwards to the measurement view; it shares the control chart's enable rule.
        /// </summary>
        private void OpenStatisticsChartWindowExecute()
        {
            if (CurrentConfigurationViewModel != null && currentConfigurationViewModel is MeasurementViewModel viewModel)
            {
                if (viewModel is MeasurementViewModel mvm)
                {
                    mvm.OpenStatisticsChart();
                }
            }
        }

        /// <summary>
        /// Forwards to the measurement view; the enable rule is CanShowCalibrationChart.
        /// </summary>
        private void OpenCalibrationChartWindowExecute()
        {
            if (CurrentConfigurationViewModel != null && currentConfigurationViewModel is MeasurementViewModel viewModel)
            {
                if (viewModel is MeasurementViewModel mvm)
                {
                    mvm.OpenCalibrationChart();
                }
            }
        }
        private void PerformDeleteExecute()
        {
            // Confirmation defaults to No; only Yes starts the delete worker.
            if (dialogService.ShowMessageBox(this, Resources.Resource0244, Resources.Resource0001, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes)
            {
                BusyMessage = Resources.Resource0245;
                IsBusy = true;
                // Replaces the shared worker field, so Dispose disposes this worker if no later
                // one has replaced it.
                worker = new BackgroundWorker { WorkerSupportsCancellation = true };
                worker.DoWork += DeleteSelectedData;
                worker.RunWorkerCompleted += DeleteSelectedDataCompleted;
                worker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Runs on the worker thread: it collects the selected data ids, deletes them through the
        /// service, removes them from the matching tabs, and hands the ids to the completion
        /// handler through Result.
        /// </summary>
        private void DeleteSelectedData(object sender, DoWorkEventArgs evtArgs)
        {
            try
            {
                var dataIHsToDelete = new List<Guid>();
                if (CurrentConfigurationViewModel != null &&
                    currentConfigurationViewModel is MeasurementViewModel)
                {
                    if (CurrentConfigurationViewModel is MeasurementViewModel viewModel)
                    {
                        MeasurementViewModel mvm = viewModel;
                        var instruemntModel = mvm.InstrumentTabs.FirstOrDefault(model => model.IsSelected);
                        if (instruemntModel != null)
                        {
                            var baseTabModal = instruemntModel.MeasurementTabs.FirstOrDefault(model => model.IsSelected);
                            if (baseTabModal != null)
                            {
                                // The ids come from the tab's current selection, read at the
                                // moment the worker runs.
                                dataIHsToDelete = baseTabModal.GetSelectedInstrumentDataIds();
                                // The list is spread into an array for the service call; the list
                                // itself is kept for the removal below and for the result.
                                wcfConsumerinstance.DeleteInstrumentData([.. dataIHsToDelete]);
                                // Removal runs across every instrument tab, on each measurement
                                // tab whose MeasurementType matches the selected tab's, not only
                                // on the selected tab.
                                foreach (var instrumentTab in mvm.InstrumentTabs)
                                {
                                    foreach (var item in instrumentTab.MeasurementTabs)
                                    {
                                        if (item.MeasurementType == baseTabModal.MeasurementType)
                                        {
                                            item.RemoveDeletedInstrumentData(dataIHsToDelete);
                                        }
                                    }
                                }

                                // Result is set only after the service call and removal both
                                // succeeded; with no selected tab it stays null.
                                evtArgs.Result = dataIHsToDelete;
                            }
                        }
                    }
                }
            }
            catch (FaultException f)
            {
                stringErrorMsg = mainWindowHelper.GetErrorMessageFromException(f);
                evtArgs.Cancel = true;
            }
        }

        private void DeleteSelectedDataCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Order matters: reading e.Result throws for a cancelled or failed run, so both cases
            // return before Result is read below.
            if (e.Cancelled)
            {
                IsBusy = false;
                dialogService.ShowMessageBox(this, stringErrorMsg, Resources.Resource0001,
                    MessageBoxButton.OK, MessageBoxImage.Error, defaultResult: MessageBoxResult.None);
                return;
            }

            if (e.Error != null)
            {
                IsBusy = false;
                Logger.LogError(e.Error);
                dialogService.ShowMessageBox(this, e.Error.Message, Resources.Resource0001,
                    MessageBoxButton.OK, MessageBoxImage.Error, defaultResult: MessageBoxResult.None);
                return;
            }

            // Result is null when no measurement tab was selected; the removal is then skipped,
            // but the information message below is still shown.
            var dataIHsOfDeletedData = e.Result as List<Guid>;
            if (dataIHsOfDeletedData != null && CurrentConfigurationViewModel != null &&
                currentConfigurationViewModel is MeasurementViewModel)
            {
                if (CurrentConfigurationViewModel is MeasurementViewModel viewModel)
                {
                    MeasurementViewModel mvm = viewModel;
                    var instruemntModel = mvm.InstrumentTabs.FirstOrDefault(model => model.IsSelected);
                    if (instruemntModel != null)
                    {
                        var baseTabModal = instruemntModel.MeasurementTabs.FirstOrDefault(model => model.IsSelected);
                        // Removes the same ids from the currently selected tab a second time; this
                        // runs on the completion thread.
                        baseTabModal?.RemoveDeletedInstrumentData(dataIHsOfDeletedData);
                    }
                }
            }
            IsBusy = false;
            dialogService.ShowMessageBox(this, Resources.Resource0267, Resources.Resource0001,
                MessageBoxButton.OK, MessageBoxImage.Information, defaultResult: MessageBoxResult.OK);
        }


        /// <summary>
        /// Gets the selection - UI
        /// </summary>
        /// <returns></returns>
        private bool ParentMeasurementSelected()
        {
            // Decides whether the selection is valid for print, delete, export and charts: data
            // must be selected in a loaded, selected tab, and every selected child row must have
            // its referenced row selected too.
            var parentNodeSelected = false;
            if (CurrentConfigurationViewModel != null && currentConfigurationViewModel is MeasurementViewModel viewModel)
            {
                if (viewModel is MeasurementViewModel mvm)
                {
                    var instruemntModel = mvm.InstrumentTabs.FirstOrDefault(model => model.IsSelected);
                    // An instrument tab whose view is not loaded yet counts as no selection.
                    if (instruemntModel != null && instruemntModel.IsViewLoaded)
                    {
                        var baseTabModal =
                            instruemntModel.MeasurementTabs.FirstOrDefault(model => model.IsSelected);
                        if (baseTabModal != null)
                        {

                            if (baseTabModal.IsDataSelected())
                            {
                                parentNodeSelected = true;
                                //
                                // If all (child) results are selected,
                                // then only the parent node is selected.
                                // But if some children results are selected
                                //
                                var selectedTreeItems = baseTabModal.SelectedTreeItems;
                                // The helper turns the selected tree items into id pairs of
                                // InstrumentDataId and ChildInstrumentDataId.
                                var dataIds = mainWindowHelper.GetDataIdsFromTreeItems(selectedTreeItems);
                                foreach (var data in dataIds)
                                {
                                    // The current select item is a child item and
                                    // it needs to validate that all the child items
                                    // are not selected
                                    // The child column instrumentDataId field has Guid.Empty.
                                    if (!data.ChildInstrumentDataId.Equals(Guid.Empty))
                                    {
                                        // Example: R1 {InstrumentDataId A, ChildInstrumentDataId
                                        // empty} with R2 {InstrumentDataId empty,
                                        // ChildInstrumentDataId A} stays true because R1 carries
                                        // A. R2 alone has no entry with InstrumentDataId A, so the
                                        // result is false and the loop stops.
                                        if (dataIds.All(x => x.InstrumentDataId != data.ChildInstrumentDataId))
                                        {
                                            parentNodeSelected = false;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return parentNodeSelected;
        }

        /// <summary>
        /// Enabled only for a loaded, selected instrument tab whose selected measurement tab has
        /// MeasurementType Measurement, and then only when ParentMeasurementSelected agrees.
        /// </summary>
        private bool CanShowControlChart()
        {
            var retVal = false;
            if (CurrentConfigurationViewModel != null && currentConfigurationViewModel is MeasurementViewModel viewModel)
            {
                if (viewModel is MeasurementViewModel mvm)
                {
                    var instrumentModel = mvm.InstrumentTabs.FirstOrDefault(model => model.IsSelected);
                    if (instrumentModel != null && instrumentModel.IsViewLoaded)
                    {
                        var baseTabModal =
                            instrumentModel.MeasurementTabs.FirstOrDefault(model => model.IsSelected);
                        if (baseTabModal != null && baseTabModal.MeasurementType.Equals(MeasurementTypes.Measurement))
                        {
                            // ParentMeasurementSelected repeats the tab lookup, so its loaded and
                            // selection checks run again here.
                            retVal = ParentMeasurementSelected();
                        }
                    }
                }
            }
            return retVal;
        }

        private bool CanShowCalibrationChart()
        {
            var retVal = false;
            if (CurrentConfigurationViewModel != null && currentConfigurationViewModel is MeasurementViewModel viewModel)
            {
                if (viewModel is MeasurementViewModel mvm)
                {
                    var instruemntModel = mvm.InstrumentTabs.FirstOrDefault(model => model.IsSelected);
                    // instruemntModel?.IsViewLoaded == true is false for no selected tab (null)
                    // and for an unloaded view; both give a null baseTabModal.
                    var baseTabModal = instruemntModel?.IsViewLoaded == true?
                        instruemntModel?.MeasurementTabs.FirstOrDefault(model => model.IsSelected):null;

                    if (baseTabModal != null)
                    {
                        if (baseTabModal.MeasurementType.Equals(MeasurementTypes.Calibration))
                        {
                            // Example: a Calibration tab in CompoundSingleCalibration or Offset
                            // mode stays disabled even with a full selection; any other
                            // calibration mode defers to ParentMeasurementSelected.
                            if (!baseTabModal.MeasurementMode.Equals(MeasurementModes.CompoundSingleCalibration))
                            {
                                if (!baseTabModal.MeasurementMode.Equals(MeasurementModes.Offset))
                                {
                                    retVal = ParentMeasurementSelected();
                                }
                            }
                        }
                    }
                }
            }
            return retVal;
        }

        private void PerformExportExecute()
        {
            // Forwards to the measurement view's export; the enable rule is
            // ParentMeasurementSelected.
            if (CurrentConfigurationViewModel != null && currentConfigurationViewModel is MeasurementViewModel viewModel)
            {
                if (viewModel is MeasurementViewModel mvm)
                {
                    mvm.PerformExport();
                }
            }
        }
        /// <summary>
        /// Enabled only on the asset view with a selected instrument that is connected: at rest
        /// (Ready or Disconnecting, by family) or handling data (ReceivedData or Connected).
        /// </summary>
        private bool CanDisonnectInstrument()
        {
            if (CurrentConfigurationViewModel is AssetViewModel)
            {
                AssetViewModel viewModel = CurrentConfigurationViewModel as AssetViewModel;
                if (viewModel.SelectedInstrumentConfigurationDto != null)
                {

                    // Example: Ready or ReceivedData gives true; DisConnected or
                    // DeviceConnectionFailed gives false, which is where CanConnectInstrument
                    // turns true instead.
                    if (viewModel.SelectedInstrumentConfigurationDto.CurrentConnectionState == ConnectionStates.Connected
                        || viewModel.SelectedInstrumentConfigurationDto.CurrentConnectionState == ConnectionStates.ReceivedData
                        || viewModel.SelectedInstrumentConfigurationDto.CurrentConnectionState == ConnectionStates.Disconnecting
                        || viewModel.SelectedInstrumentConfigurationDto.CurrentConnectionState == ConnectionStates.Ready)
                    {
                        return true;

                    }


                }
            }
            return false;

        }
        /// <summary>
        /// Returns true when the current view is not an AssetViewModel, including when no view is
        /// set. On the asset view, it is enabled only for DisConnected or
        /// DeviceConnectionFailed.
        /// </summary>
        private bool CanConnectInstrument()
        {
            if (CurrentConfigurationViewModel is AssetViewModel)
            {
                AssetViewModel viewModel = CurrentConfigurationViewModel as AssetViewModel;
                if (viewModel.SelectedInstrumentConfigurationDto != null)
                {
                    // Example: DisConnected or DeviceConnectionFailed gives true; Connected gives
                    // false.
                    return viewModel.SelectedInstrumentConfigurationDto.CurrentConnectionState == ConnectionStates.DisConnected
                        || viewModel.SelectedInstrumentConfigurationDto.CurrentConnectionState == ConnectionStates.DeviceConnectionFailed;
                }
                return false;
            }
            return true;
        }
        private bool CanAddInstrument()
        {
            // Adding needs the asset view only; no instrument has to be selected.
            if (CurrentConfigurationViewModel is AssetViewModel)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Opens the add dialog in addition mode with a new view model; the dialog result is not
        /// read here.
        /// </summary>
        private void OnAddInstrument()
        {
            AddInstrumentViewModel aivm = new AddInstrumentViewModel(dialogService, wcfConsumerinstance);
            aivm.AdditionMode = true;

            dialogService.ShowDialog<AddInstrumentWindow>(this, aivm);
        }
        /// <summary>
        /// Renaming needs the asset view with a selected instrument; the connection state does not
        /// matter.
        /// </summary>
        private bool CanEditInstrumentName()
        {
            if (CurrentConfigurationViewModel != null)
            {
                if (CurrentConfigurationViewModel is AssetViewModel)
                {
                    AssetViewModel viewModel = CurrentConfigurationViewModel as AssetViewModel;
                    if (viewModel != null && viewModel.SelectedInstrumentConfigurationDto != null)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        private void OnEditInstrumentName()
        {
            if (CurrentConfigurationViewModel != null)
            {
                if (CurrentConfigurationViewModel is AssetViewModel)
                {
                    AssetViewModel viewModel = CurrentConfigurationViewModel as AssetViewModel;
                    if (viewModel != null && viewModel.SelectedInstrumentConfigurationDto != null)
                    {
                        // The dialog receives the full instrument list along with the current name
                        // and the selected entry.
                        FriendlyNameViewModel frndlyNameViewModel = new FriendlyNameViewModel(dialogService);
                        frndlyNameViewModel.Instruments = viewModel.Instruments;
                        frndlyNameViewModel.FriendlyName = viewModel.SelectedInstrumentConfigurationDto.InstrumentFriendlyName;

                        frndlyNameViewModel.SelectedInstrumentConfigurationDto = viewModel.SelectedInstrumentConfigurationDto;
                        bool? result = dialogService.ShowDialog<FriendlyNameWindow>(this, frndlyNameViewModel);
                        if (result == true)
                        {
                            // The name is trimmed before use; a name that is empty after trimming,
                            // such as only spaces, saves nothing.
                            string strFriendlyName = frndlyNameViewModel.FriendlyName.Trim();
                            if (!string.IsNullOrEmpty(strFriendlyName))
                            {
                                var instrumentId = viewModel.SelectedInstrumentConfigurationDto.InstrumentId;
                                // The update goes through the InstrumentConfigs entry with the
                                // selected id; when none matches, nothing is sent.
                                var instrumentConfigurationDto = viewModel.InstrumentConfigs.FirstOrDefault(ins => ins.InstrumentId == instrumentId);
                                if (instrumentConfigurationDto != null)
                                {
                                    instrumentConfigurationDto.Details.InstrumentFriendlyName = strFriendlyName;
                                    try
                                    {
                                        // Only FaultException is caught and shown; any other
                                        // exception from the update propagates out of the command.
                                        wcfConsumerinstance.UpdateInstrument(instrumentConfigurationDto);
                                    }
                                    catch (FaultException f)
                                    {
                                        dialogService.ShowMessageBox(this, mainWindowHelper.GetErrorMessageFromException(f), Resources.Resource0001,
                                            MessageBoxButton.OK, MessageBoxImage.Error, defaultResult: MessageBoxResult.None);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removing needs the asset view with a selected instrument, in any connection state.
        /// </summary>
        private bool CanRemoveInstrument()
        {
            if (CurrentConfigurationViewModel is AssetViewModel viewModel && viewModel.SelectedInstrumentConfigurationDto != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// An instrument not in DisConnected is disconnected and then deleted after
        /// one confirmation. In DisConnected it is deleted after a warning, without
        /// a disconnect call.
        /// </summary>
        private void OnRemoveInstrument()
        {
            if (CurrentConfigurationViewModel is AssetViewModel viewModel)
            {
                if (viewModel.SelectedInstrumentConfigurationDto != null)
                {
                    // Disconnect and delete both use the id read from the current selection, at
                    // the time the user answers.
                    if (viewModel.SelectedInstrumentConfigurationDto.CurrentConnectionState != ConnectionStates.DisConnected)
                    {
                        var msg = string.Format(CultureInfo.InvariantCulture, Resources.Resource0157, viewModel.SelectedInstrumentConfigurationDto.InstrumentFriendlyName);
                        if (dialogService.ShowMessageBox(this, msg, Resources.Resource0001,
                                MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes)
                        {
                            // The disconnect call runs on the calling thread and finishes before
                            // the delete worker starts.
                            wcfConsumerinstance.DisconnectInstrument(viewModel.SelectedInstrumentConfigurationDto.InstrumentId);

                            RemoveInstrument(viewModel.SelectedInstrumentConfigurationDto.InstrumentId);
                        }
                        return;
                    }

                    // In DisConnected a warning-style box, defaulting to No, is the only step
                    // before deletion.
                    var msgConfirm = string.Format(CultureInfo.InvariantCulture, Resources.Resource0156, viewModel.SelectedInstrumentConfigurationDto.InstrumentFriendlyName);
                    if (dialogService.ShowMessageBox(this, msgConfirm, Resources.Resource0001,
                            MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.No) == MessageBoxResult.Yes)
                    {
                        RemoveInstrument(viewModel.SelectedInstrumentConfigurationDto.InstrumentId);
                    }
                }
            }
        }

        /// <summary>
        /// Deletes on a worker thread. Afterwards the busy flag is cleared, and an exception from
        /// DeleteInstrument, found in the completion arguments, is shown.
        /// </summary>
        private void RemoveInstrument(Guid instrumentId)
        {
            // Busy text is set before the flag so the overlay opens with its message.
            BusyMessage = Resources.Resource0008;
            IsBusy = true;

            // Replaces the shared worker field, so Dispose disposes this worker if no later one
            // has replaced it.
            worker = new BackgroundWorker { WorkerSupportsCancellation = true };
            worker.DoWork += (_, _) =>
            {
                wcfConsumerinstance.DeleteInstrument(instrumentId);
            };

            worker.RunWorkerCompleted += (_, e) =>
            {
                IsBusy = false;
                if (e.Error != null)
                {
                    Logger.LogError(e.Error);
                    // A FaultException is shown through the helper's message extraction; any other
                    // error shows its own Message. Both are logged first.
                    dialogService.ShowMessageBox(this, e.Error is FaultException f ? mainWindowHelper.GetErrorMessageFromException(f) : e.Error.Message,
                        Resources.Resource0001, MessageBoxButton.OK, MessageBoxImage.Error, defaultResult: MessageBoxResult.None);
                }
            };
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Enables/Disables the instrument actions after additon/deletion of instrument
        /// </summary>
        public void InstrumentActionRaiseExceuteChanged()
        {
            // Public so that other code can refresh connect, disconnect and manual sync after
            // instruments are added or removed; the raises go through the dispatcher helper rather
            // than running directly.
            DispatcherHelperInstance.CheckBeginInvokeOnUI(() =>
            {
                ConnectInstrument.RaiseCanExecuteChanged();
                DisconnectInstrument.RaiseCanExecuteChanged();
                ManualSyncCommand.RaiseCanExecuteChanged();
            });
        }

        /// <summary>
        /// Collection changes from the helper can change data selection, so only the data actions
        /// are refreshed.
        /// </summary>
        private void OnCollectionChanged(object sender, EventArgs eventArgs)
        {
            DataActionRaiseExecuteChanged();
        }


        /// <summary>
        /// Refreshes the three commands that share ParentMeasurementSelected, through the same
        /// dispatcher helper call.
        /// </summary>
        private void DataActionRaiseExecuteChanged()
        {
            DispatcherHelperInstance.CheckBeginInvokeOnUI(() =>
            {
                PerformExport.RaiseCanExecuteChanged();
                PerformDelete.RaiseCanExecuteChanged();
                PerformPrint.RaiseCanExecuteChanged();
            });
        }

        // Selection changed
        private void OnSelectionChanged(object sender, EventArgs eventArgs)
        {
            // A selection change can affect both instrument and data actions, so both groups are
            // refreshed.
            InstrumentActionRaiseExceuteChanged();
            DataActionRaiseExecuteChanged();
            // The layout chooser follows the selected tab, so its computed property is announced
            // again.
            OnPropertyChanged(nameof(GridLayoutSelectorViewModel));
        }

        /// <summary>
        /// Starts a reload worker for filter changes from either the filter view model event or the
        /// dialog callback, and replaces the shared worker field.
        /// </summary>
        private void OnFilterChanged(object? sender, EventArgs e)
        {
            BusyMessage = Resources.Resource0007;
            IsBusy = true;
            worker = new BackgroundWorker { WorkerSupportsCancellation = true };
            worker.DoWork += LoadAfterFilterChanged;
            worker.RunWorkerCompleted += LoadAfterFilterCompleted;
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Runs on the worker thread and reloads every instrument tab of the measurement view; in
        /// the asset view it does nothing.
        /// </summary>
        private void LoadAfterFilterChanged(object sender, DoWorkEventArgs evtArgs)
        {
            try
            {
                if (CurrentConfigurationViewModel != null)
                {
                    if (CurrentConfigurationViewModel is MeasurementViewModel viewModel)
                    {
                        MeasurementViewModel mvm = viewModel;
                        foreach (var instrumentTab in mvm.InstrumentTabs)
                        {
                            //Reload after filter change for each instrument tab
                            instrumentTab.ReloadAfterFilterChanged();
                        }
                    }
                }
            }
            catch (FaultException f)
            {
                stringErrorMsg = mainWindowHelper.GetErrorMessageFromException(f);
                evtArgs.Cancel = true;
            }
        }

        private void LoadAfterFilterCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A cancelled run clears busy at once and shows the fault text.
            if (e.Cancelled)
            {
                IsBusy = false;
                dialogService.ShowMessageBox(this, stringErrorMsg, Resources.Resource0001,
                    MessageBoxButton.OK, MessageBoxImage.Error, defaultResult: MessageBoxResult.None);
            }
            else
            {
                // Otherwise busy is cleared about 500 ms later, from a pool thread started here,
                // rather than in this handler.
                Task task = new Task(() =>
                {
                    Task.Delay(500).Wait();
                    IsBusy = false;
                });
                task.Start();
            }
        }


        /// <summary>
        /// Only a CurrentCulture change is handled. The service language is updated with the same
        /// try/catch used in the constructor, then the selected tab's status text is refreshed.
        /// </summary>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // Ordinal comparison against the property name; changes to any other property are
            // ignored.
            if (string.Compare(args.PropertyName, nameof(LocalizationService.CurrentCulture), StringComparison.Ordinal) == 0)
            {
                try
                {
                    wcfConsumerinstance.ChangeLocalization(LocalizationService.CurrentCulture.ToString());
                }
                catch (Exception e)
                {
                    Logger.LogError("Error when trying to change language in service.", e);
                }
                // Only the selected measurement tab refreshes its status text; other tabs and the
                // asset view are not touched.
                if (CurrentConfigurationViewModel != null)
                {
                    if (CurrentConfigurationViewModel is MeasurementViewModel viewModel)
                    {
                        MeasurementViewModel mvm = viewModel;
                        var instruemntModel = mvm.InstrumentTabs.FirstOrDefault(model => model.IsSelected);
                        if (instruemntModel != null)
                        {
                            var baseTabModal = instruemntModel.MeasurementTabs.FirstOrDefault(model => model.IsSelected);
                            baseTabModal?.UpdateStatusMessage();
                        }
                    }
                }
            }
        }
        #endregion Private methods

        #region Dispose

        /// <summary>
        /// Unsubscribes the consumer and helper events the constructor added, and disposes the
        /// worker currently held in the field.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Only the worker held in the field is disposed, which is the last of the delete,
                // remove or filter workers started.
                worker?.Dispose();
                wcfConsumerinstance.AutoExportStatusChanged -= mainWindowHelper.OnAutoExportStatusChanged;
                if (mainWindowHelper != null)
                {
                    mainWindowHelper.CollectionChanged -= OnCollectionChanged;
                    mainWindowHelper.SelectionChanged -= OnSelectionChanged;
                }
            }
        }

        /// <summary>
        /// Standard dispose pattern: the managed cleanup runs once here, and finalization is
        /// suppressed.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion Dispose
    }
}
