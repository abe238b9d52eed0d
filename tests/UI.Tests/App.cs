namespace UI.Tests
{
    using System;
    using System.Collections.Concurrent;
    using System.Runtime.ExceptionServices;
    using System.Threading;
    using CommunityToolkit.Mvvm.DependencyInjection;
    using EasyDirect.CheckUpdate;
    using EasyDirect.Common.Logging;
    using EasyDirect.UI.Common.Helper;
    using EasyDirect.UI.Common.ViewModel;
    using EasyDirect.UI.Controls.Wizard;
    using EasyDirect.UI.DialogService;
    using EasyDirect.UI.PH.Configuration;
    using EasyDirect.UI.PH.ServiceProxy;
    using EasyDirect.UI.PH.ViewModel;
    using EasyDirect.UI.PH.ViewModel.DXSplashScreen;
    using EasyDirect.UI.PH.ViewModel.License;
    using Microsoft.Extensions.DependencyInjection;
    using Xunit;

    /// <summary>
    /// The app's container as ViewModelLocator fills it, with two changes: the dialog service is the
    /// test's user (DialogService would open windows) and the WCF consumer talks to the contract
    /// double (the default WCFConsumer starts the Windows service first). A thread with a running
    /// dispatcher stands for the UI thread that DispatcherHelper.Initialize captures in the app.
    /// Ioc.Default takes one container per process, so the tests share this one.
    /// </summary>
    internal static class App
    {
        public static readonly ServiceDouble Service = new ServiceDouble();

        public static readonly DialogDouble Dialogs = new DialogDouble();

        public static readonly WCFConsumer Consumer = new WCFConsumer(Service, Service);

        static App()
        {
            var uiThread = new Thread(() =>
            {
                DispatcherHelper.Initialize();
                foreach (var work in UiQueue.GetConsumingEnumerable())
                {
                    work();
                }
            }) { IsBackground = true, Name = "UI" };
            uiThread.Start();

            var services = new ServiceCollection();
            services.AddSingleton<MainWindowViewModel>();
            services.AddSingleton<AboutWindowViewModel>();
            services.AddSingleton<SplashWindowViewModel>();
            services.AddSingleton<WizardContainerViewModel>();
            services.AddSingleton<INavigationService, NavigationService>();
            services.AddSingleton<IDialogService>(Dialogs);
            services.AddSingleton<ILoggerFacade, Log4NetLoggerFacade>();
            services.AddSingleton<IStatusBarViewModel, StatusBarViewModel>();
            services.AddSingleton<LicenseViewModel>();
            services.AddSingleton<OptionsViewModel>();
            services.AddSingleton<IWCFConsumer>(Consumer);
            services.AddSingleton<IDownloadUpdate, DownloadUpdate>();
            services.AddSingleton<IUpdateHelper>(provider => new UpdateHelper(EasyDirectpHConfiguration.Instance.UpdateServerUrl, EasyDirectpHConfiguration.Instance.TestUpdateServerUrl));
            services.AddSingleton<AssetViewModel>();
            services.AddSingleton<DownloadUpdateFileViewModel>();
            services.AddSingleton<IDispatcherHelper, DispatcherHelper>();
            Ioc.Default.ConfigureServices(services.BuildServiceProvider());
        }

        private static MainWindowViewModel main;

        /// <summary>
        /// Gets the main window's view model, made on the UI thread as the main window is (first
        /// asked for after the licence check, with the update check off).
        /// </summary>
        public static MainWindowViewModel Main
        {
            get
            {
                if (main == null)
                {
                    OnUi(() => main = Get<MainWindowViewModel>());
                }

                return main;
            }
        }

        private static readonly BlockingCollection<Action> UiQueue = new BlockingCollection<Action>();

        /// <summary>
        /// Runs what the user does on the UI thread, as WPF runs commands, and hands back what it
        /// throws. (Mono's Dispatcher lacks BeginInvoke(Delegate), so the app's code must find
        /// itself on the dispatcher's own thread, where DispatcherHelper runs actions inline.)
        /// </summary>
        public static void OnUi(Action action)
        {
            ExceptionDispatchInfo failure = null;
            using (var done = new ManualResetEventSlim())
            {
                UiQueue.Add(() =>
                {
                    try
                    {
                        action();
                    }
                    catch (Exception e)
                    {
                        failure = ExceptionDispatchInfo.Capture(e);
                    }
                    done.Set();
                });
                Assert.True(done.Wait(TimeSpan.FromSeconds(30)), "The UI thread did not finish in time.");
            }
            failure?.Throw();
        }

        public static T Get<T>() where T : class => Ioc.Default.GetService<T>();
    }
}
