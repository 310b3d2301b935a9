/*
 * Converts single chat participants between client, stored and service forms. The participant's
 * person goes to a person-reference mapper passed in at construction. Received and read timestamps
 * are optional on every side: a missing value stays null in both directions, and present values
 * are converted through DateTimeUtils.
 */
using System;
using RENLAVO.PlatformComponents.Service.Base.Mapper;
using RENLAVO.PlatformComponents.Service.Base.Util;
using RENLAVO.PlatformComponents.Service.Person.Model;
using RENLAVO.PlatformComponents.Service.Person.Storage.Model;
using DorfFunkShared.Services.Chat.Model;
using DorfFunkShared.Services.Chat.Storage.Model;
using IO.Swagger.Model;
using de.bravavex.vellania.dd.BaseComponents;
using JetBrains.Annotations;

namespace DorfFunkShared.Services.Chat.Mapper
{
    public sealed class ParticipantModelMapper :
        ModelMapperBase<ParticipantModel, StoredParticipant, ClientChatParticipant>
    {
        [NotNull] private readonly IModelMapper<PersonReferenceModel, StoredPersonReference,
            IO.Swagger.Model.ClientPersonReference> _personReferenceMapper;

        public ParticipantModelMapper(
            [NotNull] IModelMapper<PersonReferenceModel, StoredPersonReference, IO.Swagger.Model.ClientPersonReference>
                personReferenceMapper)
            : base()
        {
            Check.ArgumentIsNotNull(personReferenceMapper, nameof(personReferenceMapper));

            _personReferenceMapper = personReferenceMapper;
        }

        protected override ParticipantModel MapToServiceModel(StoredParticipant storageModel)
        {
            // Stored offsets become DateTime values through DateTimeUtils.ToDateTimeLocal and then
            // ToLocalTime. ToLocalTime returns a Local-kind value unchanged and treats any other
            // kind as UTC before shifting it to the machine's zone. The casts on null give each
            // conditional one nullable type, which it needs in order to compile.
            return new ParticipantModel(
                storageModel.Id,
                _personReferenceMapper.ToServiceModel(storageModel.PersonReference),
                storageModel.ReceivedTimestamp.HasValue
                    ? DateTimeUtils.ToDateTimeLocal(storageModel.ReceivedTimestamp.Value).ToLocalTime()
                    : (DateTime?) null,
                storageModel.ReadTimestamp.HasValue
                    ? DateTimeUtils.ToDateTimeLocal(storageModel.ReadTimestamp.Value).ToLocalTime()
                    : (DateTime?) null);
        }

        protected override StoredParticipant MapToStorageModel(ClientChatParticipant exchangeModel)
        {
            // Client times go the other way through DateTimeUtils.toDateTimeLocal and are widened
            // to DateTimeOffset?, so a null received or read time stays null in storage.
            return new StoredParticipant
            {
                Id = exchangeModel.Id,
                PersonReference = _personReferenceMapper.ToStorageModel(exchangeModel.Person),
                ReceivedTimestamp = exchangeModel.ReceivedTime.HasValue
                    ? (DateTimeOffset?) DateTimeUtils.toDateTimeLocal(exchangeModel.ReceivedTime.Value)
                    : null,
                ReadTimestamp = exchangeModel.ReadTime.HasValue
                    ? (DateTimeOffset?) DateTimeUtils.toDateTimeLocal(exchangeModel.ReadTime.Value)
                    : null,
            };
        }
    }
}
