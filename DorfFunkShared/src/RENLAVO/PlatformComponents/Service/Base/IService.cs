using System;

namespace RENLAVO.PlatformComponents.Service.Base
{
    /// <summary>
    /// A service of the service architecture (ServiceBase): it reports the begin and end of its
    /// activities and the errors it caught, so pages can show progress and messages.
    /// </summary>
    public interface IService
    {
        event EventHandler<ActivityEventArgs> OnActivity;

        event EventHandler<ErrorEventArgs> OnError;
    }
}
