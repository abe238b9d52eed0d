/*
 * Drives the dialog for adding a pH instrument or, when AdditionMode is false, updating and
 * reconnecting an existing one held in SelectedInstrumentConfig. Choosing an instrument type
 * reloads the port list from the WCF consumer, drops ports held by instruments that are not
 * disconnected, picks a port and applies that type's default serial settings. ConnectCommand
 * builds serial or USB settings from the selected port and runs the add or update call on a
 * BackgroundWorker. The completion handlers show fault messages and set DialogResult to close. For
 * editing, SelectedInstrumentConfig must be assigned before AdditionMode is set to false, because
 * the mode setter parses the instrument type out of it.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using EasyDirect.Common.Enums;
using EasyDirect.PH.ServiceContracts.DataContracts;
using EasyDirect.UI.Common.Commands;
using EasyDirect.UI.Common.ViewModel;
using EasyDirect.UI.DialogService;
using EasyDirect.UI.PH.EasyDirectpHServiceReference;
using EasyDirect.UI.PH.EventArguments;
using EasyDirect.UI.PH.Exceptions;
using EasyDirect.UI.PH.Helpers;
using EasyDirect.UI.PH.ServiceProxy;
using EasyDirect.UI.PH.Utility;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace EasyDirect.UI.PH.ViewModel
{
    /// <summary>
    /// Implements IDisposable only to release the two BackgroundWorker instances; the progress
    /// event subscription made in the constructor is released by Cleanup instead, so a host needs
    /// to call both.
    /// </summary>
    public class AddInstrumentViewModel : EasyDirectPhViewModelBase, IModalDialogViewModel, INotifyPropertyChanged, IDisposable
    {
        #region Fields

        /// <summary>
        /// Service proxy used for every instrument query and command here; its progress event is
        /// subscribed in the constructor.
        /// </summary>
        private readonly IWCFConsumer wcfConsumerinstance;
        private readonly IDialogService dialogService;

        /// <summary>
        /// The five selected serial settings are copied into a SerialPortSettingsDto by the workers
        /// whenever the chosen port is a COM port.
        /// </summary>
        int selectedBaudRate;
        private int selectedDataBit;
        private int selectedStopBit;
        private ParityBit selectedParityBit;
        private HandShakeMode selectedHandShakeMode;
        private bool defaultComSettingsSelected;
        private bool additionMode = true;
        private ObservableCollection<DeviceInfo> listOfAvailablePorts;
        private DeviceInfo selectedPort;
        /// <summary>
        /// Visibility of the COM settings panel, set by the SelectedPort setter from the chosen
        /// port's connection type.
        /// </summary>
        private Visibility comAndUsbToggler;
        private string cancelButtonContent;
        private Visibility acceptButtonVisibility;
        private BackgroundWorker workerAddInstrument;
        private BackgroundWorker workerUpdateInstrument;
        /// <summary>
        /// Written by a worker's DoWork when a FaultException is caught, then read by the matching
        /// completion handler once e.Cancelled is true.
        /// </summary>
        private string stringErrorMsg;
        private string connectionInstructionText;
        /// <summary>
        /// Starts as true from the constructor without a change notification; set to true again
        /// after a successful operation and to false by CancelCommand.
        /// </summary>
        private bool? dialogResult;
        /// <summary>
        /// Set only by the progress event handler when the service reports InstrumentAdded and
        /// never cleared; the addition completion handler reads it to decide whether to close.
        /// </summary>
        private bool instrumentAddedSuccessfully;
        private string title;
        /// <summary>
        /// In edit mode, the instrument being changed; after an update attempt it is replaced by
        /// the copy re-read from the service.
        /// </summary>
        private InstrumentConfigurationDto selectedInstrumentConfig;
        private EasyDirect.Common.Enums.PhInstrumentType selectedInstrument;
        #endregion

        #region Properties

        /// <summary>
        /// Raises no change notification; in edit mode SetSelectedInstrumentInCombo,
        /// LoadAvailablePortCombo and SetSelectedPort all read it, so it must be set before
        /// AdditionMode is switched off.
        /// </summary>
        public InstrumentConfigurationDto SelectedInstrumentConfig
        {
            get { return selectedInstrumentConfig; }
            set { selectedInstrumentConfig = value; }
        }


        public string Title
        {
            get { return title; }
            set
            {
                title = value;
                OnPropertyChanged("Title");
            }
        }


        /// <summary>
        /// Setting this re-derives SelectedInstrument, whose setter reloads the ports and serial
        /// defaults, and then switches the title between the add and edit texts.
        /// </summary>
        public bool AdditionMode
        {
            get { return additionMode; }
            set
            {
                additionMode = value;
                OnPropertyChanged("AdditionMode");

                SetSelectedInstrumentInCombo();

                if (value)
                {
                    Title = LocalizationService.Resources.Resource0166;
                }
                else
                {
                    Title = LocalizationService.Resources.Resource0198;
                }
            }
        }

        public bool? DialogResult
        {
            get { return dialogResult; }
            private set
            {
                dialogResult = value;
                OnPropertyChanged("DialogResult");
            }
        }

        #endregion

        #region Commands

        public RelayCommand CancelCommand { get; private set; }
        public RelayCommand ConnectCommand { get; private set; }
        public RelayCommand RefreshCommand { get; private set; }


        public Visibility OkButtonVisibility
        {
            get { return acceptButtonVisibility; }
            set
            {
                acceptButtonVisibility = value;
                OnPropertyChanged("OkButtonVisibility");
            }
        }

        public string CancelButtonContent
        {
            get { return cancelButtonContent; }
            set
            {
                cancelButtonContent = value;
                OnPropertyChanged("CancelButtonContent");
            }
        }
        #endregion

        #region Action methods

        /// <summary>
        /// Runs the add or update on a new BackgroundWorker so the WCF calls stay off the UI
        /// thread; IsBusy stays true until the completion handler clears it.
        /// </summary>
        private void ConnectCommandExecute()
        {
            IsBusy = true;

            if (AdditionMode)
            {
                // Instrument addition process begins.
                BusyMessage = Resources.Resource0188;

                workerAddInstrument = new BackgroundWorker { WorkerSupportsCancellation = true };
                workerAddInstrument.DoWork += new DoWorkEventHandler(Worker_AddInstrument);
                workerAddInstrument.RunWorkerCompleted += new RunWorkerCompletedEventHandler(Worker_InstrumentAdditionCompleted);
                workerAddInstrument.RunWorkerAsync();
            }
            else
            {
                BusyMessage = Resources.Resource0215;

                workerUpdateInstrument = new BackgroundWorker { WorkerSupportsCancellation = true };
                workerUpdateInstrument.DoWork += new DoWorkEventHandler(Worker_UpdateInstrument);
                workerUpdateInstrument.RunWorkerCompleted += new RunWorkerCompletedEventHandler(Worker_InstrumentUpdationCompleted);
                workerUpdateInstrument.RunWorkerAsync();
            }
        }

        /// <summary>
        /// A fault caught in DoWork arrives here as Cancelled with stringErrorMsg, while any other
        /// exception arrives as e.Error; in both cases the dialog stays open after the message box.
        /// </summary>
        private void Worker_InstrumentUpdationCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            IsBusy = false;

            if (e.Error != null || e.Cancelled)
            {
                dialogService.ShowMessageBox(this,
                                                e.Error != null ? e.Error.Message : stringErrorMsg,
                                                Resources.Resource0001,
                                                MessageBoxButton.OK,
                                                MessageBoxImage.Hand,
                                                MessageBoxResult.None);
                return;
            }

            // Re-reads the instrument list to get the state after the connect attempt. If no
            // instrument with the same id comes back, the field becomes null, the null-conditional
            // comparison below is false and the dialog closes as successful.
            selectedInstrumentConfig = wcfConsumerinstance.GetAllInstruments().FirstOrDefault<InstrumentConfigurationDto>(dto => dto.InstrumentId.Equals(selectedInstrumentConfig.InstrumentId));

            // A still disconnected instrument leaves the dialog open with a warning that names it,
            // so another port can be chosen and Connect pressed again.
            if (this.selectedInstrumentConfig?.Details.CurrentConnectionState == ConnectionStates.DisConnected)
            {
                string stringMessage = string.Format(System.Globalization.CultureInfo.InvariantCulture, Resources.Resource0275, this.selectedInstrumentConfig.Details.InstrumentFriendlyName);

                this.dialogService.ShowMessageBox(
                    this,
                    stringMessage,
                    Resources.Resource0001,
                    MessageBoxButton.OK,
                    MessageBoxImage.Warning,
                    MessageBoxResult.OK);
            }
            else
            {
                DialogResult = true;
            }
        }

        /// <summary>
        /// Overwrites the connection settings of SelectedInstrumentConfig in place from the current
        /// selections; a port type other than SerialCom or USB keeps the old settings. SelectedPort
        /// is dereferenced without a null check.
        /// </summary>
        private void Worker_UpdateInstrument(object sender, DoWorkEventArgs e)
        {
            if (SelectedPort.ConnectionType == HardwareInterfaceTypes.SerialCom)
            {
                var serialPort = new SerialPortSettingsDto
                {
                    BaudRate = SelectedBaudRate,
                    ComPort = SelectedPort.DevicePath,
                    DataBits = SelectedDataBit,
                    StopBit = SelectedStopBit,
                    HandShakeMode = SelectedHandShakeMode,
                    Parity = SelectedParityBit,
                    ConnectionType = SelectedPort.ConnectionType,
                    DataMode = SelectedInstrument == PhInstrumentType.CobasP300 ? DataMode.Binary : DataMode.String //This is added for new Cobas P300 update, as it uses a different data sending mode
                };
                SelectedInstrumentConfig.ConnectionSettings = serialPort;
            }
            else if (SelectedPort.ConnectionType == HardwareInterfaceTypes.Usb)
            {
                var usbPort = new UsbSettingsDto
                {
                    ProductId = SelectedPort.ProductId,
                    VendorId = SelectedPort.VendorId,
                    DevicePath = SelectedPort.DevicePath,
                    ConnectionType = SelectedPort.ConnectionType
                };
                SelectedInstrumentConfig.ConnectionSettings = usbPort;
            }

            try
            {
                // The update is sent before the connect so the service connects with the new
                // settings; the one-second pause delays completion, and with it the state re-read
                // in the completion handler, by that long.
                wcfConsumerinstance.UpdateInstrument(SelectedInstrumentConfig);

                wcfConsumerinstance.ConnectInstrument(selectedInstrumentConfig.InstrumentId);

                System.Threading.Thread.Sleep(1000);
            }
            catch (System.ServiceModel.FaultException faultException)
            {
                stringErrorMsg = string.Empty;
                ExceptionDetails exceptionDetails = ExtractExceptionFromFault.ExtractException(faultException);

                if (exceptionDetails.ExceptionType == ExceptionDetails.EnumExceptionType.FatalFault)
                {
                    stringErrorMsg = exceptionDetails.Message;
                }
                else if (exceptionDetails.ExceptionType == ExceptionDetails.EnumExceptionType.FailureFault)
                {
                    stringErrorMsg = exceptionDetails.Message;
                }
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Re-queries the connected devices and rebuilds the port list for the current instrument
        /// type, as instruments may have been plugged in since the dialog opened.
        /// </summary>
        private void RefreshCommandExecute()
        {
            LoadAvailablePortCombo();
        }

        /// <summary>
        /// Builds a new configuration with empty details and asks the service to add it as
        /// SelectedInstrument. Success is not returned here; it is signalled through the progress
        /// event, which sets instrumentAddedSuccessfully.
        /// </summary>
        private void Worker_AddInstrument(object sender, DoWorkEventArgs e)
        {
            InstrumentConfigurationDto instrumentConfigurationData = new InstrumentConfigurationDto();

            if (SelectedPort.ConnectionType == HardwareInterfaceTypes.SerialCom)
            {
                var serialPort = new SerialPortSettingsDto
                {
                    BaudRate = SelectedBaudRate,
                    ComPort = SelectedPort.DevicePath,
                    DataBits = SelectedDataBit,
                    StopBit = SelectedStopBit,
                    HandShakeMode = SelectedHandShakeMode,
                    Parity = SelectedParityBit,
                    ConnectionType = SelectedPort.ConnectionType
                };
                instrumentConfigurationData.ConnectionSettings = serialPort;
            }
            else if (SelectedPort.ConnectionType == HardwareInterfaceTypes.Usb)
            {
                var usbPort = new UsbSettingsDto
                {
                    ProductId = SelectedPort.ProductId,
                    VendorId = SelectedPort.VendorId,
                    DevicePath = SelectedPort.DevicePath,
                    ConnectionType = SelectedPort.ConnectionType
                };
                instrumentConfigurationData.ConnectionSettings = usbPort;
            }
            instrumentConfigurationData.Details = new InstrumentDetailsDto();
            try
            {
                wcfConsumerinstance.AddInstrument(instrumentConfigurationData, SelectedInstrument);
            }
            catch (System.ServiceModel.FaultException faultException)
            {
                stringErrorMsg = string.Empty;
                ExceptionDetails exceptionDetails = ExtractExceptionFromFault.ExtractException(faultException);

                if (exceptionDetails.ExceptionType == ExceptionDetails.EnumExceptionType.FatalFault)
                {
                    stringErrorMsg = exceptionDetails.Message;
                }
                else if (exceptionDetails.ExceptionType == ExceptionDetails.EnumExceptionType.FailureFault)
                {
                    stringErrorMsg = exceptionDetails.Message;
                }
                e.Cancel = true;
            }
        }
        /// <summary>
        /// Unlike the update handler this does not return after showing an error; it closes the
        /// dialog only when an InstrumentAdded progress event was received.
        /// </summary>
        private void Worker_InstrumentAdditionCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            IsBusy = false;

            if (e.Error != null || e.Cancelled)
            {
                dialogService.ShowMessageBox(this,
                                                e.Error != null ? e.Error.Message : stringErrorMsg,
                                                Resources.Resource0001,
                                                MessageBoxButton.OK,
                                                MessageBoxImage.Hand,
                                                MessageBoxResult.None);
            }

            if (instrumentAddedSuccessfully)
            {
                DialogResult = true;
            }
        }
        #endregion

        #region For view

        /// <summary>
        /// A null value is stored but raises no notification and leaves the panels and texts as
        /// they were. USB ports hide the COM settings panel and use the USB texts; any other type
        /// shows the panel.
        /// </summary>
        public DeviceInfo SelectedPort
        {
            get { return selectedPort; }
            set
            {
                selectedPort = value;

                if (selectedPort != null)
                {
                    if (selectedPort.ConnectionType == HardwareInterfaceTypes.Usb)
                    {
                        ComAndUsbToggler = Visibility.Hidden;
                        OkButtonVisibility = Visibility.Visible;
                        CancelButtonContent = Resources.Resource0181;
                        ConnectionInstructionText = Resources.Resource0189;
                    }
                    else
                    {
                        ComAndUsbToggler = Visibility.Visible;
                        OkButtonVisibility = Visibility.Visible;
                        CancelButtonContent = Resources.Resource0011;
                        ConnectionInstructionText = Resources.Resource0195;
                    }
                    OnPropertyChanged("SelectedPort");
                }
            }
        }

        /// <summary>
        /// Builds a new localized list on each read; in addition mode its first entry becomes the
        /// selected instrument type.
        /// </summary>
        public List<FormatEnumHelper> PhInstrumentTypesCollection
        {
            get { return EnumToLocalizationHelper.GetPhInstrumentTypes(); }
        }


        /// <summary>
        /// Changing the type reloads the port list and then overwrites every serial setting with
        /// that type's defaults, so manual serial changes made before a type change are replaced.
        /// </summary>
        public EasyDirect.Common.Enums.PhInstrumentType SelectedInstrument
        {
            get
            {
                return selectedInstrument;
            }
            set
            {
                selectedInstrument = value;
                OnPropertyChanged("SelectedInstrument");

                LoadAvailablePortCombo();
                LoadInstrumentSpecificDefaults();
            }
        }

        #region Port settings
        public ObservableCollection<DeviceInfo> ListOfAvailablePorts
        {
            get { return listOfAvailablePorts; }
            set
            {
                listOfAvailablePorts = value;
                OnPropertyChanged("ListOfAvailablePorts");
            }
        }

        /// <summary>
        /// Always Hidden, whatever port is chosen; unlike ComAndUsbToggler it never changes or
        /// notifies.
        /// </summary>
        public Visibility ComAndUsbTogglerDummy
        {
            get { return Visibility.Hidden; }
        }

        public Visibility ComAndUsbToggler
        {
            get { return comAndUsbToggler; }
            set
            {
                comAndUsbToggler = value;
                OnPropertyChanged("ComAndUsbToggler");
            }
        }


        public string ConnectionInstructionText
        {
            get { return connectionInstructionText; }
            set
            {
                connectionInstructionText = value;
                OnPropertyChanged("ConnectionInstructionText");
            }
        }
        #endregion

        #region Com settings

        /// <summary>
        /// Always Visible; it does not follow ComAndUsbToggler.
        /// </summary>
        public Visibility InverseComAndUsbToggler
        {
            get { return Visibility.Visible; }
        }

        /// <summary>
        /// DefaultComSettingsEnabled is computed from this value, so its notification is raised
        /// here as well; the constructor starts with the defaults selected, which makes it false.
        /// </summary>
        public bool DefaultComSettingsSelected
        {
            get { return defaultComSettingsSelected; }
            set
            {
                defaultComSettingsSelected = value;
                OnPropertyChanged("DefaultComSettingsSelected");
                OnPropertyChanged<AddInstrumentViewModel>(vm => vm.DefaultComSettingsEnabled);
            }
        }

        public bool DefaultComSettingsEnabled
        {
            get { return !DefaultComSettingsSelected; }
        }

        public List<FormatEnumHelper> HandShakeModeCollection
        {
            get { return EnumToLocalizationHelper.GetHandShakeModes(); }
        }

        public HandShakeMode SelectedHandShakeMode
        {
            get { return selectedHandShakeMode; }
            set
            {
                selectedHandShakeMode = value;
                OnPropertyChanged("SelectedHandShakeMode");
            }
        }

        public List<FormatEnumHelper> ParityBitCollection
        {
            get { return EnumToLocalizationHelper.GetParityBits(); }
        }

        public ParityBit SelectedParityBit
        {
            get { return selectedParityBit; }
            set
            {
                selectedParityBit = value;
                OnPropertyChanged("SelectedParityBit");
            }
        }

        /// <summary>
        /// Filled once in the constructor with 8 and 7.
        /// </summary>
        public ObservableCollection<int> DataBitsCollection { get; set; }

        public int SelectedDataBit
        {
            get { return selectedDataBit; }
            set
            {
                selectedDataBit = value;
                OnPropertyChanged("SelectedDataBit");
            }
        }

        public ObservableCollection<int> StopBitsCollection { get; set; }

        public int SelectedStopBit
        {
            get { return selectedStopBit; }
            set
            {
                selectedStopBit = value;
                OnPropertyChanged("SelectedStopBit");
            }
        }

        public int SelectedBaudRate
        {
            get { return selectedBaudRate; }
            set
            {
                selectedBaudRate = value;
                OnPropertyChanged("SelectedBaudRate");
            }
        }

        public ObservableCollection<int> BaudRateCollection { get; set; }


        #endregion
        #endregion

        #region Ctor

        /// <summary>
        /// Order matters: the commands are created before LoadAvailablePortCombo so
        /// CanExecuteChanged can be raised, and SetSelectedInstrumentInCombo runs last, which
        /// reloads ports and defaults a second time through the SelectedInstrument setter.
        /// </summary>
        public AddInstrumentViewModel(IDialogService dialogService, IWCFConsumer wcfConsumer)
        {
            wcfConsumerinstance = wcfConsumer;
            this.dialogService = dialogService;

            // Set on the field, so no DialogResult notification fires while the view model is
            // still being built.
            dialogResult = true;

            BaudRateCollection = new ObservableCollection<int> { 1200, 2400, 4800, 9600, 19200 };
            // These fixed serial values are fallbacks; LoadInstrumentSpecificDefaults replaces all
            // five a few steps later.
            SelectedBaudRate = 9600;

            DataBitsCollection = new ObservableCollection<int> { 8, 7 };
            SelectedDataBit = 8;

            StopBitsCollection = new ObservableCollection<int> { 0, 1 };
            SelectedStopBit = 0;

            SelectedParityBit = ParityBit.None;
            SelectedHandShakeMode = HandShakeMode.None;

            CancelButtonContent = LocalizationService.Resources.Resource0011;

            DefaultComSettingsSelected = true;

            CancelCommand = new RelayCommand(() => DialogResult = false);
            // Connect is enabled only while the filtered port list has entries;
            // LoadAvailablePortCombo re-evaluates this after each rebuild.
            ConnectCommand = new RelayCommand(ConnectCommandExecute, () => ListOfAvailablePorts.Any());
            RefreshCommand = new RelayCommand(RefreshCommandExecute);

            LoadAvailablePortCombo();
            LoadInstrumentSpecificDefaults();
            SetSelectedInstrumentInCombo();

            // Subscribe to progress notification events.
            wcfConsumerinstance.InstrumentNotifyProgressChangedEvent += WcfConsumerinstance_InstrumentNotifyProgressChangedEvent;
        }

        #endregion

        #region progress notify

        /// <summary>
        /// Only add and delete operations update the busy text; an InstrumentAdded state also
        /// records success for Worker_InstrumentAdditionCompleted.
        /// </summary>
        private void WcfConsumerinstance_InstrumentNotifyProgressChangedEvent(object sender, NotifyProgressEventArgs e)
        {
            if ((e.Operation == Operations.AddInstrument) || (e.Operation == Operations.DeleteInstrument))
            {
                BusyMessage = GetProgressMessage(e.ProgressState);

                if (e.ProgressState == ProgressStates.InstrumentAdded)
                    instrumentAddedSuccessfully = true;
            }
        }

        /// <summary>
        /// Maps each progress state to a localized message; any state not listed falls back to a
        /// generic text.
        /// </summary>
        private string GetProgressMessage(ProgressStates enumProgressState)
        {
            string resourceString;

            switch (enumProgressState)
            {
                case ProgressStates.AddInstrumentFailed:
                    resourceString = Resources.Resource0182;
                    break;
                case ProgressStates.DatabaseCreated:
                    resourceString = Resources.Resource0183;
                    break;
                case ProgressStates.DatabaseDeleted:
                    resourceString = Resources.Resource0184;
                    break;
                case ProgressStates.InstrumentAdded:
                    resourceString = Resources.Resource0185;
                    break;
                case ProgressStates.InstrumentDeleted:
                    resourceString = Resources.Resource0186;
                    break;
                case ProgressStates.InstrumentDetected:
                    resourceString = Resources.Resource0187;
                    break;
                default:
                    resourceString = Resources.Resource0007;
                    break;
            }
            return resourceString;
        }

        #endregion

        #region Combo load methods

        /// <summary>
        /// In edit mode the type is the first whitespace-separated word of Details.InstrumentData,
        /// parsed case-insensitively, so a first word equal to an enum member name in any casing
        /// selects that member and a word matching none makes Enum.Parse throw.
        /// </summary>
        private void SetSelectedInstrumentInCombo()
        {
            if (this.AdditionMode)
            {
                SelectedInstrument = (EasyDirect.Common.Enums.PhInstrumentType)PhInstrumentTypesCollection.First().Value;
            }
            else
            {
                this.SelectedInstrument = (EasyDirect.Common.Enums.PhInstrumentType)Enum.Parse(typeof(EasyDirect.Common.Enums.PhInstrumentType), selectedInstrumentConfig.Details.InstrumentData.Split(Array.Empty<char>()).First(), true);
            }
        }

        /// <summary>
        /// Copies the selected type's default serial settings; parity and handshake come as indices
        /// and are cast straight to their enums.
        /// </summary>
        private void LoadInstrumentSpecificDefaults()
        {
            ComSettings defaultSettings = SupportedInstrumentsList.GetDefaultComSettings(SelectedInstrument);

            SelectedBaudRate = defaultSettings.BaudRate;
            SelectedDataBit = defaultSettings.DataBit;
            SelectedStopBit = defaultSettings.StopBit;
            SelectedParityBit = (ParityBit)defaultSettings.ParityBitIndex;
            SelectedHandShakeMode = (HandShakeMode)defaultSettings.HandShakeModeIndex;
        }

        /// <summary>
        /// In edit mode only connected devices whose InstrumentName contains the stored
        /// InstrumentData are kept. After used ports are removed a port is selected and the Connect
        /// guard refreshed; the null check covers any call made before ConnectCommand exists.
        /// </summary>
        public void LoadAvailablePortCombo()
        {
            DeviceInfo[] listOfConnectedInstruments = wcfConsumerinstance.GetUsbInstrumentList();
            if (!AdditionMode)
            {
                listOfConnectedInstruments = listOfConnectedInstruments.Where(info => info.InstrumentName.Contains(SelectedInstrumentConfig.Details.InstrumentData)).ToArray();
            }
            ListOfAvailablePorts = new ObservableCollection<DeviceInfo>(SupportedInstrumentsList.GetAvailablePorts(SelectedInstrument, true, listOfConnectedInstruments));

            RemoveAlreadyUsedPorts();
            SetSelectedPort();

            ConnectCommand?.RaiseCanExecuteChanged();
        }

        private void RemoveAlreadyUsedPorts()
        {
            // Every instrument whose state is anything but DisConnected, the edited one included,
            // reserves its port: the COM port name for serial settings and the device path for USB
            // settings.
            var instUsed = wcfConsumerinstance.GetAllInstruments();
            var usedPorts = instUsed
                .Where(it => it.Details.CurrentConnectionState != ConnectionStates.DisConnected && it.ConnectionSettings is SerialPortSettingsDto)
                .Select(it => ((SerialPortSettingsDto)it.ConnectionSettings).ComPort)
                .ToList();

            usedPorts.AddRange(instUsed
                .Where(it => it.Details.CurrentConnectionState != ConnectionStates.DisConnected && it.ConnectionSettings is UsbSettingsDto)
                .Select(it => ((UsbSettingsDto)it.ConnectionSettings).DevicePath));

            foreach (var usedPort in usedPorts)
            {
                // Each reserved name removes the first port whose display string matches it
                // case-insensitively; with no match FirstOrDefault yields null, Remove returns
                // false and the list is unchanged.
                _ = ListOfAvailablePorts.Remove(ListOfAvailablePorts.FirstOrDefault(info => info.DeviceInfoDisplayString.Equals(usedPort, StringComparison.OrdinalIgnoreCase)));
            }
        }


        /// <summary>
        /// In edit mode with serial settings, reselects the port whose display string equals the
        /// stored COM port exactly, case-sensitive unlike the removal step; the SerialCom type is
        /// assumed to carry a SerialPortSettingsDto. Otherwise the first port is taken, or null
        /// when the list is empty.
        /// </summary>
        private void SetSelectedPort()
        {
            foreach (var port in ListOfAvailablePorts)
            {
                if (selectedInstrumentConfig != null && selectedInstrumentConfig.ConnectionSettings.ConnectionType == HardwareInterfaceTypes.SerialCom)
                {
                    var connSettings = (SerialPortSettingsDto)(selectedInstrumentConfig.ConnectionSettings);
                    if (port.DeviceInfoDisplayString.Equals(connSettings.ComPort, StringComparison.Ordinal))
                    {
                        SelectedPort = port;
                        return;
                    }
                }
            }
            SelectedPort = ListOfAvailablePorts.FirstOrDefault();
        }
        #endregion

        /// <summary>
        /// Dispose does not detach this handler, so until this runs the WCF consumer keeps a
        /// reference to this view model and progress events keep updating its BusyMessage.
        /// </summary>
        public void Cleanup()
        {
            this.OnDeactivated();
            // Release resources.
            wcfConsumerinstance.InstrumentNotifyProgressChangedEvent -= WcfConsumerinstance_InstrumentNotifyProgressChangedEvent;
        }

        
        #region Dispose stuff
        /// <summary>
        /// Only the managed workers are released, and only when disposing is true; a false argument
        /// does nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                workerAddInstrument?.Dispose();
                workerUpdateInstrument?.Dispose();
            }
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
