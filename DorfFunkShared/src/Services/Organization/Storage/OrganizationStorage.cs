/*
 * Wraps a Realm-backed repository of StoredOrganization records that are handed out as
 * OrganizationModel. Each method forwards directly to one repository call, with no extra logic.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using RENLAVO.PlatformComponents.Service.Base.Mapper;
using RENLAVO.PlatformComponents.Service.Base.Storage;
using RENLAVO.PlatformComponents.Service.Base.Util;
using DorfFunkShared.Services.Organization.Model;

namespace DorfFunkShared.Services.Organization.Storage
{
    
    public class OrganizationStorage : IOrganizationStorage
        {
            /// <summary>
            /// Stores StoredOrganization records and returns OrganizationModel instances converted
            /// by the injected mapper.
            /// </summary>
            private readonly IRepository<StoredOrganization, OrganizationModel> _organizationRepository;

            public OrganizationStorage(IStorageToServiceMapper<OrganizationModel, StoredOrganization> organizationMapper)
            {
                // The repository is created here instead of being injected, so this class is
                // always tied to RealmRepository.
                _organizationRepository = new RealmRepository<StoredOrganization, OrganizationModel>(organizationMapper);
            }

            public Task<ChangeSet<OrganizationModel>> CreateOrUpdateOrganizationAsync(StoredOrganization storedOrganization)
            {
                return _organizationRepository.CreateOrUpdateObjectAsync(storedOrganization);
            }

            public Task<ChangeSet<OrganizationModel>> CreateOrUpdateOrganizationsAsync(
                IEnumerable<StoredOrganization> storedOrganizations)
            {
                return _organizationRepository.CreateOrUpdateObjectsAsync(storedOrganizations);
            }

            public Task<ChangeSet<OrganizationModel>> DeleteAllOrganizationsAsync()
            {
                // DeleteObjectsAsync is called with no filter; OrganizationService uses this as
                // the clear-all step.
                return _organizationRepository.DeleteObjectsAsync();
            }

            public Task<OrganizationModel> ReadOrganizationAsync(string id)
            {
                // The key is StoredOrganization.Id, the property marked PrimaryKey.
                return _organizationRepository.ReadObjectByPrimaryKeyAsync(id);
            }

            public OrganizationModel ReadOrganization(string id)
            {
                return _organizationRepository.ReadObjectByPrimaryKey(id);
            }

            public Task<IList<OrganizationModel>> ReadOrganizationsAsync()
            {
                return _organizationRepository.ReadObjectsAsync();
            }

            /// <summary>
            /// Used by OrganizationService only for an untagged refresh, when the full list has
            /// been fetched.
            /// </summary>
            public Task<ChangeSet<OrganizationModel>> ReplaceAllOrganizationsAsync(IEnumerable<StoredOrganization> storedOrganizations)
            {
                return _organizationRepository.ReplaceAllObjectsAsync(storedOrganizations);
            }
        }
    }
