/*
 * Decides whether the current user may create content, based on a remotely configured feature that
 * lists the verification statuses required, and reacts in the UI when they may not.
 * IsContentCreationAllowed reads the feature and compares its all-of and any-of lists with the
 * verifications stored on the user's own person record, handing back what is missing.
 * CheckVerificationAsync calls it and picks a popup or an alert from those missing lists. One
 * shared instance is reached through Instance.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using de.bravavex.vellania.dd.BaseComponents;
using DorfFunkShared.Services;
using DorfFunkShared.Shared.Features;
using DorfFunkShared.Shared.UI.Verification;
using DorfFunkShared.Shared.Util;
using RENLAVO.Xam.BaseUI.Extension;
using RENLAVO.PlatformComponents.Service.Features;
using RENLAVO.PlatformComponents.Service.Person;
using RENLAVO.PlatformComponents.Service.Person.Model;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace DorfFunkShared.Shared.Service
{
    public class ContentCreationRestrictionService
    {
        #region singleton stuff

        private static ContentCreationRestrictionService _instance;

        /// <summary>
        /// Created on first access; the private constructor leaves Instance as the only way to
        /// obtain one.
        /// </summary>
        public static ContentCreationRestrictionService Instance => _instance ??
            (_instance = new ContentCreationRestrictionService());

        private ContentCreationRestrictionService()
        {
            
        }

        #endregion
        
        /// <summary>
        /// Returns true when creation is allowed; the out lists carry the verifications still
        /// needed and are filled by the helper only when a requirement exists.
        /// </summary>
        public bool IsContentCreationAllowed(
            out List<VerificationStatusEnum> missingVerificationsAllOf, 
            out List<VerificationStatusEnum> missingVerificationsAnyOf)
        {
            // Set first so that both early returns hand back empty, non-null lists.
            missingVerificationsAllOf = new List<VerificationStatusEnum>();
            missingVerificationsAnyOf = new List<VerificationStatusEnum>();

            var feature = FeatureService.Instance.GetFeatureByName(
                "de.welverel.vellania.dd.dorffunk.content.creation-restriction");

            // A missing feature and a disabled one both mean there is no restriction; an Enabled
            // value of null also counts as not enabled.
            if (feature?.Enabled != true)
            {
                Logger.Debug($"Content creation allowed, feature {(feature == null ? "not available" : "disabled")}");
                return true;
            }

            var contentCreationRestriction = new ContentCreationRestrictionValueFeature(feature);
            // When both requirement lists are null or empty, nothing is required, so creation is
            // allowed without looking up the person.
            if ((contentCreationRestriction.AllowedVerificationStatusesAllOf == null || 
                 contentCreationRestriction.AllowedVerificationStatusesAllOf.Any() == false) &&
                (contentCreationRestriction.AllowedVerificationStatusesAnyOf == null ||
                 contentCreationRestriction.AllowedVerificationStatusesAnyOf.Any() == false))
            {
                Logger.Debug("Content creation allowed, no verifications required in feature");
                return true;
            }

            // Without a stored own person, the user is treated as holding no verifications at all.
            var verificationStatusEnums = PersonService.Instance.GetOwnPersonFromDB()?
                .VerificationStatusEnumList ?? new List<VerificationStatusEnum>();

            var result = VerificationHelper.AreRequiredVerificationsAcquired(
                contentCreationRestriction.AllowedVerificationStatusesAllOf,
                contentCreationRestriction.AllowedVerificationStatusesAnyOf,
                verificationStatusEnums,
                out missingVerificationsAllOf,
                out missingVerificationsAnyOf);

            Logger.Info($"Content creation allowed: {result}");

            // The missing lists are logged only on denial, each joined with semicolons.
            if (result == false)
            {
                if (missingVerificationsAllOf?.Any() == true)
                {
                    Logger.Info("Missing AllOf verifications: " +
                        string.Join(";", missingVerificationsAllOf.Select(v => v.ToString())));
                }
                
                if (missingVerificationsAnyOf?.Any() == true)
                {
                    Logger.Info("Missing AnyOf verifications: " +
                        string.Join(";", missingVerificationsAnyOf.Select(v => v.ToString())));
                }
            }

            return result;
        }

        public async Task<bool> CheckVerificationAsync(INavigation navigation)
        {
            if (IsContentCreationAllowed(out var missingAllOf,
                out var missingAnyOf) == false)
            {
                // A missing email verification in either list takes precedence and gets the
                // dedicated email popup. Any other missing verification gets a generic alert
                // asking the user to look for an app update or to contact support.
                if (missingAnyOf.Contains(VerificationStatusEnum.EmailVerified) ||
                    missingAllOf.Contains(VerificationStatusEnum.EmailVerified))
                {
                    await navigation.PushPopupAsync(new EmailVerificationRequiredPopupPage());
                }
                else
                {
                    DisplayAlertEventManager.Instance.TriggerDisplayAlertEvent(
                        new DisplayAlertEventManager.DisplayAlertEventArgs()
                        {
                            Title = "Verifizierung nötig",
                            Text = "Um dies zu tun, musst Du entsprechend verifiziert sein. " +
                                   "Diese Version der App scheint aber noch nicht diese Verifikation " +
                                   "anzubieten. Schau bitte mal, ob ein Update verfügbar ist. " +
                                   "Falls weiterhin dieses Problem auftritt, wende Dich bitte an den Support.",
                            OkText = "Alles klar"
                        });
                }

                // False is returned after either UI path so the caller can abort its action.
                return false;
            }

            return true;
        }
    }
}
