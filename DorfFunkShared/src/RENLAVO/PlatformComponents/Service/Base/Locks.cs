using System.Collections.Generic;

namespace RENLAVO.PlatformComponents.Service.Base
{
    /// <summary>
    /// A set of named, non-blocking locks: Lock takes a name only when nobody holds it, so a
    /// second refresh of the same thing is skipped instead of run twice. The empty name stands for
    /// "everything".
    /// </summary>
    public sealed class Locks
    {
        private readonly HashSet<string> _held = new HashSet<string>();

        /// <summary>
        /// Takes the lock of the name; false when it is held already.
        /// </summary>
        public bool Lock(string name = "")
        {
            lock (_held)
            {
                return _held.Add(name ?? "");
            }
        }

        /// <summary>
        /// Releases the lock of the name (a name not held is ignored).
        /// </summary>
        public void Unlock(string name = "")
        {
            lock (_held)
            {
                _held.Remove(name ?? "");
            }
        }

        /// <summary>
        /// Whether the lock of the name is held.
        /// </summary>
        public bool IsLocked(string name = "")
        {
            lock (_held)
            {
                return _held.Contains(name ?? "");
            }
        }
    }
}
