using RENLAVO.PlatformComponents.Service.Common;
using RENLAVO.PlatformComponents.Settings;

namespace RENLAVO.PlatformComponents.Service.Base
{
    /// <summary>
    /// The services' and mappers' context in the app: the server's error responses give the
    /// details of an error, and the signed-in person is the one whose id the settings keep.
    /// </summary>
    public sealed class DefaultServiceContext : IServiceContext, IUserContext
    {
        public IExceptionDetailsExtractor ExceptionDetailsExtractor { get; } = new SpringExceptionDetailsExtractor();

        /// <summary>
        /// Read on every access, so a change of the signed-in person is seen at once.
        /// </summary>
        public string CurrentUserId => PlatformComponentsSettings.PersonId;
    }
}
