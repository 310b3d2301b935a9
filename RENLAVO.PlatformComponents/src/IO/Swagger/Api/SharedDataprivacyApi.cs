using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RestSharp;
using IO.Swagger.Client;
using IO.Swagger.Model;

namespace IO.Swagger.Api
{
    /// <summary>
    /// The own user's data on the platform: report and deletion.
    /// </summary>
    public class SharedDataprivacyApi : ISharedDataprivacyApi, IApiAccessor
    {
        /// <summary>
        /// Until a constructor sets the shared factory, no response counts as an error.
        /// </summary>
        private ExceptionFactory _exceptionFactory = (name, response) => null;

        /// <summary>
        /// An instance with a client and configuration of its own, on the given base path.
        /// </summary>
        public SharedDataprivacyApi(string basePath)
        {
            this.Configuration = new SharedConfiguration(new ApiClient(basePath));
            this.ExceptionFactory = SharedConfiguration.DefaultExceptionFactory;
        }

        /// <summary>
        /// An instance on the given configuration; without one, on SharedConfiguration.Default,
        /// whose client follows ApiClient.BaseUrl.
        /// </summary>
        public SharedDataprivacyApi(SharedConfiguration configuration = null)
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
        /// Collects everything the platform keeps about the own user and mails it to the user.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public string CollectUserDataAndSendMailUsingPOST(string authorization = null, string appVariantIdentifier = null)
        {
            return CollectUserDataAndSendMailUsingPOSTWithHttpInfo(authorization, appVariantIdentifier).Data;
        }

        /// <summary>
        /// Collects everything the platform keeps about the own user and mails it to the user.
        /// Returns the status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<string> CollectUserDataAndSendMailUsingPOSTWithHttpInfo(string authorization = null, string appVariantIdentifier = null)
        {
            return CollectUserDataAndSendMailUsingPOSTRequest(authorization, appVariantIdentifier).Send<string>();
        }

        /// <summary>
        /// Collects everything the platform keeps about the own user and mails it to the user.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<string> CollectUserDataAndSendMailUsingPOSTAsync(string authorization = null, string appVariantIdentifier = null)
        {
            return (await CollectUserDataAndSendMailUsingPOSTAsyncWithHttpInfo(authorization, appVariantIdentifier).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// Collects everything the platform keeps about the own user and mails it to the user.
        /// Returns the status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<string>> CollectUserDataAndSendMailUsingPOSTAsyncWithHttpInfo(string authorization = null, string appVariantIdentifier = null)
        {
            return await CollectUserDataAndSendMailUsingPOSTRequest(authorization, appVariantIdentifier).SendAsync<string>().ConfigureAwait(false);
        }

        /// <summary>
        /// POST /dataprivacy/report/mail
        /// </summary>
        private ApiRequest CollectUserDataAndSendMailUsingPOSTRequest(string authorization, string appVariantIdentifier)
        {
            return new ApiRequest(this, "CollectUserDataAndSendMailUsingPOST", Method.POST, "/dataprivacy/report/mail")
                .HeaderParam("Authorization", authorization)
                .HeaderParam("appVariantIdentifier", appVariantIdentifier);
        }

        /// <summary>
        /// Gets everything the platform keeps about the own user, as JSON text or, with format
        /// "HTML", as a page.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public string CollectUserDataUsingGET(string authorization = null, string appVariantIdentifier = null, string format = null)
        {
            return CollectUserDataUsingGETWithHttpInfo(authorization, appVariantIdentifier, format).Data;
        }

        /// <summary>
        /// Gets everything the platform keeps about the own user, as JSON text or, with format
        /// "HTML", as a page. Returns the status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<string> CollectUserDataUsingGETWithHttpInfo(string authorization = null, string appVariantIdentifier = null, string format = null)
        {
            return CollectUserDataUsingGETRequest(authorization, appVariantIdentifier, format).Send<string>();
        }

        /// <summary>
        /// Gets everything the platform keeps about the own user, as JSON text or, with format
        /// "HTML", as a page.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<string> CollectUserDataUsingGETAsync(string authorization = null, string appVariantIdentifier = null, string format = null)
        {
            return (await CollectUserDataUsingGETAsyncWithHttpInfo(authorization, appVariantIdentifier, format).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// Gets everything the platform keeps about the own user, as JSON text or, with format
        /// "HTML", as a page. Returns the status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<string>> CollectUserDataUsingGETAsyncWithHttpInfo(string authorization = null, string appVariantIdentifier = null, string format = null)
        {
            return await CollectUserDataUsingGETRequest(authorization, appVariantIdentifier, format).SendAsync<string>().ConfigureAwait(false);
        }

        /// <summary>
        /// GET /dataprivacy/report
        /// </summary>
        private ApiRequest CollectUserDataUsingGETRequest(string authorization, string appVariantIdentifier, string format)
        {
            return new ApiRequest(this, "CollectUserDataUsingGET", Method.GET, "/dataprivacy/report")
                .HeaderParam("Authorization", authorization)
                .HeaderParam("appVariantIdentifier", appVariantIdentifier)
                .QueryParam("format", format);
        }

        /// <summary>
        /// Deletes the own person and all its data.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public string DeletePersonUsingDELETE1(string authorization = null, string appVariantIdentifier = null)
        {
            return DeletePersonUsingDELETE1WithHttpInfo(authorization, appVariantIdentifier).Data;
        }

        /// <summary>
        /// Deletes the own person and all its data. Returns the status code and headers with the
        /// result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<string> DeletePersonUsingDELETE1WithHttpInfo(string authorization = null, string appVariantIdentifier = null)
        {
            return DeletePersonUsingDELETE1Request(authorization, appVariantIdentifier).Send<string>();
        }

        /// <summary>
        /// Deletes the own person and all its data.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<string> DeletePersonUsingDELETE1Async(string authorization = null, string appVariantIdentifier = null)
        {
            return (await DeletePersonUsingDELETE1AsyncWithHttpInfo(authorization, appVariantIdentifier).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// Deletes the own person and all its data. Returns the status code and headers with the
        /// result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<string>> DeletePersonUsingDELETE1AsyncWithHttpInfo(string authorization = null, string appVariantIdentifier = null)
        {
            return await DeletePersonUsingDELETE1Request(authorization, appVariantIdentifier).SendAsync<string>().ConfigureAwait(false);
        }

        /// <summary>
        /// DELETE /dataprivacy/person
        /// </summary>
        private ApiRequest DeletePersonUsingDELETE1Request(string authorization, string appVariantIdentifier)
        {
            return new ApiRequest(this, "DeletePersonUsingDELETE1", Method.DELETE, "/dataprivacy/person")
                .HeaderParam("Authorization", authorization)
                .HeaderParam("appVariantIdentifier", appVariantIdentifier);
        }
    }
}
