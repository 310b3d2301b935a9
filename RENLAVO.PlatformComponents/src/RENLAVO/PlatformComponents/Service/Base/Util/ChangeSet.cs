/*
 * Immutable record of created, updated and deleted objects, plus a flag meaning every object was
 * deleted. The main constructor validates before storing. No collection may hold nulls or
 * duplicates, and a delete-all may not come with created or updated objects. No object may appear
 * in two categories, and an update's old and new objects both count. Equality and hashing compare
 * the three collections in order together with the flag, and the shorter constructors fill the
 * missing collections with empty arrays.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using de.bravavex.vellania.dd.BaseComponents;

namespace RENLAVO.PlatformComponents.Service.Base.Util
{
    public sealed class ChangeSet<T> : IEquatable<ChangeSet<T>> where T : class
    {
        public IReadOnlyCollection<T> Created { get; }

        public IReadOnlyCollection<Update<T>> Updated { get; }

        public IReadOnlyCollection<T> Deleted { get; }

        public bool HasCreated => Created.Count > 0;

        public bool HasUpdated => Updated.Count > 0;

        public bool HasDeleted => Deleted.Count > 0;

        public int Count => Created.Count + Updated.Count + Deleted.Count;

        /// <summary>
        /// Set only by the main constructor; when true, Created and Updated are empty, while
        /// Deleted may still list objects.
        /// </summary>
        public bool AllDeleted { get; }

        /// <summary>
        /// A delete-all with no listed objects is still not empty, so Count can be 0 while IsEmpty
        /// is false.
        /// </summary>
        public bool IsEmpty => !HasCreated && !HasUpdated && !HasDeleted && !AllDeleted;

        public ChangeSet(IReadOnlyCollection<T> created) : this(created, new Update<T>[0], new T[0])
        {
        }

        public ChangeSet(IReadOnlyCollection<T> created, IReadOnlyCollection<Update<T>> updated,
            IReadOnlyCollection<T> deleted, bool allDeleted = false)
        {
            Check.ArgumentDoesNotContainsNull(created, nameof(created));
            Check.ArgumentDoesNotContainsNull(updated, nameof(updated));
            Check.ArgumentDoesNotContainsNull(deleted, nameof(deleted));

            Check.ArgumentHasNoDuplicates(created, nameof(created));
            Check.ArgumentHasNoDuplicates(updated, nameof(updated));
            Check.ArgumentHasNoDuplicates(deleted, nameof(deleted));

            // Example: allDeleted true with one created object throws; allDeleted true with three
            // deleted objects and nothing else is accepted.
            if (allDeleted)
            {
                if (created.Count > 0 || updated.Count > 0)
                {
                    throw new ArgumentException("Objects were created or updated within a delete all", nameof(allDeleted));
                }
            }

            // Intersect compares through T's Equals and GetHashCode, so overlap means value
            // equality where T defines it and reference identity otherwise.
            if (ContainsSameObjects(created, updated.OldObjects()) || ContainsSameObjects(created, updated.NewObjects()))
            {
                throw new ArgumentException("Same object(s) in created and updated");
            }
            if (ContainsSameObjects(created, deleted))
            {
                throw new ArgumentException("Same object(s) in created and deleted");
            }
            if (ContainsSameObjects(updated.OldObjects(), deleted) || ContainsSameObjects(updated.NewObjects(), deleted))
            {
                throw new ArgumentException("Same object(s) in updated and deleted");
            }

            Created = created;
            Updated = updated;
            Deleted = deleted;
            AllDeleted = allDeleted;
        }

        private static bool ContainsSameObjects(IEnumerable<T> collection, IEnumerable<T> otherCollection)
        {
            return collection.Intersect(otherCollection).Any();
        }

        public ChangeSet(IReadOnlyCollection<T> created, IReadOnlyCollection<Update<T>> updated)
            : this(created, updated, new T[0])
        {
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as ChangeSet<T>);
        }

        public bool Equals(ChangeSet<T> other)
        {
            // SequenceEqual makes order matter: the same objects in a different order are not
            // equal.
            return other != null &&
                AllDeleted == other.AllDeleted &&
                Created.SequenceEqual(other.Created) &&
                Updated.SequenceEqual(other.Updated) &&
                Deleted.SequenceEqual(other.Deleted);
        }

        /// <summary>
        /// These hashes are content-based and order-sensitive, matching Equals, so equal change
        /// sets hash the same.
        /// </summary>
        public override int GetHashCode()
        {
            // Each part is folded in with a multiply-and-add; intermediate overflow wraps in the
            // default unchecked context.
            var hashCode = 886962622;
            hashCode = hashCode * -1521134295 + Enumerables.SequenceHashCode(Created);
            hashCode = hashCode * -1521134295 + Enumerables.SequenceHashCode(Updated);
            hashCode = hashCode * -1521134295 + Enumerables.SequenceHashCode(Deleted);
            hashCode = hashCode * -1521134295 + AllDeleted.GetHashCode();
            return hashCode;
        }

        public override string ToString()
        {
            if (IsEmpty)
            {
                return "Empty";
            }
            // Reached only when something is present; with a delete-all, Created and Updated are
            // empty, so only the deleted count is worth reporting.
            if (AllDeleted)
            {
                return $"Deleted: {Deleted.Count} (All)";
            }
            return $"Created: {Created.Count}, Updated: {Updated.Count}, Deleted: {Deleted.Count}";
        }
    }
}
