/*
 * Writes a service ErrorResponse to the shared Logger as one error line tagged with the calling
 * member's name, which the compiler fills in through CallerMemberName. A null response logs a
 * fixed note instead.
 */
using de.bravavex.vellania.dd.BaseComponents;
using RENLAVO.PlatformComponents.Service.Common.Exchange;
using RENLAVO.PlatformComponents.Service.Common.Exchange.Model;
using System.Runtime.CompilerServices;

namespace DorfFunkShared.Shared.Util
{
    public static class ServiceLogger
    {
        public static void Error(ErrorResponse error,[CallerMemberName] string callerMemberName = "")
        {
            if (error == null)
            {
                Logger.Error($"[{callerMemberName}] ErrorResponse is null");
                return;
            }
            Logger.Error($"[{callerMemberName}] {error.status} {error.error} {error.path}: {error.exception} {error.message} {error.detail}");
        }
    }
}
