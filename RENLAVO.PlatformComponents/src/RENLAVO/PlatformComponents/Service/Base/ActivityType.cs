namespace RENLAVO.PlatformComponents.Service.Base
{
    /// <summary>
    /// What kind of work a service was doing when it reported an activity or an error.
    /// </summary>
    public enum ActivityType
    {
        Unspecified,
        Fetch,
        Refreshing,
        Read,
        Create,
        Update,
        Delete,
        Content,
        SendMessage,
        ModelLoad,
        ModelAccess
    }
}
