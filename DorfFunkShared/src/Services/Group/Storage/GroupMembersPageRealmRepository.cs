/*
 * Stores pages of group members in Realm, using its own comparer. Adding a page upserts it, and
 * removing one first deletes the member children linked from no other page before the page itself
 * is removed.
 */
using System.Collections.Generic;
using System.Linq;
using RENLAVO.PlatformComponents.Service.Base.Mapper;
using RENLAVO.PlatformComponents.Service.Base.Storage;
using RENLAVO.PlatformComponents.Service.Base.Util;
using RENLAVO.PlatformComponents.Service.Person.Storage.Model;
using DorfFunkShared.Services.Group.Model;
using DorfFunkShared.Services.Group.Storage.Comparer;
using DorfFunkShared.Services.Group.Storage.Model;
using Realms;

namespace DorfFunkShared.Services.Group.Storage
{
    internal sealed class GroupMembersPageRealmRepository : RealmRepository<StoredGroupMembersPage, GroupMembersPageModel>
    {
        public GroupMembersPageRealmRepository(IStorageToServiceMapper<GroupMembersPageModel, StoredGroupMembersPage> mapper) : base(
            mapper, new StoredGroupMembersPageComparer())
        {
        }

        protected override StoredGroupMembersPage AddObject(Realm realm, StoredGroupMembersPage realmObject)
        {
            Check.ArgumentIsNotNull(realm, nameof(realm));
            Check.ArgumentIsNotNull(realmObject, nameof(realmObject));

            // With update set to true, an object whose primary key already exists is overwritten
            // rather than rejected.
            return realm.Add(realmObject, true);
        }

        protected override void RemoveObject(Realm realm, StoredGroupMembersPage realmObject)
        {
            // The array copy keeps removals from changing the Members list while it is being
            // walked.
            foreach (var admin in realmObject.Members.ToArray())
            {
                // Only members whose sole backlink is this page are removed; a member also shown
                // on another page has a count of two and survives.
                if (admin.BacklinksCount == 1)
                {
                    // Realm deletes every referenced child object when removing a PO from realm, so we have to make sure that a child is not referenced anymore
                    realm.Remove(admin);
                }
            }

            base.RemoveObject(realm, realmObject);
        }
    }
}
