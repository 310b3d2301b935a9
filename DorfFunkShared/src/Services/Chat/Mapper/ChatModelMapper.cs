/*
 * Converts chats in two directions: from the client exchange model into the stored form, and from
 * the stored form into the immutable service model. In both directions the chat's last message and
 * its participant list are handed to mapper instances passed in at construction. Nested conversion
 * therefore follows whatever those mappers do. Storage keeps the filter status as the integer
 * value of FilterStatus.
 */
using System.Collections.Generic;
using RENLAVO.PlatformComponents.Service.Base.Mapper;
using RENLAVO.PlatformComponents.Service.Base.Util;
using RENLAVO.PlatformComponents.Service.Common.Model;
using DorfFunkShared.Services.Chat.Model;
using DorfFunkShared.Services.Chat.Storage.Model;
using IO.Swagger.Model;
using de.bravavex.vellania.dd.BaseComponents.Extensions;
using JetBrains.Annotations;

namespace DorfFunkShared.Services.Chat.Mapper
{
    public sealed class ChatModelMapper :
        ModelMapperBase<ChatModel, StoredChat, ClientChat>
    {
        [NotNull] private readonly IModelMapper<ParticipantModel, StoredParticipant, ClientChatParticipant>
            _participantMapper;

        [NotNull] private readonly IModelMapper<MessageModel, StoredMessage, ClientChatMessage> _messageMapper;

        public ChatModelMapper(
            [NotNull] IModelMapper<ParticipantModel, StoredParticipant, ClientChatParticipant> participantMapper,
            [NotNull] IModelMapper<MessageModel, StoredMessage, ClientChatMessage> messageMapper)
            : base()
        {
            // Both nested mappers are checked up front, so a missing one fails at construction
            // rather than during the first mapping.
            Check.ArgumentIsNotNull(participantMapper, nameof(participantMapper));
            Check.ArgumentIsNotNull(messageMapper, nameof(messageMapper));

            _participantMapper = participantMapper;
            _messageMapper = messageMapper;
        }

        protected override ChatModel MapToServiceModel(StoredChat storageModel)
        {
            // The stored integer is cast straight back to FilterStatus, so it must hold one of
            // that enum's values, which is what the storage direction writes.
            return new ChatModel(storageModel.Id, (FilterStatus) storageModel.FilterStatus,
                _messageMapper.ToOptionalServiceModel(storageModel.LastMessage), storageModel.UnreadMessageCount,
                _participantMapper.ToServiceModelList(storageModel.Participants)
            );
        }

        protected override StoredChat MapToStorageModel(ClientChat exchangeModel)
        {
            var storedChat = new StoredChat
            {
                Id = exchangeModel.Id,
                FilterStatus = (int) ChatFilterStatusMapper.Default.MapFrom(exchangeModel.FilterStatusEnumValue),
                LastMessage = _messageMapper.ToOptionalStorageModel(exchangeModel.LastMessage),
                UnreadMessageCount = exchangeModel.UnreadMessageCount.GetValueOrDefault()
            };
            // Participants are added to the collection the new StoredChat already holds, rather
            // than being assigned to it.
            storedChat.Participants.AddRange(
                _participantMapper.ToStorageModelList(exchangeModel.ChatParticipants)
            );
            return storedChat;
        }
    }
}
