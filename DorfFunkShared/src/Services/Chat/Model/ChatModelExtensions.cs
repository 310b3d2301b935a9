/*
 * Extension lookups that find a chat participant by person id or pick the first participant who is
 * not the current user.
 */
namespace DorfFunkShared.Services.Chat.Model
{
    using System.Linq;

    public static class ChatModelExtensions
    {
        public static ParticipantModel GetParticipantByPerson(this ChatModel chat, string personId)
        {
            // First throws when no participant matches.
            return chat.Participants.First(participant => participant.PersonReference.PersonId == personId);
        }

        public static ParticipantModel GetPartnerParticipant(this ChatModel chat)
        {
            // Gives null when every participant is the current user.
            return chat.Participants.FirstOrDefault(participant => !participant.PersonReference.IsCurrentUser);
        }
    }
}
