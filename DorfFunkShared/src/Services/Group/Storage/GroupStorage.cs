/*
 * Keeps groups, group member pages and group admin records in three Realm repositories, each
 * wrapped in an in-memory cache. Writes take stored Realm objects and return mapped models or
 * change sets, reads return mapped models, and deletes either match a predicate or clear a whole
 * set. Member pages are looked up by page id or by group id plus page number, and that filter runs
 * in memory after the query. The create-or-update methods for pages and admins write first and
 * then read the record back by id.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RENLAVO.PlatformComponents.Service.Base.Mapper;
using RENLAVO.PlatformComponents.Service.Base.Storage;
using RENLAVO.PlatformComponents.Service.Base.Storage.Cache;
using RENLAVO.PlatformComponents.Service.Base.Util;
using RENLAVO.PlatformComponents.Service.Common.Model;
using DorfFunkShared.Services.Group.Model;
using DorfFunkShared.Services.Group.Storage.Comparer;
using DorfFunkShared.Services.Group.Storage.Model;

namespace DorfFunkShared.Services.Group.Storage
{
    public sealed class GroupStorage : IGroupStorage
    {
        private readonly IRepository<StoredGroup, GroupModel> _repository;
        private readonly IRepository<StoredGroupMembersPage, GroupMembersPageModel> _memberRepository;
        private readonly IRepository<StoredGroupAdmins, GroupAdminsModel> _adminsRepository;

        public GroupStorage(IStorageToServiceMapper<GroupModel, StoredGroup> mapper, IStorageToServiceMapper<GroupMembersPageModel, StoredGroupMembersPage> memberMapper, IStorageToServiceMapper<GroupAdminsModel, StoredGroupAdmins> adminsMapper)
        {
            // Each Realm repository is wrapped in a CachedRepository with its own MemoryCache, so
            // the three record kinds share no cache.
            _repository = new CachedRepository<StoredGroup, GroupModel>(new GroupRepository(mapper), new MemoryCache<GroupModel>());
            _memberRepository = new CachedRepository<StoredGroupMembersPage, GroupMembersPageModel>(new GroupMembersPageRealmRepository(memberMapper), new MemoryCache<GroupMembersPageModel>());
            _adminsRepository = new CachedRepository<StoredGroupAdmins, GroupAdminsModel>(new GroupAdminsRealmRepository(adminsMapper), new MemoryCache<GroupAdminsModel>());
        }

        public Task<ChangeSet<GroupModel>> UpdateAllGroupsAsync(IEnumerable<StoredGroup> groups)
        {
            // Hands the full group list to ReplaceAllObjectsAsync and returns the resulting change
            // set.
            return _repository.ReplaceAllObjectsAsync(groups);
        }

        public Task<ChangeSet<GroupModel>> UpdateGroupAsync(StoredGroup group)
        {
            return _repository.CreateOrUpdateObjectAsync(group);
        }

        public Task<ChangeSet<GroupModel>> UpdateGroupMembershipStatusAsync(string groupId, MembershipStatus membershipStatus)
        {
            return _repository.UpdateDataByPrimaryKeyAsync(groupId, storedGroup =>
            {
                // The enum is stored as its integer value; the delegate returns true after
                // changing the group.
                storedGroup.MembershipStatus = (int)membershipStatus;
                return true;
            });
        }

        public async Task<GroupMembersPageModel> CreateOrUpdateGroupMembersPageAsync(StoredGroupMembersPage page)
        {
            // The id is taken before the write so the page can be read back by primary key
            // afterwards, which gives the caller the mapped model rather than the stored object.
            var id = page.Id;
            await _memberRepository.CreateOrUpdateObjectAsync(page).ConfigureAwait(false);
            return await ReadGroupMembersPageAsync(id).ConfigureAwait(false);
        }

        public async Task<GroupAdminsModel> CreateOrUpdateGroupAdmins(StoredGroupAdmins admins)
        {
            var id = admins.Id;
            await _adminsRepository.CreateOrUpdateObjectAsync(admins).ConfigureAwait(false);
            return await ReadGroupAdminsAsync(id).ConfigureAwait(false);
        }

        public Task<ChangeSet<GroupModel>> UpdateGroupFilterStatusAsync(string groupId, FilterStatus filterStatus)
        {
            return _repository.UpdateDataByPrimaryKeyAsync(groupId, storedGroup =>
            {
                storedGroup.FilterStatus = (int)filterStatus;
                return true;
            });
        }

        public Task<IList<GroupModel>> ReadGroupsAsync()
        {
            // Sorting uses the stored integer membership status and then the name, so groups are
            // ordered by enum value before alphabetically.
            return _repository.ReadObjectsAsync(query => query.OrderBy(e => e.MembershipStatus).ThenBy(e => e.Name));
        }

        public Task<GroupModel> ReadGroupAsync(string groupId)
        {
            return _repository.ReadObjectByPrimaryKeyAsync(groupId);
        }

        public GroupModel ReadGroup(string groupId)
        {
            return _repository.ReadObjectByPrimaryKey(groupId);
        }

        public Task<IList<GroupMembersPageModel>> ReadGroupMembersPagesAsync(string groupId)
        {
            return _memberRepository.ReadObjectsAsync(ReadGroupMembersPagesQueryAction(groupId));
        }

        private static System.Func<IQueryable<StoredGroupMembersPage>, IEnumerable<StoredGroupMembersPage>> ReadGroupMembersPagesQueryAction(string groupId)
        {
            // ToList loads every page from the query before the group id filter runs in memory
            // with LINQ to Objects.
            return groupMembersPageQueryable => groupMembersPageQueryable.ToList().Where(page => page.GroupId == groupId);
        }

        public Task<GroupMembersPageModel> ReadGroupMembersPageAsync(string id)
        {
            return _memberRepository.ReadObjectByPrimaryKeyAsync(id);
        }

        public async Task<GroupMembersPageModel> ReadGroupMembersPageAsync(string groupId, int pageNumber)
        {
            // ConfigureAwait(true) resumes on the captured context. FirstOrDefault yields null
            // when no page has that group id and page number, and the first match when several do.
            return (await _memberRepository.ReadObjectsAsync(ReadGroupMembersPageQueryAction(groupId, pageNumber)).ConfigureAwait(true)).FirstOrDefault();
        }

        private static System.Func<IQueryable<StoredGroupMembersPage>, IEnumerable<StoredGroupMembersPage>> ReadGroupMembersPageQueryAction(string groupId, int pageNumber)
        {
            return happeningParticipantsPageQueryable => happeningParticipantsPageQueryable.ToList().Where(page => page.GroupId == groupId && page.PageNumber == pageNumber);
        }

        public Task<GroupAdminsModel> ReadGroupAdminsAsync(string groupId)
        {
            // The given group id is used directly as the primary key of the admins record.
            return _adminsRepository.ReadObjectByPrimaryKeyAsync(groupId);
        }

        public Task<ChangeSet<GroupModel>> WriteGroupAsync(StoredGroup group)
        {
            return _repository.CreateOrUpdateObjectAsync(group);
        }

        public Task DeleteGroupAsync(string groupId)
        {
            // Deletes every stored group whose Id equals the given id; an unknown id matches
            // nothing.
            return _repository.DeleteObjectsAsync(groupe => groupe.Id == groupId);
        }

        public Task<ChangeSet<GroupModel>> DeleteAllGroupsAsync()
        {
            // Called with no predicate, the delete covers all stored groups and returns a change
            // set, unlike the other deletes here.
            return _repository.DeleteObjectsAsync();
        }

        public Task DeleteGroupMembersPagesAsync(string groupId)
        {
            return _memberRepository.DeleteObjectsAsync(page => page.GroupId == groupId);
        }

        public Task DeleteAllGroupMembersPagesAsync()
        {
            return _memberRepository.DeleteObjectsAsync();
        }

        public Task DeleteGroupAdminsAsync(string groupId)
        {
            // Admin records are matched on their GroupId field here, not on the primary key that
            // ReadGroupAdminsAsync uses.
            return _adminsRepository.DeleteObjectsAsync(admins => admins.GroupId == groupId);
        }

        public Task DeleteAllGroupAdminsAsync()
        {
            return _adminsRepository.DeleteObjectsAsync();
        }
    }
}
