using System;
using System.Linq;
using de.bravavex.vellania.dd.BaseComponents;
using RENLAVO.PlatformComponents.Service;

namespace RENLAVO.PlatformComponents.RestEventQueueing
{
    /// <summary>
    /// Hands out temporary ids for entities created offline and records the real ids the server
    /// returns for them (as <see cref="TemporaryIdPair"/> in the database). The event queue passes
    /// it as <see cref="IRealIdResolver"/> to every event before sending it.
    /// A temporary id is "tmp-" + the kind + "-" + a new Guid, e.g. "tmp-Post-3f2c...".
    /// </summary>
    public class TemporaryIdManager : IRealIdResolver
    {
        private const string TemporaryIdPrefix = "tmp-";

        private static TemporaryIdManager _instance;

        public static TemporaryIdManager Instance => _instance ?? (_instance = new TemporaryIdManager());

        private TemporaryIdManager()
        {
        }

        /// <summary>
        /// The prefix every temporary id of the kind starts with. Default and OnlyTemporaryId give
        /// the prefix shared by all temporary ids.
        /// </summary>
        public string GetPrefixForTemporaryIdType(TemporaryIdType type)
        {
            switch (type)
            {
                case TemporaryIdType.Default:
                case TemporaryIdType.OnlyTemporaryId:
                    return TemporaryIdPrefix;
                default:
                    return TemporaryIdPrefix + type + "-";
            }
        }

        /// <summary>
        /// A new temporary id of the kind.
        /// </summary>
        public string GetTemporaryIdForType(TemporaryIdType type)
        {
            return GetPrefixForTemporaryIdType(type) + Guid.NewGuid().ToString("N");
        }

        /// <summary>
        /// Whether the id is a temporary one (null is not).
        /// </summary>
        public bool IsTemporaryId(string id)
        {
            return id != null && id.StartsWith(TemporaryIdPrefix, StringComparison.Ordinal);
        }

        /// <summary>
        /// Records the real id for a temporary id; a later call for the same temporary id replaces
        /// it. Null ids are ignored.
        /// </summary>
        public void AddRealIdForTemporaryId(string temporaryId, string realId)
        {
            if (temporaryId == null || realId == null)
            {
                Logger.Warn("[TemporaryIdManager.AddRealIdForTemporaryId] ignoring pair " + temporaryId + " -> " + realId);
                return;
            }

            var realm = BaseDBInstance.RealmInstance;
            realm.Write(() => realm.Add(new TemporaryIdPair { TemporaryId = temporaryId, RealId = realId }, update: true));
            Logger.Debug("[TemporaryIdManager] " + temporaryId + " -> " + realId);
        }

        /// <summary>
        /// The real id recorded for the temporary id, or null when there is none (yet).
        /// </summary>
        public string GetRealIdForTemporaryId(string temporaryId)
        {
            if (temporaryId == null) return null;

            return BaseDBInstance.RealmInstance.Find<TemporaryIdPair>(temporaryId)?.RealId;
        }

        /// <summary>
        /// Forgets all recorded pairs (e.g. on logout, together with the queue).
        /// </summary>
        public void Clear()
        {
            var realm = BaseDBInstance.RealmInstance;
            realm.Write(() => realm.RemoveAll<TemporaryIdPair>());
        }
    }
}
