using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using IO.Swagger.Client;
using IO.Swagger.Model;

namespace IO.Swagger.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface IParticipantsSupportApi : IApiAccessor
    {
        /// <summary>
        /// Get contact persons from which a user can choose for support.
        /// </summary>
        /// <remarks>
        /// Gets a list of all contact persons configured for the client. 
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="appVariantIdentifier"> (optional)</param>
        /// <returns>List&lt;ClientContactPerson&gt;</returns>
        List<ClientContactPerson> GetContactPersonsUsingGET1(string appVariantIdentifier = null);

        /// <summary>
        /// Get contact persons from which a user can choose for support.
        /// </summary>
        /// <remarks>
        /// Gets a list of all contact persons configured for the client. 
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="appVariantIdentifier"> (optional)</param>
        /// <returns>ApiResponse of List&lt;ClientContactPerson&gt;</returns>
        ApiResponse<List<ClientContactPerson>> GetContactPersonsUsingGET1WithHttpInfo(string appVariantIdentifier = null);
        /// <summary>
        /// Get default contact person which will be preselected in the client.
        /// </summary>
        /// <remarks>
        /// Gets the contact person configured as default contact person - which will be preselected as contact person in the client. This is usually the big dorffunk contact ticketing system, therefore other contact persons will be shown primarily.
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="appVariantIdentifier"> (optional)</param>
        /// <returns>ClientContactPerson</returns>
        ClientContactPerson GetDefaultContactPersonUsingGET(string appVariantIdentifier = null);

        /// <summary>
        /// Get default contact person which will be preselected in the client.
        /// </summary>
        /// <remarks>
        /// Gets the contact person configured as default contact person - which will be preselected as contact person in the client. This is usually the big dorffunk contact ticketing system, therefore other contact persons will be shown primarily.
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="appVariantIdentifier"> (optional)</param>
        /// <returns>ApiResponse of ClientContactPerson</returns>
        ApiResponse<ClientContactPerson> GetDefaultContactPersonUsingGETWithHttpInfo(string appVariantIdentifier = null);
        /// <summary>
        /// Get contact persons from which a user can choose for support.
        /// </summary>
        /// <remarks>
        /// Gets a list of all contact persons configured for the client. 
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="appVariantIdentifier"> (optional)</param>
        /// <returns>Task of List&lt;ClientContactPerson&gt;</returns>
        System.Threading.Tasks.Task<List<ClientContactPerson>> GetContactPersonsUsingGET1Async(string appVariantIdentifier = null);

        /// <summary>
        /// Get contact persons from which a user can choose for support.
        /// </summary>
        /// <remarks>
        /// Gets a list of all contact persons configured for the client. 
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="appVariantIdentifier"> (optional)</param>
        /// <returns>Task of ApiResponse (List&lt;ClientContactPerson&gt;)</returns>
        System.Threading.Tasks.Task<ApiResponse<List<ClientContactPerson>>> GetContactPersonsUsingGET1AsyncWithHttpInfo(string appVariantIdentifier = null);
        /// <summary>
        /// Get default contact person which will be preselected in the client.
        /// </summary>
        /// <remarks>
        /// Gets the contact person configured as default contact person - which will be preselected as contact person in the client. This is usually the big dorffunk contact ticketing system, therefore other contact persons will be shown primarily.
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="appVariantIdentifier"> (optional)</param>
        /// <returns>Task of ClientContactPerson</returns>
        System.Threading.Tasks.Task<ClientContactPerson> GetDefaultContactPersonUsingGETAsync(string appVariantIdentifier = null);

        /// <summary>
        /// Get default contact person which will be preselected in the client.
        /// </summary>
        /// <remarks>
        /// Gets the contact person configured as default contact person - which will be preselected as contact person in the client. This is usually the big dorffunk contact ticketing system, therefore other contact persons will be shown primarily.
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="appVariantIdentifier"> (optional)</param>
        /// <returns>Task of ApiResponse (ClientContactPerson)</returns>
        System.Threading.Tasks.Task<ApiResponse<ClientContactPerson>> GetDefaultContactPersonUsingGETAsyncWithHttpInfo(string appVariantIdentifier = null);
    }
}
