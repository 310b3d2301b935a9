// Stand-in for Realm: the attributes that mark models and the helpers that woven models implement.
using System;
using System.Collections.Generic;

namespace Realms
{
    /// <summary>Marks code the linker keeps; nothing to do off a phone.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class PreserveAttribute : Attribute
    {
        public bool AllMembers;
        public bool Conditional;

        public PreserveAttribute()
        {
        }

        public PreserveAttribute(bool allMembers, bool conditional)
        {
            AllMembers = allMembers;
            Conditional = conditional;
        }
    }

    /// <summary>Names the helper that copies a woven model into the store.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class WovenAttribute : Attribute
    {
        public WovenAttribute(Type helperType)
        {
            HelperType = helperType;
        }

        internal Type HelperType { get; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class WovenPropertyAttribute : Attribute
    {
    }

    /// <summary>The property whose value Find looks objects up by; unique per type.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class PrimaryKeyAttribute : Attribute
    {
    }

    /// <summary>A property that is not stored.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class IgnoredAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class IndexedAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class RequiredAttribute : Attribute
    {
    }

    /// <summary>An integer stored in a model; converts to and from its value.</summary>
    public struct RealmInteger<T> where T : struct, IComparable<T>
    {
        private readonly T value;

        public RealmInteger(T value)
        {
            this.value = value;
        }

        public static implicit operator T(RealmInteger<T> integer) => integer.value;

        public static implicit operator RealmInteger<T>(T value) => new RealmInteger<T>(value);
    }
}

namespace Realms.Weaving
{
    /// <summary>Implemented by the nested RealmHelper of each woven model.</summary>
    public interface IRealmObjectHelper
    {
        /// <summary>Called once the instance is managed: writes its fields through its setters.</summary>
        void CopyToRealm(RealmObject instance, bool update, bool skipDefaults);

        bool TryGetPrimaryKeyValue(RealmObject instance, out object value);
    }
}

namespace Realms.Schema
{
    public static class RealmSchema
    {
        private static readonly HashSet<Type> DefaultTypes = new HashSet<Type>();

        /// <summary>Registers model types for the default schema; each must derive from RealmObject.</summary>
        public static void AddDefaultTypes(IEnumerable<Type> types)
        {
            lock (DefaultTypes)
            {
                foreach (var type in types)
                {
                    if (!typeof(RealmObject).IsAssignableFrom(type))
                    {
                        throw new ArgumentException($"{type} does not derive from RealmObject.", nameof(types));
                    }
                    DefaultTypes.Add(type);
                }
            }
        }
    }
}
