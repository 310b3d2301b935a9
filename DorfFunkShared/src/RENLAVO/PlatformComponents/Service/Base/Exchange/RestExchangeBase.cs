using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RENLAVO.PlatformComponents.Service.Base.Util;

namespace RENLAVO.PlatformComponents.Service.Base.Exchange
{
    /// <summary>
    /// Base of the exchanges (the services' access to the server): the calls run through
    /// RunAuthorizedAsync, which refuses them while no one is signed in.
    /// </summary>
    public abstract class RestExchangeBase
    {
        protected RestExchangeBase(IRestExchangeContext context)
        {
            Check.ArgumentIsNotNull(context, nameof(context));
            Context = context;
        }

        protected IRestExchangeContext Context { get; }

        /// <summary>
        /// Makes the call when someone is signed in; else throws NotAuthorizedException.
        /// </summary>
        protected async Task<TResult> RunAuthorizedAsync<TResult>(Func<Task<TResult>> call)
        {
            Check.ArgumentIsNotNull(call, nameof(call));
            if (!Context.IsAuthorized)
            {
                throw new NotAuthorizedException($"[{GetType().Name}] not signed in");
            }

            return await call().ConfigureAwait(false);
        }

        /// <summary>
        /// As RunAuthorizedAsync, for calls answering with a list: the result is handed on as a
        /// sequence (the exchanges' interfaces speak of IEnumerable).
        /// </summary>
        protected async Task<IEnumerable<TItem>> RunAuthorizedAsync<TItem>(Func<Task<List<TItem>>> call)
        {
            return await RunAuthorizedAsync<List<TItem>>(call).ConfigureAwait(false);
        }

        /// <summary>
        /// As RunAuthorizedAsync, for calls without a result.
        /// </summary>
        protected async Task RunAuthorizedAsync(Func<Task> call)
        {
            Check.ArgumentIsNotNull(call, nameof(call));
            if (!Context.IsAuthorized)
            {
                throw new NotAuthorizedException($"[{GetType().Name}] not signed in");
            }

            await call().ConfigureAwait(false);
        }
    }
}
