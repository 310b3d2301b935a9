using System;
using IO.Swagger.Model;
using RestSharp;

namespace IO.Swagger.Client
{
    /// <summary>
    /// Creates the exception to raise for a failed API call.
    /// </summary>
    public delegate Exception ExceptionFactory(String methodName, IRestResponse response);

    /// <summary>
    /// An IApiAccessor is an object that does not only give access to the API's
    /// configuration, but also enables itself to transition through the
    /// RESTful state of the underlying API.
    /// </summary>
    public interface IApiAccessor
    {
        /// <summary>
        /// Gets or sets the configuration object
        /// </summary>
        /// <value>
        /// A configuration object.
        /// </value>
        SharedConfiguration Configuration { get; set; }

        /// <summary>
        /// Gets the base path.
        /// </summary>
        /// <returns>Base path.</returns>
        String GetBasePath();

        /// <summary>
        /// Provides a factory method hook for the creation of exceptions.
        /// </summary>
        ExceptionFactory ExceptionFactory { get; set; }
    }
}
