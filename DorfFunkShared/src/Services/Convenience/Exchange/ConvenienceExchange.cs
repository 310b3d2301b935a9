/*
 * Fetches conveniences from the server, either all available ones or a single one by id, and
 * returns them in the server's client form without mapping. The API client arrives through the
 * constructor and must not be null. Each request is wrapped in a lambda, so the base class decides
 * when the call is made.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using RENLAVO.PlatformComponents.Service.Base.Exchange;
using RENLAVO.PlatformComponents.Service.Base.Util;
using DorfFunkShared.Services.Convenience.Exchange.API;
using DorfFunkShared.Services.Convenience.Exchange.Model;

namespace DorfFunkShared.Services.Convenience.Exchange
{
    /// <summary>
    /// Server access for conveniences; each call runs through RunAuthorizedAsync from the base
    /// class.
    /// </summary>
    public class ConvenienceExchange : RestExchangeBase, IConvenienceExchange
    {
        private readonly IGrapevineConvenienceApi _convenienceApi;

        public ConvenienceExchange(IRestExchangeContext context, IGrapevineConvenienceApi convenienceApi) : base(context)
        {
            Check.ArgumentIsNotNull(convenienceApi, nameof(convenienceApi));
            _convenienceApi = convenienceApi;
        }

        public Task<IEnumerable<ClientConvenience>> GetConveniencesAsync()
        {
            return RunAuthorizedAsync(() => _convenienceApi.GetAllAvailableConveniencesUsingGETAsync());
        }

        public Task<ClientConvenience> GetConvenienceAsync(string convenienceId)
        {
            // The id is checked here, before any request is built, so a bad id is refused at the
            // caller.
            Check.ArgumentIsValidId(convenienceId, nameof(convenienceId));

            return RunAuthorizedAsync(() => _convenienceApi.GetConvenienceByIdUsingGETAsync(convenienceId));
        }
    }
}
