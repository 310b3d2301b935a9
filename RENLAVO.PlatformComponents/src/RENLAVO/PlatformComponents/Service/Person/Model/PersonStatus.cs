namespace RENLAVO.PlatformComponents.Service.Person.Model
{
    /// <summary>
    /// Status of a person's account. Stored as int, so the values must keep their numbers.
    /// </summary>
    public enum PersonStatus
    {
        Registered = 0,
        Deleted = 1
    }
}
