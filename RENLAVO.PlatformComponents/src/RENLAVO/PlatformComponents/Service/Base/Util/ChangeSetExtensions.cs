using System.Linq;

namespace RENLAVO.PlatformComponents.Service.Base.Util
{
    /// <summary>
    /// Questions a page asks of a change set about one object it shows. Objects are matched by id,
    /// since the change set holds new instances.
    /// </summary>
    public static class ChangeSetExtensions
    {
        /// <summary>
        /// Whether the object was deleted, by id or by a delete all. False for null.
        /// </summary>
        public static bool WasDeleted<T>(this ChangeSet<T> changeSet, T obj) where T : class, IIdentifiable
        {
            if (obj == null)
            {
                return false;
            }
            return changeSet.AllDeleted || changeSet.Deleted.Any(deleted => deleted.Id == obj.Id);
        }

        /// <summary>
        /// The one created object; throws when there is none or more than one.
        /// </summary>
        public static T SingleCreated<T>(this ChangeSet<T> changeSet) where T : class
        {
            return changeSet.Created.Single();
        }

        /// <summary>
        /// The new version of the object when the change set updated it (matched by the old
        /// version's id).
        /// </summary>
        public static bool TryGetUpdated<T>(this ChangeSet<T> changeSet, T obj, out T updated) where T : class, IIdentifiable
        {
            updated = obj == null ? null : changeSet.Updated.FirstOrDefault(update => update.Old.Id == obj.Id)?.New;
            return updated != null;
        }
    }
}
