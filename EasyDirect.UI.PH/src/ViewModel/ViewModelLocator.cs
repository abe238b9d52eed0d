/*
 * Builds one service provider when the class is first used, registers view models and services in
 * it as singletons, and installs it as Ioc.Default; the properties resolve their instances from
 * it. Every registration is a singleton, so each property returns the same instance on every read,
 * created at the first resolution.
 */
namespace EasyDirect.UI.PH.ViewModel
{
    using CommunityToolkit.Mvvm.DependencyInjection;
    using EasyDirect.CheckUpdate;
    using EasyDirect.Common.Logging;
    using EasyDirect.UI.Common.Helper;
    using EasyDirect.UI.Common.ViewModel;
    using EasyDirect.UI.Controls.Wizard;
    using EasyDirect.UI.DialogService;
    using EasyDirect.UI.PH.Configuration;
    using EasyDirect.UI.PH.ServiceProxy;
    using EasyDirect.UI.PH.ViewModel.DXSplashScreen;
    using EasyDirect.UI.PH.ViewModel.License;

    using Microsoft.Extensions.DependencyInjection;

    /// <summary>
    ///     ViewModel Locator for the application.
    /// </summary>
    public class ViewModelLocator
    {
        /// <summary>
        ///     Initializes static members of the <see cref="ViewModelLocator" /> class.
        /// </summary>
        static ViewModelLocator()
        {
            // All registrations must go into this collection before it is built. Ioc.Default
            // accepts a provider only once, and the static constructor runs only once.
            var services = new ServiceCollection();

            // These view models are registered as their own types, so they are resolved by class
            // rather than by an interface.
            services.AddSingleton<MainWindowViewModel>();
            services.AddSingleton<AboutWindowViewModel>();
            services.AddSingleton<SplashWindowViewModel>();
            services.AddSingleton<WizardContainerViewModel>();

            services.AddSingleton<INavigationService, NavigationService>();
            services.AddSingleton<IDialogService, EasyDirect.UI.DialogService.DialogService>();
            services.AddSingleton<ILoggerFacade, Log4NetLoggerFacade>();
            services.AddSingleton<IStatusBarViewModel, StatusBarViewModel>();

            services.AddSingleton<LicenseViewModel>();
            services.AddSingleton<OptionsViewModel>();

            // One WCFConsumer instance is shared by everything resolved here that takes
            // IWCFConsumer.
            services.AddSingleton<IWCFConsumer, WCFConsumer>();
            services.AddSingleton<IDownloadUpdate, DownloadUpdate>();
            // The update server urls of the settings; UpdateHelper keeps its own where they are empty.
            services.AddSingleton<IUpdateHelper>(provider => new UpdateHelper(EasyDirectpHConfiguration.Instance.UpdateServerUrl, EasyDirectpHConfiguration.Instance.TestUpdateServerUrl));
            services.AddSingleton<AssetViewModel>();
            services.AddSingleton<DownloadUpdateFileViewModel>();

            services.AddSingleton<IDispatcherHelper, DispatcherHelper>();

            // Fill-up ioc container
            Ioc.Default.ConfigureServices(services.BuildServiceProvider());
        }

        /// <summary>
        ///     Gets common logger.
        /// </summary>
        public ILoggerFacade Logger => Ioc.Default.GetService<ILoggerFacade>();

        /// <summary>
        ///     Gets main window viewModel.
        /// </summary>
        public MainWindowViewModel MainWindowViewModelInstance => Ioc.Default.GetService<MainWindowViewModel>();

        /// <summary>
        ///     Gets options viewModel.
        /// </summary>
        public OptionsViewModel OptionsViewModelInstance => Ioc.Default.GetService<OptionsViewModel>();

        /// <summary>
        /// The first read runs the SplashWindowViewModel constructor, which reads the assembly
        /// version and the release setting; later reads return that same instance.
        /// </summary>
        public SplashWindowViewModel SplashWindow => Ioc.Default.GetService<SplashWindowViewModel>();
    }
}
