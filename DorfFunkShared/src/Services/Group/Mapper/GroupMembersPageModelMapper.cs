/*
 * Converts one page of a group's member list between the client exchange page, the stored page and
 * the service page model. Data moves from the exchange page into storage through
 * MapToStorageModel, and from storage into the service model through MapToServiceModel; both are
 * protected overrides of ModelMapperBase. Member entries go through the injected person-reference
 * mapper in both directions, and that mapper is the only state an instance holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using RENLAVO.PlatformComponents.Service.Base.Mapper;
using RENLAVO.PlatformComponents.Service.Base.Util;
using RENLAVO.PlatformComponents.Service.Person.Model;
using RENLAVO.PlatformComponents.Service.Person.Storage.Model;

using de.bravavex.vellania.dd.BaseComponents.Extensions;

using DorfFunkShared.Services.Group.Storage.Model;

using IO.Swagger.Model;

using Model = DorfFunkShared.Services.Group.Model;

namespace DorfFunkShared.Services.Group.Mapper
{
    public sealed class GroupMembersPageModelMapper : ModelMapperBase<Model.GroupMembersPageModel, StoredGroupMembersPage, ClientGroupMembersPage>
    {
        #region Constructors

        public GroupMembersPageModelMapper(IModelMapper<PersonReferenceModel, StoredPersonReference, ClientPersonReference> personReferenceMapper)
        {
            Check.ArgumentIsNotNull(personReferenceMapper, nameof(personReferenceMapper));
            this._personReferenceMapper = personReferenceMapper;
        }

        #endregion Constructors

        #region Overrides of ModelMapperBase<GroupMembersPageModel,StoredGroupMembersPage,ClientGroupMembersPage>

        #region Implementation of IStorageToServiceMapper<out GroupMembersPageModel,in StoredGroupMembersPage>

        /// <summary>
        /// Copies the page fields across unchanged. The GroupMembersPageModel constructor checks
        /// GroupId with ArgumentIsNotNullAndNotEmpty, so a stored page without a group id stops
        /// here.
        /// </summary>
        protected override Model.GroupMembersPageModel MapToServiceModel(StoredGroupMembersPage storageModel)
        {
            return new Model.GroupMembersPageModel(
                id: storageModel.Id,
                groupId: storageModel.GroupId,
                members: this._personReferenceMapper.ToServiceModelList(storageModel.Members),
                isLast: storageModel.IsLast,
                pageNumber: storageModel.PageNumber,
                count: storageModel.Count
            );
        }

        #endregion Implementation of IStorageToServiceMapper<out GroupMembersPageModel,in StoredGroupMembersPage>

        #region Implementation of IExchangeToStorageMapper<StoredGroupMembersPage,ClientGroupMembersPage>

        protected override StoredGroupMembersPage MapToStorageModel(ClientGroupMembersPage exchangeModel)
        {
            // Number and NumberOfElements are nullable on the exchange page. GetValueOrDefault
            // turns a missing value into 0, so a page sent without Number is stored as page 0 with
            // whatever count NumberOfElements gives.
            var member = new StoredGroupMembersPage
            {
                Id = exchangeModel.Id,
                GroupId = exchangeModel.GroupId,
                IsLast = exchangeModel.Last,
                PageNumber = exchangeModel.Number.GetValueOrDefault(),
                Count = exchangeModel.NumberOfElements.GetValueOrDefault(),
            };
            // Members is filled after construction by adding to the collection that the new stored
            // page already holds, rather than by assigning a new list.
            member.Members.AddRange(this._personReferenceMapper.ToStorageModelEnumerable(exchangeModel.Content));
            return member;
        }

        #endregion Implementation of IExchangeToStorageMapper<StoredGroupMembersPage,ClientGroupMembersPage>

        #endregion Overrides of ModelMapperBase<GroupMembersPageModel,StoredGroupMembersPage,ClientGroupMembersPage>

        #region Private fields

        private readonly IModelMapper<PersonReferenceModel, StoredPersonReference, ClientPersonReference> _personReferenceMapper;

        #endregion Private fields
    }
}
