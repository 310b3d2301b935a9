/*
 * Sends seeking create and change requests through the generated GrapevineposteventsApi client and
 * then brings the local post data in line with the server's reply. Both methods take the same
 * path: POST the request, then either hand the returned post to PostService for storage or, when
 * the confirmation holds only an id, ask PostService to fetch that post. Failures are logged and
 * rethrown as DDRequestException.
 */
using System;


using RENLAVO.PlatformComponents.Service;
using de.bravavex.vellania.dd.BaseComponents;
using Newtonsoft.Json;

namespace DorfFunkShared.Services
{
    public class SeekingService : BaseService
    {
        private static SeekingService _instance;
        /// <summary>
        /// Built on first read and reused afterwards; the private constructor leaves this as the
        /// only way to get an instance.
        /// </summary>
        public static SeekingService Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new SeekingService();
                }
                return _instance;
            }
        }

        private SeekingService()
        {
        }

        public async System.Threading.Tasks.Task<IO.Swagger.Model.ClientPostCreateConfirmation> SendClientSeekingCreateRequestAsync(IO.Swagger.Model.ClientSeekingCreateRequest request)
        {
            var seekingApi = new IO.Swagger.Api.GrapevineposteventsApi();
            try
            {
                var response = await seekingApi.OnSeekingCreateRequestUsingPOSTAsyncWithHttpInfo(request);

                var filledPost = response.Data;
                // The confirmation may carry the whole post or just its id. A returned post is
                // stored directly, which avoids a second request; otherwise the post is fetched by
                // PostId.
                if (filledPost?.Post != null)
                {
                    await PostService.Instance.PersistClientPostAsync(filledPost.Post);
                }
                else 
                {
                    await PostService.Instance.FetchClientPostAsync(filledPost.PostId);
                }
                    
                return filledPost;
            }
            catch (Exception e)
            {
                // Errors from the HTTP call and from the local update both land here, so the
                // caller gets a DDRequestException built from decodeException even when the server
                // accepted the request.
                Logger.Error("[SeekingService.SendClientSeekingCreateRequest] Exception: " + e.Message, e);
                throw new DDRequestException(decodeException(e));
            }
        }

        public async System.Threading.Tasks.Task<IO.Swagger.Model.ClientPostChangeConfirmation> SendClientSeekingChangeRequestAsync(IO.Swagger.Model.ClientSeekingChangeRequest request)
        {
            var seekingApi = new IO.Swagger.Api.GrapevineposteventsApi();
            try
            {
                // Same flow as the create request, but it uses the change endpoint and returns a
                // change confirmation.
                var response = await seekingApi.OnSeekingChangeRequestUsingPOSTAsyncWithHttpInfo(request);

                var filledPost = response.Data;
                if (filledPost?.Post != null)
                {
                    await PostService.Instance.PersistClientPostAsync(filledPost.Post);
                }
                else
                {
                    await PostService.Instance.FetchClientPostAsync(filledPost.PostId);
                }

                return filledPost;
            }
            catch (Exception e)
            {
                Logger.Error("[SeekingService.SendClientSeekingChangeRequest] Exception: " + e.Message, e);
                throw new DDRequestException(decodeException(e));
            }
        }

    }
}
