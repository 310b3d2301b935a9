using RENLAVO.PlatformComponents.Service.Person.Model;

namespace RENLAVO.PlatformComponents.Service.Person
{
    /// <summary>
    /// The person service as other parts resolve it.
    /// </summary>
    public interface IPersonService
    {
        /// <summary>
        /// The reference of the person with the given id, from the local store; throws
        /// ObjectNotFoundException when it is not known locally.
        /// </summary>
        PersonReferenceModel GetPersonReference(string personId);
    }
}
