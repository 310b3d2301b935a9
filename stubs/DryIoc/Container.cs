// Stand-in for the DryIoc package (not served here): a small container with the members the app's
// IoC class calls. Registrations map service types to factories; a factory builds its
// implementation by constructor injection (or hands out a given instance) and keeps the object
// when its reuse is Singleton.
using System;
using System.Collections.Generic;
using System.Linq;

namespace DryIoc
{
    public enum IfUnresolved
    {
        Throw,
        ReturnDefault
    }

    public enum ResolveManyBehavior
    {
        /// <summary>Each enumeration resolves the services anew (singletons stay the same).</summary>
        AsLazyEnumerable,

        /// <summary>All services are resolved at the call, into an array.</summary>
        AsFixedArray
    }

    public class ContainerException : InvalidOperationException
    {
        public ContainerException(string message, Exception innerException = null) : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// Makes the objects of one registration.
    /// </summary>
    public sealed class Factory
    {
        private readonly object _instance;

        internal Factory(Type implementationType, IReuse reuse, object instance, bool preventDisposal)
        {
            ImplementationType = implementationType;
            Reuse = reuse;
            _instance = instance;
            PreventDisposal = preventDisposal;
        }

        public Type ImplementationType { get; }

        /// <summary>
        /// The registration's own reuse; null when it takes the rules' default.
        /// </summary>
        public IReuse Reuse { get; }

        /// <summary>
        /// A used instance that the container must not dispose (this container disposes nothing).
        /// </summary>
        public bool PreventDisposal { get; }

        internal bool IsInstance => _instance != null;

        internal object Instance => _instance;

        internal object Singleton { get; set; }
    }

    /// <summary>
    /// One service type registered with its factory.
    /// </summary>
    public sealed class ServiceRegistrationInfo
    {
        internal ServiceRegistrationInfo(Type serviceType, Factory factory)
        {
            ServiceType = serviceType;
            Factory = factory;
        }

        public Type ServiceType { get; }

        public Factory Factory { get; }

        public Type ImplementationType => Factory.ImplementationType;
    }

    public sealed class Container
    {
        private readonly object _lock = new object();
        private readonly List<ServiceRegistrationInfo> _registrations = new List<ServiceRegistrationInfo>();
        private readonly HashSet<Factory> _underConstruction = new HashSet<Factory>();

        public Container(Func<Rules, Rules> configure = null)
        {
            Rules = configure != null ? configure(Rules.Default) : Rules.Default;
        }

        public Rules Rules { get; }

        /// <summary>
        /// Registers the implementation under its own type, its base classes and its interfaces,
        /// those only that the condition lets through; all of them share one factory.
        /// </summary>
        public void RegisterMany<TImplementation>(Func<Type, bool> serviceTypeCondition = null)
        {
            var implementationType = typeof(TImplementation);
            var serviceTypes = new List<Type>();
            for (var type = implementationType; type != null && type != typeof(object); type = type.BaseType)
            {
                serviceTypes.Add(type);
            }

            // Base classes are registered too, and so is every interface the type implements
            // unless the condition filters it out, IDisposable among them; DryIoc's RegisterMany
            // leaves out such general-purpose types by default.
            serviceTypes.AddRange(implementationType.GetInterfaces());
            var factory = new Factory(implementationType, null, null, false);
            lock (_lock)
            {
                foreach (var serviceType in serviceTypes.Where(type => serviceTypeCondition == null || serviceTypeCondition(type)))
                {
                    _registrations.Add(new ServiceRegistrationInfo(serviceType, factory));
                }
            }
        }

        /// <summary>
        /// Registers the instance under TService, replacing what was registered under it.
        /// </summary>
        public void UseInstance<TService>(TService instance, bool preventDisposal = false)
        {
            if (instance == null)
            {
                throw new ArgumentNullException(nameof(instance));
            }

            lock (_lock)
            {
                _registrations.RemoveAll(registration => registration.ServiceType == typeof(TService));
                _registrations.Add(new ServiceRegistrationInfo(typeof(TService),
                    new Factory(instance.GetType(), Reuse.Singleton, instance, preventDisposal)));
            }
        }

        public IEnumerable<ServiceRegistrationInfo> GetServiceRegistrations()
        {
            lock (_lock)
            {
                return _registrations.ToArray();
            }
        }

