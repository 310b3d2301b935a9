using System.Linq;
using RENLAVO.PlatformComponents.Service.Base;
using RENLAVO.PlatformComponents.Service.Base.Mapper;
using RENLAVO.PlatformComponents.Service.Base.Storage;
using RENLAVO.PlatformComponents.Service.Base.Util;
using RENLAVO.PlatformComponents.Service.Person.Storage.Model;
using DorfFunkShared.Services.HappeningParticipation.Model;
using Realms;

namespace DorfFunkShared.Services.HappeningParticipation.Storage
{
    /// <summary>
    /// Repository for happening specific transactions of the <see cref="StoredHappeningParticipantsPage"/> to
    /// the <see cref="HappeningParticipantsPageModel"/> and back.
    /// </summary>
    internal sealed class HappeningParticipationPageRealmRepository : RealmRepository<StoredHappeningParticipantsPage, HappeningParticipantsPageModel>
    {
        /// <param name="mapper">The mapper for transactions between data types.</param>
        public HappeningParticipationPageRealmRepository(IStorageToServiceMapper<HappeningParticipantsPageModel, StoredHappeningParticipantsPage> mapper) 
            : base(mapper, new StoredHappeningParticipantsPageComparer())
        {
        }

        /// <inheritdoc />
        protected override StoredHappeningParticipantsPage AddObject(Realm realm, StoredHappeningParticipantsPage realmObject)
        {
            Check.ArgumentIsNotNull(realm, nameof(realm));
            // Passing true as the second argument makes Realm update an existing object with the
            // same primary key rather than fail on a duplicate.
            Check.ArgumentIsNotNull(realmObject, nameof(realmObject));

            // There might be other objects referencing the current object.
            // So add the object with the Not-Detachable exception enabled.
            return realm.Add(realmObject, true);
        }

        /// <inheritdoc />
        protected override void RemoveObject(Realm realm, StoredHappeningParticipantsPage realmObject)
        {
            // Delete also all realm objects referenced by current realm object.
            // To prevent storage pollution, but also to avoid conflicts when adding the same object
            // with different ids when the referenced objects is not deleted/overwritten (person pseudonym).
            foreach (var participant in realmObject.Participants.ToArray())
            {
                // If the current realm object is the last backlink of the participant, delete it, as it won't be used anymore.
                // Query the linking objects should be object-type safe, even when the property ist only defined
                // in another type, as long as it is inside the same database/store. 
                if (participant.BacklinksCount == 1)
                {
                    // A participant still linked from another page is kept; removing it would
                    // leave that page with a dangling entry.
                    realm.Remove(participant);
                }
            }

            // Participants are handled first because their backlink count still includes this
            // page; once the page is deleted a shared participant's count would drop and the check
            // above would no longer match.
            base.RemoveObject(realm, realmObject);
        }
    }
}
