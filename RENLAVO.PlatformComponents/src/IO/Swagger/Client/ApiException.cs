using System;

namespace IO.Swagger.Client
{
    /// <summary>
    /// A failed API call: the HTTP status (0 when no answer arrived) and the body that came with
    /// it, if any.
    /// </summary>
    public class ApiException : Exception
    {
        public ApiException()
        {
        }

        public ApiException(int errorCode, string message) : base(message)
        {
            ErrorCode = errorCode;
        }

        public ApiException(int errorCode, string message, object errorContent) : base(message)
        {
            ErrorCode = errorCode;
            ErrorContent = errorContent;
        }

        public int ErrorCode { get; set; }

        /// <summary>
        /// The body of the error answer, as text; null when there was none.
        /// </summary>
        public object ErrorContent { get; private set; }
    }
}
