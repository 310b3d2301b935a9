/*
 * Sends gossip create, create-in-group and change requests to the server and keeps the local post
 * store in step with each reply. Every method follows the same path. It calls the generated API
 * and, if the confirmation carries the post, persists it. If not, it fetches the post by PostId.
 * It then returns the confirmation. Failures are logged and rethrown as DDRequestException built
 * by decodeException.
 */
namespace DorfFunkShared.Services
{
    using System.Threading.Tasks;
    using RENLAVO.PlatformComponents.Service;
    using IO.Swagger.Api;
    using IO.Swagger.Model;
    using de.bravavex.vellania.dd.BaseComponents;

    public class GossipService : BaseService
    {
        private static GossipService _instance;
        /// <summary>
        /// The shared instance is created on first access and reused afterwards. The private
        /// constructor keeps other code from making another.
        /// </summary>
        public static GossipService Instance => _instance ?? (_instance = new GossipService());

        private GossipService()
        {
        }

        public async Task<ClientPostCreateConfirmation> SendClientGossipCreateRequestAsync(ClientGossipCreateRequest request)
        {
            // A new generated API client is built for each call, and only the Data part of the
            // HTTP response is used.
            var eventsApi = new GrapevineposteventsApi();
            try
            {
                ClientPostCreateConfirmation responseData = 
                    (await eventsApi.OnGossipCreateRequestUsingPOSTAsyncWithHttpInfo(request)).Data;

                // A confirmation that includes the full post is stored as it is. Otherwise a
                // separate fetch by PostId is awaited before the confirmation is returned.
                if (responseData?.Post == null)
                    await PostService.Instance.FetchClientPostAsync(responseData.PostId);
                else
                    await PostService.Instance.PersistClientPostAsync(responseData.Post);

                return responseData;
            }
            catch (System.Exception e)
            {
                Logger.Error("[GossipService.SendClientGossipCreateRequest] Exception: " + e.Message, e);
                // Any failure inside the try, including one in the persist or fetch step, is
                // logged and surfaced as a DDRequestException, so callers handle a single
                // exception type.
                throw new DDRequestException(decodeException(e));
            }
        }
        
        public async Task<ClientPostCreateConfirmation> SendClientGossipCreateInGroupRequestAsync(ClientGossipCreateInGroupRequest request)
        {
            var eventsApi = new GrapevineposteventsApi();
            try
            {
                ClientPostCreateConfirmation responseData = 
                    (await eventsApi.OnGossipCreateInGroupRequestUsingPOSTAsyncWithHttpInfo(request)).Data;

                // This is the same persist-or-fetch step as the plain create request.
                if (responseData?.Post == null)
                    await PostService.Instance.FetchClientPostAsync(responseData.PostId);
                else
                    await PostService.Instance.PersistClientPostAsync(responseData.Post);

                return responseData;
            }
            catch (System.Exception e)
            {
                Logger.Error("[GossipService.SendClientGossipCreateRequest] Exception: " + e.Message, e);
                throw new DDRequestException(decodeException(e));
            }
        }
        
        public async Task<ClientPostChangeConfirmation> SendClientGossipChangeRequestAsync(ClientGossipChangeRequest request)
        {
            var eventsApi = new GrapevineposteventsApi();
            try
            {
                ClientPostChangeConfirmation responseData = 
                    (await eventsApi.OnGossipChangeRequestUsingPOSTAsyncWithHttpInfo(request)).Data;

                // Change confirmations go through the same persist-or-fetch step as the create
                // requests.
                if (responseData?.Post == null)
                    await PostService.Instance.FetchClientPostAsync(responseData.PostId);
                else
                    await PostService.Instance.PersistClientPostAsync(responseData.Post);

                return responseData;
            }
            catch (System.Exception e)
            {
                Logger.Error("[GossipService.SendClientGossipChangeRequest] Exception: " + e.Message, e);
                throw new DDRequestException(decodeException(e));
            }
        }
    }
}
