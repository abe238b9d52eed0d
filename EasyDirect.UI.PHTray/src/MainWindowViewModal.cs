/*
 * Runs the tray side of the pH service: it holds a duplex WCF client, receives the service's
 * instrument callbacks and turns them into a notification balloon or a message box. Every
 * notification goes through ShowNotification, which first asks the user XML configuration file
 * whether notifications are enabled. It then sets title, message and icon, places the balloon at
 * the work-area corner and makes it visible, and a one-shot timer hides it five seconds later. The
 * dialog-service-only constructor also builds the real proxy, subscribes to connection changes,
 * applies the configured culture and reports the license state. Fault and Closed handlers on the
 * channel either rebuild the proxy or shut the application down.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.ServiceModel;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Xml;

using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.DependencyInjection;

using EasyDirect.Common.Configuration;
using EasyDirect.Common.Exceptions;
using EasyDirect.Common.SanityChecks;
using EasyDirect.PH.ServiceContracts.DataContracts;
using EasyDirect.UI.Common.Helper;
using EasyDirect.UI.DialogService;
using EasyDirect.UI.Licensing;
using EasyDirect.UI.Licensing.EventArguments;
using EasyDirect.UI.PHLicensing;
using EasyDirect.UI.PH.EasyDirectpHServiceReference;
using EasyDirect.UI.PHTray.Exceptions;

#endregion

namespace EasyDirect.UI.PHTray
{
    /// <summary>
    /// Callbacks arrive on WCF threads rather than the UI thread (UseSynchronizationContext =
    /// false) and may run at the same time (ConcurrencyMode.Multiple). That is why UI work below is
    /// sent through the dispatcher and why shared fields can be written from several threads.
    /// </summary>
    [CallbackBehavior(IncludeExceptionDetailInFaults = true, UseSynchronizationContext = false, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public sealed class MainWindowViewModal : EasyDirectpHTrayViewModalBase, IEasyDirectpHServiceCallback, IDisposable
    {
        #region Private

        /// <summary>
        /// Dialog service.
        /// </summary>
        private readonly IDialogService dialogService;

        /// <summary>
        /// WCF client.
        /// </summary>
        private IEasyDirectpHService client;

        /// <summary>
        /// Image map.
        /// </summary>
        private readonly Dictionary<NotificationTypes, string> imageMap;

        /// <summary>
        /// Notification timer.
        /// </summary>
        private readonly System.Timers.Timer notificationTimer;

        /// <summary>
        /// Left location.
        /// </summary>
        private double leftLocation;

        /// <summary>
        /// Top location.
        /// </summary>
        private double topLocation;

        /// <summary>
        /// Baloon height.
        /// </summary>
        private double baloonHeight;

        /// <summary>
        /// Baloon width.
        /// </summary>
        private double baloonWidth;

        /// <summary>
        /// Read again from disk on every CanShowNotification and CheckLocalizationCulture call, so
        /// edits to the file apply to the next notification; a missing file means default
        /// behaviour.
        /// </summary>
        private readonly string configFile = ConfigurationHelper.PublicFolder + @"\Config\EasyDirectpHUsersConfiguration.xml";

        /// <summary>
        /// Title of the notification.
        /// </summary>
        private string title;

        /// <summary>
        /// Image path of the notification
        /// </summary>
        private string imagePath;

        /// <summary>
        /// Notification message
        /// </summary>
        private string message;

        /// <summary>
        /// Notification visibility
        /// </summary>
        private Visibility ballonVisibility;

        /// <summary>
        /// Information notification message
        /// </summary>
        private string stringErrorMsg;

        /// <summary>
        /// disposed status.
        /// </summary>
        private Boolean disposed = false;

        /// <summary>
        /// Assigned only by the constructor that builds its own proxy; the constructor taking an
        /// injected client leaves it null.
        /// </summary>
        private readonly LicenseDetails licenseDetails;
        #endregion

        #region Constructor

        /// <summary>
        /// Main window view modal class constructor.
        /// </summary>
        public MainWindowViewModal(IEasyDirectpHService client, IDialogService dialogService)
        {
            // Both checks run before any field is set, so a null argument stops construction with
            // EasyDirectFatalException.
            ContractChecks.Requires<EasyDirectFatalException>(dialogService != null, "dialogService is null");
            ContractChecks.Requires<EasyDirectFatalException>(client != null, "client is null");

            this.dialogService = dialogService;
            this.client = client;
            this.imageMap = new Dictionary<NotificationTypes, string>();

            // ShowNotification indexes this map directly, so every NotificationTypes value it is
            // passed needs an entry here; these three are the ones used in this class.
            imageMap.Add(NotificationTypes.Error, "pack://application:,,,/EasyDirect.UI.PHTray;component/Images/Error.png");
            imageMap.Add(NotificationTypes.Information, "pack://application:,,,/EasyDirect.UI.PHTray;component/Images/Info.png");
            imageMap.Add(NotificationTypes.Warning, "pack://application:,,,/EasyDirect.UI.PHTray;component/Images/Warning.png");

            // Size is set before SetLocation because the balloon position is computed from it.
            this.BaloonHeight = 135;
            this.BaloonWidth = 240;
            this.SetLocation();
            this.BallonVisibility = Visibility.Hidden;

            // One-shot, 5000 ms. ShowNotification stops and restarts it, so the balloon stays up
            // five seconds after the latest notification, not the first.
            this.notificationTimer = new System.Timers.Timer
            {
                AutoReset = false,
                Interval = 5000
            };

            // Elapsed fires on a thread-pool thread, so the visibility change is raised from that
            // thread, not the UI thread.
            this.notificationTimer.Elapsed += (e, u) => this.BallonVisibility = Visibility.Hidden;
        }

        /// <summary>
        /// Production path: creates the duplex proxy itself instead of receiving one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public MainWindowViewModal(IDialogService dialogService)
        {
            ContractChecks.Requires<EasyDirectFatalException>(dialogService != null, "dialogService is null");

            this.dialogService = dialogService;
            this.imageMap = new Dictionary<NotificationTypes, string>();

            imageMap.Add(NotificationTypes.Error, "pack://application:,,,/EasyDirect.UI.PHTray;component/Images/Error.png");
            imageMap.Add(NotificationTypes.Information, "pack://application:,,,/EasyDirect.UI.PHTray;component/Images/Info.png");
            imageMap.Add(NotificationTypes.Warning, "pack://application:,,,/EasyDirect.UI.PHTray;component/Images/Warning.png");

            this.BaloonHeight = 135;
            this.BaloonWidth = 240;
            this.SetLocation();
            this.BallonVisibility = Visibility.Hidden;
            // The InstanceContext wraps this object, so the service's callbacks are dispatched to
            // the IEasyDirectpHServiceCallback methods below.
            var instanceContext = new InstanceContext(this);
            var tempclient = new EasyDirectpHServiceClient(instanceContext, "EasyDirectNetTcpBinding");
            // Fault and close handlers are attached before the first call, so a failure during the
            // subscription below already reaches them.
            tempclient.InnerChannel.Faulted += WcfServiceFaulted;
            tempclient.InnerChannel.Closed += WcfServiceClosed;
            this.client = tempclient;

            // Registers this client for connection-change callbacks; without it
            // InstrumentConnectionChanged is not called by the service.
            client.SubscribeInstrumentConnectionChanged();

            this.notificationTimer = new System.Timers.Timer
            {
                AutoReset = false,
                Interval = 5000
            };
            this.notificationTimer.Elapsed += (e, u) => this.BallonVisibility = Visibility.Hidden;

            // Applied before any resource text is read for the license notifications below.
            this.CheckLocalizationCulture();

            var licenseManager = new PhLicensingManager();
            // Later license changes reach OnLicenseStateChangedEvent, which reacts only to
            // Expired.
            licenseManager.LicenseStateChangedEvent += OnLicenseStateChangedEvent;
            this.licenseDetails = licenseManager.ValidateLicenseState(CallingClientIdentity.Tray);

            this.Logger.LogInfo("License Details:" + this.licenseDetails.CurrentLicenseState.ToString());
            // One notification per license state; states without a case here show nothing.
            switch (this.licenseDetails.CurrentLicenseState)
            {
                case LicenseState.NotRegistered:
                {
                    // For example, 12 days remaining formats Resource0260 with 12; zero or a
                    // negative count shows Resource0270 instead.
                    if (this.licenseDetails.NumberOfDaysRemaining > 0)
                    {
                        this.ShowNotification(Resources.Resource0001, string.Format(CultureInfo.InvariantCulture, Resources.Resource0260, this.licenseDetails.NumberOfDaysRemaining), NotificationTypes.Information);
                    }
                    else
                    {
                        this.ShowNotification(Resources.Resource0001, Resources.Resource0270, NotificationTypes.Information);
                    }

                    break;
                }
                case LicenseState.Expired:
                {
                    this.ShowNotification(Resources.Resource0001, Resources.Resource0261, NotificationTypes.Error);
                    break;
                }
                case LicenseState.ClockReversed:
                {
                    this.ShowNotification(Resources.Resource0001, Resources.Resource0262, NotificationTypes.Error);
                    break;
                }
                // Invalid and Tampered share the same error text.
                case LicenseState.Invalid:
                case LicenseState.Tampered:
                {
                    this.ShowNotification(Resources.Resource0001, Resources.Resource0263, NotificationTypes.Error);
                    break;
                }
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Notification Title
        /// </summary>
        public string Title
        {
            // Like the other notification properties, the setter raises PropertyChanged on every
            // assignment, even when the value is unchanged.
            get
            {
                return this.title;
            }

            set
            {
                this.title = value;
                this.OnPropertyChanged("Title");
            }
        }

        /// <summary>
        /// Notification Image path
        /// </summary>
        public string ImagePath
        {
            get
            {
                return this.imagePath;
            }

            set
            {
                this.imagePath = value;
                this.OnPropertyChanged("ImagePath");
            }
        }

        /// <summary>
        /// Notification Message
        /// </summary>
        public string Message
        {
            get
            {
                return this.message;
            }

            set
            {
                this.message = value;
                this.OnPropertyChanged("Message");
            }
        }

        /// <summary>
        /// Notification visibility
        /// </summary>
        public Visibility BallonVisibility
        {
            get
            {
                return this.ballonVisibility;
            }

            // Written from the UI flow, from WCF callback threads and from the timer thread.
            set
            {
                this.ballonVisibility = value;
                this.OnPropertyChanged("BallonVisibility");
            }
        }

        /// <summary>
        /// Top location
        /// </summary>
        public double TopLocation
        {
            get
            {
                return this.topLocation;
            }

            set
            {
                this.topLocation = value;
                this.OnPropertyChanged("TopLocation");
            }
        }

        /// <summary>
        /// Left location
        /// </summary>
        public double LeftLocation
        {
            get
            {
                return this.leftLocation;
            }

            set
            {
                this.leftLocation = value;
                this.OnPropertyChanged("LeftLocation");
            }
        }

        /// <summary>
        /// Baloon height
        /// </summary>
        public double BaloonHeight
        {
            get
            {
                return this.baloonHeight;
            }

            set
            {
                this.baloonHeight = value;
                this.OnPropertyChanged("BaloonHeight");
            }
        }

        /// <summary>
        /// Baloon width
        /// </summary>
        public double BaloonWidth
        {
            get
            {
                return this.baloonWidth;
            }

            set
            {
                this.baloonWidth = value;
                this.OnPropertyChanged("BaloonWidth");
            }
        }

        #endregion

        /// <summary>
        /// Shows Notification on screen
        /// </summary>
        /// <param name="titleString">title info of notification</param>
        /// <param name="messageString">message info of notification</param>
        /// <param name="notificationType">notification type</param>
        private void ShowNotification(string titleString, string messageString, NotificationTypes notificationType = NotificationTypes.Information)
        {
            // Evaluated on every call, so the setting is re-read from the configuration file each
            // time a notification is requested.
            if (CanShowNotification())
            {
                // Stopping first keeps a countdown from an earlier notification from hiding this
                // one early; the Start below gives the new text a full five seconds.
                this.notificationTimer.Stop();
                this.Title = titleString;
                this.Message = messageString;
                this.ImagePath = imageMap[notificationType];

                // Recomputes the position on the UI thread in case the work area changed.
                // BeginInvoke is not awaited, so the balloon can become visible before this update
                // runs; with no UI dispatcher the last position is kept.
                if (DispatcherHelper.UIDispatcher != null)
                {
                    DispatcherHelper.UIDispatcher.BeginInvoke(new System.Action(this.SetLocation));
                }

                this.BallonVisibility = Visibility.Visible;
                this.notificationTimer.Start();
            }
        }

        /// <summary>
        /// Method to check whether notification is configured to show
        /// </summary>
        /// <returns>either true or false</returns>
        private Boolean CanShowNotification()
        {
            // Returns true unless the file holds a ShowNotifications value that bool.TryParse
            // accepts. A missing file, a missing node, empty text or unparsable text all mean
            // notifications are shown; for example "False" disables them, while "no" leaves them
            // on.
            if (File.Exists(this.configFile))
            {
                XmlDocument xDoc = new XmlDocument();
                // Resolvers are cleared on both the document and the reader, so DTDs and external
                // entities referenced by the file are not fetched.
                xDoc.XmlResolver = null;
                var settings = new XmlReaderSettings
                {
                    XmlResolver = null,
                };

                using (var input = new StreamReader(this.configFile, System.Text.Encoding.UTF8))
                using (XmlReader reader = XmlReader.Create(input, settings))
                {
                    xDoc.Load(reader);
                    // The leading "//" lets the root element sit anywhere in the document; only
                    // the first match is used.
                    XmlNode node = xDoc.SelectSingleNode("//EasyDirectpHUsersConfiguration/OptionsConfiguration/ShowNotifications");
                    var val = node != null ? node.InnerText : string.Empty;
                    if (!string.IsNullOrEmpty(val))
                    {
                        bool result;
                        if (bool.TryParse(val, out result))
                        {
                            return result;
                        }
                    }
                }
            }

            return true;
        }

        private void CheckLocalizationCulture()
        {
            if (File.Exists(this.configFile))
            {
                XmlDocument xDoc = new XmlDocument();
                xDoc.XmlResolver = null;
                var settings = new XmlReaderSettings
                {
                    XmlResolver = null,
                };
                using (var input = new StreamReader(this.configFile, System.Text.Encoding.UTF8))
                using (XmlReader reader = XmlReader.Create(input, settings))
                {
                    xDoc.Load(reader);
                    XmlNode node = xDoc.SelectSingleNode("//EasyDirectpHUsersConfiguration/OptionsConfiguration/SelectedLanguage");
                    var val = node != null ? node.InnerText : string.Empty;
                    // An empty or missing value keeps the current culture. Any other text is
                    // passed to CultureInfo, whose constructor throws for a name it does not know,
                    // and the exception goes to the caller.
                    if (!string.IsNullOrEmpty(val))
                    {
                        LocalizationService.CurrentCulture = new CultureInfo(val);
                    }
                }
            }
        }

        /// <summary>
        /// Method to set the notificaion location on screen
        /// </summary>
        private void SetLocation()
        {
            // Default is the bottom-right corner. For example, a 1920x1040 work area gives Top
            // 1040 - 135 = 905 and Left 1920 - 240 = 1680. Height and Width are used as
            // coordinates, so the checks below adjust for a work area not starting at zero.
            this.TopLocation = SystemParameters.WorkArea.Height - this.BaloonHeight;
            this.LeftLocation = SystemParameters.WorkArea.Width - this.BaloonWidth;

            // A positive Left means the work area starts to the right of the screen edge, as with
            // a taskbar on the left. The balloon moves to that left edge and keeps its bottom
            // position; the return skips the top check. For example, Left 60 gives LeftLocation 60
            // and TopLocation 905.
            if (SystemParameters.WorkArea.Left > 0)
            {
                this.LeftLocation = SystemParameters.WorkArea.Left;
                return;
            }

            // A positive Top, as with a taskbar at the top, moves the balloon to that top edge
            // while it stays right-aligned.
            if (SystemParameters.WorkArea.Top > 0)
            {
                this.TopLocation = SystemParameters.WorkArea.Top;
            }
        }

        [ExcludeFromCodeCoverage]
        private void OnLicenseStateChangedEvent(object sender, LicensingEvtArgs args)
        {
            // Only an Expired transition is reported; the culture is re-read first so the text
            // follows the current configuration.
            if (args.CurrentLicenseDetails.CurrentLicenseState == LicenseState.Expired)
            {
                this.CheckLocalizationCulture();
                this.Logger.LogInfo("License Details:" + args.CurrentLicenseDetails.CurrentLicenseState.ToString());
                this.ShowNotification(Resources.Resource0001, Resources.Resource0261, NotificationTypes.Error);
            }
        }

        /// <summary>
        /// WCF Service Faulted event handler
        /// </summary>
        /// <param name="sender">sender.</param>
        /// <param name="e">event arguments.</param>
        [ExcludeFromCodeCoverage]
        private void WcfServiceFaulted(object sender, EventArgs e)
        {
            // Recovery works only when the client is the concrete proxy; with an injected client
            // of another type the handler does nothing.
            EasyDirectpHServiceClient proxy = this.client as EasyDirectpHServiceClient;
            if (proxy != null)
            {
                // Handlers are removed from the old channel before it is aborted, so aborting it
                // does not re-enter this handler or reach WcfServiceClosed and shut the
                // application down.
                proxy.InnerChannel.Faulted -= this.WcfServiceFaulted;
                proxy.InnerChannel.Closed -= this.WcfServiceClosed;
                // Each pass aborts the current proxy, creates a new one with the same binding
                // name, waits two seconds, and then makes it the client and subscribes again. The
                // subscribe call is what opens the new channel; if it throws, the pass waits
                // another two seconds and the loop retries. The loop blocks the thread that raised
                // Faulted until a proxy reaches Opened.
                while (proxy.State != CommunicationState.Opened)
                {
                    try
                    {
                        proxy.Abort();
                        proxy = new EasyDirectpHServiceClient(new InstanceContext(this), "EasyDirectNetTcpBinding");
                        Thread.Sleep(2000);
                    }
                    catch (Exception ex)
                    {
                        Logger.LogError(ex);
                    }

                    try
                    {
                        this.client = proxy;
                        this.client.SubscribeInstrumentConnectionChanged();
                    }
                    catch (Exception)
                    {
                        // We Don't want to Log in catch block.
                        Thread.Sleep(2000);
                    }
                }

                if (proxy.State == CommunicationState.Faulted)
                {
                    this.Logger.LogError("WCF App Service went to Faulted state");
                }

                // Handlers move to the new proxy's channel, so a later fault starts recovery again
                // and a later close shuts the application down.
                proxy.InnerChannel.Faulted += this.WcfServiceFaulted;
                proxy.InnerChannel.Closed += WcfServiceClosed;
            }
        }

        /// <summary>
        /// WCF Service Closed event handler
        /// </summary>
        /// <param name="sender">sender.</param>
        /// <param name="e">event arguments.</param>
        [ExcludeFromCodeCoverage]
        private void WcfServiceClosed(object sender, EventArgs e)
        {
            // Any close of the watched channel shuts the application down; the shutdown call is
            // dispatched to the UI thread through the registered IDispatcherHelper.
            var mgr = Ioc.Default.GetService<IDispatcherHelper>();
            mgr.CheckBeginInvokeOnUI(() => Application.Current.Shutdown());
        }

        /// <summary>
        /// Instrument confirmation
        /// </summary>
        /// <param name="instrumentConfigurationDto">Instrument configuration</param>
        /// <param name="instrumentConfirmed">Flag to set instrument confirmed</param>
        private void InstrumentConfirmation(InstrumentConfigurationDto instrumentConfigurationDto, Boolean instrumentConfirmed)
        {
            // The confirmation is sent on a dedicated thread, so the callback that asked for it
            // returns without waiting for the service's reply.
            Thread iwCommunicationWorker = new Thread(() =>
            {
                try
                {
                    client.InstrumentConfirmation(instrumentConfigurationDto, instrumentConfirmed);
                }
                catch (FaultException e)
                {
                    // Fault types other than Fatal and Failure leave the message empty, and an
                    // empty message box is still shown. The field is shared, so two faults at the
                    // same time can overwrite each other's text.
                    this.stringErrorMsg = string.Empty;
                    // Turns the fault into a type and message; only the Fatal and Failure types
                    // supply the text shown to the user.
                    ExceptionDetails exceptionDetails = ExtractExceptionFromFault.ExtractException(e);
                    if (exceptionDetails.ExceptionType == EnumExceptionType.FatalFault)
                    {
                        this.stringErrorMsg = exceptionDetails.Message;
                    }
                    else if (exceptionDetails.ExceptionType == EnumExceptionType.FailureFault)
                    {
                        this.stringErrorMsg = exceptionDetails.Message;
                    }

                    if (DispatcherHelper.UIDispatcher != null)
                    {
                        // Wait blocks this worker thread until the user closes the error box; the
                        // UI thread itself is not blocked.
                        DispatcherHelper.UIDispatcher.BeginInvoke(new System.Action(() => { this.dialogService.ShowMessageBoxFromTray(this.stringErrorMsg, Resources.Resource0001, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK); })).Wait();
                    }
                }
                catch (CommunicationException e)
                {
                    // Communication and timeout failures are only logged; the user sees no dialog
                    // for them.
                    this.Logger.LogError(e);
                }
                catch (TimeoutException e)
                {
                    this.Logger.LogError(e);
                }
            });

            iwCommunicationWorker.Start();
        }

        #region IEasyDirectpHService Callback methods

        /// <summary>
        /// New Instrument detection confirmation
        /// </summary>
        /// <param name="instrumentConfigurationDto">The configuration of new instrument detected</param>
        public void ConfirmDetectedNewInstrument(InstrumentConfigurationDto instrumentConfigurationDto)
        {
            this.CheckLocalizationCulture();
            string notifyMessage = string.Format(CultureInfo.InvariantCulture, Resources.Resource0042, instrumentConfigurationDto.Details.InstrumentData, instrumentConfigurationDto.Details.SerialNumber);
            // Starts as No, so when there is no UI dispatcher no question is asked and the
            // instrument is reported as not confirmed.
            MessageBoxResult messageboxResult = MessageBoxResult.No;
            if (DispatcherHelper.UIDispatcher != null)
            {
                // Wait blocks this WCF callback thread until the user answers. The lambda writes
                // messageboxResult on the UI thread, and the value is read only after Wait
                // returns.
                DispatcherHelper.UIDispatcher.BeginInvoke(new System.Action(() => { messageboxResult = this.dialogService.ShowMessageBoxFromTray(notifyMessage, Resources.Resource0001, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No); })).Wait();
            }

            // Only a Yes answer counts as confirmation; No or a closed box sends false.
            this.InstrumentConfirmation(instrumentConfigurationDto, (messageboxResult == MessageBoxResult.Yes ? true : false));
        }

        /// <summary>
        /// Instrument connection state changed event.
        /// </summary>
        /// <param name="instrumentConfigurationDto">Instrument configuration DTO.</param>
        public void InstrumentConnectionChanged(InstrumentConfigurationDto instrumentConfigurationDto)
        {
            string notifyMessage;
            // Only the Connected and DisConnected states produce a notification; any other state
            // is ignored. The culture is read before the resource text in each branch.
            if (instrumentConfigurationDto.Details.CurrentConnectionState == EasyDirect.Common.Enums.ConnectionStates.Connected)
            {
                this.CheckLocalizationCulture();
                notifyMessage = string.Format(CultureInfo.InvariantCulture, Resources.Resource0043, instrumentConfigurationDto.Details.InstrumentFriendlyName);
                this.ShowNotification(Resources.Resource0001, notifyMessage, NotificationTypes.Information);
            }

            if (instrumentConfigurationDto.Details.CurrentConnectionState == EasyDirect.Common.Enums.ConnectionStates.DisConnected)
            {
                this.CheckLocalizationCulture();
                notifyMessage = string.Format(CultureInfo.InvariantCulture, Resources.Resource0044, instrumentConfigurationDto.Details.InstrumentFriendlyName);
                this.ShowNotification(Resources.Resource0001, notifyMessage, NotificationTypes.Information);
            }
        }

        /// <summary>
        /// Notify instrument measurement progress.
        /// </summary> 
        /// <param name="notifyProgress">NotifyProgress DTO</param>
        public void NotifyProgressChanged(NotifyProgress notifyProgress)
        {
        }

        /// <summary>
        /// Instrument data received.
        /// </summary>
        /// <param name="phdtos">Collection of instrument measurement data.</param>
        public void DataReceived(BaseInstrumentDataDto[] phdtos)
        {
        }

        /// <summary>
        /// Auto Export status changed event.
        /// </summary>
        /// <param name="argsAutoExportStatus">Auto export status notifier Dto.</param>
        public void NotifyAutoExportStatusChanged(AutoExportStatusDataDto argsAutoExportStatus)
        {
        }

        /// <summary>
        /// Instrument Meta data is updated.
        /// </summary>
        /// <param name="instrumentConfigurationDto">InstrumentConfigurationDto object.</param>
        public void NotifyInstrumentUpdated(InstrumentConfigurationDto instrumentConfigurationDto)
        {
        }

        /// <summary>
        /// New Instrument is Added.
        /// </summary>
        /// <param name="instrumentConfigurationDto">InstrumentConfigurationDto object.</param>
        public void NotifyInstrumentAdded(InstrumentConfigurationDto instrumentConfigurationDto)
        {
        }

        /// <summary>
        /// Notification raised when a instrument is deleted
        /// </summary>
        /// <param name="instrumentConfigurationDto">InstrumentConfigurationDto object.</param>
        public void NotifyInstrumentDeleted(InstrumentConfigurationDto instrumentConfigurationDto)
        {
        }
        #endregion

        #region Dispose

        /// <summary>
        /// The dispose method which does the real work
        /// </summary>
        /// <param name="disposing">parameter is false when called from destructor.
        /// It it true when called from Dispose() - the code should not be already disposed</param>
        private void Dispose(Boolean disposing)
        {
            // The disposed flag makes repeated calls harmless; resources are released only once
            // and only on the disposing path.
            if (!this.disposed)
            {
                if (disposing)
                {
                    // The client is disposed only when it implements IDisposable, which the
                    // generated proxy does; another client type is left alone.
                    IDisposable tempClient = this.client as IDisposable;
                    if (tempClient != null)
                    {
                        tempClient.Dispose();
                    }
                    if (this.notificationTimer != null)
                    {
                        this.notificationTimer.Dispose();
                    }
                }

                this.disposed = true;
            }
        }

        /// <summary>
        /// Disposes the object and frees the resources which the object holds
        /// </summary>
        public void Dispose()
        {
            this.Dispose(disposing: true);
            // Marks the object as fully cleaned up so the garbage collector does not run a
            // finalizer for it.
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
