/*
 * Adapts a group's admin list to the paged person list contract as one page with no page number.
 */
using System.Collections.Generic;

using RENLAVO.PlatformComponents.Service.Person.Model;
using DorfFunkShared.Services.Group.Model;
using DorfFunkShared.Shared.UI.PagedPersonList;

namespace DorfFunkShared.Shared.UI.Groups.GroupMember
{
    public class GroupAdminsViewModel : IPersonReferencePage
    {
        public IList<PersonReferenceModel> PersonReferences => Admins.Admins;
        /// <summary>
        /// These values are fixed and not taken from Admins, so IsLast stays false for every
        /// instance.
        /// </summary>
        public int PageNumber => -1;
        public bool IsLast => false;
        public GroupAdminsModel Admins { get; set; }

        public GroupAdminsViewModel(GroupAdminsModel admins)
        {
            Admins = admins;
        }
    }
}
