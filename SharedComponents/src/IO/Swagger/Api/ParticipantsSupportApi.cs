using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RestSharp;
using IO.Swagger.Client;
using IO.Swagger.Model;

namespace IO.Swagger.Api
{
    /// <summary>
    /// The app variant's support contact persons.
    /// </summary>
    public class ParticipantsSupportApi : IParticipantsSupportApi
    {
        /// <summary>
        /// Until a constructor sets the shared factory, no response counts as an error.
        /// </summary>
        private ExceptionFactory _exceptionFactory = (name, response) => null;

        /// <summary>
        /// An instance with a client and configuration of its own, on the given base path.
        /// </summary>
        public ParticipantsSupportApi(string basePath)
        {
            this.Configuration = new SharedConfiguration(new ApiClient(basePath));
            this.ExceptionFactory = SharedConfiguration.DefaultExceptionFactory;
        }

        /// <summary>
        /// An instance on the given configuration; without one, on SharedConfiguration.Default,
        /// whose client follows ApiClient.BaseUrl.
        /// </summary>
        public ParticipantsSupportApi(SharedConfiguration configuration = null)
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
        /// Gets all contact persons of the app variant.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public List<ClientContactPerson> GetContactPersonsUsingGET1(string appVariantIdentifier = null)
        {
            return GetContactPersonsUsingGET1WithHttpInfo(appVariantIdentifier).Data;
        }

        /// <summary>
        /// Gets all contact persons of the app variant. Returns the status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<List<ClientContactPerson>> GetContactPersonsUsingGET1WithHttpInfo(string appVariantIdentifier = null)
        {
            return GetContactPersonsUsingGET1Request(appVariantIdentifier).Send<List<ClientContactPerson>>();
        }

        /// <summary>
        /// Gets all contact persons of the app variant.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<List<ClientContactPerson>> GetContactPersonsUsingGET1Async(string appVariantIdentifier = null)
        {
            return (await GetContactPersonsUsingGET1AsyncWithHttpInfo(appVariantIdentifier).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// Gets all contact persons of the app variant. Returns the status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<List<ClientContactPerson>>> GetContactPersonsUsingGET1AsyncWithHttpInfo(string appVariantIdentifier = null)
        {
            return await GetContactPersonsUsingGET1Request(appVariantIdentifier).SendAsync<List<ClientContactPerson>>().ConfigureAwait(false);
        }

        /// <summary>
        /// GET /support/contactperson
        /// </summary>
        private ApiRequest GetContactPersonsUsingGET1Request(string appVariantIdentifier)
        {
            return new ApiRequest(this, "GetContactPersonsUsingGET1", Method.GET, "/support/contactperson")
                .HeaderParam("appVariantIdentifier", appVariantIdentifier);
        }

        /// <summary>
        /// Gets the app variant's default contact person.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ClientContactPerson GetDefaultContactPersonUsingGET(string appVariantIdentifier = null)
        {
            return GetDefaultContactPersonUsingGETWithHttpInfo(appVariantIdentifier).Data;
        }

        /// <summary>
        /// Gets the app variant's default contact person. Returns the status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<ClientContactPerson> GetDefaultContactPersonUsingGETWithHttpInfo(string appVariantIdentifier = null)
        {
            return GetDefaultContactPersonUsingGETRequest(appVariantIdentifier).Send<ClientContactPerson>();
        }

        /// <summary>
        /// Gets the app variant's default contact person.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ClientContactPerson> GetDefaultContactPersonUsingGETAsync(string appVariantIdentifier = null)
        {
            return (await GetDefaultContactPersonUsingGETAsyncWithHttpInfo(appVariantIdentifier).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// Gets the app variant's default contact person. Returns the status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<ClientContactPerson>> GetDefaultContactPersonUsingGETAsyncWithHttpInfo(string appVariantIdentifier = null)
        {
            return await GetDefaultContactPersonUsingGETRequest(appVariantIdentifier).SendAsync<ClientContactPerson>().ConfigureAwait(false);
        }

        /// <summary>
        /// GET /support/contactperson/default
        /// </summary>
        private ApiRequest GetDefaultContactPersonUsingGETRequest(string appVariantIdentifier)
        {
            return new ApiRequest(this, "GetDefaultContactPersonUsingGET", Method.GET, "/support/contactperson/default")
                .HeaderParam("appVariantIdentifier", appVariantIdentifier);
        }
    }
}
