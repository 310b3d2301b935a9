/*
 * Turns an exception into an ErrorResponse. A 401 ApiException becomes an Unauthorized response,
 * and a message containing JSON is parsed from its first brace. Anything else, including a parse
 * that throws, yields a generic Unknown Error response.
 */
using System;
using RENLAVO.PlatformComponents.Service.Common.Exchange.Model;
using de.bravavex.vellania.dd.BaseComponents;
using Newtonsoft.Json;

namespace SharedUI.Util {
    public class Utils {
        /// <summary>
        /// Lets Json.NET construct ErrorResponse through a non-public parameterless constructor.
        /// </summary>
        private JsonSerializerSettings serviceSerializerSettings = new JsonSerializerSettings() {
            ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor
        };

        public ErrorResponse decodeException(Exception exceptionData) {
            try {
                if (exceptionData == null) {
                    return null;
                }

                string s = exceptionData.Message;
                // The exact type is compared, so a subclass of ApiException carrying 401 falls
                // through to the message parsing below.
                if (exceptionData.GetType() == typeof(IO.Swagger.Client.ApiException) && ((IO.Swagger.Client.ApiException)exceptionData).ErrorCode == 401) {
                    return new ErrorResponse() { type = "Unauthorized" };
                }
                if (s.Contains("{")) {
                    // For example, the message `Error: {"type":"X"}` is cut to `{"type":"X"}`
                    // before it is deserialized.
                    int i = s.IndexOf('{');
                    s = s.Substring(i);
                    Logger.Error("Exception :" + exceptionData.Message, exceptionData);
                    return (ErrorResponse)Newtonsoft.Json.JsonConvert.DeserializeObject(s, typeof(ErrorResponse), serviceSerializerSettings);
                } else {
                    return new ErrorResponse(exceptionData.StackTrace, "Unknown Error", exceptionData.GetType()+"", exceptionData.Message, null, "Unknown Error", DateTimeUtils.toUtcMillis(DateTime.Now), "Unknown Error");
                }

            } catch (Exception) {
                return new ErrorResponse(null, "Unknown Error", null, null, null, "Unknown Error", DateTimeUtils.toUtcMillis(DateTime.Now), "Unknown Error");
            }
        }

    }
}
