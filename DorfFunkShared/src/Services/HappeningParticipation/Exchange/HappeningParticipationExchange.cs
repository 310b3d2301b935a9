/*
 * Fetches one page of a happening's participants from the server, taking the happening id, a page
 * number and a page size. The page comes back in the server's client form. The happening API is
 * required when the object is built.
 */
using System.Threading.Tasks;
using RENLAVO.PlatformComponents.Service.Base.Exchange;
using RENLAVO.PlatformComponents.Service.Base.Util;
using IO.Swagger.Model;

namespace DorfFunkShared.Services.HappeningParticipation.Exchange
{
    /// <summary>
    /// Server access for the participants of happenings; each call runs through
    /// RunAuthorizedAsync from the base class.
    /// </summary>
    public class HappeningParticipationExchange : RestExchangeBase, IHappeningParticipationExchange
    {
        private readonly IGrapevineHappeningApi _happeningApi;

        public HappeningParticipationExchange(IRestExchangeContext context, IGrapevineHappeningApi happeningApi) : base(context)
        {
            Check.ArgumentIsNotNull(happeningApi, nameof(happeningApi));
            _happeningApi = happeningApi;
        }

        public Task<ClientHappeningParticipantsPage> GetHappeningParticipantsPageAsync(string happeningId, int pageNumber, int pageSize)
        {
            Check.ArgumentIsValidId(happeningId, nameof(happeningId));

            // The API takes pageSize before pageNumber, the reverse of this method's parameters.
            // Page 2 of size 20 becomes (happeningId, 20, 2); swapping the two would ask for the
            // wrong page.
            return RunAuthorizedAsync(() => _happeningApi.GetAllParticipantsByIdUsingGETAsync(happeningId, pageSize, pageNumber));
        }
    }
}
