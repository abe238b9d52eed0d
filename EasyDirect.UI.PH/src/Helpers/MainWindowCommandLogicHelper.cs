/*
 * Holds the main window's command actions, opening the help, about, options, auto-export, filter,
 * print preview and instrument-connection dialogs through the dialog service with the main window
 * view model as owner. It turns messenger notifications about tree selection into its own
 * CollectionChanged and SelectionChanged events, so the main window needs no direct messenger
 * handling. It also extracts GUID pairs from grid rows, reads messages from service faults and
 * keeps the status bar's auto-export status current through the service proxy. Messenger
 * registration happens in the constructor, so both events can fire as soon as an instance exists.
 */
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Data;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid.TreeList;
using DevExpress.Xpf.Printing;
using EasyDirect.Common.Configuration;
using EasyDirect.Common.Exceptions;
using EasyDirect.Common.Logging;
using EasyDirect.PH.ServiceContracts.DataContracts;
using EasyDirect.PH.ServiceContracts.EventArguments;
using EasyDirect.UI.Common.ViewModel;
using EasyDirect.UI.DialogService;
using EasyDirect.UI.PH.Exceptions;
using EasyDirect.UI.PH.Messages;
using EasyDirect.UI.PH.Print;
using EasyDirect.UI.PH.ServiceProxy;
using EasyDirect.UI.PH.View;
using EasyDirect.UI.PH.View.AutoExport;
using EasyDirect.UI.PH.ViewModel;
using EasyDirect.UI.PH.ViewModel.AutoExport;
using EasyDirect.UI.CyreNia;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Windows;

namespace EasyDirect.UI.PH.Helpers
{
    internal class MainWindowCommandLogicHelper
    {
        /// <summary>
        /// MainWindowViewmodel is the refernce to the mainwindow viewmodel.
        /// </summary>
        private readonly INotifyPropertyChanged mainWindowViewmodel;

        /// <summary>
        /// Refence to DialogService
        /// </summary>
        private readonly IDialogService dialogService;

        /// <summary>
        /// Reference to Logging Service
        /// </summary>
        private readonly ILoggerFacade logger;

        /// <summary>
        /// Reference to loaclization resources
        /// </summary>
        private readonly LocalizedResources resources;

        /// <summary>
        /// Reference to WCf Proxy.
        /// </summary>
        private readonly IWCFConsumer wcfConsumer;

        /// <summary>
        /// Reference to status bar viewmodel.
        /// </summary>
        private readonly IStatusBarViewModel statusBarViewModel;

        /// <summary>
        /// Initializes a new instance of the <see cref="MainWindowCommandLogicHelper"/> class.
        /// </summary>
        /// <param name="mainWindowViewmodel"></param>
        /// <param name="dialogService"></param>
        /// <param name="logger"></param>
        /// <param name="resources"></param>
        /// <param name="messenger"></param>
        public MainWindowCommandLogicHelper(INotifyPropertyChanged mainWindowViewmodel, IDialogService dialogService, ILoggerFacade logger, LocalizedResources resources, IWCFConsumer wcfConsumer, IMessenger messenger, IStatusBarViewModel statusBarViewModel)
        {
            this.mainWindowViewmodel = mainWindowViewmodel;
            this.dialogService = dialogService;
            this.logger = logger;
            this.resources = resources;
            this.wcfConsumer = wcfConsumer;
            this.statusBarViewModel = statusBarViewModel;
            // The handlers use the caller argument passed by the messenger rather than capturing
            // this instance.
            messenger.Register<MainWindowCommandLogicHelper, TreeListSelectionChangedEventArgs>(this,
                (caller, args) => caller.OnCollectionChanged(args));
            messenger.Register<MainWindowCommandLogicHelper, SelectionChangedMessage>(this,
                    (caller, args) => caller.OnSelectionChanged(args));
        }

        /// <summary>
        /// Raised with empty arguments for every tree list selection-changed message; subscribers
        /// read the new state themselves.
        /// </summary>
        public event EventHandler<EventArgs> CollectionChanged;

        /// <summary>
        /// Raised only for SelectionChanged messages whose IsSelected is true.
        /// </summary>
        public event EventHandler<EventArgs> SelectionChanged;

