// Stand-in for DryIoc: a small working container (registrations with transient or singleton reuse, optional
// service keys, constructor injection choosing the widest constructor it can satisfy, and unregistered concrete
// classes resolved as transients, as Prism's DryIoc rules allow).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace DryIoc
{
    public enum IfUnresolved { Throw, ReturnDefault, ReturnDefaultIfNotRegistered }

    public interface IReuse
    {
    }

    public static class Reuse
    {
        private sealed class SingletonReuse : IReuse { }

        private sealed class TransientReuse : IReuse { }

        public static readonly IReuse Singleton = new SingletonReuse();

        public static readonly IReuse Transient = new TransientReuse();
    }

    /// <summary>The container could not resolve a service.</summary>
    public class ContainerException : InvalidOperationException
    {
        public ContainerException(string message) : base(message) { }
    }

    public interface IContainer : IDisposable
    {
        void Register(Type serviceType, Type implementationType, IReuse reuse = null, object serviceKey = null);

        void RegisterInstance(Type serviceType, object instance, object serviceKey = null);

        void Register<TService, TImplementation>(IReuse reuse = null, object serviceKey = null) where TImplementation : TService;

        bool IsRegistered(Type serviceType, object serviceKey = null);

        object Resolve(Type serviceType, IfUnresolved ifUnresolved = IfUnresolved.Throw);

        object Resolve(Type serviceType, object serviceKey, IfUnresolved ifUnresolved = IfUnresolved.Throw);

        TService Resolve<TService>(IfUnresolved ifUnresolved = IfUnresolved.Throw);
    }

    public class Container : IContainer
    {
        private sealed class Registration
        {
            public Type ImplementationType;
            public bool Singleton;
            public object Instance;
        }

        private readonly Dictionary<Tuple<Type, object>, Registration> registrations = new Dictionary<Tuple<Type, object>, Registration>();
        private readonly object sync = new object();

        public void Register(Type serviceType, Type implementationType, IReuse reuse = null, object serviceKey = null)
        {
            lock (sync)
            {
                registrations[Tuple.Create(serviceType, serviceKey)] =
                    new Registration { ImplementationType = implementationType, Singleton = reuse == Reuse.Singleton };
            }
        }

        public void RegisterInstance(Type serviceType, object instance, object serviceKey = null)
        {
            lock (sync)
            {
                registrations[Tuple.Create(serviceType, serviceKey)] =
                    new Registration { ImplementationType = instance.GetType(), Singleton = true, Instance = instance };
            }
        }

        public void Register<TService, TImplementation>(IReuse reuse = null, object serviceKey = null) where TImplementation : TService
        {
            Register(typeof(TService), typeof(TImplementation), reuse, serviceKey);
        }

        public bool IsRegistered(Type serviceType, object serviceKey = null)
        {
            lock (sync) return registrations.ContainsKey(Tuple.Create(serviceType, serviceKey));
        }

        public object Resolve(Type serviceType, IfUnresolved ifUnresolved = IfUnresolved.Throw)
        {
            return Resolve(serviceType, null, ifUnresolved);
        }

        public TService Resolve<TService>(IfUnresolved ifUnresolved = IfUnresolved.Throw)
        {
            return (TService)Resolve(typeof(TService), null, ifUnresolved);
        }

        public object Resolve(Type serviceType, object serviceKey, IfUnresolved ifUnresolved = IfUnresolved.Throw)
        {
            Registration registration;
            lock (sync) registrations.TryGetValue(Tuple.Create(serviceType, serviceKey), out registration);
            if (registration == null)
            {
                if (serviceKey == null && IsConcrete(serviceType))
                {
                    return Create(serviceType);
                }
                // Both non-throwing options apply only when the service itself is missing, and a
                // failure while building it still throws. DryIoc's ReturnDefault also yields null
                // when a dependency cannot be resolved.
                if (ifUnresolved != IfUnresolved.Throw) return null;
                throw new ContainerException("Unable to resolve " + serviceType.FullName + (serviceKey == null ? string.Empty : " with key " + serviceKey));
            }
            if (!registration.Singleton) return Create(registration.ImplementationType);
            lock (registration)
            {
                if (registration.Instance == null) registration.Instance = Create(registration.ImplementationType);
                return registration.Instance;
            }
        }

        public void Dispose()
        {
            // Only forgets the registrations. DryIoc's Dispose also disposes the singletons it
            // created that implement IDisposable.
            lock (sync) registrations.Clear();
        }

        private static bool IsConcrete(Type type) =>
            type.IsClass && !type.IsAbstract && !type.IsGenericTypeDefinition && type != typeof(string) && !type.IsArray;

        private bool CanResolve(Type type) => IsRegistered(type) || IsConcrete(type);

        private object Create(Type implementationType)
        {
            var constructor = implementationType.GetConstructors(BindingFlags.Public | BindingFlags.Instance)
                .OrderByDescending(c => c.GetParameters().Length)
                .FirstOrDefault(c => c.GetParameters().All(p => CanResolve(p.ParameterType)))
                ?? throw new ContainerException("No constructor of " + implementationType.FullName + " can be satisfied");
            // Resolves each argument with no guard against cycles, so a type that needs itself,
            // directly or through others, recurses until the stack overflows. DryIoc detects such
            // a cycle and throws a ContainerException.
            var arguments = constructor.GetParameters().Select(p => Resolve(p.ParameterType)).ToArray();
            try
            {
                return constructor.Invoke(arguments);
            }
            catch (TargetInvocationException ex)
            {
                throw new ContainerException("Creating " + implementationType.FullName + " failed: " + ex.InnerException?.Message);
            }
        }
    }
}
