namespace RENLAVO.PlatformComponents.Service.Base
{
    /// <summary>
    /// What a service needs from its surroundings; handed to the services by the IoC container.
    /// </summary>
    public interface IServiceContext
    {
        /// <summary>
        /// Turns an exception of a service call into the details shown with the error (for
        /// example the server's error response); null leaves the details empty.
        /// </summary>
        IExceptionDetailsExtractor ExceptionDetailsExtractor { get; }
    }
}
