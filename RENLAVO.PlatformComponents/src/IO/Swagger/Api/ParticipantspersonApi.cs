using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RestSharp;
using IO.Swagger.Client;
using IO.Swagger.Model;

namespace IO.Swagger.Api
{
    /// <summary>
    /// The own person on the platform. (The profile picture is uploaded by PersonService itself, as
    /// a multipart POST to person/picture.)
    /// </summary>
    public class ParticipantspersonApi : IApiAccessor
    {
        /// <summary>
        /// Until a constructor sets the shared factory, no response counts as an error.
        /// </summary>
        private ExceptionFactory _exceptionFactory = (name, response) => null;

        /// <summary>
        /// An instance with a client and configuration of its own, on the given base path.
        /// </summary>
        public ParticipantspersonApi(string basePath)
        {
            this.Configuration = new SharedConfiguration(new ApiClient(basePath));
            this.ExceptionFactory = SharedConfiguration.DefaultExceptionFactory;
        }

        /// <summary>
        /// An instance on the given configuration; without one, on SharedConfiguration.Default,
        /// whose client follows ApiClient.BaseUrl.
        /// </summary>
        public ParticipantspersonApi(SharedConfiguration configuration = null)
        {
            this.Configuration = configuration ?? SharedConfiguration.Default;
            this.ExceptionFactory = SharedConfiguration.DefaultExceptionFactory;
            if (this.Configuration.ApiClient.Configuration == null)
            {
                this.Configuration.ApiClient.Configuration = this.Configuration;
            }
        }

        /// <summary>
        /// The configuration the requests are built and sent with.
        /// </summary>
        public SharedConfiguration Configuration { get; set; }

        /// <summary>
        /// Decides from each response whether the call failed. Only a single delegate is
        /// accepted, since only one exception can be thrown; null turns the check off.
        /// </summary>
        public ExceptionFactory ExceptionFactory
        {
            get
            {
                if (_exceptionFactory != null && _exceptionFactory.GetInvocationList().Length > 1)
                {
                    throw new InvalidOperationException("Multicast delegate for ExceptionFactory is unsupported.");
                }
                return _exceptionFactory;
            }
            set { _exceptionFactory = value; }
        }

        /// <summary>
        /// The base URL the requests go to.
        /// </summary>
        public string GetBasePath()
        {
            return this.Configuration.ApiClient.RestClient.BaseUrl.ToString();
        }

        /// <summary>
        /// Gets the own person. Returns the status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<ClientPerson>> GetPersonUsingGETAsyncWithHttpInfo()
        {
            return await GetPersonUsingGETRequest().SendAsync<ClientPerson>().ConfigureAwait(false);
        }

        /// <summary>
        /// GET /person
        /// </summary>
        private ApiRequest GetPersonUsingGETRequest()
        {
            return new ApiRequest(this, "GetPersonUsingGET", Method.GET, "/person");
        }

        /// <summary>
        /// Deletes the own profile picture. Returns the status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<object>> DeleteProfilePictureUsingDELETEAsyncWithHttpInfo()
        {
            return await DeleteProfilePictureUsingDELETERequest().SendAsync<object>().ConfigureAwait(false);
        }

        /// <summary>
        /// DELETE /person/picture
        /// </summary>
        private ApiRequest DeleteProfilePictureUsingDELETERequest()
        {
            return new ApiRequest(this, "DeleteProfilePictureUsingDELETE", Method.DELETE, "/person/picture");
        }
    }
}
