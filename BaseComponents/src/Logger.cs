/*
 * A lazily created singleton wraps NLog. On first use it builds a configuration that sends every
 * level to a buffered file in the temp folder and to the console. Its static methods pass each
 * message through a severity threshold to the matching NLog call, and warnings and worse then
 * flush all targets. The file target is kept so its name can be changed later. Setup steps are
 * timed with PerformanceLogger, which in turn logs through this class, so the constructor turns
 * that callback off while it runs.
 */
using System;
using System.IO;
using System.Linq;
using NLog;
using NLog.Config;
using NLog.Targets;
using NlogLoggerType = NLog.Logger;
using static NLog.LogManager;
using de.bravavex.vellania.dd.BaseComponents;

namespace de.bravavex.vellania.dd.BaseComponents {
    public sealed class Logger {
        private static readonly NlogLoggerType NlogLogger = GetCurrentClassLogger();
        /// <summary>
        /// Lazy defers building the NLog configuration until the first log call and, in its default
        /// thread-safe mode, builds it once even when threads race.
        /// </summary>
        private static readonly Lazy<Logger> _instance = new Lazy<Logger>(CreateLogger);

        public static Logger Instance => _instance.Value;

        /// <summary>
        /// Defaults to TRACE, the lowest value, so everything is written until a caller raises it;
        /// set to ALWAYSINFO, only ALWAYSINFO messages pass.
        /// </summary>
        public LogLevel minimalSeverityToLog { get; set; }

        /// <summary>
        /// The unwrapped file target; setFileName changes its names while NLog keeps writing
        /// through the async wrapper around it.
        /// </summary>
        private NLog.Targets.FileTarget _fileTarget;

        /// <summary>
        /// C:/Temp/logs/ddLogFile.txt
        /// </summary>
        public string LogFilePath { get; set; }

        private Logger()
        {
            // Region timing here uses PerformanceLogger, which calls back into Logger when
            // LogAfterRegionEnd is set. Instance is still being created then, so the regions of
            // this constructor are timed without that log line.
            bool logAfterRegionEnd = PerformanceLogger.Default.LogAfterRegionEnd;
            PerformanceLogger.Default.LogAfterRegionEnd = false;
            try
            {
                using (PerformanceLogger.LogRegion("Logger.ctor"))
                {
                    // Assigning the configuration applies the new targets and rules to all NLog
                    // loggers, including NlogLogger, which was created earlier.
                    LogManager.Configuration = CreateConfig();
                }
            }
            finally
            {
                // Runs even if building the configuration throws, so the caller's setting is
                // restored in every case.
                PerformanceLogger.Default.LogAfterRegionEnd = logAfterRegionEnd;
            }
        }

        private static Logger CreateLogger()
        {
            return new Logger();
        }

        private NLog.Config.LoggingConfiguration CreateConfig()
        {
            var config = new NLog.Config.LoggingConfiguration();

            config.LoggingRules.Clear();

            // The file target and its rule are added before the console ones, and both rules match
            // every logger name from Trace up.
            _fileTarget = AddFileTargetToConfig(config);
            AddConsoleTargetToConfig(config);

            return config;
        }

        private FileTarget AddFileTargetToConfig(LoggingConfiguration config)
        {
            using (PerformanceLogger.LogRegion("Logger.AddFileTargetToConfig"))
            {
                var tempFolder = Path.GetTempPath();
                // Colons in the date format are escaped because NLog uses them to separate layout
                // options; skipFrames=2 moves the reported call site past log and the static
                // method that called it.
                const string layout =
                    @"${date:format=yyyy-MM-dd HH\:mm\:ss} ${level}: ${threadid} [${callsite:className=true:includeNamespace=false:includeSourcePath=false:cleanNamesOfAsyncContinuations=true:skipFrames=2}] ${message} ${exception:format=tostring}";

                // Files are archived once they exceed 128000 bytes, and only one archive is kept;
                // the file is held open by this single writer, and LogFilePath is set to the same
                // path as part of the assignment.
                var fileTarget = new FileTarget
                {
                    FileName = LogFilePath = tempFolder + "logs/ddLogFile.txt",
                    Layout = layout,
                    ArchiveAboveSize = 128000,
                    MaxArchiveFiles = 1,
                    ArchiveNumbering = ArchiveNumberingMode.DateAndSequence,
                    ArchiveFileName = tempFolder + "logs/archives/log.{#####}.txt",
                    AutoFlush = false,
                    KeepFileOpen = true,
                    ConcurrentWrites = false
                };

                // Buffer elements to asynchronously write to the file target to prevent files in use
                var wrapper = new NLog.Targets.Wrappers.AsyncTargetWrapper(fileTarget)
                {
                    OverflowAction = NLog.Targets.Wrappers.AsyncTargetWrapperOverflowAction.Block,
                    TimeToSleepBetweenBatches = 0
                };

                // The rule targets the wrapper, so every write goes through its queue; with Block,
                // callers wait when the queue is full rather than losing messages. The inner
                // target is returned so its file name can be changed later.
                config.AddTarget("logFile", wrapper);
                config.LoggingRules.Add(new LoggingRule("*", NLog.LogLevel.Trace, wrapper));

                return fileTarget;
            }
        }

