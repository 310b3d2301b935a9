/*
 * Keeps a device's push registration and per-category push settings in line with a remote push
 * API. Register and unregister pass a device token and platform string to the API. Load and change
 * fetch category settings and return them. A successful load replaces the stored map from category
 * id to loud-push flag in PlatformComponentsSettings.PushSettings, while a change merges its
 * results into that map. Every API call catches its own exceptions and logs them, so callers see
 * null or a silent return instead of an exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using de.bravavex.vellania.dd.BaseComponents;
using RENLAVO.PlatformComponents.Authentication;
using RENLAVO.PlatformComponents.Service.Push.Exchange.API;
using RENLAVO.PlatformComponents.Service.Push.Exchange.Model;
using RENLAVO.PlatformComponents.Settings;
using IO.Swagger.Client;

namespace RENLAVO.PlatformComponents.Service.Push
{
    public class NotificationService : BaseService
    {
        private static NotificationService _instance;

        /// <summary>
        /// One shared instance is created on first access; the private constructor below allows no
        /// other instances.
        /// </summary>
        public static NotificationService Instance => _instance ?? (_instance = new NotificationService());

        private NotificationService() { }

        public async Task RegisterForNotificationsAsync(string token, string platform)
        {
            // Without a login the request is skipped. No result is returned, so callers cannot
            // tell a skip from a successful registration.
            if (!AuthManager.Instance.IsLoggedIn)
            {
                return;
            }

            ISharedPushApi pushApi = new SharedPushApi((SharedConfiguration)null);

            try
            {
                await pushApi.RegisterEndpointPersonUsingPOSTAsyncWithHttpInfo(platform, token);
            }
            catch (Exception ex)
            {
                // The error is logged and swallowed, so the returned task completes normally even
                // when registration fails.
                Logger.Error("Could not register token " + token + " for push: " + ex.Message, ex);
            }
        }

        public async Task UnregisterFromNotificationsAsync(string token, string platform)
        {
            // Unregistering depends on a stored PersonId rather than on the login state, so it can
            // run whenever that id is still set.
            if (PlatformComponentsSettings.PersonId == null)
            {
                return;
            }

            ISharedPushApi pushApi = new SharedPushApi((SharedConfiguration)null);

            try
            {
                await pushApi.UnregisterEndpointUsingDELETEAsyncWithHttpInfo(PlatformComponentsSettings.PersonId, platform, token);
            }
            catch (Exception ex)
            {
                Logger.Error("Could not unregister token " + token + " from push: " + ex.Message, ex);
            }
        }

        public async Task<List<ClientPushCategoryUserSetting>> LoadPushSettingsAsync()
        {
            if (!AuthManager.Instance.IsLoggedIn)
            {
                return null;
            }

            using (PerformanceLogger.LogRegion("LoadPushSettingsAsync"))
            {
                ISharedPushApi pushApi = new SharedPushApi((SharedConfiguration)null);

                try
                {
                    IO.Swagger.Client.ApiResponse<List<ClientPushCategoryUserSetting>> pushSettingsResponse;

                    using (PerformanceLogger.LogRegion("GetPushCategoryUserSettingsUsingGETAsyncWithHttpInfo"))
                    {
                        pushSettingsResponse = await pushApi.GetPushCategoryUserSettingsUsingGETAsyncWithHttpInfo()
                            .ConfigureAwait(false);
                    }

                    // Storing before returning keeps the stored map equal to the last successful
                    // fetch; a null or empty Data clears it.
                    StorePushSettings(pushSettingsResponse.Data);
                    
                    return pushSettingsResponse.Data;
                }
                catch (Exception ex)
                {
                    Logger.Error("[NotificationService.LoadPushSettings] Could not fetch push settings: " + ex.Message, ex);
                    // Null here, or from the login check, means nothing was fetched; the stored
                    // settings stay as they were.
                    return null;
                }
            }
        }

        public async Task<List<ClientPushCategoryUserSetting>> ChangePushSettingAsync(string categoryId, bool enabled)
        {
            if (!AuthManager.Instance.IsLoggedIn)
            {
                return null;
            }

            ISharedPushApi pushApi = new SharedPushApi((SharedConfiguration)null);

            try
            {
                IO.Swagger.Client.ApiResponse<ClientPushCategoryUserSettingChangeResponse> changeResponse =
                    await pushApi
                    .ChangePushCategoryUserSettingUsingPOSTAsyncWithHttpInfo(categoryId, enabled)
                    .ConfigureAwait(false);

                // The changed setting comes first, followed by any dependents: a response with A
                // and dependents B, C gives [A, B, C]. If Data is null, the list holds a single
                // null entry, which the merge below skips.
                List<ClientPushCategoryUserSetting> changedPushSettings = new List<ClientPushCategoryUserSetting>
                {
                    changeResponse.Data?.ChangedPushCategoryUserSetting,
                };

                if (changeResponse.Data?.ChangedDependentPushCategoryUserSettings?.Any() == true)
                {
                    changedPushSettings.AddRange(changeResponse.Data.ChangedDependentPushCategoryUserSettings);
                }

                // This is a merge rather than a replacement, so categories missing from the
                // response keep their stored flags.
                StoreOrUpdatePushSettings(changedPushSettings);
                return changedPushSettings;
            }
            catch (Exception ex)
            {
                Logger.Error("[NotificationService.ChangePushSetting] Could not update push setting: " + ex.Message, ex);
                return null;
            }
        }
        
        public void StorePushSettings(List<ClientPushCategoryUserSetting> clientPushCategoryUserSettings)
        {
            // Null or empty input clears the stored settings to null instead of saving an empty
            // map.
            if (clientPushCategoryUserSettings?.Any() != true)
            {
                PlatformComponentsSettings.PushSettings = null;
                return;
            }

            using (PerformanceLogger.LogRegion("StorePushSettings"))
            {
                Dictionary<string, bool> pushSettings = new Dictionary<string, bool>();

                clientPushCategoryUserSettings.ForEach(s =>
                {
                    // Entries with a blank id are skipped, the first of any duplicate ids wins,
                    // and a missing flag is stored as false. For example,
                    // [(a,true),(a,false),(b,null)] gives {a:true, b:false}.
                    if (!string.IsNullOrWhiteSpace(s?.Id) && !pushSettings.ContainsKey(s.Id))
                    {
                        pushSettings.Add(s.Id, s.LoudPushEnabled.GetValueOrDefault());
                    }
                });

                PlatformComponentsSettings.PushSettings = pushSettings;
            }
        }

        public void StoreOrUpdatePushSettings(List<ClientPushCategoryUserSetting> clientPushCategoryUserSettings)
        {
            if (clientPushCategoryUserSettings?.Any() != true)
            {
                // Unlike StorePushSettings, empty input leaves the stored map untouched.
                return;
            }

            using (PerformanceLogger.LogRegion("StoreOrUpdatePushSettings"))
            {
                // The stored map is updated in place and then assigned back to the settings.
                Dictionary<string, bool> pushSettings = PlatformComponentsSettings.PushSettings;

                clientPushCategoryUserSettings.ForEach(s =>
                {
                    if (string.IsNullOrWhiteSpace(s?.Id))
                    {
                        return;
                    }

                    // The indexer overwrites existing entries, so with duplicate ids the last one
                    // wins, unlike in StorePushSettings.
                    pushSettings[s.Id] = s.LoudPushEnabled.GetValueOrDefault();
                });

                PlatformComponentsSettings.PushSettings = pushSettings;
            }
        }
    }
}
