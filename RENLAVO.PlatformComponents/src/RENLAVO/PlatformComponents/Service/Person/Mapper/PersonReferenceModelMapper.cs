/*
 * Converts person references in two directions: stored records become service models, and client
 * exchange references become stored records. When reading, it casts the stored integer statuses
 * straight back to enums and sets IsCurrentUser by comparing the record id with the injected user
 * context. When writing, it maps the client enums through the two Default enum mappers and stores
 * them as ints. Profile pictures in both directions go through one shared static media mapper.
 */
using RENLAVO.PlatformComponents.Service.Base.Mapper;
using RENLAVO.PlatformComponents.Service.Base.Util;
using RENLAVO.PlatformComponents.Service.Common;
using RENLAVO.PlatformComponents.Service.Common.Mapper;
using RENLAVO.PlatformComponents.Service.Common.Model;
using RENLAVO.PlatformComponents.Service.Common.Storage.Model;
using RENLAVO.PlatformComponents.Service.Person.Model;
using RENLAVO.PlatformComponents.Service.Person.Storage.Model;
using IO.Swagger.Model;
using PersonStatus = RENLAVO.PlatformComponents.Service.Person.Model.PersonStatus;
using FilterStatus = RENLAVO.PlatformComponents.Service.Common.Model.FilterStatus;

namespace RENLAVO.PlatformComponents.Service.Person.Mapper
{
    public sealed class PersonReferenceModelMapper : ModelMapperBase<PersonReferenceModel,
        StoredPersonReference, ClientPersonReference>
    {
        /// <summary>
        /// Built from the constant below; a const is fixed at compile time, so declaring it after
        /// this static initializer still gives the mapper its value.
        /// </summary>
        private static readonly IModelMapper<MediaItemModel, StoredMediaItem, MediaItem> _mediaItemModelMapper =
            new MediaItemModelMapper(DefaultProfilePictureSource);

        private const string DefaultProfilePictureSource = "icon_profile.png";

        private readonly IUserContext _userContext;

        public PersonReferenceModelMapper(IUserContext userContext)
        {
            Check.ArgumentIsNotNull(userContext, nameof(userContext));
            _userContext = userContext;
        }

        protected override PersonReferenceModel MapToServiceModel(StoredPersonReference storageModel)
        {
            var modelId = storageModel.Id;
            // Evaluated once per mapping, so the model keeps the user context's answer from the
            // moment it was built.
            var isCurrentUser = _userContext.CurrentUserId == modelId;

            return new PersonReferenceModel(
                modelId,
                isCurrentUser,
                (PersonStatus)storageModel.PersonStatus,
                (FilterStatus)storageModel.FilterStatus,
                storageModel.FirstName,
                storageModel.LastName,
                _mediaItemModelMapper.ToOptionalServiceModel(storageModel.ProfilePicture)
                );
        }

        protected override StoredPersonReference MapToStorageModel(ClientPersonReference exchangeModel)
        {
            return new StoredPersonReference
            {
                Id = exchangeModel.Id,
                PersonStatus = (int)PersonStatusMapper.Default.MapFrom(exchangeModel.StatusEnumValue,
                    PersonStatus.Registered),
                FilterStatus = (int)PersonFilterStatusMapper.Default.MapFrom(exchangeModel.FilterStatusEnumValue,
                    FilterStatus.None),
                FirstName = exchangeModel.FirstName,
                LastName = exchangeModel.LastName,
                ProfilePicture = _mediaItemModelMapper.ToOptionalStorageModel(exchangeModel.ProfilePicture)
            };
        }
    }
}
