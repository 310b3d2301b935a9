/*
 * Data shape of a server error reply, with lowercase property names that match the JSON field
 * names Json.NET reads and writes by default. The parameterless constructor serves deserialization
 * and object initializers, and the full constructor sets every field. ToJson writes the instance
 * back out as indented JSON.
 */
using Newtonsoft.Json;

namespace RENLAVO.PlatformComponents.Service.Common.Exchange.Model
{
    public class ErrorResponse
    {
        public ErrorResponse()
        {
        }

        public ErrorResponse(string detail, string error, string exception, string message, string path,
            string status,
            long timestamp, string type)
        {
            this.detail = detail;
            this.error = error;
            this.exception = exception;
            this.message = message;
            this.path = path;
            this.status = status;
            this.timestamp = timestamp;
            this.type = type;
        }

        public string detail { get; set; }
        public string error { get; set; }
        public string exception { get; set; }
        public string message { get; set; }
        public string path { get; set; }
        public string status { get; set; }
        public long timestamp { get; set; }
        public string type { get; set; }

        public string ToJson()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }
    }
}
