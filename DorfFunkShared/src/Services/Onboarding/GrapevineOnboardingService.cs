/*
 * Fetches the logged-in user's grapevine onboarding status and passes each list in it to its own
 * store: conveniences to the convenience service, own chats to the chat service and suggestion
 * categories to the suggestion service. A list that comes back null is logged as a warning and
 * skipped, and the other lists are still stored. Any exception from the request or from storing is
 * logged and swallowed, so callers never see it. The two other methods send this device's
 * platform, app version, model and system version to the shared onboarding service. The class is a
 * lazily created singleton reached through Instance.
 */
using System;
using System.Threading.Tasks;
using de.bravavex.vellania.dd.BaseComponents;
using de.bravavex.vellania.dd.SharedComponents.Util;
using RENLAVO.AppComponents;
using RENLAVO.PlatformComponents.Authentication;
using RENLAVO.PlatformComponents.Service;
using RENLAVO.PlatformComponents.Service.Onboarding;
using RENLAVO.PlatformComponents.Service.Onboarding.Exchange.Model;
using DorfFunkShared.Services.Chat;
using DorfFunkShared.Services.Convenience;
using DorfFunkShared.Services.Onboarding.Exchange.API;
using DorfFunkShared.Services.Onboarding.Exchange.Model;
using DorfFunkShared.Shared;
using IO.Swagger.Client;

namespace DorfFunkShared.Services.Onboarding
{
    public class GrapevineOnboardingService : BaseService
    {
        private static GrapevineOnboardingService _instance;

        public static GrapevineOnboardingService Instance
        {
            // The first access creates the instance and later accesses reuse it.
            get { return _instance ?? (_instance = new GrapevineOnboardingService()); }
        }

        private GrapevineOnboardingService()
        {
        }


        public async Task FetchGrapevineOnboardingStatus()
        {
            // With no session the method returns without calling the API.
            if (!AuthManager.Instance.IsLoggedIn)
            {
                return;
            }
            // The timed region covers the request and all the storing steps.
            using (PerformanceLogger.LogRegion("FetchGrapevineOnboardingStatus"))
            {
                IGrapevineOnboardingApi onboardingApi =
                    new GrapevineOnboardingApi((SharedConfiguration)null);

                try
                {
                    var response =
                        await onboardingApi.GetOnboardingStatusUsingGETAsyncWithHttpInfo().ConfigureAwait(true);

                    // If the response or its body is missing, a warning is logged and nothing is
                    // stored.
                    if (response?.Data == null)
                    {
                        Logger.Warn($"{nameof(ClientGrapevineOnboardingStatus)} is null");
                        return;
                    }

                    if (response.Data.Conveniences != null)
                    {
                        // The lists are stored one at a time in a fixed order: conveniences, then
                        // chats, then suggestion categories. Each call finishes before the next
                        // one starts.
                        await IoC.Resolve<IConvenienceService>().PersistConveniencesAsync(response.Data.Conveniences)
                            .ConfigureAwait(false);
                    }
                    else
                    {
                        Logger.Warn($"{nameof(ClientGrapevineOnboardingStatus)}.{nameof(ClientGrapevineOnboardingStatus.Conveniences)} is null");
                    }

                    if (response.Data.OwnChats != null)
                    {
                        await IoC.Resolve<IChatService>().PersistChatsAsync(response.Data.OwnChats).ConfigureAwait(false);
                    }
                    else
                    {
                        Logger.Warn($"{nameof(ClientGrapevineOnboardingStatus)}.{nameof(ClientGrapevineOnboardingStatus.OwnChats)} is null");
                    }

                    if (response.Data.SuggestionCategories != null)
                    {
                        await SuggestionService.Instance.PersistSuggestionCategoriesAsync(response.Data.SuggestionCategories).ConfigureAwait(false);
                    }
                    else
                    {
                        Logger.Warn($"{nameof(ClientGrapevineOnboardingStatus)}.{nameof(ClientGrapevineOnboardingStatus.SuggestionCategories)} is null");
                    }

                }
                catch (Exception e)
                {
                    // A failure during storing leaves any lists stored before it in place.
                    Logger.Error($"[{nameof(GrapevineOnboardingService)}.{nameof(FetchOnboardingStatus)}] exception: " + e.Message, e);
                }
            }
        }

        /// <summary>
        /// Gathers the device details locally and returns the shared service's result unchanged.
        /// </summary>
        public async Task<IOnboardingStatus> FetchOnboardingStatus()
        {
            return await OnboardingService.Instance.FetchOnboardingStatus( DeviceUtils.GetCheckVersionPlatform(),CheckVersionHelper.GetVersion(), CheckVersionHelper.GetModel(), CheckVersionHelper.GetSystemVersion()).ConfigureAwait(true);
        }

        public async Task<ClientOnboardingStatus> FetchOnboardingStatusAuthenticated()
        {
            // Sends the same device details as FetchOnboardingStatus but calls the authenticated
            // variant, which returns ClientOnboardingStatus.
            return await OnboardingService.Instance.FetchOnboardingStatusAuthenticated(DeviceUtils.GetCheckVersionPlatform(),CheckVersionHelper.GetVersion(), CheckVersionHelper.GetModel(), CheckVersionHelper.GetSystemVersion()).ConfigureAwait(true);
        }
    }
}
