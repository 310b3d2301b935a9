// Stand-in for the DryIoc package (not served here): the container's rules, reuses and
// constructor selection, with the members the app's IoC class calls.
using System;
using System.Linq;
using System.Reflection;

namespace DryIoc
{
    /// <summary>
    /// How long a resolved object lives: Transient makes a new one per resolution, Singleton one
    /// per registration for the container's life.
    /// </summary>
    public interface IReuse
    {
    }

    public static class Reuse
    {
        public static readonly IReuse Transient = new NamedReuse("Transient");

        public static readonly IReuse Singleton = new NamedReuse("Singleton");

        private sealed class NamedReuse : IReuse
        {
            private readonly string _name;

            public NamedReuse(string name)
            {
                _name = name;
            }

            public override string ToString()
            {
                return _name;
            }
        }
    }

    /// <summary>
    /// Picks the constructor of an implementation type; isResolvable tells whether a parameter's
    /// type can be resolved by the container.
    /// </summary>
    public delegate ConstructorInfo FactoryMethodSelector(Type implementationType, Func<Type, bool> isResolvable);

    public static class FactoryMethod
    {
        /// <summary>
        /// Among all constructors, public or not, the one with the most parameters whose
        /// parameters all resolve (a parameter with a default value counts as resolvable).
        /// </summary>
        public static readonly FactoryMethodSelector ConstructorWithResolvableArgumentsIncludingNonPublic =
            (implementationType, isResolvable) => implementationType
                .GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(constructor => constructor.GetParameters()
                    .All(parameter => parameter.HasDefaultValue || isResolvable(parameter.ParameterType)))
                .OrderByDescending(constructor => constructor.GetParameters().Length)
                .FirstOrDefault();

        /// <summary>
        /// Without a rule, the implementation's only public constructor.
        /// </summary>
        internal static readonly FactoryMethodSelector SinglePublicConstructor =
            (implementationType, isResolvable) =>
            {
                var constructors = implementationType.GetConstructors();
                return constructors.Length == 1 ? constructors[0] : null;
            };
    }

    /// <summary>
    /// The container's rules; each With... returns changed rules and leaves these as they are.
    /// </summary>
    public sealed class Rules
    {
        public static readonly Rules Default = new Rules(Reuse.Transient, null);

        private Rules(IReuse defaultReuse, FactoryMethodSelector factoryMethod)
        {
            DefaultReuse = defaultReuse;
            FactoryMethod = factoryMethod;
        }

        /// <summary>
        /// The reuse of registrations that name none.
        /// </summary>
        public IReuse DefaultReuse { get; }

        /// <summary>
        /// The constructor selection; null for the only public constructor.
        /// </summary>
        public FactoryMethodSelector FactoryMethod { get; }

        public Rules WithDefaultReuse(IReuse reuse)
        {
            return new Rules(reuse ?? Reuse.Transient, FactoryMethod);
        }

        public Rules With(FactoryMethodSelector factoryMethod)
        {
            return new Rules(DefaultReuse, factoryMethod);
        }
    }
}
