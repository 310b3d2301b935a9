namespace RENLAVO.PlatformComponents.Service.Person.Model
{
    /// <summary>
    /// A verification a person has acquired. ClientPerson parses its verification status strings
    /// into this enum by name (case-insensitive); unknown values are left out.
    /// </summary>
    public enum VerificationStatusEnum
    {
        EmailVerified
    }
}
