/*
 * Fetches organizations from a remote API. Each method wraps a call on the injected organization
 * API in the base class's RunAuthorizedAsync and returns that task. The constructor rejects a null
 * API, and the single-organization lookup checks its id before any request is made.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RENLAVO.PlatformComponents.Service.Base.Exchange;
using RENLAVO.PlatformComponents.Service.Base.Util;
using DorfFunkShared.Services.Organization.Exchange.API;
using DorfFunkShared.Services.Organization.Exchange.Model;

namespace DorfFunkShared.Services.Organization.Exchange
{
    public class OrganizationExchange : RestExchangeBase, IOrganizationExchange
    {
        private readonly IGrapevineOrganizationApi _organizationApi;

        public OrganizationExchange(IRestExchangeContext context, IGrapevineOrganizationApi organizationApi) : base(context)
        {
            Check.ArgumentIsNotNull(organizationApi, nameof(organizationApi));
            _organizationApi = organizationApi;
        }

        public Task<ClientOrganization> GetOrganizationAsync(string organizationId)
        {
            Check.ArgumentIsValidId(organizationId, nameof(organizationId));

            return RunAuthorizedAsync(() => _organizationApi.GetOrganizationByIdUsingGETAsync(organizationId));
        }

        /// <summary>
        /// Tags are sent as their enum names. A null tag list is passed to the API as null, not as
        /// an empty list.
        /// </summary>
        public Task<IEnumerable<ClientOrganization>> GetOrganizationsAsync(List<ClientOrganization.OrganizationTagsEnum> tags = null)
        {
            return RunAuthorizedAsync(async () =>
                await _organizationApi.GetAllAvailableOrganizationsUsingGETAsync(tags?.Select(t => t.ToString()).ToList())
                    .ConfigureAwait(false));
        }
    }
}
