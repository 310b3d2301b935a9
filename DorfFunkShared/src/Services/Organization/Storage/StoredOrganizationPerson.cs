/*
 * Realm object for a person of an organization, which references a stored media item as its
 * profile picture. Id is the primary key, so it must be unique among stored persons.
 */
using Realms;

namespace DorfFunkShared.Services.Organization.Storage
{
    public sealed class StoredOrganizationPerson : RealmObject
    {
        [PrimaryKey]
        public string Id { get; set; }

        public string Category { get; set; }

        public string Name { get; set; }

        public string Position { get; set; }

        public RENLAVO.PlatformComponents.Service.Common.Storage.Model.StoredMediaItem ProfilePicture { get; set; }
    }
}
