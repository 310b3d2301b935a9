using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RestSharp;
using IO.Swagger.Client;
using IO.Swagger.Model;

namespace IO.Swagger.Api
{
    /// <summary>
    /// The own person's score account.
    /// </summary>
    public class ScoreaccountApi : IScoreaccountApi
    {
        /// <summary>
        /// Until a constructor sets the shared factory, no response counts as an error.
        /// </summary>
        private ExceptionFactory _exceptionFactory = (name, response) => null;

        /// <summary>
        /// An instance with a client and configuration of its own, on the given base path.
        /// </summary>
        public ScoreaccountApi(string basePath)
        {
            this.Configuration = new SharedConfiguration(new ApiClient(basePath));
            this.ExceptionFactory = SharedConfiguration.DefaultExceptionFactory;
        }

        /// <summary>
        /// An instance on the given configuration; without one, on SharedConfiguration.Default,
        /// whose client follows ApiClient.BaseUrl.
        /// </summary>
        public ScoreaccountApi(SharedConfiguration configuration = null)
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
        /// Gets the own score account with its entries.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ClientAccount GetAccountUsingGET7()
        {
            return GetAccountUsingGET7WithHttpInfo().Data;
        }

        /// <summary>
        /// Gets the own score account with its entries. Returns the status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<ClientAccount> GetAccountUsingGET7WithHttpInfo()
        {
            return GetAccountUsingGET7Request().Send<ClientAccount>();
        }

        /// <summary>
        /// Gets the own score account with its entries.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ClientAccount> GetAccountUsingGET7Async()
        {
            return (await GetAccountUsingGET7AsyncWithHttpInfo().ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// Gets the own score account with its entries. Returns the status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<ClientAccount>> GetAccountUsingGET7AsyncWithHttpInfo()
        {
            return await GetAccountUsingGET7Request().SendAsync<ClientAccount>().ConfigureAwait(false);
        }

        /// <summary>
        /// GET /score/account
        /// </summary>
        private ApiRequest GetAccountUsingGET7Request()
        {
            return new ApiRequest(this, "GetAccountUsingGET7", Method.GET, "/score/account");
        }

        /// <summary>
        /// Gets the own score balance.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public int? GetBalanceForPersonUsingGET7()
        {
            return GetBalanceForPersonUsingGET7WithHttpInfo().Data;
        }

        /// <summary>
        /// Gets the own score balance. Returns the status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<int?> GetBalanceForPersonUsingGET7WithHttpInfo()
        {
            return GetBalanceForPersonUsingGET7Request().Send<int?>();
        }

        /// <summary>
        /// Gets the own score balance.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<int?> GetBalanceForPersonUsingGET7Async()
        {
            return (await GetBalanceForPersonUsingGET7AsyncWithHttpInfo().ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// Gets the own score balance. Returns the status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<int?>> GetBalanceForPersonUsingGET7AsyncWithHttpInfo()
        {
            return await GetBalanceForPersonUsingGET7Request().SendAsync<int?>().ConfigureAwait(false);
        }

        /// <summary>
        /// GET /score/account/balance
        /// </summary>
        private ApiRequest GetBalanceForPersonUsingGET7Request()
        {
            return new ApiRequest(this, "GetBalanceForPersonUsingGET7", Method.GET, "/score/account/balance");
        }

        /// <summary>
        /// Gets the own account info with the next two accounts of a higher balance.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ClientAccountInfo GetNext2AccountsWithHigherBalanceUsingGET7()
        {
            return GetNext2AccountsWithHigherBalanceUsingGET7WithHttpInfo().Data;
        }

        /// <summary>
        /// Gets the own account info with the next two accounts of a higher balance. Returns the status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<ClientAccountInfo> GetNext2AccountsWithHigherBalanceUsingGET7WithHttpInfo()
        {
            return GetNext2AccountsWithHigherBalanceUsingGET7Request().Send<ClientAccountInfo>();
        }

        /// <summary>
        /// Gets the own account info with the next two accounts of a higher balance.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ClientAccountInfo> GetNext2AccountsWithHigherBalanceUsingGET7Async()
        {
            return (await GetNext2AccountsWithHigherBalanceUsingGET7AsyncWithHttpInfo().ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// Gets the own account info with the next two accounts of a higher balance. Returns the status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<ClientAccountInfo>> GetNext2AccountsWithHigherBalanceUsingGET7AsyncWithHttpInfo()
        {
            return await GetNext2AccountsWithHigherBalanceUsingGET7Request().SendAsync<ClientAccountInfo>().ConfigureAwait(false);
        }

        /// <summary>
        /// GET /score/account/next2higher
        /// </summary>
        private ApiRequest GetNext2AccountsWithHigherBalanceUsingGET7Request()
        {
            return new ApiRequest(this, "GetNext2AccountsWithHigherBalanceUsingGET7", Method.GET, "/score/account/next2higher");
        }
    }
}
