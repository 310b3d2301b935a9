/*
 * Converts media items between the API exchange model, a stored form and the service model. Going
 * to storage, the id and the URL of each of the seven sizes are copied out of the nested Urls
 * object into flat fields. Going to the service model, those flat fields are passed on together
 * with a default image source computed for each stored item.
 */
using RENLAVO.PlatformComponents.Service.Base.Mapper;
using RENLAVO.PlatformComponents.Service.Common.Model;
using RENLAVO.PlatformComponents.Service.Common.Storage.Model;
using IO.Swagger.Model;
using System;

namespace RENLAVO.PlatformComponents.Service.Common.Mapper
{
    public class MediaItemModelMapper : ModelMapperBase<MediaItemModel, StoredMediaItem, MediaItem>
    {
        /// <summary>
        /// Optional; when null, the service model receives a null default image source.
        /// </summary>
        private readonly Func<StoredMediaItem, string> _defaultImageSourceProvider;

        public MediaItemModelMapper(Func<StoredMediaItem, string> defaultImageSourceProvider = null)
        {
            _defaultImageSourceProvider = defaultImageSourceProvider;
        }

        public MediaItemModelMapper(string defaultImageSource)
        {
            // Wraps one fixed value, so every mapped item gets the same default whatever the
            // stored item holds.
            _defaultImageSourceProvider = _ => defaultImageSource;
        }

        protected override StoredMediaItem MapToStorageModel(MediaItem exchangeModel)
        {
            // The exchange model and its Urls must be non-null, since both are dereferenced
            // directly.
            return new StoredMediaItem
            {
                Id = exchangeModel.Id,
                Thumbnail = exchangeModel.Urls.Thumbnail,
                ExtraSmall = exchangeModel.Urls.ExtraSmall,
                Small = exchangeModel.Urls.Small,
                Medium = exchangeModel.Urls.Medium,
                Large = exchangeModel.Urls.Large,
                ExtraLarge = exchangeModel.Urls.ExtraLarge,
                Original = exchangeModel.Urls.Original
            };
        }

        protected override MediaItemModel MapToServiceModel(StoredMediaItem storageModel)
        {
            // The provider sees the whole stored item, so the default can depend on its id or
            // URLs.
            return new MediaItemModel(storageModel.Id,
                storageModel.Thumbnail,
                storageModel.ExtraSmall,
                storageModel.Small,
                storageModel.Medium,
                storageModel.Large,
                storageModel.ExtraLarge,
                storageModel.Original,
                _defaultImageSourceProvider?.Invoke(storageModel));
        }
    }
}
