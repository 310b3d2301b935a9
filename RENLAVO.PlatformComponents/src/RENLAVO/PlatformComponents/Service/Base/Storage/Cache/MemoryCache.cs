/*
 * Keeps items by string id in a concurrent dictionary. Entries stay until they are removed or
 * cleared, since nothing expires them.
 */
using System.Collections.Concurrent;
using RENLAVO.PlatformComponents.Service.Base.Util;

namespace RENLAVO.PlatformComponents.Service.Base.Storage.Cache
{
    /// <summary>
    /// A cache held in memory for the life of the process; safe to use from several threads.
    /// </summary>
    public sealed class MemoryCache<T> : ICache<T> where T : class
    {
        private readonly ConcurrentDictionary<string, T> _entries = new ConcurrentDictionary<string, T>();

        public bool TryGet(string id, out T value)
        {
            // A null id is treated as a miss rather than an error, unlike Put.
            if (id == null)
            {
                value = null;
                return false;
            }
            return _entries.TryGetValue(id, out value);
        }

        public void Put(string id, T value)
        {
            Check.ArgumentIsNotNull(id, nameof(id));
            Check.ArgumentIsNotNull(value, nameof(value));
            // The indexer overwrites any existing entry, so the last Put for an id wins.
            _entries[id] = value;
        }

        public void Remove(string id)
        {
            // A null id is ignored, and removing an absent id does nothing.
            if (id != null)
            {
                _entries.TryRemove(id, out _);
            }
        }

        public void Clear()
        {
            _entries.Clear();
        }
    }
}
