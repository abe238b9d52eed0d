// Stand-in for Prism.DryIoc.PrismApplication (Prism.Wpf): builds the container with the aggregator, region
// manager and module services, lets the application register its types and modules, creates the shell and
// starts the modules that load when available.
using System.Windows;
using Prism.Events;
using Prism.Ioc;
using Prism.Modularity;
using Prism.Regions;

namespace Prism.DryIoc
{
    /// <summary>
    /// Builds the container and core services, calls the subclass hooks, creates the shell, then
    /// shows it and starts modules.
    /// </summary>
    public abstract class PrismApplication : Application
    {
        private DryIocContainerExtension containerExtension;

        public IContainerProvider Container => containerExtension;

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            containerExtension = new DryIocContainerExtension(new global::DryIoc.Container());
            containerExtension.RegisterInstance(typeof(IContainerExtension), containerExtension);
            containerExtension.RegisterInstance(typeof(IContainerProvider), containerExtension);
            containerExtension.RegisterSingleton<IEventAggregator, EventAggregator>();
            containerExtension.RegisterSingleton<IRegionManager, RegionManager>();
            containerExtension.RegisterSingleton<IModuleCatalog, ModuleCatalog>();
            containerExtension.RegisterSingleton<IModuleManager, ModuleManager>();
            RegisterTypes(containerExtension);
            ConfigureModuleCatalog(containerExtension.Resolve<IModuleCatalog>());

            var regionManager = (RegionManager)containerExtension.Resolve<IRegionManager>();
            regionManager.ViewFactory = name => containerExtension.Resolve(typeof(object), name);
            var shell = CreateShell();
            if (shell != null)
            {
                MainWindow = shell;
                InitializeShell(shell);
            }
            OnInitialized();
        }

        protected abstract Window CreateShell();

        protected abstract void RegisterTypes(IContainerRegistry containerRegistry);

        protected virtual void ConfigureModuleCatalog(IModuleCatalog moduleCatalog)
        {
        }

        protected virtual void InitializeShell(Window shell)
        {
        }

        protected virtual void OnInitialized()
        {
            MainWindow?.Show();
            // Unlike Prism, which initializes modules before OnInitialized, this stub starts them
            // here, so an override that skips the base call skips them.
            containerExtension.Resolve<IModuleManager>().Run();
        }
    }
}
