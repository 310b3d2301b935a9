/*
 * Severity levels ordered low to high; Logger compares them numerically, with ALWAYSINFO highest.
 */
namespace de.bravavex.vellania.dd.BaseComponents
{
    public enum LogLevel
    {
        TRACE,
        DEBUG,
        INFO,
        WARN,
        ERROR,
        FATAL,
        ALWAYSINFO
    }
}
