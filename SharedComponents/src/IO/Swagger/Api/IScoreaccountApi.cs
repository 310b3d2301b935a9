using System.Threading.Tasks;
using IO.Swagger.Client;
using IO.Swagger.Model;

namespace IO.Swagger.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface IScoreaccountApi : IApiAccessor
    {
        /// <summary>
        /// Returns the score account information for the current person
        /// </summary>
        /// <remarks>
        /// Gets the score account for the currently logged in person. The account contains not only the balance for the persons, but also all entries that lead to the big score. 
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ClientAccount</returns>
        ClientAccount GetAccountUsingGET7();

        /// <summary>
        /// Returns the score account information for the current person
        /// </summary>
        /// <remarks>
        /// Gets the score account for the currently logged in person. The account contains not only the balance for the persons, but also all entries that lead to the big score. 
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of ClientAccount</returns>
        ApiResponse<ClientAccount> GetAccountUsingGET7WithHttpInfo();
        /// <summary>
        /// Gets the account&#39;s score balance for the current person.
        /// </summary>
        /// <remarks>
        /// Gets the account&#39;s score balance for the current person.
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>int?</returns>
        int? GetBalanceForPersonUsingGET7();

        /// <summary>
        /// Gets the account&#39;s score balance for the current person.
        /// </summary>
        /// <remarks>
        /// Gets the account&#39;s score balance for the current person.
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of int?</returns>
        ApiResponse<int?> GetBalanceForPersonUsingGET7WithHttpInfo();
        /// <summary>
        /// Gets the next two colleagues with higher balance
        /// </summary>
        /// <remarks>
        /// Gets the next two accounts with higher balance in any geo area.
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ClientAccountInfo</returns>
        ClientAccountInfo GetNext2AccountsWithHigherBalanceUsingGET7();

        /// <summary>
        /// Gets the next two colleagues with higher balance
        /// </summary>
        /// <remarks>
        /// Gets the next two accounts with higher balance in any geo area.
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of ClientAccountInfo</returns>
        ApiResponse<ClientAccountInfo> GetNext2AccountsWithHigherBalanceUsingGET7WithHttpInfo();
        /// <summary>
        /// Returns the score account information for the current person
        /// </summary>
        /// <remarks>
        /// Gets the score account for the currently logged in person. The account contains not only the balance for the persons, but also all entries that lead to the big score. 
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ClientAccount</returns>
        System.Threading.Tasks.Task<ClientAccount> GetAccountUsingGET7Async();

        /// <summary>
        /// Returns the score account information for the current person
        /// </summary>
        /// <remarks>
        /// Gets the score account for the currently logged in person. The account contains not only the balance for the persons, but also all entries that lead to the big score. 
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (ClientAccount)</returns>
        System.Threading.Tasks.Task<ApiResponse<ClientAccount>> GetAccountUsingGET7AsyncWithHttpInfo();
        /// <summary>
        /// Gets the account&#39;s score balance for the current person.
        /// </summary>
        /// <remarks>
        /// Gets the account&#39;s score balance for the current person.
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of int?</returns>
        System.Threading.Tasks.Task<int?> GetBalanceForPersonUsingGET7Async();

        /// <summary>
        /// Gets the account&#39;s score balance for the current person.
        /// </summary>
        /// <remarks>
        /// Gets the account&#39;s score balance for the current person.
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (int?)</returns>
        System.Threading.Tasks.Task<ApiResponse<int?>> GetBalanceForPersonUsingGET7AsyncWithHttpInfo();
        /// <summary>
        /// Gets the next two colleagues with higher balance
        /// </summary>
        /// <remarks>
        /// Gets the next two accounts with higher balance in any geo area.
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ClientAccountInfo</returns>
        System.Threading.Tasks.Task<ClientAccountInfo> GetNext2AccountsWithHigherBalanceUsingGET7Async();

        /// <summary>
        /// Gets the next two colleagues with higher balance
        /// </summary>
        /// <remarks>
        /// Gets the next two accounts with higher balance in any geo area.
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (ClientAccountInfo)</returns>
        System.Threading.Tasks.Task<ApiResponse<ClientAccountInfo>> GetNext2AccountsWithHigherBalanceUsingGET7AsyncWithHttpInfo();
    }
}
