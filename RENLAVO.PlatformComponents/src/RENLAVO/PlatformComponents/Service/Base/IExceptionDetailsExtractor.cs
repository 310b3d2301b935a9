using System;

namespace RENLAVO.PlatformComponents.Service.Base
{
    /// <summary>
    /// Extracts details (such as the server's error response) from an exception a service
    /// caught, to be passed on with the error event.
    /// </summary>
    public interface IExceptionDetailsExtractor
    {
        /// <summary>
        /// True when details could be taken from the exception; details is null otherwise.
        /// </summary>
        bool TryExtractDetails(Exception exception, out object details);
    }
}
