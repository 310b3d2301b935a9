/*
 * Sends every trace Write and WriteLine message to the app logger as a warning, in place of the
 * default listener's output.
 */
using System.Diagnostics;
using de.bravavex.vellania.dd.BaseComponents;

namespace DorfFunkShared.Shared
{
    internal class LoggingTraceListener : DefaultTraceListener
    {
        public override void Write(string message)
        {
            Logger.Warn(message);
        }

        public override void WriteLine(string message)
        {
            Logger.Warn(message);
        }
    }
}
