/*
 * Push event that reports an email verification result, carrying the verified person and a flag
 * for a repeated verification.
 */
using System;

using de.bravavex.vellania.dd.SharedComponents.Push;
using de.bravavex.vellania.dd.SharedComponents.Push.Event;

namespace DorfFunkShared.Shared.Push.Event
{
    public class ClientPersonVerifyEmailAddressResponse : EventArgs, IPushEvent
    {
        public IO.Swagger.Model.ClientPerson personWithVerifiedEmail;
        public bool duplicateVerification;

        /// <summary>
        /// Each read builds a new object that sends a notification click to the
        /// EmailVerificationSuccessfulPopupPage main page.
        /// </summary>
        public NotificationClickedNavigationInformation NotificationClickedNavigationInformation =>
            new NotificationClickedNavigationInformation { MainPageIdentifier = "EmailVerificationSuccessfulPopupPage" };
        public bool ShouldBeEnergySavingIfSilent { get; set; }
        public bool ShouldSkipInAppNotification { get; set; }
    }
}
