using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DorfFunkShared.Services.Convenience.Model;
using RENLAVO.PlatformComponents.Service.Base;

namespace DorfFunkShared.Services.Convenience
{
    /// <summary>
    /// A service interface of a service that can interact with the convenience protocol.
    /// </summary>
    public interface IConvenienceService : IService
    {
        #region Events

        /// <summary>
        /// Raised when stored conveniences change, whether through a refresh, persisting or
        /// clearing.
        /// </summary>
        event EventHandler<ConveniencesChangedEventArgs> OnConveniencesChanged;

        #endregion

        // Convenience

        /// <summary>
        /// Update the list of convenience entities with the latest data from the server.
        /// </summary>
        /// <returns>task without value</returns>
        Task RefreshConveniencesAsync();

        /// <summary>
        /// Update a convenience with the latest data from the server.
        /// </summary>
        /// <param name="id">id of the convenience to update</param>
        /// <returns>task without value</returns>
        Task RefreshConvenienceAsync(string id);

        /// <summary>
        /// Store convenience entities in the database that were received otherwise.
        /// </summary>
        /// <param name="conveniences">the conveniences to store</param>
        /// <returns>task without value</returns>
        Task PersistConveniencesAsync(IEnumerable<Exchange.Model.ClientConvenience> conveniences);

        /// <summary>
        /// Reads come from local storage only. Call RefreshConveniencesAsync first to get backend
        /// data.
        /// </summary>
        Task<IList<ConvenienceModel>> GetConveniencesAsync();
        Task<ConvenienceModel> GetConvenienceAsync(string id);

        // Inbox
        Task ClearConveniencesAsync();
    }
}
