/*
 * Wraps a person reference as a list entry that carries a role.
 */
using RENLAVO.PlatformComponents.Service.Person.Model;

using DorfFunkShared.Shared.UI.PagedPersonList;

namespace DorfFunkShared.Shared.UI.Groups.GroupMember
{
    public class GroupAdmin : IPersonReferenceWithRole
    {
        public PersonReferenceModel PersonReference { get; set; }

        /// <summary>
        /// Constant, so every instance reports this same role.
        /// </summary>
        public string Role => "Admin";

        public GroupAdmin(PersonReferenceModel model)
        {
            PersonReference = model;
        }
    }
}
