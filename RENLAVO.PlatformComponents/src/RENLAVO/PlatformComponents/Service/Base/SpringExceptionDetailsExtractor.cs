/*
 * Turns an API client exception into an ErrorResponse that describes the server-side error. A 401
 * status gets a fixed Unauthorized response. Otherwise the JSON body is parsed from the
 * exception's error content, or, when that is null, from the first brace onward in the message.
 * Any other exception type, or a null error content whose message lacks either brace, yields false
 * with null details.
 */
using System;
using RENLAVO.PlatformComponents.Service.Common.Exchange.Model;
using IO.Swagger.Client;
using Newtonsoft.Json;

namespace RENLAVO.PlatformComponents.Service.Base
{
    public sealed class SpringExceptionDetailsExtractor : IExceptionDetailsExtractor
    {
        /// <summary>
        /// Lets Json.NET create the response through a non-public parameterless constructor.
        /// </summary>
        private static readonly JsonSerializerSettings ErrorResponseSerializerSettings = new JsonSerializerSettings
        {
            ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor
        };

        private const int HttpStatusCodeUnauthorized = 401;

        private static ErrorResponse ErrorResponseFromJson(string json)
        {
            // The as cast yields null instead of throwing when the deserialized object is not an
            // ErrorResponse.
            return JsonConvert.DeserializeObject(json, typeof(ErrorResponse),
                    ErrorResponseSerializerSettings) as
                ErrorResponse;
        }

        public bool TryExtractDetails(Exception exception, out object details)
        {
            if (exception is ApiException apiEx)
            {
                if (apiEx.ErrorCode == HttpStatusCodeUnauthorized)
                {
                    details = new ErrorResponse
                    {
                        type = "Unauthorized"
                    };
                    return true;
                }
                if (apiEx.ErrorContent == null)
                {
                    var message = apiEx.Message;
                    if (message.Contains("{") && message.Contains("}"))
                    {
                        // Example: for a message such as "Error calling X: {"status":"500"}",
                        // everything from the first brace onward is handed to the JSON parser.
                        var start = message.IndexOf('{');
                        details = ErrorResponseFromJson(message.Substring(start));
                        return true;
                    }
                }
                else
                {
                    details = ErrorResponseFromJson(apiEx.ErrorContent as string);
                    return true;
                }
            }
            details = null;
            return false;
        }
    }
}
