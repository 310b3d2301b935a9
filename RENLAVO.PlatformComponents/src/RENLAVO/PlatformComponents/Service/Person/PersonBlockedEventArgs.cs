using System;

using RENLAVO.PlatformComponents.Service.Base.Util;

namespace RENLAVO.PlatformComponents.Service.Person
{
    /// <summary>
    /// Data for the event that reports a person being blocked or unblocked.
    /// </summary>
    public sealed class PersonBlockedEventArgs : EventArgs
    {
        /// <summary>
        /// Id of the person that has changed.
        /// </summary>
        public string PersonId { get; }

        /// <summary>
        /// Has the person been blocked.
        /// </summary>
        public bool Blocked { get; }

        /// <summary>
        /// Constructs PersonBlockedEventArgs.
        /// </summary>
        /// <param name="personId">Person that has been blocked.</param>
        /// <param name="blocked">If the person was blocked.</param>
        public PersonBlockedEventArgs(string personId, bool blocked)
        {
            // The id is checked before any property is set, so an instance is never built with an
            // id that Check rejects.
            Check.ArgumentIsValidId(personId, nameof(personId));

            // Both values are get-only, so an instance keeps the person and state it was built
            // with.
            PersonId = personId;
            Blocked = blocked;
        }
    }
}
