/*
 * Pairs the two client-side filter values with the service FilterStatus values in one shared
 * mapper instance, which chat mapping uses to translate a chat's filter status.
 */
using RENLAVO.PlatformComponents.Service.Base.Mapper;
using RENLAVO.PlatformComponents.Service.Common.Model;
using static IO.Swagger.Model.ClientChat;
using JetBrains.Annotations;

namespace DorfFunkShared.Services.Chat.Mapper
{
    internal sealed class ChatFilterStatusMapper :
        EnumMapper<FilterStatusEnum, FilterStatus>
    {
        [NotNull] public static readonly EnumMapper<FilterStatusEnum, FilterStatus> Default =
            new ChatFilterStatusMapper {{FilterStatusEnum.BLOCKED, FilterStatus.Blocked}, {FilterStatusEnum.FLAGGED, FilterStatus.Flagged}};

    }
}
