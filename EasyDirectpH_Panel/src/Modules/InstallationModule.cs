/*
 * Registers everything the installation wizard needs and then starts it, as a Prism module loaded
 * on demand. Prism calls RegisterTypes, which runs Initialize. Initialize registers the module
 * itself, then transient helper services and mostly singleton services in the underlying DryIoc
 * container, then the wizard's views as navigation targets. Only after all of this does it resolve
 * the installation service and start the installation. It then publishes HideSplashEvent so the
 * splash screen is hidden once the wizard is running. OnInitialized does nothing, so all work
 * happens during type registration.
 */
using DryIoc;
using EasyDirectpH_Panel.Data;
using EasyDirectpH_Panel.Infrastructure;
using EasyDirectpH_Panel.Infrastructure.Helpers;
using EasyDirectpH_Panel.Infrastructure.ViewModels;
using EasyDirectpH_Panel.Infrastructure.Views;
using EasyDirectpH_Panel.Modules.Views;
using EasyDirectpH_Panel.Modules.ViewModels;
using EasyDirectpH_Panel.Services;
using Prism.DryIoc;
using Prism.Events;
using Prism.Ioc;
using Prism.Modularity;
using Prism.Regions;
using System;

namespace EasyDirectpH_Panel.Modules
{
    /// <summary>
    /// OnDemand keeps Prism from loading this module at startup; it is loaded only when the module
    /// manager is asked for "Installation".
    /// </summary>
    [Module(ModuleName = "Installation", OnDemand = true)]
    public class InstallationModule : IModule
    {
        /// <summary>
        /// Used only to publish HideSplashEvent after the installation has been started.
        /// </summary>
        readonly IEventAggregator eventAggregator;
        readonly IRegionManager regionManager;

        /// <summary>
        /// Initializes a new instance of <see cref="InstallationModule"/>
        /// </summary>
        /// <param name="eventAggregator"></param>
        /// <param name="regionManager"></param>
        /// <exception cref="ArgumentNullException"></exception>
        public InstallationModule(IEventAggregator eventAggregator, IRegionManager regionManager)
        {
            // Both dependencies are required; a null one fails construction with
            // ArgumentNullException naming that parameter.
            this.eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
            this.regionManager = regionManager ?? throw new ArgumentNullException(nameof(regionManager));
        }

        /// <summary>
        /// The <see cref="InstallationModule"/> initializer
        /// </summary>
        /// <param name="container"></param>
        public void Initialize(IContainerRegistry container)
        {
            // register itself
            container.Register<IModule, InstallationModule>();
            // The native DryIoc container is used for service registrations so that DryIoc.Reuse
            // options such as Singleton can be passed.
            DryIoc.IContainer containerregistry = container.GetContainer();
            // register helper services
            RegisterHelperServices(containerregistry);
            // register services
            RegisterServices(containerregistry);
            // register views for navigation
            RegisterNavigationViews(container);

            // start installation process
            containerregistry.Resolve<IInstallationService>(DryIoc.IfUnresolved.ReturnDefault).StartEasyDirectpHInstallation();

            // publish an event to hide the splash
            eventAggregator.GetEvent<HideSplashEvent>().Publish(EventArgs.Empty);
        }

        /// <summary>
        /// Registers all views that can be navigated from <see cref="InstallationModule"/>
        /// </summary>
        /// <param name="container"></param>
        private void RegisterNavigationViews(IContainerRegistry container)
        {
            // Each view is keyed by its own type name, so navigating by a string such as
            // "EULAView" resolves that view, and its constructor receives its view model from the
            // container.
            container.RegisterForNavigation<WelcomeView>(typeof(WelcomeView).Name);

            container.RegisterForNavigation<EULAView>(typeof(EULAView).Name);

            container.RegisterForNavigation<SummaryView>(typeof(SummaryView).Name);

            container.RegisterForNavigation<NavigationView>(typeof(NavigationView).Name);

            container.RegisterForNavigation<PageHeaderView>(typeof(PageHeaderView).Name);

            container.RegisterForNavigation<InstallationResultView>(typeof(InstallationResultView).Name);

            container.RegisterForNavigation<InstallingView>(typeof(InstallingView).Name);

            container.RegisterForNavigation<MaintenanceModeView>(typeof(MaintenanceModeView).Name);

            container.RegisterForNavigation<UpgradeView>(typeof(UpgradeView).Name);
        }

        /// <summary>
        /// Registers all the <see cref="InstallationModule"/> services
        /// </summary>
        /// <param name="container"></param>
        private void RegisterServices(DryIoc.IContainer container)
        {
            // Singletons give every view model the same navigation service, settings and
            // installation service, so state such as CurrentState and LicenseAgreementAccepted set
            // on one page is seen by the others.
            container.Register<INavigationService, NavigationService>(DryIoc.Reuse.Singleton);
            container.Register<IInstallationSettings, InstallationSettings>(DryIoc.Reuse.Singleton);
            container.Register<IDatabaseSettings, DatabaseSettings>(DryIoc.Reuse.Singleton);
            // Registered without reuse, so each resolve creates a new instance.
            container.Register<INavigationViewModel, NavigationViewModel>();
            container.Register<IPageHeaderViewModel, PageHeaderViewModel>();
            container.Register<IViewActivatorService, ViewActivatorService>();
            container.Register<ILocalizeService, LocalizeService>(DryIoc.Reuse.Singleton);
            // Initialize resolves this registration right after RegisterServices, so it must stay
            // registered before the installation is started.
            container.Register<IInstallationService, InstallationService>(DryIoc.Reuse.Singleton);
        }

        /// <summary>
        /// Registers all the helper interfaces
        /// </summary>
        /// <param name="container"></param>
        private void RegisterHelperServices(DryIoc.IContainer container)
        {
            // Helpers use DryIoc's default transient reuse, so each consumer gets its own
            // instance.
            container.Register<IInstallerHelper, InstallerHelper>();
            container.Register<IFileHelper, FileHelper>();
            container.Register<IExternalProgramHelper, ExternalProgramHelper>();
            container.Register<IExternalComponentInstaller, ExternalComponentInstaller>();
            container.Register<IEasyDirectConfigurationHelper, EasyDirectConfigurationHelper>();
            container.Register<IAsyncProcessStarter, AsyncProcessStarter>();
        }

        /// <summary>
        /// Registers the types.
        /// </summary>
        /// <param name="containerRegistry">The container registry.</param>
        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            // All registration, the start of the installation and the splash-hiding event happen
            // here, during Prism's type-registration phase, since OnInitialized is empty.
            Initialize(containerRegistry);
        }

        /// <summary>
        /// Raised when the module needs to be initialized. 
        /// </summary>
        /// <param name="containerProvider">The container provider.</param>
        public void OnInitialized(IContainerProvider containerProvider)
        {
        }
    }
}
