/*
 * Maps one organization person from the stored form to the service model, and from the exchange
 * model to the stored form. Id, category, name and position are copied directly. The profile
 * picture goes through the optional methods of a static media item mapper shared by all instances.
 * Both directions return null for a null input.
 */
using DorfFunkShared.Services.Organization.Exchange.Model;
using DorfFunkShared.Services.Organization.Model;
using DorfFunkShared.Services.Organization.Storage;
using RENLAVO.PlatformComponents.Service.Base.Mapper;
using RENLAVO.PlatformComponents.Service.Common.Mapper;

namespace DorfFunkShared.Services.Organization.Mapper
{
    public class OrganizationPersonModelMapper : ModelMapperBase<OrganizationPersonModel,
        StoredOrganizationPerson, ClientOrganizationPerson>
    {
        private static readonly MediaItemModelMapper MediaItemModelMapper = new MediaItemModelMapper();

        protected override OrganizationPersonModel MapToServiceModel(StoredOrganizationPerson storageModel)
        {
            if (storageModel == null)
            {
                return null;
            }

            return new OrganizationPersonModel(storageModel.Id, storageModel.Category, storageModel.Name,
                storageModel.Position, MediaItemModelMapper.ToOptionalServiceModel(storageModel.ProfilePicture));
        }

        protected override StoredOrganizationPerson MapToStorageModel(ClientOrganizationPerson exchangeModel)
        {
            if (exchangeModel == null)
            {
                return null;
            }

            // The exchange Id becomes the stored primary key.
            return new StoredOrganizationPerson
            {
                Id = exchangeModel.Id,
                Category = exchangeModel.Category,
                Name = exchangeModel.Name,
                Position = exchangeModel.Position,
                ProfilePicture = MediaItemModelMapper.ToOptionalStorageModel(exchangeModel.ProfilePicture)
            };
        }
    }
}