        public TService Resolve<TService>(IfUnresolved ifUnresolved = IfUnresolved.Throw)
        {
            return (TService)Resolve(typeof(TService), ifUnresolved);
        }

        private object Resolve(Type serviceType, IfUnresolved ifUnresolved)
        {
            lock (_lock)
            {
                var factories = FactoriesOf(serviceType);
                if (factories.Length == 1)
                {
                    return Create(factories[0]);
                }

                if (factories.Length > 1)
                {
                    throw new ContainerException($"{factories.Length} registrations for {serviceType}: " +
                                                 string.Join(", ", factories.Select(factory => factory.ImplementationType)));
                }

                if (ifUnresolved == IfUnresolved.Throw)
                {
                    throw new ContainerException($"Nothing is registered for {serviceType}");
                }

                return null;
            }
        }

        /// <summary>
        /// Every object registered under TService, in the order of registration.
        /// </summary>
        public IEnumerable<TService> ResolveMany<TService>(ResolveManyBehavior behavior = ResolveManyBehavior.AsLazyEnumerable)
        {
            var services = ResolveAll<TService>();
            return behavior == ResolveManyBehavior.AsFixedArray ? services.ToArray() : services;
        }

        private IEnumerable<TService> ResolveAll<TService>()
        {
            Factory[] factories;
            lock (_lock)
            {
                factories = FactoriesOf(typeof(TService));
            }

            foreach (var factory in factories)
            {
                TService service;
                lock (_lock)
                {
                    service = (TService)Create(factory);
                }

                yield return service;
            }
        }

        /// <summary>
        /// Resolves every registration; answers the ones that failed, each with its error.
        /// </summary>
        public KeyValuePair<ServiceRegistrationInfo, ContainerException>[] Validate()
        {
            var failures = new List<KeyValuePair<ServiceRegistrationInfo, ContainerException>>();
            foreach (var registration in GetServiceRegistrations())
            {
                try
                {
                    lock (_lock)
                    {
                        Create(registration.Factory);
                    }
                }
                catch (Exception e)
                {
                    failures.Add(new KeyValuePair<ServiceRegistrationInfo, ContainerException>(registration,
                        e as ContainerException ?? new ContainerException($"{registration.ImplementationType}: {e.Message}", e)));
                }
            }

            return failures.ToArray();
        }

        private Factory[] FactoriesOf(Type serviceType)
        {
            return _registrations.Where(registration => registration.ServiceType == serviceType)
                .Select(registration => registration.Factory).Distinct().ToArray();
        }

        private IReuse ReuseOf(Factory factory)
        {
            return factory.Reuse ?? Rules.DefaultReuse;
        }

        private object Create(Factory factory)
        {
            if (factory.IsInstance)
            {
                return factory.Instance;
            }

            var isSingleton = ReuseOf(factory) == Reuse.Singleton;
            if (isSingleton && factory.Singleton != null)
            {
                return factory.Singleton;
            }

            if (!_underConstruction.Add(factory))
            {
                throw new ContainerException($"{factory.ImplementationType} depends on itself");
            }

            try
            {
                var selector = Rules.FactoryMethod ?? FactoryMethod.SinglePublicConstructor;
                var constructor = selector(factory.ImplementationType, type => FactoriesOf(type).Length == 1);
                if (constructor == null)
                {
                    throw new ContainerException($"No constructor of {factory.ImplementationType} has arguments that all resolve");
                }

                var arguments = constructor.GetParameters()
                    .Select(parameter => FactoriesOf(parameter.ParameterType).Length == 1
                        ? Create(FactoriesOf(parameter.ParameterType)[0])
                        : parameter.DefaultValue)
                    .ToArray();
                object created;
                try
                {
                    created = constructor.Invoke(arguments);
                }
                catch (System.Reflection.TargetInvocationException e) when (e.InnerException != null)
                {
                    throw new ContainerException($"Constructing {factory.ImplementationType} failed: {e.InnerException.Message}", e.InnerException);
                }

                if (isSingleton)
                {
                    factory.Singleton = created;
                }

                return created;
            }
            finally
            {
                _underConstruction.Remove(factory);
            }
        }
    }
}
