/*
 * Sends offer create and change requests to the grapevine post events API and keeps the local copy
 * of the post in step with the result. Each request method posts the request. It then stores the
 * post returned in the confirmation through PostService or, when the confirmation carries no post,
 * fetches that post by its id. Any exception from the call or from that follow-up is logged and
 * rethrown as a DDRequestException built by decodeException. Other code reaches the class only
 * through its lazily created Instance.
 */
using System;
using System.Threading.Tasks;
using de.bravavex.vellania.dd.BaseComponents;
using RENLAVO.PlatformComponents.Service;
using IO.Swagger.Api;
using IO.Swagger.Model;

namespace DorfFunkShared.Services
{
    public class OfferService : BaseService
    {
        private static OfferService _instance;
        /// <summary>
        /// The instance is created on the first read and reused afterwards; the private constructor
        /// stops other code from making a second one.
        /// </summary>
        public static OfferService Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new OfferService();
                }

                return _instance;
            }
        }

        private OfferService()
        {
        }
        
        public async Task<ClientPostCreateConfirmation> SendClientOfferCreateRequestAsync(
            ClientOfferCreateRequest request)
        {
            GrapevineposteventsApi api = new GrapevineposteventsApi();

            try
            {
                // The WithHttpInfo call returns the whole HTTP response, and only its Data body,
                // the confirmation, is used.
                ClientPostCreateConfirmation response = (await api.OnOfferCreateRequestUsingPOSTAsyncWithHttpInfo(request)).Data;
                if (response?.Post == null)
                {
                    // Fetching by PostId means the local post still matches the server when the
                    // confirmation omits the post.
                    await PostService.Instance.FetchClientPostAsync(response.PostId);
                }
                else
                {
                    //Post should not be null as the DD should send it along with the create response as allWaysIncludes holds the entity
                    await PostService.Instance.PersistClientPostAsync(response.Post);
                }

                return response;
            }
            catch (Exception exception)
            {
                Logger.Error("[OfferService.SendClientOfferCreateRequest] Exception: " + exception.Message, exception);
                // Failures in the PostService follow-up also land here, so callers see one
                // exception type whether the request or the sync failed.
                throw new DDRequestException(decodeException(exception));
            }
        }
        
        /// <summary>
        /// Follows the same flow as the create method, but for changes to an existing offer.
        /// </summary>
        public async Task<ClientPostChangeConfirmation> SendClientOfferChangeRequestAsync(
            ClientOfferChangeRequest request)
        {
            GrapevineposteventsApi api = new GrapevineposteventsApi();

            try
            {
                ClientPostChangeConfirmation response = (await api.OnOfferChangeRequestUsingPOSTAsyncWithHttpInfo(request)).Data;
                if (response?.Post == null)
                {
                    await PostService.Instance.FetchClientPostAsync(response.PostId);
                }
                else
                {
                    //Post should not be null as the DD should send it along with the change response as allWaysIncludes holds the entity
                    await PostService.Instance.PersistClientPostAsync(response.Post);
                }

                return response;
            }
            catch (Exception exception)
            {
                Logger.Error("[OfferService.SendClientOfferChangeRequest] Exception: " + exception.Message, exception);
                throw new DDRequestException(decodeException(exception));
            }
        }
    }
}
