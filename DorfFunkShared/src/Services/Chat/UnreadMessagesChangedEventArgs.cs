using System;

using RENLAVO.PlatformComponents.Service.Base.Util;

namespace DorfFunkShared.Services.Chat
{
	/// <summary>
	/// Describe the changes in a chats unread message count.
	/// </summary>
	public sealed class UnreadMessagesChangedEventArgs : EventArgs
	{
		#region Properties and Indexer

		/// <summary>
		/// Gets the old count of unread messages.
		/// </summary>
		/// <value>
		/// An <see cref="Int64"/> value greater than or equal to 0 (zero).
		/// </value>
		public long OldUnreadMessageCount { get; }

		/// <summary>
		/// Gets the new count of unread messages.
		/// </summary>
		/// <value>
		/// An <see cref="Int64"/> value greater than or equal to 0 (zero).
		/// </value>
		public long NewUnreadMessageCount { get; }

		/// <summary>
		/// Returns a <see cref="Boolean"/> value indicating if the chat has at least 1 unread message.
		/// </summary>
		/// <value>
		/// <c>true</c> if the chat has at least 1 unread message; otherwise <c>false</c>.
		/// </value>
		public bool HasUnreadMessages
		{
			// Only the new count matters here, so a change from 3 to 0 reports false and a change
			// from 0 to 2 reports true.
			get { return (NewUnreadMessageCount > 0); }
		}

		#endregion

		#region (De)Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="UnreadMessagesChangedEventArgs"/> class.
		/// </summary>
		/// <param name="oldUnreadMessageCount">The old count of unread messages.</param>
		/// <param name="newUnreadMessageCount">The new count of unread messages.</param>
		/// <exception cref="ArgumentOutOfRangeException">The parameter <paramref name="oldUnreadMessageCount"/> or <paramref name="newUnreadMessageCount"/> is negative.</exception>
		public UnreadMessagesChangedEventArgs(long oldUnreadMessageCount, long newUnreadMessageCount)
		{
			// Both counts are checked before either property is set, so an instance never holds a
			// negative count and HasUnreadMessages only needs to test for a value above zero.
			Check.ArgumentIsNonNegative(oldUnreadMessageCount, "oldUnreadMessageCount");
			Check.ArgumentIsNonNegative(newUnreadMessageCount, "newUnreadMessageCount");

			OldUnreadMessageCount = oldUnreadMessageCount;
			NewUnreadMessageCount = newUnreadMessageCount;
		}

		#endregion
	}
}
