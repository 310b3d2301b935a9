/*
 * Fetches the onboarding status from the backend through generated Swagger API clients and hands
 * each part of the result to other singleton services for local storage. FetchOnboardingStatus
 * chooses the authenticated or unauthenticated path from AuthManager's login state. Each path
 * calls the API and returns the data unprocessed when the version check reports it unsupported.
 * Otherwise it runs several independent handlers in parallel with Task.WhenAll and then returns
 * the same data. Any exception along the way is logged and turned into a null result, so callers
 * must treat null as failure. CheckVersionAsync is an older standalone version check kept for
 * existing callers.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using RENLAVO.PlatformComponents.Authentication;
using RENLAVO.PlatformComponents.Service.GeoArea;
using RENLAVO.PlatformComponents.Service.Onboarding.Exchange.API;
using de.bravavex.vellania.dd.BaseComponents;
using RENLAVO.PlatformComponents.Service.Features;
using RENLAVO.PlatformComponents.Service.Legal;
using RENLAVO.PlatformComponents.Service.Onboarding.Exchange.Model;
using RENLAVO.PlatformComponents.Service.Person;
using RENLAVO.PlatformComponents.Service.Push;
using IO.Swagger.Client;

namespace RENLAVO.PlatformComponents.Service.Onboarding
{
    /// <summary>
    /// Service that allows to fetch the onboarding status from the platform <see cref="OnboardingStatus"/>.
    /// When fetching the status the data is also stored locally. 
    /// </summary>
    public class OnboardingService : BaseService
    {
        /// <summary>
        /// Backing field for the singleton, created on the first read of Instance and reused
        /// afterwards.
        /// </summary>
        private static OnboardingService _instance;

        public static OnboardingService Instance
        {
            get { return _instance ?? (_instance = new OnboardingService()); }
        }

        /// <summary>
        /// Private so that instances can only come from Instance.
        /// </summary>
        private OnboardingService()
        {
        }

        #region services

        /// <summary>
        /// Logged-in path: returns the server's ClientOnboardingStatus, or null when the response
        /// or its Data is null or when the call or any handler throws.
        /// </summary>
        public async Task<ClientOnboardingStatus> FetchOnboardingStatusAuthenticated(
            CheckVersionPlatform platform,
            string appVariantVersion,
            string deviceModel = null,
            string osVersion = null
        )
        {
            // The region is disposed when the using block ends, so the logged time covers the
            // request and all parallel handlers, not just the HTTP call.
            using (PerformanceLogger.LogRegion(nameof(FetchOnboardingStatusAuthenticated)))
            {
                // A fresh API client is built on every call; nothing about it is kept between
                // calls.
                ISharedAppOnboardingApi onboardingApi = new SharedAppOnboardingApi();
                try
                {
                    var response = await onboardingApi.GetOnboardingStatusUsingGETAsyncWithHttpInfo(
                        appVariantVersion,
                        deviceModel,
                        osVersion,
                        platform.ToString()).ConfigureAwait(true);

                    // A missing response or Data skips all processing and falls through to the
                    // final return null.
                    if (response?.Data != null)
                    {
                        // Only an explicit false skips storage: a null VersionCheckResult or a
                        // null Supported makes the expression null, not false, so that data is
                        // processed as if supported.
                        if (response.Data.VersionCheckResult?.Supported == false)
                        {
                            Logger.Warn("Unsupported version, no data from ClientOnboardingStatus is stored");
                            return response.Data;
                        }
                        else
                        {
                            // Five handlers run on the thread pool and only read response.Data.
                            // WhenAll waits for all of them, but if one throws, the exception
                            // reaches the catch below and null is returned, while the other
                            // handlers may already have stored their parts.
                            await Task.WhenAll(
                                Task.Run(async () =>
                                {
                                    // Geo areas are stored only when onboarding is not required or
                                    // the home area selection is VALID. A null OnboardingRequired
                                    // does not compare equal to false, so it then depends on the
                                    // selection status alone.
                                    if (response.Data.OnboardingRequired == false ||
                                        response.Data.HomeGeoAreaSelectionStatus ==
                                        ClientOnboardingStatus.HomeGeoAreaSelectionStatusEnum.VALID)
                                    {                                   // if home geo area needs to be selected geo area messages are not reliable
                                        if (response.Data.HomeGeoArea != null)
                                        {
                                            // The id is read up front and the area is persisted
                                            // and awaited before it is set as home, so the switch
                                            // happens only after the store completes.
                                            var homeGeoAreaId = response.Data.HomeGeoArea.Id;
                                            await GeoAreaService.Instance.PersistGeoAreaAsync(response.Data.HomeGeoArea).ConfigureAwait(true);
                                            GeoAreaService.Instance.ChangeHomeGeoArea(homeGeoAreaId);
                                        }
                                        else
                                        {
                                            Logger.Warn("ClientOnboardingStatus.HomeGeoArea is null");
                                        }
                                        if (response.Data.SelectedGeoAreas != null)
                                        {
                                            // Ids are collected from the received list or tree
                                            // before persisting, then used to change the selection
                                            // once persistence has finished.
                                            var selectedGeoAreaIds =
                                                GeoAreaService.Instance.GetIdsFromGeoAreaListOrTree(
                                                    response.Data.SelectedGeoAreas);
                                            await GeoAreaService.Instance.PersistGeoAreasAsync(
                                                response.Data.SelectedGeoAreas,
                                                true,
                                                false).ConfigureAwait(true);
                                            GeoAreaService.Instance.ChangeSelectedGeoAreas(selectedGeoAreaIds);
                                        }
                                        else
                                        {
                                            Logger.Warn("ClientOnboardingStatus.SelectedGeoAreas is null");
                                        }
                                    }
                                }),
                                Task.Run(() =>
                                {
                                    // Unlike the geo handler, the own person is handled regardless
                                    // of whether onboarding is still required.
                                    if (response.Data.OwnPerson != null)
                                    {
                                        PersonService.Instance.HandleFetchedOwnPerson(response.Data.OwnPerson);
                                    }
                                    else
                                    {
                                        Logger.Warn("ClientOnboardingStatus.OwnPerson is null");
                                    }
                                }),
                                Task.Run(async () =>
                                {
                                    if (response.Data.LegalTextStatus != null)
                                    {
                                        await LegalService.Instance
                                            .HandleLegalTextStatusAsync(response.Data.LegalTextStatus)
                                            .ConfigureAwait(true);
                                    }
                                    else
                                    {
                                        Logger.Warn("ClientOnboardingStatus.LegalTextStatus is null");
                                    }
                                }),
                                Task.Run(async () =>
                                {
                                    if (response.Data.Features != null)
                                    {
                                        await FeatureService.Instance.HandleFetchedFeaturesAsync(
                                            response.Data.Features).ConfigureAwait(true);
                                    }
                                    else
                                    {
                                        Logger.Warn("ClientOnboardingStatus.Features is null");
                                    }
                                }),
                                Task.Run(() =>
                                {
                                    if (response.Data.PushCategorySettings != null)
                                    {
                                        NotificationService.Instance.StorePushSettings(response.Data.PushCategorySettings);
                                    }
                                    else
                                    {
                                        Logger.Warn("ClientOnboardingStatus.PushCategorySettings is null");
                                    }
                                })
                            ).ConfigureAwait(false);
                            // Returned only after every handler has completed without an
                            // exception.
                            return response.Data;
                        }
                    }
                }
                catch (Exception e)
                {
                    // Both fetch paths use the same log tag, built from the FetchOnboardingStatus
                    // name rather than this method's own.
                    Logger.Error($"[{nameof(OnboardingService)}.{nameof(FetchOnboardingStatus)}] exception: {e.Message}", e);
                }

                return null;
            }
        }

        /// <summary>
        /// Logged-out path: fetches the initial status, optionally for a given home area id, and
        /// stores only legal texts and features. Null is returned on a missing response or any
        /// exception.
        /// </summary>
        public async Task<ClientInitialOnboardingStatus> FetchOnboardingStatusUnauthenticated(
            CheckVersionPlatform platform,
            string appVariantVersion,
            string deviceModel = null,
            string osVersion = null,
            string homeAreaId = null
        )
        {
            using (PerformanceLogger.LogRegion(nameof(FetchOnboardingStatusUnauthenticated)))
            {
                ISharedAppOnboardingApi onboardingApi = new SharedAppOnboardingApi();
                try
                {
                    // The argument order differs from the parameter order here: homeAreaId goes
                    // between deviceModel and osVersion to match the generated API signature.
                    var response = await onboardingApi.GetOnboardingStatusInitialUsingGETAsyncWithHttpInfo(
                        appVariantVersion,
                        deviceModel,
                        homeAreaId,
                        osVersion,
                        platform.ToString()).ConfigureAwait(true);

                    if (response?.Data != null)
                    {
                        if (response.Data.VersionCheckResult?.Supported == false)
                        {
                            Logger.Warn("Unsupported version, no data from ClientOnboardingStatus is stored");
                            return response.Data;
                        }
                        else
                        {
                            // Two handlers run in parallel; as above, a failure in either one
                            // makes the method return null after the exception is logged.
                            await Task.WhenAll(
                                Task.Run(async () =>
                                {
                                    if (response.Data.LegalTexts != null)
                                    {
                                        await LegalService.Instance.PersistLegalTextsAsync(response.Data.LegalTexts)
                                            .ConfigureAwait(true);
                                    }
                                    else
                                    {
                                        Logger.Warn("ClientOnboardingStatus.LegalTexts is null");
                                    }
                                }),
                                Task.Run(async () =>
                                {
                                    if (response.Data.Features != null)
                                    {
                                        await FeatureService.Instance.HandleFetchedFeaturesAsync(
                                            response.Data.Features).ConfigureAwait(true);
                                    }
                                    else
                                    {
                                        Logger.Warn("ClientOnboardingStatus.Features is null");
                                    }
                                })
                            ).ConfigureAwait(false);
                            // Returns the initial status once both handlers have finished.
                            return response.Data;
                        }
                    }
                }
                catch (Exception e)
                {
                    Logger.Error($"[{nameof(OnboardingService)}.{nameof(FetchOnboardingStatus)}] exception: {e.Message}", e);
                }

                // Reached on a null response or Data, or after a logged exception.
                return null;
            }
        }

        /// <summary>
        /// Retrieves the onboarding status from the backend and also processes and persists it.
        /// If the app version is not supported, no data is processed. 
        /// </summary>
        public async Task<IOnboardingStatus> FetchOnboardingStatus(
            CheckVersionPlatform platform,
            string appVariantVersion,
            string deviceModel = null,
            string osVersion = null
        )
        {
            // The login state is read once per call, so it chooses the endpoint and whether
            // person, geo area, push and legal status data are stored; this is also why homeAreaId
            // cannot be passed in here.
            if (AuthManager.Instance.IsLoggedIn)
            {
                return await FetchOnboardingStatusAuthenticated(platform, appVariantVersion, deviceModel,
                    osVersion).ConfigureAwait(true);
            }

            // The unauthenticated call is made without a homeAreaId, so the backend receives null
            // for it.
            return await FetchOnboardingStatusUnauthenticated(
                platform,
                appVariantVersion,
                deviceModel,
                osVersion).ConfigureAwait(true);
        }

        /// <summary>
        /// Performs only the version check, without storing any onboarding data.
        /// </summary>
        [Obsolete("Use FetchOnboardingStatus")]
        public async Task<ClientAppVariantVersionCheckResult> CheckVersionAsync(
            CheckVersionPlatform platform,
            string version,
            string deviceModel = null,
            string osVersion = null
            )
        {
            // The app variant id comes from ApiClient instead of from a parameter, and null is
            // passed for the fourth argument of the request.
            ISharedAppCheckVersionApi versionCheckApi = new SharedAppCheckVersionApi();

            try
            {
                var response = await versionCheckApi.CheckVersionUsingGETAsyncWithHttpInfo(version, platform.ToString(),
                    ApiClient.AppVariantId, null, osVersion, deviceModel).ConfigureAwait(true);

                // Data is read without a null check; a null response throws here and is caught
                // below, which produces the null result.
                Logger.Trace("[checkVersion] Response Data: " + response.Data);
                return response.Data;
            }
            catch (Exception e)
            {
                Logger.Error("[checkVersion] Exception: " + e.Message, e);
            }

            // Reached only after an exception has been logged.
            return null;
        }

        #endregion
    }
}
