/*
 * Carries the change set of a convenience store update to OnConveniencesChanged listeners and adds
 * nothing to the generic base event arguments.
 */
using RENLAVO.PlatformComponents.Service.Base;
using RENLAVO.PlatformComponents.Service.Base.Util;
using DorfFunkShared.Services.Convenience.Model;

namespace DorfFunkShared.Services.Convenience
{
    public sealed class ConveniencesChangedEventArgs : ObjectsChangedEventArgs<ConvenienceModel>
    {
        public ConveniencesChangedEventArgs(ChangeSet<ConvenienceModel> changeSet) : base(changeSet)
        {
        }
    }
}
