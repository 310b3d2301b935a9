using System.Linq;

namespace RENLAVO.PlatformComponents.Service.Base.Util
{
    /// <summary>
    /// SingleUpdated, the counterpart of ChangeSetExtensions.SingleCreated (RENLAVO.PlatformComponents) for updates.
    /// </summary>
    public static class ChangeSetUpdateExtensions
    {
        /// <summary>
        /// The one update of a change set that holds exactly one (else InvalidOperationException).
        /// </summary>
        public static Update<T> SingleUpdated<T>(this ChangeSet<T> changeSet) where T : class
        {
            return changeSet.Updated.Single();
        }
    }
}
