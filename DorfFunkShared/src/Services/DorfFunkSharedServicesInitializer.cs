/*
 * Writes a debug log entry when Init is called and does nothing else.
 */
using de.bravavex.vellania.dd.BaseComponents;

namespace DorfFunkShared.Services
{
    public class DorfFunkSharedServicesInitializer
    {
        public void Init()
        {
            Logger.Debug("Initialized DorfFunkShared.Services");
        }
    }
}
