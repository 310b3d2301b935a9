/*
 * Tests the BaseComponents helpers, one class each. Logger severity filtering and
 * PerformanceLogger regions are read back through an NLog MemoryTarget. Other classes cover
 * conversions between UTC milliseconds and dates, German relative day and elapsed-time texts, the
 * single change notice that BatchObservableCollection raises for AddRange, and Debouncer's per-key
 * deadlines. The logger tests share the static Logger singleton, so they run in the Logger
 * collection.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using de.bravavex.vellania.dd.BaseComponents;
using NLog;
using NLog.Targets;
using Xunit;
using LogLevel = de.bravavex.vellania.dd.BaseComponents.LogLevel;
using Logger = de.bravavex.vellania.dd.BaseComponents.Logger;

namespace Tests
{
    [Collection("Logger")]
    public class LoggerTests
    {
        /// <summary>
        /// Hooks an in-memory NLog target into the current logging configuration for all levels, so
        /// a test can read back what was written as "Level|message" lines.
        /// </summary>
        private static MemoryTarget Capture()
        {
            // Reading Logger.Instance first means the logger exists before
            // LogManager.Configuration is fetched and extended.
            var instance = Logger.Instance;
            var memory = new MemoryTarget { Layout = "${level}|${message}" };
            var config = LogManager.Configuration;
            config.AddRuleForAllLevels(memory);
            // Reassigning the configuration makes NLog apply the rule that was just added.
            LogManager.Configuration = config;
            return memory;
        }

        [Fact]
        public void WritesFromTheMinimalSeverityOn()
        {
            var memory = Capture();
            Logger.Instance.minimalSeverityToLog = LogLevel.WARN;
            try
            {
                // With WARN as the threshold, Info is dropped while Warn and Error pass;
                // AlwaysInfo is written at Info level whatever the threshold.
                Logger.Info("info dropped");
                Logger.Warn("warn kept");
                // The layout holds only level and message, so the exception does not appear in the
                // captured line.
                Logger.Error("error kept", new InvalidOperationException("boom"));
                Logger.AlwaysInfo("always kept");
                Logger.Instance.minimalSeverityToLog = LogLevel.TRACE;
                Logger.Trace("trace kept");
                Logger.Debug("debug kept");
                // Flushing first makes sure buffered writes have reached the memory target before
                // it is read.
                LogManager.Flush();

                // Only this test's lines: the app's pages of earlier tests may still be logging.
                Assert.Equal(new[] { "Warn|warn kept", "Error|error kept", "Info|always kept", "Trace|trace kept", "Debug|debug kept" },
                    memory.Logs.Where(line => new[] { " kept", " dropped" }.Any(line.EndsWith)).ToArray());
            }
            finally
            {
                // The logger is a shared singleton, so the threshold is put back even when an
                // assertion fails.
                Logger.Instance.minimalSeverityToLog = LogLevel.TRACE;
            }
        }

        [Fact]
        public void PerformanceRegionsAreTimedSummedAndLoggedAfterTheirEnd()
        {
            var memory = Capture();
            // LogAfterRegionEnd makes each finished region write an Info line that starts with its
            // name.
            var performance = new PerformanceLogger { LogAfterRegionEnd = true };
            using (performance.Region("load"))
            {
            }
            using (performance.Region("load"))
            {
            }
            // Regions opened while disabled are not recorded, so only the two "load" entries
            // count.
            performance.IsEnabled = false;
            using (performance.Region("skipped"))
            {
            }
            LogManager.Flush();

            var entries = performance.CopyEntries();
            Assert.Equal(2, entries.Count);
            Assert.All(entries, e => Assert.True(e.HasBegin && e.HasEnd && e.Elapsed >= TimeSpan.Zero));
            var summary = new StringWriter();
            performance.WriteSummaryTo(summary);
            // Empty entries are dropped, so the header is row 0 and one summary row per region
            // name follows.
            var rows = summary.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal("Name\tCount\tSum\tAverage\tMin\tMax", rows[0]);
            Assert.StartsWith("load\t2\t", rows[1]);
            // Each finished "load" region logged one line, with two spaces after the name.
            Assert.Equal(2, memory.Logs.Count(l => l.StartsWith("Info|load  ")));
        }
    }

    public class DateTimeUtilsTests
    {
        [Fact]
        public void ConvertsBetweenUtcMillisAndDates()
        {
            // 2021-03-04 05:06:07 UTC is 1614834367000 ms since the Unix epoch. The local forms
            // depend on the machine's time zone, so they are compared with ToLocalTime and not
            // with fixed texts.
            var utc = new DateTime(2021, 3, 4, 5, 6, 7, DateTimeKind.Utc);
            Assert.Equal(1614834367000L, utc.toUtcMillis());
            Assert.Equal(utc, 1614834367000L.toDateTimeUtc());
            Assert.Equal(utc.ToLocalTime(), 1614834367000L.toDateTimeLocal());
            Assert.Equal(utc.ToLocalTime().ToString("dd.MM.yy, HH:mm"), 1614834367000L.toDDDateTimeLocalFormattedString());
        }

        [Fact]
        public void NamesDaysRelativeToTodayPerPage()
        {
            // The page decides the naming. Open deliveries name today and the next two days, my
            // deliveries name past days, and archived deliveries end in the plain "dd.MM." date.
            var now = DateTime.Now;
            Assert.Equal("Heute", now.GetNamedDateStringRelativeToDate(SourcePageIs.OpenDeliveries));
            Assert.Equal("Morgen", now.AddDays(1).GetNamedDateStringRelativeToDate(SourcePageIs.OpenDeliveries));
            Assert.Equal("Übermorgen", now.AddDays(2).GetNamedDateStringRelativeToDate(SourcePageIs.OpenDeliveries));
            Assert.Equal("Gestern", now.AddDays(-1).GetNamedDateStringRelativeToDate(SourcePageIs.MyDeliveries));
            Assert.Equal("Vor 2 Tagen", now.AddDays(-2).GetNamedDateStringRelativeToDate(SourcePageIs.MyDeliveries));
            Assert.NotEqual("Gestern", now.AddDays(-1).GetNamedDateStringRelativeToDate(SourcePageIs.OpenDeliveries));
            Assert.EndsWith(now.ToString("dd.MM."), now.GetNamedDateStringRelativeToDate(SourcePageIs.ArchivedDeliveries));
        }

        [Fact]
        public void ReadsElapsedTimeInGerman()
        {
            // A fixed noon reference keeps the results independent of the clock. 20 hours earlier
            // is 16:00 on the previous day, which gives "gestern".
            var now = new DateTime(2021, 6, 15, 12, 0, 0, DateTimeKind.Local);
            Assert.Equal("gerade", now.AddSeconds(-30).GetAsReadableElapsedTimeTo(now));
            // A time five minutes in the future also reads as "gerade".
            Assert.Equal("gerade", now.AddMinutes(5).GetAsReadableElapsedTimeTo(now));
            Assert.Equal("vor 1 Minute", now.AddMinutes(-1).GetAsReadableElapsedTimeTo(now));
            Assert.Equal("vor 3 Stunden", now.AddHours(-3).GetAsReadableElapsedTimeTo(now));
            Assert.StartsWith("gestern, ", now.AddHours(-20).GetAsReadableElapsedTimeTo(now));
            Assert.Equal("vor 3 Tagen", now.AddDays(-3).GetAsReadableElapsedTimeTo(now));
            // 20 days as 2 weeks, 100 days as 3 months and 800 days as 2 years fit counts rounded
            // down to whole units.
            Assert.Equal("vor 2 Wochen", now.AddDays(-20).GetAsReadableElapsedTimeTo(now));
            Assert.Equal("vor 3 Monaten", now.AddDays(-100).GetAsReadableElapsedTimeTo(now));
            Assert.Equal("vor 2 Jahren", now.AddDays(-800).GetAsReadableElapsedTimeTo(now));
        }
    }

    public class BatchObservableCollectionTests
    {
        [Fact]
        public void RaisesOneNoticeForARangeOfChanges()
        {
            var collection = new BatchObservableCollection<int> { 1, 2 };
            var changes = new List<NotifyCollectionChangedEventArgs>();
            // Subscribed after the initializer, so the two starting adds are not recorded.
            collection.CollectionChanged += (s, e) => changes.Add(e);

            collection.AddRange(new[] { 3, 4, 5 });

            Assert.Equal(new[] { 1, 2, 3, 4, 5 }, collection);
            var add = Assert.Single(changes);
            Assert.Equal(NotifyCollectionChangedAction.Add, add.Action);
            Assert.Equal(3, add.NewItems.Count);
            // The new items start at index 2, right after the two existing ones.
            Assert.Equal(2, add.NewStartingIndex);
        }
    }

    // BaseUITests reset the same static Debouncer, so these run in their collection.
    [Collection("Device")]
    public class DebouncerTests
    {
        [Fact]
        public async Task RunsOncePerKeyUntilTheDeadlinePasses()
        {
            Debouncer.Reset();
            var runs = 0;
            // The first call for a key runs at once and a repeat within 200 ms is skipped, while
            // another key runs on its own, giving 2.
            Debouncer.Debounce("key", () => runs++, TimeSpan.FromMilliseconds(200));
            Debouncer.Debounce("key", () => runs++, TimeSpan.FromMilliseconds(200));
            Debouncer.Debounce("other", () => runs++, TimeSpan.FromMilliseconds(200));
            Assert.Equal(2, runs);

            // After 300 ms the 200 ms deadline of "key" has passed, so the next call runs; the
            // call after it falls inside its new one-second deadline and is skipped, giving 3.
            await Task.Delay(300);
            await Debouncer.DebounceAsync("key", () => { runs++; return Task.CompletedTask; }, TimeSpan.FromSeconds(1));
            await Debouncer.DebounceAsync("key", () => { runs++; return Task.CompletedTask; }, TimeSpan.FromSeconds(1));
            Assert.Equal(3, runs);
        }
    }
}
