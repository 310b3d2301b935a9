using System;
using System.Collections.Generic;
using System.Linq;

using RENLAVO.PlatformComponents.Service.Base.Mapper;
using RENLAVO.PlatformComponents.Service.Base.Storage;
using RENLAVO.PlatformComponents.Service.Base.Util;

using DorfFunkShared.Services.Chat.Model;
using DorfFunkShared.Services.Chat.Storage.Comparer;
using DorfFunkShared.Services.Chat.Storage.Model;

using Realms;

namespace DorfFunkShared.Services.Chat.Storage
{
	/// <summary>
	/// Represents a stored <see cref="ChatModel"/> object collection within a <see cref="Realm"/> persistent database.
	/// </summary>
	/// <seealso cref="RealmRepository{StoredChat, ChatModel}" />
	internal sealed class ChatRealmRepository : RealmRepository<StoredChat, ChatModel>
	{
		/// <summary>
		/// Instantiates a new <see cref="ChatRealmRepository"/> object using the specified <see cref="IStorageToServiceMapper{ServiceClassObject, StorageClassObject}"/> object.
		/// </summary>
		/// <param name="mapper">The <see cref="IStorageToServiceMapper{ServiceClassObject, StorageClassObject}"/> used to map stored data.</param>
		/// <exception cref="ArgumentNullException">The parameter is <c>null</c>.</exception>
		public ChatRealmRepository(IStorageToServiceMapper<ChatModel, StoredChat> mapper) : base(mapper, new StoredChatEqualityComparer())
		{
		}

		/// <summary>
		/// Adds or updates the specified object within the specified <see cref="Realm"/> object.
		/// </summary>
		/// <param name="realm">The <see cref="Realm"/> the object should be added or updated within.</param>
		/// <param name="realmObject">The object to add or update.</param>
		/// <returns>A <see cref="StoredChat"/> object representing the modified object.</returns>
		protected override StoredChat AddObject(Realm realm, StoredChat realmObject)
		{
			Check.ArgumentIsNotNull(realm, "realm");
			Check.ArgumentIsNotNull(realmObject, "realmObject");

			return realm.Add(realmObject, update: true);
		}

		/// <summary>
		/// Updates the old object with new object property values within the the specified <see cref="Realm"/> object.
		/// </summary>
		/// <param name="realm">The <see cref="Realm"/> the object should be upated within.</param>
		/// <param name="oldRealmObject">The old object to update.</param>
		/// <param name="newRealmObject">The new object who's property values should be applied to the old object.</param>
		/// <returns>A <see cref="StoredChat"/> object representing the modified object.</returns>
		protected override StoredChat UpdateObject(Realm realm, StoredChat oldRealmObject, StoredChat newRealmObject)
		{
			// The incoming object's received time is overwritten with the stored one before the
			// base update, so re-saving a chat keeps the time it was first received.
			newRealmObject.ReceivedTimestamp = oldRealmObject.ReceivedTimestamp;

			return base.UpdateObject(realm, oldRealmObject, newRealmObject);
		}

		/// <summary>
		/// Removes the specified object from the specified <see cref="Realm"/> object.
		/// </summary>
		/// <param name="realm">The <see cref="Realm"/> the object should be removed from.</param>
		/// <param name="realmObject">The object to remove.</param>
		protected override void RemoveObject(Realm realm, StoredChat realmObject)
		{
			String chatId = realmObject.Id;

			// The query is copied to an array before any removal, so the loop never walks a live
			// Realm result while it shrinks.
			foreach (StoredMessage message in realm.All<StoredMessage>().Where(message => message.ChatId == chatId).ToArray())
			{
				realm.Remove(message);
			}

			// The participant list is snapshotted because removing entries while the chat still
			// holds the live list would change the collection being iterated.
			foreach (StoredParticipant participant in realmObject.Participants.ToArray())
			{
				// A backlink count of 1 means only this chat still refers to the participant.
				// Shared participants are left in place because another chat still lists them.
				if (participant.BacklinksCount == 1)
				{
					realm.Remove(participant);
				}
			}

			// The chat itself is removed last, because the participant backlink counts above still
			// include it and the loop needs the chat's Id and Participants to remain readable.
			base.RemoveObject(realm, realmObject);
		}
	}
}
