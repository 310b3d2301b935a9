/*
 * Wraps one static DryIoc container that the app sets up once and then uses to build and look up
 * its services. Setup creates the container with singleton reuse by default and registers the id
 * manager, the event queue, the API accessors and the services, in that order. A second Setup call
 * only logs a warning. Startup must follow Setup: it resolves every IService at once, which
 * creates those singletons together with their constructor dependencies. Resolve and AllServices
 * serve later lookups and throw InvalidOperationException until Setup has run.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using RENLAVO.PlatformComponents.RestEventQueueing;
using RENLAVO.PlatformComponents.Service.Base;
using RENLAVO.PlatformComponents.Service.Base.Exchange;
using RENLAVO.PlatformComponents.Service.Common.Mapper;
using RENLAVO.PlatformComponents.Service.Person;
using RENLAVO.PlatformComponents.Service.Person.Mapper;
using de.bravavex.vellania.dd.BaseComponents;
using DorfFunkShared.Services;
using DorfFunkShared.Services.Chat;
using DorfFunkShared.Services.Chat.Exchange;
using DorfFunkShared.Services.Chat.Mapper;
using DorfFunkShared.Services.Chat.Storage;
using DorfFunkShared.Services.Comment;
using DorfFunkShared.Services.Common;
using DorfFunkShared.Services.Common.Mapper;
using DorfFunkShared.Services.Convenience;
using DorfFunkShared.Services.Convenience.Exchange;
using DorfFunkShared.Services.Convenience.Exchange.API;
using DorfFunkShared.Services.Convenience.Mapper;
using DorfFunkShared.Services.Convenience.Storage;
using DorfFunkShared.Services.Group;
using DorfFunkShared.Services.Group.Exchange;
using DorfFunkShared.Services.Group.Mapper;
using DorfFunkShared.Services.Group.Storage;
using DorfFunkShared.Services.HappeningParticipation;
using DorfFunkShared.Services.HappeningParticipation.Exchange;
using DorfFunkShared.Services.HappeningParticipation.Mapper;
using DorfFunkShared.Services.HappeningParticipation.Storage;
using DorfFunkShared.Services.Organization;
using DorfFunkShared.Services.Organization.Exchange;
using DorfFunkShared.Services.Organization.Exchange.API;
using DorfFunkShared.Services.Organization.Mapper;
using DorfFunkShared.Services.Organization.Storage;
using DorfFunkShared.Services.Post;
using DryIoc;
using IO.Swagger.Api;

namespace DorfFunkShared.Shared
{
    /// <summary>
    /// Inversion of Control using the DryIoc container
    /// </summary>
    public static class IoC
    {
        /// <summary>
        /// Null until Setup runs. Every public member checks it, and a non-null value marks setup
        /// as done.
        /// </summary>
        private static Container _container;


        private static Rules ConfigureContainerRules(Rules rules)
        {
            // With singleton as the default reuse, each registered type is created at most once
            // per container. The factory rule lets the container pick a constructor, non-public
            // ones included, whose arguments it can resolve.
            return rules
                .WithDefaultReuse(Reuse.Singleton)
                .With(FactoryMethod.ConstructorWithResolvableArgumentsIncludingNonPublic);
        }

        /// <summary>
        /// Set up the IoC container. Does not start any services.
        /// Should be called early in the application startup.
        /// After registration, no more service can be registered.
        /// </summary>
        public static void Setup()
        {
            using (PerformanceLogger.LogRegion("IoC.Setup"))
            {
                // A repeated call keeps the existing container and its registrations instead of
                // registering everything twice.
                if (_container != null)
                {
                    Logger.Warn("IoC container is already set up, doing nothing");
                    return;
                }


                // The stopwatch measures only container creation and registration; no service
                // objects are built here except the ones Resolve creates during registration.
                Stopwatch stopwatch = new Stopwatch();
                stopwatch.Start();
                _container = new Container(ConfigureContainerRules);

                RegisterImplementations();

                stopwatch.Stop();
                Logger.Info("Services registered after " + stopwatch.Elapsed);
            }
        }


        /// <summary>
        /// Register implementation for all its implemented interfaces
        /// </summary>
        private static void RegisterImplementation<TImplementation>()
        {
            // The condition limits registration to the interfaces the type implements, so the
            // concrete class cannot be resolved by its own type; for example, GroupService is
            // reachable only through its interfaces. All those interfaces share one factory, so
            // with singleton reuse they yield the same instance.
            _container.RegisterMany<TImplementation>(
                serviceTypeCondition: serviceType => serviceType.IsInterface);
        }

        /// <summary>
        /// Registers a single instance of an implementation for its interface
        /// </summary>
        private static void RegisterInstance<TImplementation>(TImplementation instance)
        {
            // Stores an existing object under the type argument, which callers pass explicitly as
            // the interface, for example IEventQueue. preventDisposal stops the container from
            // disposing an object it did not create.
            _container.UseInstance(instance, preventDisposal: true);
        }


        private static void RegisterImplementations()
        {
            RegisterImplementation<TemporaryIdManager>();
            // The event queue is initialized with the IRealIdResolver resolved here, so an
            // implementation must already be registered. The id manager registered on the line
            // above is the only registration made at this point.
            EventQueue.Initialize(Resolve<IRealIdResolver>(true));
            // The queue's shared instance is registered only after Initialize has run with the
            // resolver.
            RegisterInstance<IEventQueue>(EventQueue.Instance);

            // These registrations create no objects, so their relative order does not matter;
            // instances are built on first resolve, at the latest in Startup.
            RegisterApiAccessors();
            RegisterServices();
        }

        private static void RegisterServices()
        {
            // These three services are existing shared instances, registered as given rather than
            // built by the container.
            RegisterInstance<IPersonService>(PersonService.Instance);
            RegisterInstance<IPostService>(PostService.Instance);
            RegisterInstance<ICommentService>(CommentService.Instance);
            RegisterImplementation<DefaultRestExchangeContext>();
            RegisterImplementation<DefaultServiceContext>();

            //mapper
            RegisterImplementation<MediaItemModelMapper>();
            RegisterImplementation<AddressModelMapper>();
            RegisterImplementation<PersonReferenceModelMapper>();
            
            //group
            RegisterImplementation<GroupModelMapper>();
            RegisterImplementation<GroupAdminModelMapper>();
            RegisterImplementation<GroupMembersPageModelMapper>();
            RegisterImplementation<GroupExchange>();
            RegisterImplementation<GroupStorage>();
            RegisterImplementation<GroupService>();
            
            //chat
            RegisterImplementation<ChatModelMapper>();
            RegisterImplementation<MessageModelMapper>();
            RegisterImplementation<ParticipantModelMapper>();
            RegisterImplementation<ChatExchange>();
            RegisterImplementation<ChatStorage>();
            RegisterImplementation<ChatService>();
            
            //happening
            RegisterImplementation<HappeningParticipantsPageModelMapper>();
            RegisterImplementation<HappeningParticipationExchange>();
            RegisterImplementation<HappeningParticipationStorage>();
            RegisterImplementation<HappeningParticipationService>();
            
            //old content deletion
            RegisterImplementation<OldContentDeletionHelper>();
            
            //convenience
            RegisterImplementation<ConvenienceModelMapper>();
            RegisterImplementation<ConvenienceExchange>();
            RegisterImplementation<ConvenienceStorage>();
            RegisterImplementation<ConvenienceService>();
            
            //organization
            RegisterImplementation<OrganizationModelMapper>();
            RegisterImplementation<OrganizationPersonModelMapper>();
            RegisterImplementation<OrganizationExchange>();
            RegisterImplementation<OrganizationStorage>();
            RegisterImplementation<OrganizationService>();

        }

        private static void RegisterApiAccessors()
        {
            RegisterImplementation<CommunicationchatApi>();
            RegisterImplementation<CommunicationchateventsApi>();
            RegisterImplementation<FilterFlagBlockGrapevineEventsApi>();
            RegisterImplementation<GrapevinechatApi>();
            RegisterImplementation<GrapevinechateventsApi>();
            RegisterImplementation<GrapevinecommentApi>();
            RegisterImplementation<GrapevinecommenteventsApi>();
            RegisterImplementation<GrapevineGroupApi>();
            RegisterImplementation<GrapevineGroupEventsApi>();
            RegisterImplementation<GrapevinepostApi>();
            RegisterImplementation<GrapevineposteventsApi>();
            RegisterImplementation<GrapevinePostGeoAreaApi>();
            RegisterImplementation<GrapevineSuggestionEventsApi>();
            RegisterImplementation<GrapevineHappeningApi>();
            RegisterImplementation<GrapevineConvenienceApi>();
            RegisterImplementation<GrapevineOrganizationApi>();
        }

        //For debugging purposes
        private static void LogRegistrationInfo()
        {
            // Lists each registration sorted by service type and then by implementation type. A
            // registration without its own reuse shows the container default, which here is
            // singleton.
            IEnumerable<ServiceRegistrationInfo> serviceRegistrations = _container.GetServiceRegistrations();
            Logger.Info(serviceRegistrations.Count() + " services registered");
            foreach (var registrationInfo in serviceRegistrations.OrderBy(regInfo => regInfo.ServiceType.FullName)
                .ThenBy(regInfo => regInfo.ImplementationType.FullName))
            {
                Logger.Debug(
                    $"Registered {registrationInfo.ImplementationType} as {registrationInfo.ServiceType} (Reuse: {(registrationInfo.Factory.Reuse ?? _container.Rules.DefaultReuse)})");
            }
        }

        //For debugging purposes
        private static void ValidateRegistrations()
        {
            // Validate tries the registrations and yields each failed one paired with its
            // exception; failures are logged here, not thrown.
            foreach (var singleValidation in _container.Validate())
            {
                Logger.Error($"Validation for service registration of {singleValidation.Key.ServiceType} failed",
                    singleValidation.Value);
            }
        }

        /// <summary>
        /// Starts all services. Setup() has to be called first.
        /// </summary>
        public static void Startup()
        {
            using (PerformanceLogger.LogRegion("IoC.Startup"))
            {
                // Startup depends on Setup having created the container and registered everything;
                // it does not call Setup itself.
                if (_container == null)
                {
                    throw new InvalidOperationException("IoC container is not set up");
                }

                Stopwatch stopwatch = new Stopwatch();
                stopwatch.Start();
                // AsFixedArray resolves every IService implementation right now, so their
                // constructors run here and the timing measures service creation.
                IEnumerable<IService> services = _container.ResolveMany<IService>(behavior: ResolveManyBehavior.AsFixedArray);
                stopwatch.Stop();

                // Counting and listing the fixed array reads the already-created services and does
                // not resolve them again.
                Logger.Info("(" + services.Count() + ") Services started after " + stopwatch.Elapsed + " (" +
                            string.Join(", ", services.Select(service => service.GetType())) + ")");
            }
        }


        /// <summary>
        /// Resolves the implementation for a given type.
        /// Use this only in an early stage of the application when an instance is needed otherwise
        /// the service should use constructor injection
        /// </summary>
        public static TService Resolve<TService>(bool required = true) where TService : class
        {
            if (_container == null)
            {
                throw new InvalidOperationException("IoC container is not set up");
            }

            // IfUnresolved.Throw makes the container itself throw for an unregistered type,
            // whatever the value of required; the check below applies only if resolution yields
            // null.
            TService service = _container.Resolve<TService>(IfUnresolved.Throw);
            if (required && service == null)
            {
                throw new ArgumentException($"implementation for {typeof(TService)} could not be resolved");
            }

            return service;
        }

        /// <summary>
        /// Get all services
        /// </summary>
        public static IEnumerable<IService> AllServices
        {
            get
            {
                if (_container == null)
                {
                    throw new InvalidOperationException("IoC container is not set up");
                }

                // Unlike Startup, this uses DryIoc's default ResolveMany behavior, a lazily
                // evaluated sequence, so each enumeration resolves again; singletons come back as
                // their existing instances.
                return _container.ResolveMany<IService>();
            }
        }
    }
}
