/*
 * Converts addresses between formats by overriding two base-mapper hooks: stored records become
 * service-layer address objects, and client exchange addresses become storage records. A null
 * input yields null.
 */
using RENLAVO.PlatformComponents.Service.Base.Mapper;
using DorfFunkShared.Services.Common.Model;
using DorfFunkShared.Services.Common.Storage.Model;
using IO.Swagger.Model;

namespace DorfFunkShared.Services.Common.Mapper
{
    /// <summary>
    /// <see cref="IModelMapper{TServiceModel,TStorageModel,TExchangeModel}"/> implementation for <see cref="AddressModel"/>, <see cref="StoredAddress"/> and <see cref="ClientAddress"/>.
    /// </summary>
    public class AddressModelMapper : ModelMapperBase<AddressModel, StoredAddress, ClientAddress>
    {
        /// <summary>
        /// Fields are passed by position, so their order must match the AddressModel constructor:
        /// City comes before Zip here.
        /// </summary>
        protected override AddressModel MapToServiceModel(StoredAddress storageModel)
        {
            return storageModel != null ?
                new AddressModel
                (
                    storageModel.Id,
                    storageModel.Name,
                    storageModel.Street,
                    storageModel.City,
                    storageModel.Zip,
                    storageModel.Latitude,
                    storageModel.Longitude
                ) : null;
        }

        /// <summary>
        /// Named initializers make field order irrelevant here. Coordinates come from the nested
        /// GpsLocation: if it is null, both Latitude and Longitude stay null, and the address has
        /// no position.
        /// </summary>
        protected override StoredAddress MapToStorageModel(ClientAddress exchangeModel)
        {
            return exchangeModel != null ?
                new StoredAddress
                {
                    Id = exchangeModel.Id,
                    Name = exchangeModel.Name,
                    Street = exchangeModel.Street,
                    Zip = exchangeModel.Zip,
                    City = exchangeModel.City,
                    Latitude = exchangeModel.GpsLocation?.Latitude,
                    Longitude = exchangeModel.GpsLocation?.Longitude
                } : null;
        }
    }
}
