/*
 * Backend reads of organizations, both marked as not supporting offline use.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using RENLAVO.PlatformComponents.Service.Base.Exchange;
using DorfFunkShared.Services.Organization.Exchange.Model;

namespace DorfFunkShared.Services.Organization.Exchange
{
    public interface IOrganizationExchange
    {
        /// <summary>
        /// The tag list is optional and defaults to null.
        /// </summary>
        [SupportsOffline(false)]
        Task<IEnumerable<ClientOrganization>> GetOrganizationsAsync(List<ClientOrganization.OrganizationTagsEnum> tags = null);

        [SupportsOffline(false)]
        Task<ClientOrganization> GetOrganizationAsync(string organizationId);
    }
}
