using System;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace de.bravavex.vellania.dd.BaseComponents
{
    /// <summary>
    /// Ignores repeated calls for the same key until that key's deadline has passed; the first call
    /// runs at once rather than after a delay.
    /// </summary>
    public static class Debouncer
    {
        private static ConcurrentDictionary<String, DateTime>
            deadlines = new ConcurrentDictionary<string, DateTime>();

        /// <summary>
        /// Only required for UI tests to keep debouncer from failing on subsequent requests
        /// after the deadline of the previous request continues to block the debouncing. 
        /// </summary>
        public static void Reset()
        {
            deadlines.Clear();
        }
        
        public static void DebounceCaller(Action action, TimeSpan timeout, [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0, [CallerMemberName] string memberName = "")
        {
            // The key is the last 20 characters of the file path plus the line and member name, so
            // each call site gets its own debounce window.
            var key = string.Format("{0}:{1}[{2}]", sourceFilePath.Substring(Math.Max(0,sourceFilePath.Length - 20)), sourceLineNumber, memberName);
            Debounce(key, action, timeout);
        }
        public static void DebounceCallerHashed(Action action, TimeSpan timeout, [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0, [CallerMemberName] string memberName = "")
        {
            // Hashing gives shorter keys, but string hash codes can vary between process runs, and
            // two different call sites may share a hash.
            var key = (sourceFilePath + sourceLineNumber.ToString() + memberName).GetHashCode().ToString("X");
            Debounce(key, action, timeout);
        }
        
        /// <summary>
        /// Debounce a function by a given timeout. Can be used for callbacks that are triggered in too short a time.
        /// Usage: Use a function as a key. Simple but slightly less refined debouncing can just use a string.
        /// </summary>
        public static void Debounce(string key, Action action, TimeSpan timeout)
        {
            // Reading and then writing is not atomic, so two threads racing on the same key can
            // both run the action.
            var kickstarted = deadlines.TryGetValue(key, out var deadline);
            if (!kickstarted || deadline < DateTime.UtcNow)
            {
                Logger.Trace($"{key} matched:{kickstarted} or deadline expired");
                // The deadline is set before the action runs, so calls made during the action
                // itself are already suppressed.
                var newDeadline = DateTime.UtcNow.Add(timeout);
                deadlines.AddOrUpdate(key, newDeadline, (k, v) => newDeadline);
                action();
            }
            else
            {
                Logger.Trace($"{key} hasn't reached deadline {deadline}");
            }
        }
        
        /// <summary>
        /// Debounce a function by a given timeout. Can be used for callbacks that are triggered in too short a time.
        /// Usage: Use a function as a key. Simple but slightly less refined debouncing can just use a string.
        /// </summary>
        public static async Task DebounceAsync(string key, Func<Task> asyncFunction, TimeSpan timeout)
        {
            var kickstarted = deadlines.TryGetValue(key, out var deadline);
            if (!kickstarted || deadline < DateTime.UtcNow)
            {
                Logger.Trace($"{key} matched:{kickstarted} or deadline expired");
                var newDeadline = DateTime.UtcNow.Add(timeout);
                deadlines.AddOrUpdate(key, newDeadline, (k, v) => newDeadline);
                // A null function or a null task counts as a trigger, starting the window without
                // awaiting anything.
                var task = asyncFunction?.Invoke();
                if (task != null)
                {
                    await task;
                }
            }
            else
            {
                Logger.Trace($"{key} hasn't reached deadline {deadline}");
            }
        }
    }
}
