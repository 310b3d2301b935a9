/*
 * Adapts one page of group members to the paged person list contract by reading each value from
 * the wrapped page model on every access.
 */
using System.Collections.Generic;

using RENLAVO.PlatformComponents.Service.Person.Model;

using DorfFunkShared.Services;
using DorfFunkShared.Services.Group.Model;
using DorfFunkShared.Shared.UI.PagedPersonList;

namespace DorfFunkShared.Shared.UI.Groups.GroupMember
{
    public class GroupMembersPageViewModel : IPersonReferencePage
    {
        public IList<PersonReferenceModel> PersonReferences => Page.Members;
        public int PageNumber => Page.PageNumber;
        /// <summary>
        /// A null IsLast on the page counts as false, meaning not the last page.
        /// </summary>
        public bool IsLast => Page.IsLast.GetValueOrDefault();
        public GroupMembersPageModel Page { get; set; }

        public GroupMembersPageViewModel(GroupMembersPageModel page)
        {
            Page = page;
        }
    }
}
