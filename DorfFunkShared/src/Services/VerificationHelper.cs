using DorfFunkShared.Services.Network.API;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using de.bravavex.vellania.dd.BaseComponents;
using de.bravavex.vellania.dd.BaseComponents.Extensions;
using RENLAVO.PlatformComponents.Service.Person.Model;
using IO.Swagger.Client;

namespace DorfFunkShared.Services
{
    public static class VerificationHelper
    {
        /// <summary>
        /// Returns true, if verification requirements are met, or false otherwise.
        /// If verification requirements are not met, a list of missing verifications is returned in the respective out-parameter.
        /// </summary>
        /// <param name="verificationsRequiredAllOf">The verifications, of which all of them are required</param>
        /// <param name="verificationsRequiredAnyOf">The verifications, of which atleast one of them is required</param>
        /// <param name="verificationsAcquired">The verifications acquired</param>
        /// <param name="missingVerificationsAllOf">List of missing verifications that were required, all of them. Only used if return value is false.</param>
        /// <param name="missingVerificationsAnyOf">List of missing verifications that were required, atleast one of them. Only used if return value is false.</param>
        /// <returns>Returns true, if verification requirements are met, or false otherwise</returns>
        public static bool AreRequiredVerificationsAcquired(List<VerificationStatusEnum> verificationsRequiredAllOf, List<VerificationStatusEnum> verificationsRequiredAnyOf, List<VerificationStatusEnum> verificationsAcquired, out List<VerificationStatusEnum> missingVerificationsAllOf, out List<VerificationStatusEnum> missingVerificationsAnyOf)
        {
            missingVerificationsAllOf = new List<VerificationStatusEnum>();
            missingVerificationsAnyOf = new List<VerificationStatusEnum>();
            bool areRequiredVerificationsAcquired = true;

            List<VerificationStatusEnum> notAcquiredVerificationsAllOf = new List<VerificationStatusEnum>();
            if (verificationsRequiredAllOf != null)
            {
                // Duplicates in the required list are ignored, so each missing verification is
                // reported once.
                verificationsRequiredAllOf.Distinct().ForEach(v =>
                {
                    // A null acquired list counts as holding nothing, so every required
                    // verification is reported missing.
                    if (verificationsAcquired?.Contains(v) != true)
                    {
                        notAcquiredVerificationsAllOf.Add(v);
                        areRequiredVerificationsAcquired = false;
                    }
                });
            }
            missingVerificationsAllOf = notAcquiredVerificationsAllOf;

            // A null or empty any-of list imposes no requirement and leaves
            // missingVerificationsAnyOf empty.
            if (verificationsRequiredAnyOf != null && verificationsRequiredAnyOf.Any())
            {
                // One shared item is enough; for example, required any-of [A, B] with acquired [B]
                // passes.
                if (verificationsAcquired == null || !verificationsAcquired.Any() || !verificationsAcquired.Intersect(verificationsRequiredAnyOf).Any())
                {
                    // When the any-of check fails, all its distinct candidates are listed, since
                    // any one of them would satisfy it.
                    missingVerificationsAnyOf = verificationsRequiredAnyOf.Distinct().ToList();
                    areRequiredVerificationsAcquired = false;
                }
            }

            return areRequiredVerificationsAcquired;
        }

        public static async Task<bool> ResendVerificationMailAsync()
        {
            // Built with a default configuration value rather than one passed in by the caller.
            IVerificationEventsApi api = new VerificationEventsApi(default(SharedConfiguration));
            try
            {
                var httpResponse = await api.OnPersonResendVerificationEmailRequestUsingPOSTAsyncWithHttpInfo().ConfigureAwait(false);
                // Only status 200 counts as success; any other status returns false without
                // logging.
                return httpResponse.StatusCode == 200;
            }
            catch (System.Exception e)
            {
                // Exceptions are logged and turned into false, so callers cannot tell a thrown
                // error from a non-200 reply.
                Logger.Error("Exception: " + e.Message, e);
                return false;
            }
        }

    }
}
