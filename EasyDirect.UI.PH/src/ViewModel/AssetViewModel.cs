/*
 * Keeps a bound list of instruments in step with a service consumer. The window-loaded command
 * starts a background worker that fetches all instrument configurations, wraps each one, marks
 * whether its firmware version is supported, and then replaces the bound collection. After that,
 * added, deleted, updated and connection-changed events from the consumer patch both the raw
 * configuration list and the wrapped collection; adds and removes on the bound collection go
 * through the dispatcher helper. When an instrument reports received data, a progress indication
 * is shown and a one-shot timer hides it three seconds after the latest such event. A service
 * fault during loading is turned into a message that is shown when the worker completes.
 */
using CommunityToolkit.Mvvm.DependencyInjection;
using CommunityToolkit.Mvvm.Messaging;
using EasyDirect.Common.Configuration;
using EasyDirect.Common.Exceptions;
using EasyDirect.Common.Logging;
using EasyDirect.Common.SanityChecks;
using EasyDirect.UI.Common.Commands;
using EasyDirect.UI.Common.ViewModel;
using EasyDirect.UI.DialogService;
using EasyDirect.UI.PH.Configuration;
using EasyDirect.UI.PH.EventArguments;
using EasyDirect.UI.PH.Exceptions;
using EasyDirect.UI.PH.Helpers;
using EasyDirect.UI.PH.ServiceProxy;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Input;

namespace EasyDirect.UI.PH.ViewModel
{
    using PH = EasyDirect.PH.ServiceContracts.DataContracts;

    /// <summary>
    /// View model for the instrument list; it is disposable because it owns a background worker and
    /// a timer.
    /// </summary>
    public class AssetViewModel : EasyDirectPhViewModelBase, IDisposable, INavigationViewModel
    {
        private readonly IDialogService dialogService;
        private readonly IWCFConsumer wcfConsumerinstance;
        /// <summary>
        /// One-shot 3000 ms timer that hides the progress bar, restarted on every received-data
        /// event.
        /// </summary>
        private readonly System.Timers.Timer transferIndicationTimer;
        private BackgroundWorker worker;
        /// <summary>
        /// Set by LoadInstruments when a service fault is caught, and shown by
        /// LoadInstrumentsCompleted when the worker reports cancellation.
        /// </summary>
        private string stringErrorMsg;
        private System.Collections.ObjectModel.ObservableCollection<InstrumentDetailsDtoWithIndex>? instruments;
        private InstrumentDetailsDtoWithIndex? selectedInstrumentConfigurationDto;
        /// <summary>
        /// Raw DTOs as returned by the service, kept next to the wrapped Instruments collection;
        /// add and delete events update both.
        /// </summary>
        private List<PH.InstrumentConfigurationDto>? instrumentConfigs;

        public AssetViewModel(IDialogService dialogService, IWCFConsumer wcfConsumer)
        {
            // Both dependencies are checked before anything is subscribed, so a null fails
            // construction with a fatal exception.
            ContractChecks.Requires<EasyDirectFatalException>(wcfConsumer != null, "wcfConsumer is null");
            ContractChecks.Requires<EasyDirectFatalException>(dialogService != null, "dialogService is null");

            this.InstrumentWindowLoadedCommand = new RelayCommand<object>(this.InstrumentWindowLoadedCommandExecute, (state) => { return true; });
            this.dialogService = dialogService;
            this.wcfConsumerinstance = wcfConsumer;
            this.Instruments = new System.Collections.ObjectModel.ObservableCollection<InstrumentDetailsDtoWithIndex>();
            this.InstrumentConfigs = new List<PH.InstrumentConfigurationDto>();

            // Handlers that add to or remove from the bound collection do so through the
            // dispatcher helper.
            this.wcfConsumerinstance.InstrumentAddedEvent += this.OnInstrumentAddedEvent;
            this.wcfConsumerinstance.InstrumentDeletedEvent += this.OnInstrumentDeletedEvent;
            this.wcfConsumerinstance.InstrumentConnectionChangedEvent += this.OnInstrumentConnectionChangedEvent;
            this.wcfConsumerinstance.InstrumentUpdatedEvent += this.OnInstrumentUpdated;

            this.transferIndicationTimer = new System.Timers.Timer(TimeSpan.FromSeconds(3).TotalMilliseconds);
            this.transferIndicationTimer.Elapsed += TransferIndicationTimeElapsed;
            // With AutoReset false, Elapsed fires once per Start, so the Stop then Start pair
            // below restarts the full 3 s countdown.
            this.transferIndicationTimer.AutoReset = false;
        }

