using System;

using RENLAVO.PlatformComponents.Service.Base.Util;

using DorfFunkShared.Services.Chat.Model;

namespace DorfFunkShared.Services.Chat
{
	/// <summary>
	/// Describe the changes in a chat's collection of participants.
	/// </summary>
	public sealed class ParticipantsChangedEventArgs : ChatObjectsChangedEventArgs<ParticipantModel>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ParticipantsChangedEventArgs"/> class for the specified chat with the specified change set.
		/// </summary>
		/// <param name="chatId">The unique ID of the chat for which the property has changed.</param>
		/// <param name="changeSet">The change set describing the changes.</param>
		/// <exception cref="ArgumentNullException">The parameter <paramref name="chatId"/> is <c>null</c>.</exception>
		/// <seealso cref="DD.PlatformComponents.Service.Base.Util.ChangeSet{ChatObject}"/>
		public ParticipantsChangedEventArgs(string chatId, ChangeSet<ParticipantModel> changeSet) : base(chatId, changeSet)
		{
		}
	}
}
