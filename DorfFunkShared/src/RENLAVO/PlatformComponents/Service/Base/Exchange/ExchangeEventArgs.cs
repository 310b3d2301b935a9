using System;
using RENLAVO.PlatformComponents.RestEventQueueing;

namespace RENLAVO.PlatformComponents.Service.Base.Exchange
{
    /// <summary>
    /// A queued request was delivered: the request and the server's confirmation.
    /// </summary>
    public class ExchangeSuccessfulEventArgs<TRequest, TConfirmation> : EventArgs
        where TRequest : IQueueableEvent
    {
        public ExchangeSuccessfulEventArgs(TRequest requestObject, TConfirmation confirmationObject)
        {
            RequestObject = requestObject;
            ConfirmationObject = confirmationObject;
        }

        public TRequest RequestObject { get; }

        public TConfirmation ConfirmationObject { get; }
    }

    /// <summary>
    /// A queued request failed for good: the request and the exception.
    /// </summary>
    public class ExchangeFailedEventArgs<TRequest> : EventArgs
        where TRequest : IQueueableEvent
    {
        public ExchangeFailedEventArgs(TRequest requestObject, Exception exception)
        {
            RequestObject = requestObject;
            Exception = exception;
        }

        public TRequest RequestObject { get; }

        public Exception Exception { get; }
    }
}
