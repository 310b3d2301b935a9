/*
 * Turns an exception into an ErrorResponse. A 401 ApiException becomes an Unauthorized response. A
 * message containing a JSON object is parsed from its first brace. Any other exception gives a
 * generic response built from its stack trace, type and message. Any failure during the conversion
 * falls back to a generic response stamped with the current time.
 */
using System;
using RENLAVO.PlatformComponents.Service.Common.Exchange.Model;
using de.bravavex.vellania.dd.BaseComponents;
using IO.Swagger.Client;
using Newtonsoft.Json;

namespace RENLAVO.PlatformComponents.Service {
    [Obsolete("Replaced by new service architecture")]
    public class BaseService {
        private readonly JsonSerializerSettings serviceSerializerSettings = new JsonSerializerSettings {
            ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor
        };
        
        protected BaseService() { }
        
        public ErrorResponse decodeException(Exception exceptionData) {
            try {
                if (exceptionData == null){
                    return null;
                }
                string exceptonBody = exceptionData.Message;
                // This is an exact type comparison, so subclasses of ApiException skip the 401
                // check.
                if (exceptionData.GetType() == typeof(ApiException)) {
                    if (((ApiException) exceptionData).ErrorCode == 401) {
                        return new ErrorResponse { type = "Unauthorized" };
                    }
                }
                if (exceptonBody.Contains("{")) {
                    // Everything before the first '{' is dropped, so a message like "Error 400:
                    // {...}" is parsed as "{...}"; if parsing fails, the outer catch returns the
                    // generic response.
                    int index = exceptonBody.IndexOf('{');
                    exceptonBody = exceptonBody.Substring(index);
                    Logger.Error("Exception :" + exceptionData.Message, exceptionData);
                    return (ErrorResponse) JsonConvert.DeserializeObject(exceptonBody, typeof(ErrorResponse), serviceSerializerSettings);
                } else {
                    return new ErrorResponse(exceptionData.StackTrace, "Unknown Error", exceptionData.GetType().ToString(), exceptionData.Message, null, "Unknown Error", DateTimeUtils.toUtcMillis(DateTime.Now), "Unknown Error");
                }
            } catch (Exception) {
                return new ErrorResponse(null, "Unknown Error", null, null, null, "Unknown Error", DateTimeUtils.toUtcMillis(DateTime.Now), "Unknown Error");
            }
        }
    }
}
