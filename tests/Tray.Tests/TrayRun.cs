namespace Tray.Tests
{
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Threading;
    using CommunityToolkit.Mvvm.DependencyInjection;
    using EasyDirect.Common.Logging;
    using EasyDirect.Service.PH.Contracts;
    using EasyDirect.UI.Common.Helper;
    using EasyDirect.UI.PHTray;
    using Microsoft.Extensions.DependencyInjection;

    /// <summary>
    /// One run of the tray against the in-process service: the services the tray's MainWindow
    /// registers and the tray's view model built as MainWindow builds it. There is no UI thread:
    /// Mono's Dispatcher lacks the calls DispatcherHelper makes, so DispatcherHelper stays
    /// uninitialized, as the view model allows.
    /// </summary>
    internal sealed class TrayRun
    {
        /// <summary>
        /// One service for all runs (Mono keeps a closed listener's port bound).
        /// </summary>
        private static readonly TrayTestService SharedService = CreateSetup();

        public TrayRun()
        {
            this.Service = SharedService;
            this.Dialogs = new FakeDialogService();
            this.ViewModel = new MainWindowViewModal(this.Dialogs);
            this.Subscriber = this.Service.WaitForSubscriber();
        }

        public TrayTestService Service { get; }

        public FakeDialogService Dialogs { get; }

        public MainWindowViewModal ViewModel { get; }

        /// <summary>
        /// Gets the service's callback channel to this run's view model.
        /// </summary>
        public INotificationpHCallBack Subscriber { get; }

        /// <summary>
        /// Runs the action and waits for the view model to raise PropertyChanged for the property,
        /// with the condition, if one is given, true when it is raised.
        /// </summary>
        public bool RaisesChange(string propertyName, Action action, Func<bool> condition = null)
        {
            var changed = new ManualResetEventSlim();
            PropertyChangedEventHandler handler = (s, e) =>
            {
                if (e.PropertyName == propertyName && (condition == null || condition()))
                {
                    changed.Set();
                }
            };
            this.ViewModel.PropertyChanged += handler;
            try
            {
                action();
                return changed.Wait(TimeSpan.FromSeconds(10));
            }
            finally
            {
                this.ViewModel.PropertyChanged -= handler;
            }
        }

        private static TrayTestService CreateSetup()
        {
            // The tray's user configuration and licence folders lie below the public folder.
            string publicFolder = Path.Combine(Path.GetTempPath(), "TrayTests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(publicFolder);
            Environment.SetEnvironmentVariable("Public", publicFolder);

            var services = new ServiceCollection();
            services.AddSingleton<ILoggerFacade, Log4NetLoggerFacade>();
            services.AddSingleton<IDispatcherHelper, DispatcherHelper>();
            Ioc.Default.ConfigureServices(services.BuildServiceProvider());
            return new TrayTestService();
        }
    }
}
