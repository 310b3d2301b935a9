/*
 * Converts organizations from the stored form to the service model, and from the exchange model to
 * the stored form. Addresses, media items and persons are handed to static mappers that every
 * OrganizationModelMapper shares. In storage, facts are one JSON string: the exchange list is
 * serialized on write and parsed into OrganizationFact objects on read. Tags are stored as enum
 * names and turned back into enum values on read. Both directions return null for a null input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using RENLAVO.PlatformComponents.Service.Base.Mapper;
using RENLAVO.PlatformComponents.Service.Common.Mapper;
using RENLAVO.PlatformComponents.Service.Common.Model;
using RENLAVO.PlatformComponents.Service.Common.Storage.Model;
using DorfFunkShared.Services.Common.Mapper;
using DorfFunkShared.Services.Organization.Exchange.Model;
using DorfFunkShared.Services.Organization.Model;
using DorfFunkShared.Services.Organization.Storage;
using de.bravavex.vellania.dd.BaseComponents;
using de.bravavex.vellania.dd.BaseComponents.Extensions;
using IO.Swagger.Model;

namespace DorfFunkShared.Services.Organization.Mapper
{
    public class OrganizationModelMapper :
        ModelMapperBase<OrganizationModel, StoredOrganization, ClientOrganization>
    {
        /// <summary>
        /// These are static fields, so one instance of each nested mapper serves every call.
        /// </summary>
        private static readonly MediaItemModelMapper MediaItemModelMapper = new MediaItemModelMapper();
        private static readonly AddressModelMapper AddressModelMapper = new AddressModelMapper();
        private static readonly OrganizationPersonModelMapper OrganizationPersonModelMapper = new OrganizationPersonModelMapper();

        protected override OrganizationModel MapToServiceModel(StoredOrganization storageModel)
        {
            if (storageModel == null)
            {
                return null;
            }

            string id = storageModel.Id;
            var address = AddressModelMapper.ToOptionalServiceModel(storageModel.Address);
            string description = storageModel.Description;
            // A null stored list of detail images becomes an empty list, so the model gets a list
            // instead of null. Persons below get the same treatment.
            List<MediaItemModel> detailImages =
                MediaItemModelMapper.ToServiceModelList(storageModel.DetailImages ??
                                                        new List<StoredMediaItem>()).ToList();
            string emailAddress = storageModel.EmailAddress;
            List<OrganizationFact> facts =
                ParseFactsJson(storageModel.Facts);
            string locationDescription = storageModel.LocationDescription;
            MediaItemModel logoImage = MediaItemModelMapper.ToOptionalServiceModel(storageModel.LogoImage);
            string name = storageModel.Name;
            MediaItemModel overviewImage = MediaItemModelMapper.ToOptionalServiceModel(storageModel.OverviewImage);
            string phone = storageModel.Phone;
            string url = storageModel.Url;
            List<OrganizationPersonModel> persons =
                OrganizationPersonModelMapper.ToServiceModelEnumerable(storageModel.OrganizationPersons ??
                                         new List<StoredOrganizationPerson>()).ToList();
            // Unlike persons, a null tag list stays null. Each stored string goes through ToEnum
            // with EMERGENCY_AID as its argument. Distinct then drops repeats, so two stored
            // entries that yield the same enum value end up as one tag.
            List<ClientOrganization.OrganizationTagsEnum> tags = storageModel.Tags
                ?.Select(t => t.ToEnum(ClientOrganization.OrganizationTagsEnum.EMERGENCY_AID)).Distinct().ToList();

            return new OrganizationModel(id, address, description, detailImages,
                emailAddress, facts, locationDescription, logoImage, name,
                overviewImage, phone, url, persons, tags);
        }
        
        /// <summary>
        /// Reads the stored facts JSON into OrganizationFact objects, and Newtonsoft ignores JSON
        /// fields other than Name and Value. A null string yields an empty list. Any exception from
        /// parsing is logged and also yields an empty list, so bad stored JSON does not abort
        /// mapping the organization.
        /// </summary>
        private static List<OrganizationFact> ParseFactsJson(string factsJsonString)
        {
            if (factsJsonString == null)
            {
                return new List<OrganizationFact>();
            }
            try
            {
                return JsonConvert.DeserializeObject<List<OrganizationFact>>(factsJsonString);
            }
            catch (Exception e)
            {
                Logger.Error(e.Message, e);
                return new List<OrganizationFact>();
            }
        }

        protected override StoredOrganization MapToStorageModel(ClientOrganization exchangeModel)
        {
            if (exchangeModel == null)
            {
                return null;
            }

            // Scalar fields copy across one to one. Facts become a JSON string, and the address
            // and images go through their mappers.
            var storageModel = new StoredOrganization
            {
                Id = exchangeModel.Id,
                Address = AddressModelMapper.ToOptionalStorageModel(exchangeModel.Address),
                Description = exchangeModel.Description,
                EmailAddress = exchangeModel.EmailAddress,
                Facts = ParseClientOrganizationFacts(exchangeModel.Facts),
                LocationDescription = exchangeModel.LocationDescription,
                LogoImage = MediaItemModelMapper.ToOptionalStorageModel(exchangeModel.LogoImage),
                Name = exchangeModel.Name,
                OverviewImage = MediaItemModelMapper.ToOptionalStorageModel(exchangeModel.OverviewImage),
                Phone = exchangeModel.Phone,
                Url = exchangeModel.Url
            };

            // Detail images and persons are appended to the collections the new stored object
            // already exposes, not assigned. A null exchange list is swapped for an empty one, so
            // nothing is added.
            MediaItemModelMapper.ToStorageModelEnumerable(exchangeModel.DetailImages ??
                                                          new List<MediaItem>())
                ?.ForEach(m => storageModel.DetailImages.Add(m));
            OrganizationPersonModelMapper.ToStorageModelEnumerable(exchangeModel.Persons ??
                                                                   new List<ClientOrganizationPerson>())
                ?.ForEach(v => storageModel.OrganizationPersons.Add(v));

            // Each tag is stored as its enum name, which is the form MapToServiceModel reads back
            // through ToEnum. A null tag list adds nothing.
            exchangeModel.Tags?.Select(t => t.ToString()).ForEach(storageModel.Tags.Add);

            return storageModel;
        }

        /// <summary>
        /// Serializes the exchange facts into the Facts string. A null list, or a serialization
        /// failure that gets logged, leaves Facts null, which ParseFactsJson later reads as an
        /// empty list.
        /// </summary>
        private static string ParseClientOrganizationFacts(List<ClientOrganizationFact> facts)
        {
            if (facts == null)
            {
                return null;
            }

            try
            {
                return JsonConvert.SerializeObject(facts);
            }
            catch (Exception e)
            {
                Logger.Error(e.Message, e);
                return null;
            }
        }
    }
}
