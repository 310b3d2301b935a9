/*
 * Timed regions are recorded as named entries in a locked list. Begin creates, stores and starts
 * an entry, and End stops it and can log it. Region returns an IDisposable that calls End when
 * disposed, so a using block times its body. Names come from the caller's member name or, in the
 * class variants, from a stack walk. Stored entries can be grouped by name into count, sum,
 * average, minimum and maximum, or listed one by one, and written to a TextWriter or logged
 * through Logger. While disabled, entries are neither stored nor timed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;

namespace de.bravavex.vellania.dd.BaseComponents
{
	/// <summary>
	/// A logger for measuring performance in different code regions.
	/// </summary>
	public sealed class PerformanceLogger
	{
		/// <summary>
		/// The name used instead of walking the stack when Default is disabled.
		/// </summary>
		private const string RegionNamePlaceholder = "";

		public static PerformanceLogger Default { get; } = new PerformanceLogger();
		public bool IsEnabled { get; set; } = true;
		public bool LogAfterRegionEnd { get; set; }

		/// <summary>
		/// The reference point for timestamps written in tick format.
		/// </summary>
		private readonly DateTime _start;
		/// <summary>
		/// Every read and write of this list happens under a lock on the list itself, so regions
		/// may begin on several threads.
		/// </summary>
		private readonly IList<LogEntry> _loggingEntries = new List<LogEntry>();

		public PerformanceLogger()
		{
			_start = DateTime.Now;
		}

		public IList<LogEntry> CopyEntries()
		{
			lock (_loggingEntries)
			{
				return new List<LogEntry>(_loggingEntries);
			}
		}

		public void Clear()
		{
			lock (_loggingEntries)
			{
				_loggingEntries.Clear();
			}
		}

		public IDisposable Region([CallerMemberName] string name = null)
		{
			// ReSharper disable once ExplicitCallerInfoArgument
			return new DisposableLogEntry(this, Begin(name));
		}

		public IDisposable RegionWithClass()
		{
			return RegionWithClass(1);
		}

		/// <summary>
		/// Adding one to skipFrames also skips this method; callers pass 1 to skip themselves, so
		/// frame 0 is the method that opened the region, giving a name such as Class.Member.
		/// </summary>
		private IDisposable RegionWithClass(int skipFrames)
		{
			var name = Default.IsEnabled ? 
				GetClassAndMemberNameOfLastFrame(new StackTrace(skipFrames + 1, fNeedFileInfo: false)) : RegionNamePlaceholder;
			// ReSharper disable once ExplicitCallerInfoArgument
			return Region(name);
		}

		public static IDisposable LogRegion([CallerMemberName] string name = null)
		{
			return Default.Region(name);
		}

		private static string GetClassAndMemberNameOfLastFrame(StackTrace stackTrace)
		{
			var method = stackTrace.GetFrame(0).GetMethod();
			var className = method.DeclaringType.Name;
			var memberName = method.Name;
			return className + "." + memberName;
		}

		public static IDisposable LogRegionWithClass()
		{
			return Default.RegionWithClass(1);
		}

		/// <summary>
		/// Returns the new log entry in the started state if the logger is enabled.
		/// Returns a new created log entry in the created state if the logger is not enabled.
		/// </summary>
		public LogEntry Begin(string name)
		{
			if (name == null) throw new ArgumentNullException(nameof(name));

			var entry = new LogEntry(name);
			// While disabled, the entry is returned neither stored nor started, and End leaves it
			// untouched as long as the logger stays disabled.
			if (IsEnabled)
			{
				lock (_loggingEntries)
				{
					_loggingEntries.Add(entry);
				}

				entry.Start();
			}

			return entry;
		}

		public void End(LogEntry logEntry)
		{
			if (logEntry == null) throw new ArgumentNullException(nameof(logEntry));

			if (IsEnabled)
			{
				logEntry.Stop();
				// Writes the entry through Logger.Info, which is why the Logger constructor turns
				// this flag off while it is being created.
				if (LogAfterRegionEnd)
				{
					LogEntry(logEntry);
				}
			}
		}

		/// <summary>
		/// Produces either the ticks elapsed since this logger was created or the wall-clock time
		/// with seven fractional digits.
		/// </summary>
		private string Format(DateTime dateTime, bool asTicks)
		{
			if (asTicks)
			{
				return (dateTime - _start).Ticks.ToString();
			}

			return dateTime.ToString("H:mm:ss.fffffff");

		}

		private static string Format(TimeSpan timeSpan, bool asTicks)
		{
			if (asTicks)
			{
				return timeSpan.Ticks.ToString();
			}

			return timeSpan.ToString();
		}

		private void LogEntry(LogEntry entry)
		{
			Logger.Info(
				entry.Name + "  " +
				entry.BeginThreadId + "  " +
				Format(entry.Begin, false) + "  " +
				entry.EndThreadId + "  " +
				Format(entry.End, false) + "  " +
				Format(entry.Elapsed, false));
		}
        
		private static (string name, int count, TimeSpan sum, TimeSpan avg, TimeSpan min, TimeSpan max) GroupStatistic(IGrouping<string, LogEntry> grouping)
		{
			var count = grouping.Count();
			var sum = grouping.Aggregate(TimeSpan.Zero, (timeSpan, entry) => timeSpan + entry.Elapsed);
			var min = grouping.Min(entry => entry.Elapsed);
			var max = grouping.Max(entry => entry.Elapsed);
			// Rounds to the nearest tick, with ties going to the even value: a sum of 10 ticks
			// over 4 entries gives 2.5 and an average of 2. Count is at least 1 because GroupBy
			// yields no empty groups.
			var avg = TimeSpan.FromTicks((long)Math.Round(sum.Ticks / (double)count));
			return (grouping.Key, count, sum, avg, min, max);
		}

		private static TimeSpan OrderKey((string name, int count, TimeSpan sum, TimeSpan avg, TimeSpan min, TimeSpan max) entry)
		{
			return entry.sum;
		}

		public void WriteSummaryTo(TextWriter writer, bool asTicks = true)
		{
			lock (_loggingEntries)
			{
				writer.WriteLine("Name\tCount\tSum\tAverage\tMin\tMax");
				// Groups are ordered by total time, largest first.
				foreach (var (name, count, sum, avg, min, max) in
					_loggingEntries.GroupBy(entry => entry.Name).Select(GroupStatistic)
						.OrderByDescending(OrderKey))
				{
					writer.WriteLine($"{name}\t{count}\t{Format(sum, asTicks)}\t{Format(avg, asTicks)}\t{Format(min, asTicks)}\t{Format(max, asTicks)}");
				}
			}
		}

		public void LogSummary(bool asTicks)
		{
			using (var writer = new StringWriter())
			{
				writer.WriteLine("Summary:");
				WriteSummaryTo(writer, asTicks);
				// AlwaysInfo passes any threshold below ALWAYSINFO, unlike the per-region lines,
				// which are logged at INFO.
				Logger.AlwaysInfo(writer.ToString());
			}
		}

		public void WriteDetailsTo(TextWriter writer, bool asTicks = true)
		{
			lock (_loggingEntries)
			{
				writer.WriteLine("Name\tBeginThreadId\tBegin\tEndThreadId\tEnd\tElapsed");
				foreach (var entry in _loggingEntries)
				{
					writer.WriteLine(entry.Name + "\t" +
									 entry.BeginThreadId + "\t" +
									 Format(entry.Begin, asTicks) + "\t" +
									 entry.EndThreadId + "\t" +
									 Format(entry.End, asTicks) + "\t" +
									 Format(entry.Elapsed, asTicks));
				}
			}
		}

		public void LogDetails(bool asTicks)
		{
			using (var writer = new StringWriter())
			{
				writer.WriteLine("Details:");
				WriteDetailsTo(writer, asTicks);
				Logger.AlwaysInfo(writer.ToString());
			}
		}
	}

	/// <summary>
	/// Pairs an entry with the logger that began it, so that disposing ends the entry on that same
	/// logger.
	/// </summary>
	internal sealed class DisposableLogEntry : IDisposable
	{
		private readonly PerformanceLogger _performanceLogger;
		private readonly LogEntry _logEntry;

		internal DisposableLogEntry(PerformanceLogger performanceLogger, LogEntry logEntry)
		{
			_performanceLogger = performanceLogger;
			_logEntry = logEntry;
		}

		public void Dispose()
		{
			_performanceLogger.End(_logEntry);
		}
	}
}
