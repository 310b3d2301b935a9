namespace RENLAVO.PlatformComponents.Service.Common.Model
{
    /// <summary>
    /// How the user has filtered an entity (a person, chat or group). Stored as int, so the
    /// values must keep their numbers; None is the default.
    /// </summary>
    public enum FilterStatus
    {
        None = 0,
        Blocked = 1,
        Flagged = 2,
        Hidden = 3
    }
}
