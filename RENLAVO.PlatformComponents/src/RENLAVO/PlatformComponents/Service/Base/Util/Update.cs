using System;
using System.Collections.Generic;
using System.Linq;

namespace RENLAVO.PlatformComponents.Service.Base.Util
{
    /// <summary>
    /// One updated object of a <see cref="ChangeSet{T}"/>: the version before and after the update.
    /// Compared by value over both versions.
    /// </summary>
    public sealed class Update<T> : IEquatable<Update<T>> where T : class
    {
        public T Old { get; }

        public T New { get; }

        public Update(T oldObject, T newObject)
        {
            Check.ArgumentIsNotNull(oldObject, nameof(oldObject));
            Check.ArgumentIsNotNull(newObject, nameof(newObject));
            Old = oldObject;
            New = newObject;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as Update<T>);
        }

        public bool Equals(Update<T> other)
        {
            return other != null &&
                EqualityComparer<T>.Default.Equals(Old, other.Old) &&
                EqualityComparer<T>.Default.Equals(New, other.New);
        }

        public override int GetHashCode()
        {
            var hashCode = -1406276547;
            hashCode = hashCode * -1521134295 + EqualityComparer<T>.Default.GetHashCode(Old);
            hashCode = hashCode * -1521134295 + EqualityComparer<T>.Default.GetHashCode(New);
            return hashCode;
        }

        public override string ToString()
        {
            return $"{Old} -> {New}";
        }
    }

    /// <summary>
    /// Access to the old or new sides of a collection of updates.
    /// </summary>
    public static class UpdateExtensions
    {
        public static IEnumerable<T> OldObjects<T>(this IEnumerable<Update<T>> updates) where T : class
        {
            return updates.Select(u => u.Old);
        }

        public static IEnumerable<T> NewObjects<T>(this IEnumerable<Update<T>> updates) where T : class
        {
            return updates.Select(u => u.New);
        }
    }
}
