/*
 * Sends special post create and change requests through GrapevineSpecialPostEventsApi and keeps
 * the local post store current with what the server sends back. Each method POSTs the request and
 * reads the confirmation. A post included in the confirmation goes straight to
 * PostService.PersistClientPostAsync; otherwise only PostId is used, to have PostService fetch the
 * post. Any exception along the way is logged with the method's tag and turned into a
 * DDRequestException.
 */
using System;


using RENLAVO.PlatformComponents.Service;
using de.bravavex.vellania.dd.BaseComponents;

namespace DorfFunkShared.Services
{
    public class SpecialPostService : BaseService
    {
        private static SpecialPostService _instance;
        /// <summary>
        /// Lazily created on first access and kept in the static field for all later callers.
        /// </summary>
        public static SpecialPostService Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new SpecialPostService();
                }
                return _instance;
            }
        }

        private SpecialPostService()
        {
        }

        public async System.Threading.Tasks.Task<IO.Swagger.Model.ClientPostCreateConfirmation> SendClientSpecialPostCreateRequestAsync(IO.Swagger.Model.ClientSpecialPostCreateRequest request)
        {
            // A fresh API client is made per call; no client state is kept between requests.
            var specialPostApi = new IO.Swagger.Api.GrapevineSpecialPostEventsApi();

            try
            {
                var response = await specialPostApi.OnSpecialPostCreateRequestUsingPOSTAsyncWithHttpInfo(request);

                var filledPost = response.Data;
                // The null-conditional only guards the Post check; when Post is missing, the else
                // branch relies on the confirmation itself to supply PostId.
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
                // The local post update runs inside the same try, so a storage failure after a
                // successful POST is reported the same way as a failed request.
                Logger.Error("[SpecialPostService.SendClientSpecialPostCreateRequestAsync] Exception: " + e.Message, e);
                throw new DDRequestException(decodeException(e));
            }
        }

        public async System.Threading.Tasks.Task<IO.Swagger.Model.ClientPostChangeConfirmation> SendClientSpecialPostChangeRequestAsync(IO.Swagger.Model.ClientSpecialPostChangeRequest request)
        {
            var specialPostApi = new IO.Swagger.Api.GrapevineSpecialPostEventsApi();

            try
            {
                // Mirrors the create path against the change endpoint, so an edited post is stored
                // or re-fetched in the same way.
                var response = await specialPostApi.OnSpecialPostChangeRequestUsingPOSTAsyncWithHttpInfo(request);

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
                Logger.Error("[SpecialPostService.SendClientSpecialPostChangeRequestAsync] Exception: " + e.Message, e);
                throw new DDRequestException(decodeException(e));
            }
        }

    }
}
