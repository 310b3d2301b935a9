/*
 * Converts groups from the client exchange model into stored records, and from stored records into
 * the service GroupModel, with the logo handled by one shared media-item mapper. Enum fields are
 * stored as int. Accessibility, visibility and content visibility are cast straight from the
 * exchange enum values, while membership status and filter status first go through their lookup
 * mappers. Reading back casts each int to the service enum, so for the three cast fields the
 * member read back is the one with the same number as the exchange member.
 */
using System.Linq;

using RENLAVO.PlatformComponents.Service.Base.Mapper;
using RENLAVO.PlatformComponents.Service.Common.Mapper;
using RENLAVO.PlatformComponents.Service.Common.Model;
using RENLAVO.PlatformComponents.Service.Common.Storage.Model;

using DorfFunkShared.Services.Group.Storage.Model;

using IO.Swagger.Model;

namespace DorfFunkShared.Services.Group.Mapper
{
    public class GroupModelMapper : ModelMapperBase<Model.GroupModel, StoredGroup, IO.Swagger.Model.ClientGroup>
    {
        #region Private fields

        private const string DefaultGroupLogoSource = null;

        /// <summary>
        /// Created once and shared by every GroupModelMapper instance, and constructed with the
        /// null DefaultGroupLogoSource.
        /// </summary>
        private static readonly MediaItemModelMapper MediaItemModelMapper = new MediaItemModelMapper(DefaultGroupLogoSource);

        #endregion Private fields

        #region Overrides of ModelMapperBase<GroupModel,StoredGroup,IO.Swagger.Model.ClientGroup>

        #region Implementation of IStorageToServiceMapper<out GroupModel,in StoredGroup>

        /// <summary>
        /// The logo comes from ToOptionalServiceModel. ToList copies GeoAreaIds into a new list, so
        /// the service model does not share the stored collection.
        /// </summary>
        protected override Model.GroupModel MapToServiceModel(StoredGroup storageModel)
        {
            var id = storageModel.Id;
            var logo = MediaItemModelMapper.ToOptionalServiceModel(storageModel.Logo);
            var name = storageModel.Name;
            var shortName = storageModel.ShortName;
            var description = storageModel.Description;
            var geoAreaIds = storageModel.GeoAreaIds.ToList();
            var mainGeoAreaId = storageModel.MainGeoAreaId;
            // These are plain int-to-enum casts, and C# does not check them. For example, a stored
            // Accessibility of 1 becomes whichever Model.Accessibility member has the value 1, and
            // an int with no member passes through unchanged.
            var accessibility = (Model.Accessibility)storageModel.Accessibility;
            var visibility = (Model.Visibility)storageModel.Visibility;
            var contentVisibility = (Model.ContentVisibility)storageModel.ContentVisibility;
            var memberCount = storageModel.MemberCount;
            var membershipStatus = (Model.MembershipStatus)storageModel.MembershipStatus;
            var filterStatus = (FilterStatus)storageModel.FilterStatus;
            var deleted = storageModel.Deleted;

            return new Model.GroupModel(
                id,
                logo,
                name,
                shortName,
                geoAreaIds,
                accessibility,
                contentVisibility,
                memberCount,
                membershipStatus,
                deleted,
                description,
                mainGeoAreaId,
                visibility,
                filterStatus);
        }

        #endregion Implementation of IStorageToServiceMapper<out GroupModel,in StoredGroup>

        #region Implementation of IExchangeToStorageMapper<StoredGroup,IO.Swagger.Model.ClientGroup>

        protected override StoredGroup MapToStorageModel(IO.Swagger.Model.ClientGroup exchangeModel)
        {
            var storedGroup = new StoredGroup
            {
                Id = exchangeModel.Id,
                Logo = MediaItemModelMapper.ToOptionalStorageModel(exchangeModel.Logo),
                Name = exchangeModel.Name,
                ShortName = exchangeModel.ShortName,
                Description = exchangeModel.Description,
                MainGeoAreaId = exchangeModel.MainGeoAreaId,
                Accessibility = (int)exchangeModel.AccessibilityEnumValue,
                Visibility = (int)exchangeModel.VisibilityEnumValue,
                ContentVisibility = (int)exchangeModel.ContentVisibilityEnumValue,
                MemberCount = exchangeModel.MemberCount.GetValueOrDefault(),
                MembershipStatus = (int)MembershipStatusMapper.Default.MapFrom(exchangeModel.MembershipStatusEnumValue, Model.MembershipStatus.NotMember),
                FilterStatus = (int)FilterStatusMapper.Default.MapFrom(exchangeModel.FilterStatusEnumValue, default(FilterStatus)),
                Deleted = exchangeModel.Deleted.GetValueOrDefault()
            };
            // GeoAreaIds may be null on the exchange model. The null-conditional operator then
            // skips the copy and leaves the stored group's collection as it was created.
            exchangeModel.GeoAreaIds?.ForEach(storedGroup.GeoAreaIds.Add);
            return storedGroup;
        }

        #endregion Implementation of IExchangeToStorageMapper<StoredGroup,IO.Swagger.Model.ClientGroup>

        #endregion Overrides of ModelMapperBase<GroupModel,StoredGroup,IO.Swagger.Model.ClientGroup>
    }
}
