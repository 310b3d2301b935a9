using System;
using System.Threading.Tasks;
using RENLAVO.AppComponents;
using RENLAVO.PlatformComponents.Service.Onboarding;
using RENLAVO.PlatformComponents.Service.Onboarding.Exchange.Model;
using de.bravavex.vellania.dd.BaseComponents;
using de.bravavex.vellania.dd.SharedComponents.Util;

namespace DorfFunkShared.Shared.Service {
    /// <summary>
    /// Handles checking the version against the version check backend
    /// </summary>
    public class DFCheckVersionService {

        private static DFCheckVersionService _instance;

        /// <summary>
        /// A missing result or a missing Supported flag counts as supported, so an empty backend
        /// answer never triggers the alert.
        /// </summary>
        private const bool IsSupportedDefaultIfNull = true;

        /// <summary>
        /// Singleton instance of the <see cref="DFCheckVersionService"/>
        /// 
        /// Use this instance to excecute all <see cref="DFCheckVersionService"/> relevant operations.
        /// </summary>
        public static DFCheckVersionService Instance => _instance ?? (_instance = new DFCheckVersionService());

        private DFCheckVersionService() {
        }


        /// <summary>
        /// Executes the version check by calling the backend, and sets the corresponding labels if necessary.
        /// </summary>
        /// <returns>an awaitable Task</returns>
        public async Task CheckVersionAsync(Action<string, string> showAlert, ClientAppVariantVersionCheckResult result = null)
        {
            //get the current version number
            string version = CheckVersionHelper.GetVersion();
            CheckVersionPlatform checkVersionPlatform = DeviceUtils.GetCheckVersionPlatform();
            Logger.Debug("[CheckVersionPage.CheckVersion] Check version: " + checkVersionPlatform + " " + version);

            try
            {
                //exchange the version number with the backend
                if (result == null)
                {
                    // The backend is only called when the caller did not pass a result. Because of
                    // ConfigureAwait(false), the rest of the method, including showAlert, may run
                    // on a thread-pool thread.
                    result = await OnboardingService.Instance.CheckVersionAsync(checkVersionPlatform, version, CheckVersionHelper.GetModel(), CheckVersionHelper.GetSystemVersion()).ConfigureAwait(false);
                }

                bool isSupported = result?.Supported ?? IsSupportedDefaultIfNull;

                Logger.Debug($"[CheckVersionPage.CheckVersion] Check Result: Supported - {isSupported}(result?.Supported: {result?.Supported}");

                //if the version is half-officially not supported (for example if the version is older than 6 month),
                //a popup must be shown telling the user that the version is not supported anymore
                //the url to a webpage with information about updating the app may be passed by the backend service and it can be handled here
                string text = result?.Text ?? "Diese Version wird nicht mehr unterstützt. Bitte aktualisiere diese, um Fehler zu vermeiden.";
                // These fallbacks are used only when the backend omits text or URL, and they are
                // shown only for unsupported versions.
                string uri = result?.Url ?? "https://www.app-vendor.example/solutions/app/";
                    
                if(!isSupported)
                {
                    using(PerformanceLogger.LogRegion("DFCheckVersionService.CheckVersionAsync"))
                    {
                        showAlert?.Invoke(text, uri);
                    }
                }

            }
            catch (Exception e)
            {
                // Any failure, including one thrown by showAlert, is logged and swallowed. No
                // alert is shown and the check is not retried here.
                Logger.Error("[checkVersion] Exception: " + e.Message, e);
                //Something went wrong, just don't show the Information and don't try again
            }
        }
    }
}