        private static void AddConsoleTargetToConfig(LoggingConfiguration config)
        {
            using (PerformanceLogger.LogRegion("Logger.AddConsoleTargetToConfig"))
            {
                const string layout =
                    @"${threadid} [${callsite:className=true:includeNamespace=false:includeSourcePath=false:cleanNamesOfAsyncContinuations=true:skipFrames=2}] ${message} ${exception:format=tostring}";
                // Reuses a console target already present in the configuration instead of adding a
                // second one.
                var consoleTarget = config.AllTargets.FirstOrDefault(t => t is ConsoleTarget);
                if (consoleTarget == null)
                {
                    consoleTarget = new ConsoleTarget
                    {
                        Layout = layout
                    };

                    config.AddTarget("console", consoleTarget);
                }

                // Adds the catch-all rule only when no existing rule already sends Trace to this
                // target, so repeating this step does not duplicate console output.
                if (!config.LoggingRules.Any(lr => lr.Levels.Contains(NLog.LogLevel.Trace) && lr.Targets.Contains(consoleTarget)))
                {
                    config.LoggingRules.Add(new LoggingRule("*", NLog.LogLevel.Trace, consoleTarget));
                }
            }
        }

        /// <summary>
        /// sets the filenames for the filetargets the path stays the same. The colon are replaced against underlines 
        /// because the : are invalid chars for file paths
        /// </summary>
        /// <param name="fileName">the new file name for the logfiles.filenames i.e. "UrlTracking.txt"</param>
        public void setFileName(string fileName)
        {
            using (PerformanceLogger.LogRegion("Logger.setFileName"))
            {
                var tempFolder = Path.GetTempPath();
                // Example: "UrlTracking.txt" gives <temp>/logs/UrlTracking.txt, archived as
                // <temp>/logs/archives/UrlTracking.txt.{#####}.txt, where NLog fills in the number
                // pattern; the name is used exactly as given.
                _fileTarget.FileName = LogFilePath = tempFolder + "logs/" + fileName;
                _fileTarget.ArchiveFileName = tempFolder + "logs/archives/" + fileName + ".{#####}.txt";
            }
        }

        protected void log(string message, LogLevel level, Exception e = null)
        {
            // The comparison follows enum order: with a threshold of WARN, INFO is dropped, but
            // ALWAYSINFO, the highest value, still passes and is written at NLog's Info level.
            if (level >= minimalSeverityToLog)
            {
                // Each level that passes the threshold check is written by its own branch.
                if (level == LogLevel.TRACE)
                {
                    if (e != null)
                    {
                        NlogLogger.Trace(e, message);
                    }
                    else
                    {
                        NlogLogger.Trace(message);
                    }
                }
                else if (level == LogLevel.DEBUG)
                {
                    if (e != null)
                    {
                        NlogLogger.Debug(e, message);
                    }
                    else
                    {
                        NlogLogger.Debug(message);
                    }
                }
                else if (level == LogLevel.INFO || level == LogLevel.ALWAYSINFO)
                {
                    if (e != null)
                    {
                        NlogLogger.Info(e, message);
                    }
                    else
                    {
                        NlogLogger.Info(message);
                    }
                }
                else if (level == LogLevel.WARN)
                {
                    if (e != null)
                    {
                        NlogLogger.Warn(e, message);
                    }
                    else
                    {
                        NlogLogger.Warn(message);
                    }

                    // Flush is NLog's LogManager.Flush through the static import; it asks all
                    // targets, including the async queue, to write out what they hold.
                    Flush();
                }
                else if (level == LogLevel.ERROR)
                {
                    if (e != null)
                    {
                        NlogLogger.Error(e, message);
                    }
                    else
                    {
                        NlogLogger.Error(message);
                    }

                    Flush();
                }
                else if (level == LogLevel.FATAL)
                {
                    if (e != null)
                    {
                        NlogLogger.Fatal(e, message);
                    }
                    else
                    {
                        NlogLogger.Fatal(message);
                    }

                    Flush();
                }
            }
        }

        /// <summary>
        /// Every static method goes through Instance, so the first call to any of them builds the
        /// configuration.
        /// </summary>
        public static void Log(string message, LogLevel level = LogLevel.INFO, Exception e = null)
        {
            Instance.log(message, level, e);
        }

        public static void Trace(string message, Exception e = null)
        {
            Instance.log(message, LogLevel.TRACE, e);
        }

        public static void Debug(string message, Exception e = null)
        {
            Instance.log(message, LogLevel.DEBUG, e);
        }

        public static void Info(string message, Exception e = null)
        {
            Instance.log(message, LogLevel.INFO, e);
        }

        public static void AlwaysInfo(string message, Exception e = null)
        {
            Instance.log(message, LogLevel.ALWAYSINFO, e);
        }

        public static void Warn(string message, Exception e = null)
        {
            Instance.log(message, LogLevel.WARN, e);
        }

        public static void Error(string message, Exception e = null)
        {
            Instance.log(message, LogLevel.ERROR, e);
        }

        public static void Fatal(string message, Exception e = null)
        {
            Instance.log(message, LogLevel.FATAL, e);
        }
    }
}
