namespace RENLAVO.PlatformComponents.Service.Onboarding
{
    /// <summary>
    /// The platform sent with the version check and the onboarding status request (by name).
    /// </summary>
    public enum CheckVersionPlatform
    {
        Android,
        iOS,
        UWP
    }
}
