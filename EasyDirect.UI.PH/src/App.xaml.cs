/*
 * Runs the application's startup sequence: it records the user's date and time patterns, switches
 * localized text and thread cultures, then stops when another instance holds the named mutex, a
 * required folder is missing or the license check reports a failing state. The shutdown mode stays
 * explicit until every check passes, so each failure path calls Shutdown and returns before
 * base.OnStartup runs. Two static handlers stay subscribed afterwards: one logs and shows
 * unhandled exceptions, and the other refreshes the message box button captions when the
 * localization culture changes.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using Microsoft.Extensions.DependencyInjection;
using DevExpress.Xpf.Core;
using EasyDirect.Common.Configuration;
using EasyDirect.Common.Logging;
using EasyDirect.UI.Common.Configuration;
using EasyDirect.UI.Common.Helper;
using EasyDirect.UI.Controls.EasyDirectMsgBox;
using EasyDirect.UI.Controls.Exception;
using EasyDirect.UI.Licensing;
using EasyDirect.UI.PH.Helpers;
using EasyDirect.UI.PH.View.DXSplashScreen;
using EasyDirect.UI.PH.ViewModel;
using EasyDirect.UI.CyreNia.Localization;

namespace EasyDirect.UI.PH
{
    /// <summary>
    ///     Interaction logic for App.xaml
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public partial class App
    {
        /// <summary>
        /// Held in a static field so the mutex stays referenced for the whole process lifetime,
        /// which keeps the instance check in force while this instance runs.
        /// </summary>
        private static Mutex singletonMutex;
        static App()
        {
            DispatcherHelper.Initialize();
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            DevExpress.Xpf.Core.ApplicationThemeHelper.ApplicationThemeName = "DeepBlue";
            // These patterns must be read before the thread culture is replaced further down; with
            // en-GB, for example, the combined pattern is "dd/MM/yyyy HH:mm:ss".
            var dateFormat  = Thread.CurrentThread.CurrentCulture.DateTimeFormat.ShortDatePattern;
            var timeFormat  = Thread.CurrentThread.CurrentCulture.DateTimeFormat.LongTimePattern;
            var dateTimeFormat = dateFormat + " " + timeFormat;
            ConfigurationHelper.DateTimePattern = dateTimeFormat;
            ConfigurationHelper.DatePattern = dateFormat;
            ConfigurationHelper.TimePattern = timeFormat;

            // Explicit shutdown keeps the process alive while message boxes and the splash window
            // open and close before any main window exists.
            Application.Current.ShutdownMode = ShutdownMode.OnExplicitShutdown;
            AutoExportDateTimeFormatHelper.SaveAutoExportDateTimeFormat();

            // Localized resources follow the configured language, while thread formatting uses
            // ConfigurationHelper.ApplicationEngilshUsCulture independently of it.
            LocalizationService.Instance.CurrentCulture = new CultureInfo(EasyDirectpHUsersConfiguration.Instance.OptionsConfiguration.SelectedLanguage);
            CultureInfo.DefaultThreadCurrentCulture = ConfigurationHelper.ApplicationEngilshUsCulture;
            CultureInfo.DefaultThreadCurrentUICulture = ConfigurationHelper.ApplicationEngilshUsCulture;
            Thread.CurrentThread.CurrentCulture = ConfigurationHelper.ApplicationEngilshUsCulture;

            EasyDirectMessageBox.OkButtonText = LocalizationService.Instance.Resources.Resource0010;
            EasyDirectMessageBox.YesButtonText = LocalizationService.Instance.Resources.Resource0013;
            EasyDirectMessageBox.NoButtonText = LocalizationService.Instance.Resources.Resource0012;
            EasyDirectMessageBox.CancelButtonText = LocalizationService.Instance.Resources.Resource0011;

            bool onlyInstance = false;
            try
            {
                // Requests initial ownership of a name in the Global namespace, so the check spans
                // all sessions on the machine; if the constructor throws, onlyInstance stays false
                // and startup takes the already-running path below.
                singletonMutex = new Mutex(true, @"Global\EasyDirectpH", out onlyInstance);
            }
            catch (Exception exception)
            {
                Logger.LogError(exception);
            }

            if (!onlyInstance)
            {
                EasyDirectMessageBox.Show(LocalizationService.Instance.Resources.Resource0002,
                    LocalizationService.Instance.Resources.Resource0001, MessageBoxButton.OK, MessageBoxImage.Asterisk,
                    MessageBoxResult.None);

                // Get all Process by name  
                var processes = Process.GetProcessesByName("EasyDirect.UI.PH").ToList();
                // Loop through all the process which are already exist
                foreach (var proc in processes)
                    Utility.NativeMethods.SwitchToThisWindow(proc.MainWindowHandle, true);
                // The return keeps the remaining startup steps, including base.OnStartup, from
                // running after shutdown is requested.
                Application.Current.Shutdown();
                return;
            }

            // All three folders must exist; a single missing folder is enough to show the error
            // and exit.
            if (!Directory.Exists(ConfigurationHelper.PublicFolder)
                || !Directory.Exists(ConfigurationHelper.DataFolder)
                || !Directory.Exists(ConfigurationHelper.HelpFolder))
            {
                EasyDirectMessageBox.Show(LocalizationService.Instance.Resources.Resource0003,
                    LocalizationService.Instance.Resources.Resource0001, MessageBoxButton.OK, MessageBoxImage.Error,
                    MessageBoxResult.None);
                Application.Current.Shutdown();
                return;
            }

            UnhandledExceptionCollector.UnhandledException     += HandleUnhandledException;
            LocalizationService.Instance.PropertyChanged += OnPropertyChanged;

            // The splash stays up while the licence is checked and the main window is built.
            var splashWindow = new SplashWindow { DataContext = ((ViewModelLocator)Resources["Locator"]).SplashWindow };
            splashWindow.Show();

            var licenseHelper = new LicenseHelper();
            // Only the four states listed stop startup; any other state lets the application
            // continue.
            var isValidLicense = licenseHelper.CheckLicense();
            if (isValidLicense.CurrentLicenseState == LicenseState.Invalid
                || isValidLicense.CurrentLicenseState == LicenseState.Tampered
                || isValidLicense.CurrentLicenseState == LicenseState.Expired
                || isValidLicense.CurrentLicenseState == LicenseState.ClockReversed)
            {
                Application.Current.Shutdown();
                return;
            }

            splashWindow.CloseSplashScreen();
            Logger.LogInfo("EasyDirect pH main ui started");
            // From here on, closing the main window ends the application.
            Application.Current.ShutdownMode = ShutdownMode.OnMainWindowClose;
            base.OnStartup(e);
        }

        /// <summary>
        /// Reapplies the four button captions when the localization service reports a change to
        /// CurrentCulture; the ordinal comparison matches the property name exactly, case included.
        /// </summary>
        private static void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs args)
        {
            if (string.CompareOrdinal(args.PropertyName, "CurrentCulture") == 0)
            {
                EasyDirectMessageBox.OkButtonText = LocalizationService.Instance.Resources.Resource0010;
                EasyDirectMessageBox.YesButtonText = LocalizationService.Instance.Resources.Resource0013;
                EasyDirectMessageBox.NoButtonText = LocalizationService.Instance.Resources.Resource0012;
                EasyDirectMessageBox.CancelButtonText = LocalizationService.Instance.Resources.Resource0011;
            }
        }

        private static void HandleUnhandledException(object sender,
            CommonUnhandledExceptionEventArgs commonUnhandledExceptionEventArgs)
        {
            // The event object is cast with as, so a payload that is not an Exception reaches the
            // logger and the message box as null.
            var exception = commonUnhandledExceptionEventArgs.ExceptionObject as Exception;
            Logger.LogError(exception);
            ExceptionMessageBox.Show(exception);
        }
    }
}
