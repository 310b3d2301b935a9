/*
 * Tracks whether the user has accepted the current policy by keeping a millisecond timestamp in
 * the user-data store under category "policy" and key "last_accepted". The singleton's constructor
 * subscribes to UserDataService's entry and category events. Whenever a successful event concerns
 * that category and the stored value is lower than POLICY_CHANGED_TIMESTAMP, it raises
 * PolicyChangedEvent. CheckPolicyStatusAsync only triggers a fetch, and the answer arrives later
 * through those event handlers. AcceptPolicyAsync writes a new timestamp, which goes through
 * UserDataService like any other entry.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using de.bravavex.vellania.dd.BaseComponents;
using RENLAVO.PlatformComponents.Authentication;
using RENLAVO.PlatformComponents.Service;
using RENLAVO.PlatformComponents.Service.UserData;
using IO.Swagger.Api;
using IO.Swagger.Client;
using IO.Swagger.Model;
using Plugin.Connectivity;

namespace de.bravavex.vellania.dd.SharedComponents.Service
{
    public class PolicyService
    {
        private const string CATEGORY = "policy";
        private const string KEY = "last_accepted";

        /// <summary>
        /// This is a public, mutable field, so callers can move the acceptance threshold. A stored
        /// value counts as accepted when it is greater than or equal to this value.
        /// </summary>
        public long POLICY_CHANGED_TIMESTAMP = 1507647372882L;

        [Obsolete("use LegalService.LegalTextsHaveToBeAcceptedEventHandler instead")]
        public event EventHandler PolicyChangedEvent;

        private static PolicyService _instance;
        [Obsolete("use LegalService instead")]
        public static PolicyService Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new PolicyService();
                }

                return _instance;
            }
        }

        private PolicyService()
        {
            // The subscriptions are made only when Instance is first read, so user-data events
            // raised before that are never seen by this service.
            UserDataService.Instance.UserDataEntryReceivedEvent += UserDataEntryReceived;
            UserDataService.Instance.UserDataCategoryReceivedEvent += UserDataCategoryReceived;
        }

        private void UserDataCategoryReceived(Object sender, UserDataService.UserDataCategoryReceivedEventArgs e)
        {
            if (e.Error != null) return;
            Logger.Debug("[PolicyService] UserDataCategoryReceived for Category " + e.Category);
            // A category event has no value attached, so acceptance is checked against the locally
            // cached entry through the parameterless overload.
            if (CATEGORY.Equals(e.Category) && !IsCurrentPolicyAccepted())
            {
                PolicyChangedEvent?.InvokeSafely(this, EventArgs.Empty);
            }
        }

        private void UserDataEntryReceived(object sender, UserDataService.UserDataEntryReceivedEventArgs e)
        {
            if (e.Error != null) return;
            Logger.Debug("[PolicyService] UserDataEntryReceived for Category " + e.Category + " and Key " + e.Key);
            // An entry event carries the new value, which is checked directly instead of going
            // back to the cache.
            if (CATEGORY.Equals(e.Category) && KEY.Equals(e.Key) && !IsCurrentPolicyAccepted(e.Value))
            {
                PolicyChangedEvent?.InvokeSafely(this, EventArgs.Empty);
            }
        }

        [Obsolete("use LegalService.AcceptLegalTexts instead")]
        public async Task AcceptPolicyAsync(long timestamp = 0)
        {
            // A timestamp of 0 means "now", so the acceptance is recorded at the current time in
            // UTC milliseconds.
            if (timestamp == 0)
            {
                timestamp = DateTime.Now.toUtcMillis();
            }

            // When the device is offline or the user is not logged in, the method returns without
            // storing anything and without reporting that.
            if (CrossConnectivity.Current.IsConnected && AuthManager.Instance.IsLoggedIn)
            {
                await UserDataService.Instance.StoreUserDataAsync(CATEGORY, KEY, timestamp + "");
            }
        }

        [Obsolete("use LegalService.FetchLegalTexts instead")]
        public async Task CheckPolicyStatusAsync()
        {
            // The result is not returned here; it reaches this class through
            // UserDataEntryReceived, which may raise PolicyChangedEvent.
            await UserDataService.Instance.FetchUserDataForCategoryAndKeyAsync(CATEGORY, KEY);
        }

        private bool IsCurrentPolicyAccepted()
        {
            try
            {
                Logger.Debug($"[PolicyService] Last policy change: {POLICY_CHANGED_TIMESTAMP}");
                ClientUserDataKeyValueEntry lastAcceptedData = UserDataService.Instance.GetUserData(CATEGORY, KEY);
                // A missing entry counts as not accepted, which causes PolicyChangedEvent to be
                // raised from the category handler.
                if (lastAcceptedData == null)
                {
                    Logger.Warn("[PolicyService] lastAcceptedData == null -> not accepted");
                    return false;
                }
                // A value that is not numeric makes Convert.ToInt64 throw; the catch below then
                // reports the policy as not accepted.
                long lastAccepted = Convert.ToInt64(lastAcceptedData.Value);
                Logger.Debug($"[PolicyService] lastAccepted = {lastAccepted}");
                bool currentlyAccepted = lastAccepted >= POLICY_CHANGED_TIMESTAMP;
                Logger.Debug($"[PolicyService] currentlyAccepted = {currentlyAccepted}");
                return currentlyAccepted;
            }
            catch (Exception e)
            {
                Logger.Error("[PolicyService] lastAcceptedData.Value not a long -> not accepted", e);
                return false;
            }
        }

        private bool IsCurrentPolicyAccepted(String lastAcceptedString)
        {
            try
            {
                Logger.Debug($"[PolicyService] Last policy change: {POLICY_CHANGED_TIMESTAMP}");
                // Convert.ToInt64 turns a null string into 0, which is below the threshold, so a
                // null value also counts as not accepted.
                long lastAccepted = Convert.ToInt64(lastAcceptedString);
                Logger.Debug($"[PolicyService] lastAccepted = {lastAccepted}");
                bool currentlyAccepted = lastAccepted >= POLICY_CHANGED_TIMESTAMP;
                Logger.Debug($"[PolicyService] currentlyAccepted = {currentlyAccepted}");
                return currentlyAccepted;
            }
            catch (Exception e)
            {
                Logger.Error("[PolicyService] lastAcceptedData.Value not a long -> not accepted", e);
                return false;
            }
        }
    }
}