        private void TransferIndicationTimeElapsed(object sender, ElapsedEventArgs e)
        {
            StatusBarViewModel.Instance.HideProgressBar();
        }

        /// <summary>
        /// Events for instrument ids not in Instruments are ignored. For a known id, the state is
        /// copied, the firmware check is re-run and the main window is asked to re-evaluate its
        /// instrument actions.
        /// </summary>
        private void OnInstrumentConnectionChangedEvent(object sender, InstrumentConfigurationEventArgs eventArgs)
        {
            PH.InstrumentConfigurationDto dto = eventArgs.InstrumentConfigurationDto;
            InstrumentDetailsDtoWithIndex? instrumentConfiguration = this.Instruments.FirstOrDefault(config => config.InstrumentId == dto.InstrumentId);
            if (instrumentConfiguration != null)
            {
                instrumentConfiguration.CurrentConnectionState = dto.Details.CurrentConnectionState;
                this.CheckAndSetFirmwareMismatch(instrumentConfiguration);

                MainWindowViewModel? mainWindowViewModelInstance = Ioc.Default.GetService<MainWindowViewModel>();
                mainWindowViewModelInstance?.InstrumentActionRaiseExceuteChanged();

                // Example: received-data events at t=0 s and t=2 s restart the timer at 2 s, so
                // the bar is hidden at about 5 s.
                if (dto.Details.CurrentConnectionState.Equals(EasyDirect.Common.Enums.ConnectionStates.ReceivedData))
                {
                    StatusBarViewModel.Instance.ShowProgressBar(Resources.Resource0495);
                    transferIndicationTimer.Stop();
                    transferIndicationTimer.Start();
                    // After 3 seconds, the transfer state is reset to connected if it has not changed meanwhile
                    Task.Run(() =>
                    {
                        var instrumentConfigurationCopy = instrumentConfiguration;
                        // Blocks a pool thread for 3 s; the state is reset only if it is still
                        // ReceivedData, so a different state set in the meantime, such as
                        // disconnected, is kept.
                        Task.Delay(3000).Wait();
                        if (instrumentConfigurationCopy.CurrentConnectionState.Equals(EasyDirect.Common.Enums.ConnectionStates.ReceivedData))
                        {
                            instrumentConfigurationCopy.CurrentConnectionState = EasyDirect.Common.Enums.ConnectionStates.Connected;
                        }
                    });
                    // Raised again after the state change so that instrument actions reflect the
                    // transfer state.
                    mainWindowViewModelInstance?.InstrumentActionRaiseExceuteChanged();
                }
            }
        }

        /// <summary>
        /// Only the friendly name is taken from the DTO. The firmware check uses the software
        /// version already held by the wrapped item, not the one in the event.
        /// </summary>
        private void OnInstrumentUpdated(object sender, InstrumentConfigurationEventArgs eventArgs)
        {
            ContractChecks.Requires<EasyDirectException>(this.Instruments != null, "Instruments is null");
            PH.InstrumentConfigurationDto instrumentConfigurationDto = eventArgs.InstrumentConfigurationDto;

            InstrumentDetailsDtoWithIndex? instrument = this.Instruments.FirstOrDefault(w => w.InstrumentId == instrumentConfigurationDto.InstrumentId);
            if (instrument != null)
            {
                this.CheckAndSetFirmwareMismatch(instrument);
                this.DispatcherHelperInstance.CheckBeginInvokeOnUI(() =>
                {
                    instrument.InstrumentFriendlyName = instrumentConfigurationDto.Details.InstrumentFriendlyName;
                });
            }
        }

        public ICommand InstrumentWindowLoadedCommand { get; private set; }

        /// <summary>
        /// LoadInstruments assigns a whole new collection here rather than editing the existing
        /// one, so bindings pick it up through the change notification.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<InstrumentDetailsDtoWithIndex> Instruments
        {
            get
            {
                return this.instruments;
            }

            set
            {
                this.instruments = value;
                this.OnPropertyChanged(nameof(this.Instruments));
            }
        }

