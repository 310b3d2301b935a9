/*
 * Local store for organizations: writes take StoredOrganization records and return a ChangeSet of
 * OrganizationModel, while reads return models.
 */
using RENLAVO.PlatformComponents.Service.Base.Util;
using DorfFunkShared.Services.Organization.Model;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DorfFunkShared.Services.Organization.Storage
{
    public interface IOrganizationStorage
    {
        Task<ChangeSet<OrganizationModel>> ReplaceAllOrganizationsAsync(
            IEnumerable<StoredOrganization> storedOrganizations);

        /// <summary>
        /// Batch form of CreateOrUpdateOrganizationAsync, taking many records in one call.
        /// </summary>
        Task<ChangeSet<OrganizationModel>> CreateOrUpdateOrganizationsAsync(
            IEnumerable<StoredOrganization> storedOrganizations);

        Task<ChangeSet<OrganizationModel>> CreateOrUpdateOrganizationAsync(
            StoredOrganization storedOrganization);

        Task<IList<OrganizationModel>> ReadOrganizationsAsync();

        Task<OrganizationModel> ReadOrganizationAsync(string id);

        /// <summary>
        /// Synchronous counterpart of ReadOrganizationAsync.
        /// </summary>
        OrganizationModel ReadOrganization(string id);

        Task<ChangeSet<OrganizationModel>> DeleteAllOrganizationsAsync();
    }
}
