/*
 * Wraps a Realm-backed repository of StoredConvenience objects behind the IConvenienceStorage
 * interface, and each method passes one call straight to it. Write methods take storage models and
 * return change sets expressed in service models, and read methods return service models. The
 * injected mapper is what the repository uses to turn stored objects into service models.
 */
using RENLAVO.PlatformComponents.Service.Base.Mapper;
using RENLAVO.PlatformComponents.Service.Base.Storage;
using RENLAVO.PlatformComponents.Service.Base.Util;
using DorfFunkShared.Services.Convenience.Model;
using DorfFunkShared.Services.Convenience.Storage.Model;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DorfFunkShared.Services.Convenience.Storage
{
    public class ConvenienceStorage : IConvenienceStorage
    {
        private readonly IRepository<StoredConvenience, ConvenienceModel> _convenienceRepository;

        public ConvenienceStorage(IStorageToServiceMapper<ConvenienceModel, StoredConvenience> convenienceMapper)
        {
            // The repository is created here instead of being injected, so only the mapper comes
            // from the caller.
            _convenienceRepository = new RealmRepository<StoredConvenience, ConvenienceModel>(convenienceMapper);
        }

        public Task<ChangeSet<ConvenienceModel>> ReplaceAllConveniencesAsync(
            IEnumerable<StoredConvenience> storedConveniences)
        {
            return _convenienceRepository.ReplaceAllObjectsAsync(storedConveniences);
        }

        public Task<ChangeSet<ConvenienceModel>> CreateOrUpdateConvenienceAsync(StoredConvenience storedConvenience)
        {
            return _convenienceRepository.CreateOrUpdateObjectAsync(storedConvenience);
        }

        public Task<IList<ConvenienceModel>> ReadConveniencesAsync()
        {
            return _convenienceRepository.ReadObjectsAsync();
        }

        public Task<ConvenienceModel> ReadConvenienceAsync(string id)
        {
            // The lookup uses the Id property, which StoredConvenience marks as its primary key.
            return _convenienceRepository.ReadObjectByPrimaryKeyAsync(id);
        }

        public Task<ChangeSet<ConvenienceModel>> DeleteAllConveniencesAsync()
        {
            return _convenienceRepository.DeleteObjectsAsync();
        }
    }
}
