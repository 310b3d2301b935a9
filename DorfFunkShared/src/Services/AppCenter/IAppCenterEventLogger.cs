using System;
using System.Collections.Generic;

namespace DorfFunkShared.Services.AppCenter
{
    /// <summary>
    /// Interface for all analytics event tracking implementations
    /// </summary>
    public interface IAppCenterEventLogger
    {
        /// <summary>
        /// Track user events.
        /// </summary>
        /// <param name="name">Name of event.</param>
        /// <param name="properties">Event properties (optional).</param>
        void TrackEvent(string name, IDictionary<string, string> properties = null);

        /// <summary>
        /// Track handled errors that have been supressed.
        /// </summary>
        /// <param name="name">Name.</param>
        /// <param name="properties">Optional properties.</param>
        /// <param name="innerException">Optional inner exception.</param>
        void TrackError(string name, IDictionary<string, string> properties = null, Exception innerException = null);

        /// <summary>
        /// Track handled errors that have been supressed.
        /// </summary>
        /// <param name="exception">The Exception to Track</param>
        /// <param name="properties">Optional properties.</param>
        void TrackError(Exception exception, IDictionary<string, string> properties = null);
    }
}
