/*
 * Declares the calls for suggestions: reading the list of suggestion categories, and creating,
 * changing and withdrawing a suggestion. Each comes in four forms: plain, ApiResponse-wrapped, and
 * the asynchronous Task versions of both.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using IO.Swagger.Client;
using IO.Swagger.Model;

namespace IO.Swagger.Api
{
    /// <summary>
    /// Suggestions: their categories, create, change and withdraw.
    /// </summary>
    public interface IGrapevineSuggestionEventsApi : IApiAccessor
    {
        /// <summary>
        /// The category call takes no arguments and returns a list of ClientSuggestionCategory. It
        /// is the only read call here; the others each take a request object.
        /// </summary>
        List<ClientSuggestionCategory> GetSuggestionCategoriesUsingGET();

        ApiResponse<List<ClientSuggestionCategory>> GetSuggestionCategoriesUsingGETWithHttpInfo();

        Task<List<ClientSuggestionCategory>> GetSuggestionCategoriesUsingGETAsync();

        Task<ApiResponse<List<ClientSuggestionCategory>>> GetSuggestionCategoriesUsingGETAsyncWithHttpInfo();

        /// <summary>
        /// Create and change return the shared ClientPostCreateConfirmation and
        /// ClientPostChangeConfirmation, the same types that the happening and special-post calls
        /// return.
        /// </summary>
        ClientPostCreateConfirmation OnSuggestionCreateRequestUsingPOST(ClientSuggestionCreateRequest request);

        ApiResponse<ClientPostCreateConfirmation> OnSuggestionCreateRequestUsingPOSTWithHttpInfo(ClientSuggestionCreateRequest request);

        Task<ClientPostCreateConfirmation> OnSuggestionCreateRequestUsingPOSTAsync(ClientSuggestionCreateRequest request);

        Task<ApiResponse<ClientPostCreateConfirmation>> OnSuggestionCreateRequestUsingPOSTAsyncWithHttpInfo(ClientSuggestionCreateRequest request);

        ClientPostChangeConfirmation OnSuggestionChangeRequestUsingPOST(ClientSuggestionChangeRequest request);

        ApiResponse<ClientPostChangeConfirmation> OnSuggestionChangeRequestUsingPOSTWithHttpInfo(ClientSuggestionChangeRequest request);

        Task<ClientPostChangeConfirmation> OnSuggestionChangeRequestUsingPOSTAsync(ClientSuggestionChangeRequest request);

        Task<ApiResponse<ClientPostChangeConfirmation>> OnSuggestionChangeRequestUsingPOSTAsyncWithHttpInfo(ClientSuggestionChangeRequest request);

        /// <summary>
        /// Withdraw is a separate call from change and has its own
        /// ClientSuggestionWithdrawConfirmation.
        /// </summary>
        ClientSuggestionWithdrawConfirmation OnSuggestionWithdrawRequestUsingPOST(ClientSuggestionWithdrawRequest request);

        ApiResponse<ClientSuggestionWithdrawConfirmation> OnSuggestionWithdrawRequestUsingPOSTWithHttpInfo(ClientSuggestionWithdrawRequest request);

        Task<ClientSuggestionWithdrawConfirmation> OnSuggestionWithdrawRequestUsingPOSTAsync(ClientSuggestionWithdrawRequest request);

        Task<ApiResponse<ClientSuggestionWithdrawConfirmation>> OnSuggestionWithdrawRequestUsingPOSTAsyncWithHttpInfo(ClientSuggestionWithdrawRequest request);

    }
}
