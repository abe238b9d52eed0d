// Stand-in for Prism.Ioc, Prism.Modularity and Prism.DryIoc: the container abstraction over DryIoc, modules
// (catalog and manager, on-demand loading by name) and the GetContainer extension.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Prism.Ioc
{
    /// <summary>
    /// Register and Resolve calls go straight to a DryIoc container, and the module manager creates
    /// each catalog module through that container, then runs its RegisterTypes and OnInitialized;
    /// the interfaces declare only a small part of Prism's members.
    /// </summary>
    public interface IContainerProvider
    {
        object Resolve(Type type);

        object Resolve(Type type, string name);
    }

    public interface IContainerRegistry
    {
        IContainerRegistry Register(Type from, Type to);

        IContainerRegistry Register(Type from, Type to, string name);

        IContainerRegistry RegisterSingleton(Type from, Type to);

        IContainerRegistry RegisterInstance(Type type, object instance);
    }

    public interface IContainerExtension : IContainerProvider, IContainerRegistry
    {
    }

    public interface IContainerExtension<out TContainer> : IContainerExtension
    {
        TContainer Instance { get; }
    }

    public static class ContainerRegistryExtensions
    {
        public static IContainerRegistry Register<TFrom, TTo>(this IContainerRegistry registry) where TTo : TFrom =>
            registry.Register(typeof(TFrom), typeof(TTo));

        public static IContainerRegistry RegisterSingleton<TFrom, TTo>(this IContainerRegistry registry) where TTo : TFrom =>
            registry.RegisterSingleton(typeof(TFrom), typeof(TTo));

        public static IContainerRegistry RegisterInstance<TInterface>(this IContainerRegistry registry, TInterface instance) =>
            registry.RegisterInstance(typeof(TInterface), instance);

        /// <summary>Registers a view for region navigation under <paramref name="name"/> (default: its type name).</summary>
        public static IContainerRegistry RegisterForNavigation<TView>(this IContainerRegistry registry, string name = null) =>
            registry.Register(typeof(object), typeof(TView), name ?? typeof(TView).Name);

        public static T Resolve<T>(this IContainerProvider provider) => (T)provider.Resolve(typeof(T));
    }
}

namespace Prism.DryIoc
{
    using global::DryIoc;
    using Prism.Ioc;

    /// <summary>The Prism container abstraction over a DryIoc container.</summary>
    public class DryIocContainerExtension : IContainerExtension<IContainer>
    {
        public DryIocContainerExtension(IContainer container)
        {
            Instance = container;
        }

        public IContainer Instance { get; }

        public object Resolve(Type type) => Instance.Resolve(type);

        public object Resolve(Type type, string name) => Instance.Resolve(type, name);

        public IContainerRegistry Register(Type from, Type to) { Instance.Register(from, to); return this; }

        public IContainerRegistry Register(Type from, Type to, string name) { Instance.Register(from, to, serviceKey: name); return this; }

        public IContainerRegistry RegisterSingleton(Type from, Type to) { Instance.Register(from, to, Reuse.Singleton); return this; }

        public IContainerRegistry RegisterInstance(Type type, object instance) { Instance.RegisterInstance(type, instance); return this; }
    }

    public static class PrismIocExtensions
    {
        /// <summary>The DryIoc container behind a Prism registry.</summary>
        public static IContainer GetContainer(this IContainerRegistry containerRegistry) =>
            ((IContainerExtension<IContainer>)containerRegistry).Instance;

        public static IContainer GetContainer(this IContainerProvider containerProvider) =>
            ((IContainerExtension<IContainer>)containerProvider).Instance;
    }
}

namespace Prism.Modularity
{
    using Prism.Ioc;

    public interface IModule
    {
        void RegisterTypes(IContainerRegistry containerRegistry);

        void OnInitialized(IContainerProvider containerProvider);
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ModuleAttribute : Attribute
    {
        public string ModuleName { get; set; }

        public bool OnDemand { get; set; }
    }

    public enum InitializationMode { WhenAvailable, OnDemand }

    public class ModuleInfo
    {
        public string ModuleName { get; set; }

        public Type ModuleType { get; set; }

        public InitializationMode InitializationMode { get; set; }

        public bool Initialized { get; set; }
    }

    public interface IModuleCatalog
    {
        IEnumerable<ModuleInfo> Modules { get; }

        IModuleCatalog AddModule(ModuleInfo moduleInfo);
    }

    public class ModuleCatalog : IModuleCatalog
    {
        private readonly List<ModuleInfo> modules = new List<ModuleInfo>();

        public IEnumerable<ModuleInfo> Modules => modules;

        public IModuleCatalog AddModule(ModuleInfo moduleInfo)
        {
            modules.Add(moduleInfo);
            return this;
        }
    }

    public static class ModuleCatalogExtensions
    {
        /// <summary>Adds a module with the name and on-demand flag of its [Module] attribute.</summary>
        public static IModuleCatalog AddModule<T>(this IModuleCatalog catalog) where T : IModule
        {
            var attribute = typeof(T).GetCustomAttribute<ModuleAttribute>();
            return catalog.AddModule(new ModuleInfo
            {
                ModuleName = attribute?.ModuleName ?? typeof(T).Name,
                ModuleType = typeof(T),
                InitializationMode = attribute != null && attribute.OnDemand ? InitializationMode.OnDemand : InitializationMode.WhenAvailable,
            });
        }
    }

    public interface IModuleManager
    {
        void Run();

        void LoadModule(string moduleName);
    }

    /// <summary>Creates modules through the container and runs their RegisterTypes and OnInitialized.</summary>
    public class ModuleManager : IModuleManager
    {
        private readonly IModuleCatalog catalog;
        private readonly IContainerExtension container;

        public ModuleManager(IModuleCatalog catalog, IContainerExtension container)
        {
            this.catalog = catalog;
            this.container = container;
        }

        public void Run()
        {
            // Run starts modules straight from the catalog, whereas Prism first initializes and
            // validates the catalog, which for instance rejects duplicate module names; this stub
            // does neither.
            foreach (var module in catalog.Modules.Where(m => m.InitializationMode == InitializationMode.WhenAvailable).ToList())
            {
                Initialize(module);
            }
        }

        public void LoadModule(string moduleName)
        {
            // An unknown name throws InvalidOperationException here, where Prism throws its
            // ModuleNotFoundException.
            var module = catalog.Modules.FirstOrDefault(m => m.ModuleName == moduleName)
                         ?? throw new InvalidOperationException("Module " + moduleName + " is not in the catalog");
            Initialize(module);
        }

        private void Initialize(ModuleInfo module)
        {
            if (module.Initialized) return;
            module.Initialized = true;
            var instance = (IModule)container.Resolve(module.ModuleType);
            instance.RegisterTypes(container);
            instance.OnInitialized(container);
        }
    }
}
