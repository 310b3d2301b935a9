/*
 * Converts a server convenience into its stored form and a stored convenience into the app model
 * through the two overrides of ModelMapperBase. Text fields are copied as they are. All images go
 * through one shared MediaItemModelMapper. A missing detail-image list on either side becomes an
 * empty list, so neither direction passes null on.
 */
using System.Collections.Generic;
using RENLAVO.PlatformComponents.Service.Base.Mapper;
using RENLAVO.PlatformComponents.Service.Common.Mapper;
using RENLAVO.PlatformComponents.Service.Common.Storage.Model;
using DorfFunkShared.Services.Convenience.Exchange.Model;
using DorfFunkShared.Services.Convenience.Model;
using DorfFunkShared.Services.Convenience.Storage.Model;
using de.bravavex.vellania.dd.BaseComponents.Extensions;
using IO.Swagger.Model;

namespace DorfFunkShared.Services.Convenience.Mapper
{
    /// <summary>
    /// Converts conveniences between the stored Realm form, the server's client form and the app
    /// model, delegating the images to the media item mapper.
    /// </summary>
    public class ConvenienceModelMapper : ModelMapperBase<ConvenienceModel, StoredConvenience, ClientConvenience>
    {
        /// <summary>
        /// One static instance serves every ConvenienceModelMapper.
        /// </summary>
        private static readonly MediaItemModelMapper MediaItemModelMapper = new MediaItemModelMapper();

        protected override ConvenienceModel MapToServiceModel(StoredConvenience storageModel)
        {
            // Logo and overview image are optional and may map to null. Detail images always come
            // back as a list, so ConvenienceModel gets a non-null list even for old stored data
            // without images.
            return new ConvenienceModel(storageModel.Id, storageModel.Name, storageModel.Description,
                storageModel.OrganizationName,
                MediaItemModelMapper.ToOptionalServiceModel(storageModel.OrganizationLogo),
                MediaItemModelMapper.ToOptionalServiceModel(storageModel.OverviewImage),
                MediaItemModelMapper.ToServiceModelList(storageModel.DetailImages ?? new List<StoredMediaItem>()),
                storageModel.Url, storageModel.UrlLabel);
        }

        protected override StoredConvenience MapToStorageModel(ClientConvenience exchangeModel)
        {
            // Realm list properties are read-only, so the detail images are added after
            // construction.
            var storageModel = new StoredConvenience
            {
                Id = exchangeModel.Id,
                Name = exchangeModel.Name,
                Description = exchangeModel.Description,
                OrganizationName = exchangeModel.OrganizationName,
                OrganizationLogo = MediaItemModelMapper.ToOptionalStorageModel(exchangeModel.OrganizationLogo),
                OverviewImage = MediaItemModelMapper.ToOptionalStorageModel(exchangeModel.OverviewImage),
                Url = exchangeModel.Url,
                UrlLabel = exchangeModel.UrlLabel
            };

            // A server convenience without detail images adds nothing instead of failing. The
            // mapped items are appended in server order to the list the storage object already
            // owns.
            MediaItemModelMapper.ToStorageModelEnumerable(exchangeModel.DetailImages ?? new List<MediaItem>())
                .ForEach(storageModel.DetailImages.Add);

            // The returned object has not been written to storage; that is left to the caller.
            return storageModel;
        }
    }
}
