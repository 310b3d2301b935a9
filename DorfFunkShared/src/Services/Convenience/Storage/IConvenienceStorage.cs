/*
 * Storage contract for conveniences: writes take StoredConvenience records and report a ChangeSet
 * of ConvenienceModel, while reads return the models directly.
 */
using RENLAVO.PlatformComponents.Service.Base.Util;
using DorfFunkShared.Services.Convenience.Model;
using DorfFunkShared.Services.Convenience.Storage.Model;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DorfFunkShared.Services.Convenience.Storage
{
    public interface IConvenienceStorage
    {
        Task<ChangeSet<ConvenienceModel>> ReplaceAllConveniencesAsync(
            IEnumerable<StoredConvenience> storedConveniences);

        Task<ChangeSet<ConvenienceModel>> CreateOrUpdateConvenienceAsync(
            StoredConvenience storedConvenience);

        Task<IList<ConvenienceModel>> ReadConveniencesAsync();

        Task<ConvenienceModel> ReadConvenienceAsync(string id);

        /// <summary>
        /// Takes no input but still returns a ChangeSet, like the write methods.
        /// </summary>
        Task<ChangeSet<ConvenienceModel>> DeleteAllConveniencesAsync();
    }
}
