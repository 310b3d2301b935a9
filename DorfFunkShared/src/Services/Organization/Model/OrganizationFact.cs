/*
 * Holds one name and value pair parsed from an organization's stored facts JSON.
 */
namespace DorfFunkShared.Services.Organization.Model
{
    public class OrganizationFact
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
