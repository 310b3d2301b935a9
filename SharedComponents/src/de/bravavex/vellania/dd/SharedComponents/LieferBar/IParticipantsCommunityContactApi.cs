using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RestSharp;
using Newtonsoft.Json;
using IO.Swagger.Client;
using IO.Swagger.Model;

namespace de.bravavex.vellania.dd.SharedComponents.LieferBar
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface IParticipantsCommunityContactApi : IApiAccessor
    {
        /// <summary>
        /// Get the email address responsible for a given community.
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="communityId">communityId of the community the email should be looked up for.</param>
        /// <param name="authorization"> (optional)</param>
        /// <returns>String</returns>
        string GetContactPersonEmailUsingGET(string communityId, string authorization = null);

        /// <summary>
        /// Get the email address responsible for a given community.
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="communityId">communityId of the community the email should be looked up for.</param>
        /// <param name="authorization"> (optional)</param>
        /// <returns>ApiResponse of String</returns>
        ApiResponse<string> GetContactPersonEmailUsingGETWithHttpInfo(string communityId, string authorization = null);
        /// <summary>
        /// Retrieve all persons who are responsible for a community and whose visibility is set to public. If the optional parameter communityId is set, only persons for this community are returned. If not, all persons in all communities are returned. You must be logged in to access this endpoint.
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="communityId">communityId of the community we want to receive the contactPersons for.</param>
        /// <param name="authorization"> (optional)</param>
        /// <returns>List&lt;ClientPerson&gt;</returns>
        List<ClientPerson> GetContactPersonsUsingGET(string communityId, string authorization = null);

        /// <summary>
        /// Retrieve all persons who are responsible for a community and whose visibility is set to public. If the optional parameter communityId is set, only persons for this community are returned. If not, all persons in all communities are returned. You must be logged in to access this endpoint.
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="communityId">communityId of the community we want to receive the contactPersons for.</param>
        /// <param name="authorization"> (optional)</param>
        /// <returns>ApiResponse of List&lt;ClientPerson&gt;</returns>
        ApiResponse<List<ClientPerson>> GetContactPersonsUsingGETWithHttpInfo(string communityId, string authorization = null);
        /// <summary>
        /// Get the email address responsible for a given community.
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="communityId">communityId of the community the email should be looked up for.</param>
        /// <param name="authorization"> (optional)</param>
        /// <returns>Task of String</returns>
        System.Threading.Tasks.Task<string> GetContactPersonEmailUsingGETAsync(string communityId, string authorization = null);

        /// <summary>
        /// Get the email address responsible for a given community.
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="communityId">communityId of the community the email should be looked up for.</param>
        /// <param name="authorization"> (optional)</param>
        /// <returns>Task of ApiResponse (String)</returns>
        System.Threading.Tasks.Task<ApiResponse<string>> GetContactPersonEmailUsingGETAsyncWithHttpInfo(string communityId, string authorization = null);
        /// <summary>
        /// Retrieve all persons who are responsible for a community and whose visibility is set to public. If the optional parameter communityId is set, only persons for this community are returned. If not, all persons in all communities are returned. You must be logged in to access this endpoint.
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="communityId">communityId of the community we want to receive the contactPersons for.</param>
        /// <param name="authorization"> (optional)</param>
        /// <returns>Task of List&lt;ClientPerson&gt;</returns>
        System.Threading.Tasks.Task<List<ClientPerson>> GetContactPersonsUsingGETAsync(string communityId, string authorization = null);

        /// <summary>
        /// Retrieve all persons who are responsible for a community and whose visibility is set to public. If the optional parameter communityId is set, only persons for this community are returned. If not, all persons in all communities are returned. You must be logged in to access this endpoint.
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="communityId">communityId of the community we want to receive the contactPersons for.</param>
        /// <param name="authorization"> (optional)</param>
        /// <returns>Task of ApiResponse (List&lt;ClientPerson&gt;)</returns>
        System.Threading.Tasks.Task<ApiResponse<List<ClientPerson>>> GetContactPersonsUsingGETAsyncWithHttpInfo(string communityId, string authorization = null);
    }
}
