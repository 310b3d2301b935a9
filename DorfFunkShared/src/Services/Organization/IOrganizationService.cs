/*
 * Organization service: Refresh methods return a bare Task, Get methods return OrganizationModel,
 * and OnOrganizationsChanged signals changes to the set.
 */
using RENLAVO.PlatformComponents.Service.Base;
using DorfFunkShared.Services.Organization.Exchange.Model;
using DorfFunkShared.Services.Organization.Model;
using JetBrains.Annotations;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DorfFunkShared.Services.Organization
{
	public interface IOrganizationService : IService
	{
		/// <summary>
		/// Occurs when the set of organizations changes.
		/// </summary>
		[PublicAPI]
		event EventHandler<OrganizationsChangedEventArgs> OnOrganizationsChanged;

        /// <summary>
        /// Takes the same optional tag list as GetOrganizationsAsync.
        /// </summary>
        Task RefreshOrganizationsAsync(List<ClientOrganization.OrganizationTagsEnum> tags = default);

        Task RefreshOrganizationAsync(string id);

        Task<IList<OrganizationModel>> GetOrganizationsAsync(List<ClientOrganization.OrganizationTagsEnum> tags = default);

        Task<OrganizationModel> GetOrganizationAsync(string id);

        /// <summary>
        /// Synchronous counterpart of GetOrganizationAsync.
        /// </summary>
        OrganizationModel GetOrganization(string id);

        Task ClearOrganizationsAsync();
    }
}
