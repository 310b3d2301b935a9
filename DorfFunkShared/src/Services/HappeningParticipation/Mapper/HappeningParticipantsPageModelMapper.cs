/*
 * Converts a page of happening participants between three shapes: a client page from the API
 * becomes a Realm storage record, and a storage record becomes the immutable service model. In
 * both directions this class copies only the page fields and hands the participant list to the
 * injected person-reference mapper, which converts each entry. The stored page is thus the middle
 * step between client data and the service model.
 */
using System.Collections.Generic;
using System.Linq;
using RENLAVO.PlatformComponents.Service.Base.Mapper;
using RENLAVO.PlatformComponents.Service.Base.Util;
using RENLAVO.PlatformComponents.Service.Person.Model;
using RENLAVO.PlatformComponents.Service.Person.Storage.Model;
using de.bravavex.vellania.dd.BaseComponents.Extensions;
using DorfFunkShared.Services.HappeningParticipation.Exchange;
using DorfFunkShared.Services.HappeningParticipation.Model;
using DorfFunkShared.Services.HappeningParticipation.Storage;
using IO.Swagger.Model;

namespace DorfFunkShared.Services.HappeningParticipation.Mapper
{
    public sealed class HappeningParticipantsPageModelMapper :
        ModelMapperBase<HappeningParticipantsPageModel, StoredHappeningParticipantsPage, ClientHappeningParticipantsPage>
    {
        /// <summary>
        /// Converts every participant entry in both directions; the constructor rejects null so a
        /// missing mapper fails at construction instead of at the first mapping.
        /// </summary>
        private readonly IModelMapper<PersonReferenceModel, StoredPersonReference, ClientPersonReference>
            _personReferenceMapper;

        public HappeningParticipantsPageModelMapper(
            IModelMapper<PersonReferenceModel, StoredPersonReference, ClientPersonReference> personReferenceMapper)
        {
            Check.ArgumentIsNotNull(personReferenceMapper, nameof(personReferenceMapper));

            _personReferenceMapper = personReferenceMapper;
        }

        protected override HappeningParticipantsPageModel MapToServiceModel(StoredHappeningParticipantsPage storageModel)
        {
            // The model's constructor rejects a null or empty HappeningId, so a stored page
            // without one fails here rather than producing a model.
            return new HappeningParticipantsPageModel(storageModel.Id,
                storageModel.HappeningId,
                _personReferenceMapper.ToServiceModelList(storageModel.Participants),
                storageModel.IsLast,
                storageModel.PageNumber,
                storageModel.Count);
        }

        protected override StoredHappeningParticipantsPage MapToStorageModel(ClientHappeningParticipantsPage exchangeModel)
        {
            // A missing page number or element count is stored as 0; for example Number null gives
            // PageNumber 0, so after storing, a real 0 cannot be told apart from an absent value.
            var result = new StoredHappeningParticipantsPage
            {
                Id = exchangeModel.Id,
                HappeningId = exchangeModel.HappeningId,
                IsLast = exchangeModel.Last,
                PageNumber = exchangeModel.Number.GetValueOrDefault(),
                Count = exchangeModel.NumberOfElements.GetValueOrDefault()
            };
            // Participants has no setter, so the converted entries are appended to the list the
            // new record already holds.
            result.Participants.AddRange(_personReferenceMapper.ToStorageModelEnumerable(exchangeModel.Content));

            return result;
        }
    }
}
