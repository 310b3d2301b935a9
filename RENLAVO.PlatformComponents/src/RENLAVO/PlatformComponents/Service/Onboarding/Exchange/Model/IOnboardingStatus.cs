namespace RENLAVO.PlatformComponents.Service.Onboarding.Exchange.Model
{
    /// <summary>
    /// What the onboarding status has before and after sign-in alike (ClientInitialOnboardingStatus
    /// and ClientOnboardingStatus): the verdict on the app's version.
    /// </summary>
    public interface IOnboardingStatus
    {
        /// <summary>
        /// Whether this version of the app is still supported; null when the server gave none.
        /// </summary>
        ClientAppVariantVersionCheckResult VersionCheckResult { get; }
    }
}