        /// <summary>
        /// Opens the help file
        /// </summary>
        internal void OpenHelpExecute()
        {
            EasyDirectException easyDirectException = null;
            // When the file is missing, an error box is shown and the path logged, and the method
            // returns before Process.Start.
            string helpFilepath = ConfigurationHelper.HelpFolder + @"\EasyDirectpHHelp.pdf";
            try
            {
                if (!File.Exists(helpFilepath))
                {
                    dialogService.ShowMessageBox(mainWindowViewmodel, resources.Resource0199, resources.Resource0001, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.None);
                    logger.LogError("Help file not found. File path :-" + helpFilepath);
                    return;
                }
                // Starts the PDF by its path; a Win32Exception raised here is caught below and is
                // the only failure also shown to the user.
                Process.Start(helpFilepath);
            }
            catch (FileNotFoundException fileNotfoundEx)
            {
                easyDirectException = new EasyDirectException("Help file not found. File path :-" + helpFilepath, fileNotfoundEx);
            }
            catch (Win32Exception win32Ex)
            {
                easyDirectException = new EasyDirectException("No application is associated with the specified file for this operation.", win32Ex);
                dialogService.ShowMessageBox(mainWindowViewmodel, resources.Resource0200, resources.Resource0001, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.None);
            }
            catch (ObjectDisposedException objDisposedEx)
            {
                easyDirectException = new EasyDirectException("The process object has already been disposed.", objDisposedEx);
            }
            catch (SystemException systemEx)
            {
                // SystemException is caught last because the more specific types above derive from
                // it; each catch only records the error, which is logged once after the try.
                easyDirectException = new EasyDirectException("This method is available only for processes that are running on the local computer.", systemEx);
            }

            if (easyDirectException is not null)
            {
                logger.LogError(easyDirectException);
            }
        }

        /// <summary>
        /// Open the AboutWindow
        /// </summary>
        internal void OpenAboutWindowExecute()
        {
            // The view model is resolved from the default Ioc container on each call; GetService
            // returns null if the type is not registered.
            dialogService.ShowDialog<AboutWindow>(mainWindowViewmodel, CommunityToolkit.Mvvm.DependencyInjection.Ioc.Default.GetService<AboutWindowViewModel>());
        }

        /// <summary>
        /// Open Auto Export Configuration Windows
        /// </summary>
        internal void OpenAutoExportConfigWindow()
        {
            // A new view model is built for each opening, so this class keeps no auto-export
            // dialog state between openings.
            AutoExportConfigViewModel autoExportConfigViewModel = new AutoExportConfigViewModel(wcfConsumer, dialogService);
            dialogService.ShowDialog<AutoExportConfigWindow>(mainWindowViewmodel, autoExportConfigViewModel);
        }

        /// <summary>
        /// Open the Options window
        /// </summary>
        internal void OpenOptionsExecute()
        {
            dialogService.ShowDialog<OptionsWindow>(mainWindowViewmodel, CommunityToolkit.Mvvm.DependencyInjection.Ioc.Default.GetService<OptionsViewModel>());
        }

        /// <summary>
        /// EditInstrumentConnection
        /// </summary>
        internal void ShowEditInstrumentConnectionView(InstrumentConfigurationDto instrumentConfiguration)
        {
            // AdditionMode false with a selected configuration makes the add-instrument view model
            // edit that existing connection.
            AddInstrumentViewModel addInstrumentViewModel = new AddInstrumentViewModel(dialogService, wcfConsumer)
            {
                SelectedInstrumentConfig = instrumentConfiguration,
                AdditionMode = false
            };
            dialogService.ShowDialog<AddInstrumentWindow>(mainWindowViewmodel, addInstrumentViewModel);
            // Cleanup runs after the modal dialog returns, whatever the user did in it.
            addInstrumentViewModel.Cleanup();
        }
        /// <summary>
        /// Open the Filtering dialog
        /// </summary>
        /// <param name="onFilterChanged">reference to the event handler</param>
        public void OpenFilter(EventHandler onFilterChanged)
        {
            // The handler is attached only while the dialog is open and detached afterwards, so
            // the short-lived view model keeps no reference to the caller once the dialog closes.
            FilterViewModel filterViewModel = new FilterViewModel();
            filterViewModel.FilterChanged += onFilterChanged;
            dialogService.ShowDialog<FilterView>(mainWindowViewmodel, filterViewModel);
            filterViewModel.FilterChanged -= onFilterChanged;
        }

