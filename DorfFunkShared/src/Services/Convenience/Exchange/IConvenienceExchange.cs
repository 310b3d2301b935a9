using RENLAVO.PlatformComponents.Service.Base.Exchange;
using System.Collections.Generic;
using System.Threading.Tasks;
using IO.Swagger.Api;
using IO.Swagger.Client;

namespace DorfFunkShared.Services.Convenience.Exchange
{
    /// <summary>
    /// An exchange that allows to receive convenience information from the Grapevine backend.
    /// </summary>
    public interface IConvenienceExchange
    {
        /// <summary>
        /// Get all available convenience entities.
        /// </summary>
        /// <returns>list of convenience entities</returns>
        [SupportsOffline(false)]
        Task<IEnumerable<Model.ClientConvenience>> GetConveniencesAsync();

        /// <summary>
        /// Get a convenience entities by id.
        /// </summary>
        /// <param name="convenienceId">id of the convenience to get</param>
        /// <returns>the convenience</returns>
        [SupportsOffline(false)]
        Task<Model.ClientConvenience> GetConvenienceAsync(string convenienceId);
    }
}
