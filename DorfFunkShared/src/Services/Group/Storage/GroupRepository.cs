/*
 * Stores groups in Realm and also removes a group's logo media item before the group itself is
 * deleted.
 */
using System.Collections.Generic;
using RENLAVO.PlatformComponents.Service.Base.Mapper;
using RENLAVO.PlatformComponents.Service.Base.Storage;
using DorfFunkShared.Services.Group.Model;
using Realms;
using DorfFunkShared.Services.Group.Storage.Comparer;
using RENLAVO.PlatformComponents.Service.Common.Storage.Model;
using DorfFunkShared.Services.Group.Storage.Model;

namespace DorfFunkShared.Services.Group.Storage
{
    internal sealed class GroupRepository : RealmRepository<StoredGroup, GroupModel>
    {
        public GroupRepository(IStorageToServiceMapper<GroupModel, StoredGroup> mapper) : base(
            mapper, new StoredGroupEqualityComparer())
        {
        }

        protected override void RemoveObject(Realm realm, StoredGroup realmObject)
        {
            // The pattern match skips groups with no logo or with a logo of another type, so only
            // a StoredMediaItem logo is removed.
            if (realmObject.Logo is StoredMediaItem e)
            {
                realm.Remove(e);
            }
            base.RemoveObject(realm, realmObject);
        }
    }
}
