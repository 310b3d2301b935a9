/*
 * Times a named span: Start stamps the local begin time and thread, Stop stamps the end time and
 * thread, and Elapsed subtracts them. Unset stamps stay DateTime.MinValue, which HasBegin and
 * HasEnd test.
 */
using System;

namespace de.bravavex.vellania.dd.BaseComponents
{
    public sealed class LogEntry
    {
        public string Name { get; }
        public DateTime Begin { get; private set; }
        public DateTime End { get; private set; }
        public int BeginThreadId { get; private set; }
        public int EndThreadId { get; private set; }
        /// <summary>
        /// Before Stop runs, End is still MinValue, so this comes out negative.
        /// </summary>
        public TimeSpan Elapsed => End - Begin;

        public bool HasBegin => Begin != DateTime.MinValue;
        public bool HasEnd => End != DateTime.MinValue;

        private static int CurrentThreadId => System.Threading.Thread.CurrentThread.ManagedThreadId;
        internal LogEntry(string name)
        {
            Name = name;
        }

        internal void Start()
        {
            Begin = DateTime.Now;
            BeginThreadId = CurrentThreadId;
        }

        internal void Stop()
        {
            End = DateTime.Now;
            EndThreadId = CurrentThreadId;
        }
    }
}
