/*
 * Realm-persisted form of a person reference, keyed by Id. Both statuses are kept as plain
 * integers, and the profile picture is stored as a linked media item object.
 */
using Realms;

using RENLAVO.PlatformComponents.Service.Base.Util;
using RENLAVO.PlatformComponents.Service.Common.Storage.Model;

namespace RENLAVO.PlatformComponents.Service.Person.Storage.Model
{
    /// <summary>
    /// The type used to persist a PersonReference.
    /// </summary>
    [Preserve(true, false)]
    public sealed class StoredPersonReference : RealmObject, IIdentifiable
    {
        [PrimaryKey]
        public string Id { get; set; }
        public int PersonStatus { get; set; }
        public int FilterStatus { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public StoredMediaItem ProfilePicture { get; set; }
    }
}
