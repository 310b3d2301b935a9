using System;
using DorfFunkShared.Services.HappeningParticipation.Model;

namespace DorfFunkShared.Services.HappeningParticipation
{
    /// <summary>
    /// A page of a happening's participants was fetched and stored: the page as stored.
    /// </summary>
    public sealed class HappeningParticipantsPageUpdatedEventArgs : EventArgs
    {
        public HappeningParticipantsPageModel UpdatedPage { get; set; }
    }
}