        /// <summary>
        /// print preview handler
        /// </summary>
        /// <param name="printableControlLink">Printable settings</param>
        /// <param name="instrumentConfigurationDto">instrument details</param>
        internal void ShowPrintPreview(PrintableControlLink printableControlLink, InstrumentConfigurationDto instrumentConfigurationDto)
        {
            dialogService.ShowDialog<PrintPage>(mainWindowViewmodel, new PrintPreviewViewModel(printableControlLink, instrumentConfigurationDto));
        }

        /// <summary>
        /// Gets the error message from wcf faultException
        /// </summary>
        /// <param name="fex">FaultExcetion</param>
        /// <returns>Message that contains the error  string</returns>
        internal string GetErrorMessageFromException(FaultException fex)
        {
            // Fatal and failure faults both yield their message; any other exception type gives an
            // empty string.
            string message = string.Empty;
            ExceptionDetails etd = ExtractExceptionFromFault.ExtractException(fex);
            if (etd.ExceptionType == ExceptionDetails.EnumExceptionType.FatalFault)
            {
                message = etd.Message;
            }
            else if (etd.ExceptionType == ExceptionDetails.EnumExceptionType.FailureFault)
            {
                message = etd.Message;
            }

            return message;
        }

        /// <summary>
        /// Gets the data Ids
        /// </summary>
        /// <param name="datas">datas to search</param>
        /// <returns>list of data ids</returns>
        internal List<DataId> GetDataIdsFromTreeItems(ObservableCollectionCore<object> datas)
        {
            // Rows that are not RealTimeProxyForObject or have no content are skipped, so the
            // result has at most one entry per row, in input order.
            List<DataId> dataIds = new List<DataId>();
            foreach (object content in datas)
            {
                RealTimeProxyForObject realtimeProxyInstrument = content as RealTimeProxyForObject;
                if (realtimeProxyInstrument is not null)
                {
                    if (realtimeProxyInstrument.Content is not null && realtimeProxyInstrument.Content.Any())
                    {
                        // First throws InvalidOperationException if either id column is absent,
                        // and DataId throws if a value is not a Guid; a row holding both Guids
                        // yields one DataId with them.
                        KeyValuePair<RealTimePropertyDescriptor, object> instrumentDataValue = realtimeProxyInstrument.Content.First(com => com.Key.Name == "InstrumentDataId");
                        KeyValuePair<RealTimePropertyDescriptor, object> childInstrumentDataIdValue = realtimeProxyInstrument.Content.First(com => com.Key.Name == "ChildInstrumentDataId");
                        var dataId = new DataId(instrumentDataValue.Value, childInstrumentDataIdValue.Value);
                        dataIds.Add(dataId);
                    }
                }
            }
            return dataIds;
        }

        /// <summary>
        /// Called when auto export has been done.
        /// To Update the UI with the last export details.
        /// </summary>
        /// <param name="sender"> sender of this particular event</param>
        /// <param name="statusChangedEventArgs"> auto export data transfer object containing data of all auto exported instruments</param>
        internal void OnAutoExportStatusChanged(object sender, AutoExportStatusEventArgs statusChangedEventArgs)
        {
            // A null status leaves the status bar's current value unchanged.
            if (statusChangedEventArgs.AutoExportStatus is null)
            {
                return;
            }

            statusBarViewModel.AutoExportLatestStatus = statusChangedEventArgs.AutoExportStatus;
        }

        /// <summary>
        /// Used to load auto export status on window load.
        /// </summary>
        internal void LoadAutoExportStatus()
        {
            
            // Synchronous service call on the calling thread; any exception propagates, and unlike
            // OnAutoExportStatusChanged a null result is assigned as is.
            AutoExportStatusDataDto autoExportStatusData = wcfConsumer.FetchLatestAutoExportStatus();
            statusBarViewModel.AutoExportLatestStatus = autoExportStatusData;
               
        }

        private void OnSelectionChanged(SelectionChangedMessage obj)
        {
            if (obj.IsSelected)
            {
                this.SelectionChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private void OnCollectionChanged(TreeListSelectionChangedEventArgs obj)
        {
            this.CollectionChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