        public List<PH.InstrumentConfigurationDto> InstrumentConfigs
        {
            get
            {
                return this.instrumentConfigs;
            }

            set
            {
                this.instrumentConfigs = value;
                this.OnPropertyChanged(nameof(this.InstrumentConfigs));
            }
        }

        public InstrumentDetailsDtoWithIndex SelectedInstrumentConfigurationDto
        {
            get
            {
                return this.selectedInstrumentConfigurationDto;
            }

            set
            {
                this.selectedInstrumentConfigurationDto = value;
                this.OnPropertyChanged(nameof(this.SelectedInstrumentConfigurationDto));
            }
        }

        /// <summary>
        /// Each execution creates a new worker; the busy state stays on until
        /// LoadInstrumentsCompleted clears it.
        /// </summary>
        private void InstrumentWindowLoadedCommandExecute(object state)
        {
            this.worker = new BackgroundWorker
            {
                WorkerSupportsCancellation = true
            };
            this.worker.DoWork += this.LoadInstruments;
            this.worker.RunWorkerCompleted += this.LoadInstrumentsCompleted;
            this.worker.RunWorkerAsync();
            this.BusyMessage = Resources.Resource0007;
            this.IsBusy = true;
        }

        /// <summary>
        /// Cancelled means LoadInstruments caught a service fault and left its text in
        /// stringErrorMsg. Any other exception thrown by the work arrives in e.Error, where it is
        /// logged and its message shown.
        /// </summary>
        private void LoadInstrumentsCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.IsBusy = false;
            Messenger.Send(new Helpers.LoadingMessenger { MessengerEnum = EasyDirect.UI.PH.Enums.MessengerStates.IsNotBusy });
            if (e.Cancelled)
            {
                _ = this.dialogService.ShowMessageBox(this, this.stringErrorMsg, string.Empty, MessageBoxButton.OK, MessageBoxImage.None, MessageBoxResult.None);
            }
            else if (e.Error != null)
            {
                this.Logger.LogError(e.Error);
                _ = this.dialogService.ShowMessageBox(this, e.Error.Message, string.Empty, MessageBoxButton.OK, MessageBoxImage.None, MessageBoxResult.None);
            }
        }

        /// <summary>
        /// Setting Cancel is the only way a handled fault is reported to the completion handler.
        /// </summary>
        private void LoadInstruments(object sender, DoWorkEventArgs evtArgs)
        {
            if (!this.LoadInstruments())
            {
                evtArgs.Cancel = true;
                return;
            }
        }

