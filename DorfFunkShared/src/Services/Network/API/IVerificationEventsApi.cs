using IO.Swagger.Client;
using IO.Swagger.Model;
using System;
using System.Threading.Tasks;

namespace DorfFunkShared.Services.Network.API
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface IVerificationEventsApi : IApiAccessor
    {
        #region Synchronous Operations
        /// <summary>
        /// On person resend verification email event 
        /// </summary>
        /// <remarks>
        /// API endpoint enabling an authenticated person to resend a verification email.The system is supposed to send a verification email message to her.
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Object</returns>
        object OnPersonResendVerificationEmailRequestUsingPOST ();

        /// <summary>
        /// On person resend verification email event 
        /// </summary>
        /// <remarks>
        /// API endpoint enabling an authenticated person to resend a verification email.The system is supposed to send a verification email message to her.
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of Object</returns>
        ApiResponse<Object> OnPersonResendVerificationEmailRequestUsingPOSTWithHttpInfo ();
        #endregion Synchronous Operations
        #region Asynchronous Operations
        /// <summary>
        /// On person resend verification email event 
        /// </summary>
        /// <remarks>
        /// API endpoint enabling an authenticated person to resend a verification email.The system is supposed to send a verification email message to her.
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of Object</returns>
        System.Threading.Tasks.Task<Object> OnPersonResendVerificationEmailRequestUsingPOSTAsync ();

        /// <summary>
        /// On person resend verification email event 
        /// </summary>
        /// <remarks>
        /// API endpoint enabling an authenticated person to resend a verification email.The system is supposed to send a verification email message to her.
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (Object)</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> OnPersonResendVerificationEmailRequestUsingPOSTAsyncWithHttpInfo ();
        #endregion Asynchronous Operations
    }
}
