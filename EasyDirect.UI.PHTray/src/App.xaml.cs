/*
 * Runs the tray app's startup checks in order and quits early when one fails. First it sets the
 * theme and takes a machine-wide named mutex so only one tray instance runs. Next it points the
 * working directory at the assembly folder and applies the culture saved in the user
 * configuration. Then it localizes the message box buttons and keeps them in step with later
 * culture changes. Last, it goes on only if the service is running or starting.
 */
namespace EasyDirect.UI.PHTray;

using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows;

using DevExpress.Xpf.Core;

using EasyDirect.Common.Logging;
using EasyDirect.UI.Common.Configuration;
using EasyDirect.UI.Common.Helper;
using EasyDirect.UI.Controls.EasyDirectMsgBox;
using EasyDirect.UI.CyreNia.Localization;
using EasyDirect.UI.PH.Helpers;

/// <summary>
/// Interaction logic for App.xaml.
/// </summary>
[ExcludeFromCodeCoverage]
public partial class App
    : Application
{
    /// <summary>
    /// Kept in a static field so the owned mutex stays referenced, and its name stays held, for the
    /// life of the process.
    /// </summary>
    private static Mutex? singletonMutex;

    static App()
    {
        // Runs once, before any App instance is created or OnStartup is called.
        DispatcherHelper.Initialize();
    }

    /// <inheritdoc />
    protected override void OnStartup(StartupEventArgs e)
    {
        ApplicationThemeHelper.ApplicationThemeName = "DeepBlue";
        var isNewInstanceOfApplication = false;
        try
        {
            // With "Global\" the name is shared across sessions. The out flag is true only when
            // this call created the mutex.
            singletonMutex = new Mutex(true, "Global\\EasyDirectpHTray", out isNewInstanceOfApplication);
        }
        catch (Exception ex)
        {
            // If the constructor throws, the flag keeps its false value, so the check below shuts
            // this instance down.
            Logger.LogError(ex);
        }

        if (!isNewInstanceOfApplication)
        {
            // Returning here skips base.OnStartup, so nothing further in this method runs.
            Current.Shutdown();
            return;
        }

        // Set current directory.
        var directory = Path.GetDirectoryName(Assembly.GetAssembly(typeof(MainWindow))
                                                      .Location);
        if (directory != null)
        {
            Directory.SetCurrentDirectory(directory);
        }

        // An unknown or missing culture name makes the CultureInfo constructor throw, and nothing
        // in this method catches it.
        var cultureInfo = new CultureInfo(EasyDirectpHUsersConfiguration.Instance.OptionsConfiguration.SelectedLanguage);
        LocalizationService.Instance.CurrentCulture = cultureInfo;

        // Buttons messages
        EasyDirectMessageBox.OkButtonText = LocalizationService.Instance.Resources.Resource0010;
        EasyDirectMessageBox.YesButtonText = LocalizationService.Instance.Resources.Resource0013;
        EasyDirectMessageBox.NoButtonText = LocalizationService.Instance.Resources.Resource0012;
        EasyDirectMessageBox.CancelButtonText = LocalizationService.Instance.Resources.Resource0011;

        // Static handler, so the captions follow every later culture change for the rest of the
        // process.
        LocalizationService.Instance.PropertyChanged += OnPropertyChanged;

        // StartService waits up to 30 seconds for a stopped service. It returns true only for
        // Running or StartPending; a timeout or other error is logged and gives false.
        if (!ServiceHelper.StartService())
        {
            EasyDirectMessageBox.Show(LocalizationService.Instance.Resources.Resource0046,
                LocalizationService.Instance.Resources.Resource0001,
                MessageBoxButton.OK,
                MessageBoxImage.Error,
                MessageBoxResult.OK);
            Current.Shutdown();
            return;
        }

        Logger.LogInfo("EasyDirect pH tray started");
        // Reached only when the mutex, culture and service checks have all passed.
        base.OnStartup(e);
    }

    private static void OnPropertyChanged(object? sender, PropertyChangedEventArgs args)
    {
        // Ordinal match on the property name; changes to any other property leave the captions as
        // they are.
        if (string.Compare(args.PropertyName, nameof(LocalizationService.CurrentCulture), StringComparison.Ordinal) == 0)
        {
            // Buttons messages
            EasyDirectMessageBox.OkButtonText = LocalizationService.Instance.Resources.Resource0010;
            EasyDirectMessageBox.YesButtonText = LocalizationService.Instance.Resources.Resource0013;
            EasyDirectMessageBox.NoButtonText = LocalizationService.Instance.Resources.Resource0012;
            EasyDirectMessageBox.CancelButtonText = LocalizationService.Instance.Resources.Resource0011;
        }
    }
}
