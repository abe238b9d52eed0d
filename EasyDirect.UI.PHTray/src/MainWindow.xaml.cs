/*
 * Builds the hidden window that owns the tray icon. It sets up the dependency container, binds the
 * view model and creates the notify icon with an "open" menu entry. Each time the menu pops up, it
 * rereads the language from the shared user configuration file so its text follows changes.
 * Double-clicking the icon or choosing the entry brings the main application forward, starting it
 * from the tray's own folder if it is not running. Dispose hides and releases the icon.
 */
namespace EasyDirect.UI.PHTray;

using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Forms;
using System.Xml;

using CommunityToolkit.Mvvm.DependencyInjection;

using EasyDirect.Common.Configuration;
using EasyDirect.Common.Logging;
using EasyDirect.UI.Common.Helper;
using EasyDirect.UI.DialogService;
using EasyDirect.UI.CyreNia.Localization;

using Microsoft.Extensions.DependencyInjection;
#pragma warning disable

using NativeMethods = Helpers.NativeMethods;

/// <summary>
/// Interaction logic for MainWindow.xaml.<br />
/// This window is used only to access ContextMenu and use resources.
/// </summary>
[ExcludeFromCodeCoverage]
public partial class MainWindow
    : Window, IDisposable
{
    private readonly NotifyIcon notifyIcon;

    /// <summary>
    /// The same XML file whose SelectedLanguage node the Popup handler reads.
    /// </summary>
    private readonly string configFile = ConfigurationHelper.PublicFolder + "\\Config\\EasyDirectpHUsersConfiguration.xml";
    private bool disposed;

    /// <summary>
    /// Initializes a new instance of the <see cref="MainWindow"/> class.
    /// </summary>
    public MainWindow()
    {
        {
            var services = new ServiceCollection();
            services.AddSingleton<ILoggerFacade, Log4NetLoggerFacade>();
            // The view model shuts the app down through it when the service channel closes.
            services.AddSingleton<IDispatcherHelper, DispatcherHelper>();
            // CommunityToolkit's Ioc.Default accepts ConfigureServices only once and throws on a
            // second call, so a second MainWindow would fail here.
            Ioc.Default.ConfigureServices(services.BuildServiceProvider());

            // Created after the container is configured, so anything it resolves from Ioc.Default
            // is available.
            var window = new MainWindowViewModal(new DialogService());

            DataContext = window;

            InitializeComponent();
            var iconurl = System.Windows.Application.GetResourceStream(new Uri("pack://application:,,,/EasyDirect.UI.PHTray;component/App.ico"));
            Stream? iconStream = null;
            // GetResourceStream returns null when the packed icon is missing. The icon then gets
            // no image, tooltip or double-click handler, though the menu is still built.
            if (iconurl != null)
            {
                iconStream = iconurl.Stream;
            }

            notifyIcon = new NotifyIcon();
            if (iconStream != null)
            {
                notifyIcon.Icon = new System.Drawing.Icon(iconStream);
                notifyIcon.Text = LocalizationService.Instance.Resources.Resource0001;
                notifyIcon.MouseDoubleClick += (s, e) => LaunchApplication();
            }

            notifyIcon.ContextMenu = new ContextMenu();
            var openMenu = new MenuItem
            {
                Text = LocalizationService.Instance.Resources.Resource0005
            };
            openMenu.Click += (s, e) => LaunchApplication();
            // Runs on every popup, so a language saved elsewhere shows up the next time the menu
            // opens. No restart is needed.
            notifyIcon.ContextMenu.Popup += (s, e) =>
            {
                // try change language
                try
                {
                    if (File.Exists(configFile))
                    {
                        // Both resolvers are set to null, so no external DTDs or entities are
                        // fetched while loading.
                        var configDocument = new XmlDocument { XmlResolver = null };
                        using (TextReader textReader = new StreamReader(configFile, System.Text.Encoding.UTF8))
                        using (var reader = XmlReader.Create(textReader, new XmlReaderSettings() { XmlResolver = null }))
                        {
                            configDocument.Load(reader);
                            var node = configDocument.SelectSingleNode("//EasyDirectpHUsersConfiguration/OptionsConfiguration/SelectedLanguage");
                            // A missing node or empty text leaves the current culture as it is.
                            var language = node != null ? node.InnerText : string.Empty;
                            if (!string.IsNullOrEmpty(language))
                            {
                                // An unknown culture name throws here inside the Popup handler and is
                                // logged below.
                                LocalizationService.Instance.CurrentCulture = new CultureInfo(language);
                                // Only the menu text is refreshed; the icon tooltip keeps the text
                                // set in the constructor.
                                openMenu.Text = LocalizationService.Instance.Resources.Resource0005;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogError(ex);
                }
            };
            notifyIcon.ContextMenu.MenuItems.Add(openMenu);
        }

        // Shown only after the icon, handlers and menu are in place.
        notifyIcon.Visible = true;
    }

    private void LaunchApplication()
    {
        try
        {
            // If several processes have that name, the first one returned is used.
            var process = Process.GetProcessesByName("EasyDirect.UI.PH").FirstOrDefault();

            if (process == null)
            {
                var path = Path.GetDirectoryName(Assembly
                                                    .GetExecutingAssembly()
                                                    .Location);
                // When path is null this gives "\EasyDirect.UI.PH.exe"; it is logged but not
                // started, because of the check below.
                var filePath = path + "\\EasyDirect.UI.PH.exe";
                Logger.LogInfo($"Tray is trying to launch: \"{filePath}\":");
                if (path != null)
                {
                    process = Process.Start(new ProcessStartInfo
                    {
                        WorkingDirectory = path,
                        FileName = filePath
                    });
                }
            }

            if (process != null)
            {
                // For a process that has only just started, MainWindowHandle may still be zero
                // because it has no main window yet.
                NativeMethods.SwitchToThisWindow(process.MainWindowHandle,
                                                 true);
            }
        }
        catch (Exception ex)
        {
            Logger.LogError(ex);
        }
    }

    protected virtual void Dispose(bool disposing)
    {
        if (!disposed)
        {
            // Hiding the icon before disposing it takes it out of the notification area.
            if (disposing && notifyIcon != null)
            {
                notifyIcon.Visible = false;
                notifyIcon.Icon = null;
                notifyIcon.Dispose();
            }

            // Set even when disposing is false, so later calls do nothing.
            disposed = true;
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}
