/*
 * Participant lookups on a stored chat, matching either by the person reference id or by the
 * participant's own id.
 */
namespace DorfFunkShared.Services.Chat.Storage.Model
{
    using System.Linq;

    public static class StoredChatExtensions
    {
        public static bool HasPersonsAsParticipants(this StoredChat chat, string selfPersonId, string partnerPersonId)
        {
            // Copying to an array lets both scans below run over one snapshot.
            StoredParticipant[] participants = chat.Participants.ToArray();
            // Both ids may match the same participant, so equal ids need only one participant.
            return participants.Any(participant => participant.PersonReference.Id == selfPersonId)
                   && participants.Any(participant => participant.PersonReference.Id == partnerPersonId);
        }

        public static bool HasPersonAsParticipant(this StoredChat chat, string personId)
        {
            // Matches on the person reference id, not the participant id.
            return chat.Participants.Any(participant => participant.PersonReference.Id == personId);
        }

        public static bool HasParticipant(this StoredChat chat, string participantId)
        {
            // Matches the participant's own id, unlike the person-based checks above.
            return chat.Participants.Any(participant => participant.Id == participantId);
        }
    }
}
