using System.Collections.Generic;

namespace IO.Swagger.Client
{
    /// <summary>
    /// The answer to an API call: its status code, its headers and its body read as T.
    /// </summary>
    public class ApiResponse<T>
    {
        public ApiResponse(int statusCode, IDictionary<string, string> headers, T data)
        {
            StatusCode = statusCode;
            Headers = headers;
            Data = data;
        }

        public int StatusCode { get; private set; }

        public IDictionary<string, string> Headers { get; private set; }

        /// <summary>
        /// The body; null when the answer had none.
        /// </summary>
        public T Data { get; private set; }
    }
}
