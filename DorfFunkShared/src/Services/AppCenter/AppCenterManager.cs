/*
 * Holds one static analytics logger that any code may read or replace.
 */
namespace DorfFunkShared.Services.AppCenter
{
    public class AppCenterManager
    {
        public static IAppCenterEventLogger AppCenterEventLogger { get; set; }
    }
}