        /// <summary>
        /// Returns false only for a FaultException; other exceptions propagate to the worker and
        /// surface as e.Error.
        /// </summary>
        private bool LoadInstruments()
        {
            try
            {
                PH.InstrumentConfigurationDto[] configurations = this.wcfConsumerinstance.GetAllInstruments();
                // Copies the returned array into a new list that replaces InstrumentConfigs.
                this.InstrumentConfigs = [.. configurations];
                // Details is assumed non-null for every configuration returned by the service.
                var instruments = this.InstrumentConfigs.Select(ins => new InstrumentDetailsDtoWithIndex(ins, ins.Details!.InstrumentType)).ToList();
                instruments.ForEach(CheckAndSetFirmwareMismatch);
                this.Instruments = new System.Collections.ObjectModel.ObservableCollection<InstrumentDetailsDtoWithIndex>(instruments);
            }
            catch (FaultException exception)
            {
                // The message stays empty unless the fault is classified as FatalFault or
                // FailureFault, in which case the box shows empty text.
                stringErrorMsg = string.Empty;
                ExceptionDetails exceptionDetails = ExtractExceptionFromFault.ExtractException(exception);
                if (exceptionDetails.ExceptionType == ExceptionDetails.EnumExceptionType.FatalFault)
                {
                    stringErrorMsg = exceptionDetails.Message;
                }
                else if (exceptionDetails.ExceptionType == ExceptionDetails.EnumExceptionType.FailureFault)
                {
                    stringErrorMsg = exceptionDetails.Message;
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// Does nothing when the instrument type has no supported-firmware entry; otherwise it sets
        /// the flag and the warning message.
        /// </summary>
        private void CheckAndSetFirmwareMismatch(InstrumentDetailsDtoWithIndex instrumentDetails)
        {
            var instrument = this.GetSupportedFirmwares(instrumentDetails.InstrumentType);
            if (instrument != null)
            {
                bool isSupported = false;
                try
                {
                    // Surrounding quotes are trimmed and only Major and Minor are compared. For
                    // example, "\"2.3.7\"" parses to 2.3.7 and matches an entry with MajorVersion
                    // 2 and MinorVersion 3. A version that does not parse leaves isSupported
                    // false.
                    if (Version.TryParse(instrumentDetails.InstrumentSoftwareVersion.Trim('\"'), out Version? currentFirmwareVersion))
                    {
                        isSupported = instrument.Firmware.FirstOrDefault(x => currentFirmwareVersion.Major == x.MajorVersion && currentFirmwareVersion.Minor == x.MinorVersion) != null;
                    }
                }
                catch (FormatException fe)
                {
                    this.Logger.LogError(fe);
                    isSupported = false;
                }
                if (isSupported)
                {
                    instrumentDetails.IsFirmwareSupported = true;
                    instrumentDetails.FirmwareWarningMessage = Resources.Resource0010;
                }
                else
                {
                    instrumentDetails.IsFirmwareSupported = false;

                    string supportedversions = string.Empty;
                    foreach (var firmwareversion in instrument.Firmware)
                    {
                        // For example, entries 1.0 and 2.1 build "1.0, 2.1, ", and the trim below
                        // turns this into "1.0, 2.1".
                        supportedversions += firmwareversion.Version + ", ";
                    }
                    supportedversions = supportedversions.TrimEnd(' ', ',');
                    string currentInstrumentVersion = instrumentDetails.InstrumentSoftwareVersion;
                    // The warning shows the version as the instrument reported it, untrimmed.
                    instrumentDetails.FirmwareWarningMessage = string.Format(System.Globalization.CultureInfo.InvariantCulture, Resources.Resource0289, currentInstrumentVersion, supportedversions);
                }
            }
        }

        /// <summary>
        /// Matches case-insensitively when the configured type is a substring of the instrument
        /// type, e.g. instrument "ABC-2" matches entry "ABC". The first match in configuration
        /// order wins, and null is returned when nothing matches.
        /// </summary>
        private SupportedInstruments GetSupportedFirmwares(string instrumentType)
        {
            return EasyDirectpHSupportedFirmwares.Instance.Instrument.FirstOrDefault(x => instrumentType.ToUpperInvariant().Contains(x.InstrumentType.ToUpperInvariant()));
        }

        /// <summary>
        /// An unknown id gives a null dto, and List.Remove(null) then just returns false. The
        /// wrapped item is removed on the UI thread.
        /// </summary>
        private void OnInstrumentDeletedEvent(object sender, InstrumentConfigurationEventArgs eventArgs)
        {
            var dto = this.InstrumentConfigs.FirstOrDefault(dto => dto.InstrumentId == eventArgs.InstrumentConfigurationDto.InstrumentId);
            this.InstrumentConfigs.Remove(dto);

            var instrumentsItem = this.instruments.FirstOrDefault(dto => dto.InstrumentId == eventArgs.InstrumentConfigurationDto.InstrumentId);

            if (instrumentsItem != null)
            {
                this.DispatcherHelperInstance.CheckBeginInvokeOnUI(() =>
                {
                    this.Instruments.Remove(instrumentsItem);
                });
            }
        }

        /// <summary>
        /// The raw list is updated at once; the wrapper is built, checked and added inside the
        /// dispatcher callback.
        /// </summary>
        private void OnInstrumentAddedEvent(object sender, InstrumentConfigurationEventArgs eventArgs)
        {
            this.InstrumentConfigs.Add(eventArgs.InstrumentConfigurationDto);
            this.DispatcherHelperInstance.CheckBeginInvokeOnUI(() =>
            {
                InstrumentDetailsDtoWithIndex newInstrument = new(eventArgs.InstrumentConfigurationDto, eventArgs.InstrumentConfigurationDto.Details!.InstrumentType);
                this.CheckAndSetFirmwareMismatch(newInstrument);
                this.Instruments.Add(newInstrument);
            });
        }

        /// <summary>
        /// The worker and timer are owned here and released only on the managed path.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Dispose managed resources here
                worker?.Dispose();
                transferIndicationTimer?.Stop();
                transferIndicationTimer?.Dispose();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public bool CanConfigurationViewNavigateTo()
        {
            return true;
        }
    }
}
