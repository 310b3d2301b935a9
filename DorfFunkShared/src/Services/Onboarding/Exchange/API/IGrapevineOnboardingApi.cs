namespace DorfFunkShared.Services.Onboarding.Exchange.API {

    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface IGrapevineOnboardingApi : IO.Swagger.Client.IApiAccessor {
        #region Synchronous Operations
        /// <remarks>
        /// Get Grapevine onboarding status
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ClientGrapevineOnboardingStatus</returns>
        DorfFunkShared.Services.Onboarding.Exchange.Model.ClientGrapevineOnboardingStatus GetOnboardingStatusUsingGET();

        /// <remarks>
        /// Get Grapevine onboarding status
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of ClientGrapevineOnboardingStatus</returns>
        IO.Swagger.Client.ApiResponse<DorfFunkShared.Services.Onboarding.Exchange.Model.ClientGrapevineOnboardingStatus> GetOnboardingStatusUsingGETWithHttpInfo();
        #endregion Synchronous Operations
        #region Asynchronous Operations
        /// <remarks>
        /// Get Grapevine onboarding status
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ClientGrapevineOnboardingStatus</returns>
        System.Threading.Tasks.Task<DorfFunkShared.Services.Onboarding.Exchange.Model.ClientGrapevineOnboardingStatus> GetOnboardingStatusUsingGETAsync();

        /// <remarks>
        /// Get Grapevine onboarding status
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (ClientGrapevineOnboardingStatus)</returns>
        System.Threading.Tasks.Task<IO.Swagger.Client.ApiResponse<DorfFunkShared.Services.Onboarding.Exchange.Model.ClientGrapevineOnboardingStatus>> GetOnboardingStatusUsingGETAsyncWithHttpInfo();
        #endregion Asynchronous Operations
    }

}
