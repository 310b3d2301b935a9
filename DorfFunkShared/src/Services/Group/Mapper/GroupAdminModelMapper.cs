/*
 * Turns stored group-admin records into service models and hands the admin list of each record to
 * an injected person-reference mapper. The constructor takes that mapper and checks it with
 * Check.ArgumentIsNotNull, so both mapping methods can rely on it being set. The enumerable method
 * runs the single-record conversion over each stored item.
 */
using RENLAVO.PlatformComponents.Service.Base.Mapper;
using RENLAVO.PlatformComponents.Service.Base.Util;
using RENLAVO.PlatformComponents.Service.Person.Model;
using RENLAVO.PlatformComponents.Service.Person.Storage.Model;
using IO.Swagger.Model;
using System.Collections.Generic;
using System.Linq;
using DorfFunkShared.Services.Group.Model;
using DorfFunkShared.Services.Group.Storage.Model;

namespace DorfFunkShared.Services.Group.Mapper
{
    public sealed class GroupAdminModelMapper : IStorageToServiceMapper<GroupAdminsModel, StoredGroupAdmins>
    {
        #region Constructors

        public GroupAdminModelMapper(IModelMapper<PersonReferenceModel, StoredPersonReference, ClientPersonReference> personReferenceMapper)
        {
            Check.ArgumentIsNotNull(personReferenceMapper, nameof(personReferenceMapper));
            this._personReferenceMapper = personReferenceMapper;
        }

        #endregion Constructors

        #region Public methods

        /// <summary>
        /// Copies the group id unchanged and converts the whole admin list in one call to the
        /// person-reference mapper.
        /// </summary>
        public GroupAdminsModel ToServiceModel(StoredGroupAdmins storageModel)
        {
            return new GroupAdminsModel(
                groupId: storageModel.GroupId,
                admins: this._personReferenceMapper.ToServiceModelList(storageModel.Admins)
            );
        }

        /// <summary>
        /// The Select and Where are deferred, so stored items are converted only when the result is
        /// enumerated, and converted again on every further enumeration.
        /// </summary>
        public IEnumerable<GroupAdminsModel> ToServiceModelEnumerable(IEnumerable<StoredGroupAdmins> storageModels)
        {
            return storageModels
                .Select(ToServiceModel)
                .Where(m => m != null);
        }

        #endregion Public methods

        #region Private fields

        /// <summary>
        /// The person-reference mapper, set once in the constructor and shared by both mapping
        /// methods.
        /// </summary>
        private readonly IModelMapper<PersonReferenceModel, StoredPersonReference, ClientPersonReference> _personReferenceMapper;

        #endregion Private fields
    }
}
