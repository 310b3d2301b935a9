/*
 * Stores group admin records in Realm through the base repository, using its own comparer. Adding
 * a record upserts it, and removing one first deletes the admin children that no other record
 * references.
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
    internal sealed class GroupAdminsRealmRepository : RealmRepository<StoredGroupAdmins, GroupAdminsModel>
    {
        public GroupAdminsRealmRepository(IStorageToServiceMapper<GroupAdminsModel, StoredGroupAdmins> mapper) : base(
            mapper, new StoredGroupAdminsComparer())
        {
        }

        protected override StoredGroupAdmins AddObject(Realm realm, StoredGroupAdmins realmObject)
        {
            Check.ArgumentIsNotNull(realm, nameof(realm));
            Check.ArgumentIsNotNull(realmObject, nameof(realmObject));

            // Passing true makes Realm update an existing object with the same primary key instead
            // of failing.
            return realm.Add(realmObject, true);
        }

        protected override void RemoveObject(Realm realm, StoredGroupAdmins realmObject)
        {
            // Iterates over an array copy so that removing admins does not alter the live list
            // mid-loop.
            foreach (var admin in realmObject.Admins.ToArray())
            {
                // A count of one means only this record links the admin; an admin also listed
                // elsewhere has two or more backlinks and is kept.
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
