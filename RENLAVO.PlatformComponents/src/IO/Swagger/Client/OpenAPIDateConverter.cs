using Newtonsoft.Json.Converters;

namespace IO.Swagger.Client
{
    /// <summary>
    /// Reads and writes a date without a time of day (yyyy-MM-dd), for members that the API
    /// declares as a date.
    /// </summary>
    public class OpenAPIDateConverter : IsoDateTimeConverter
    {
        public OpenAPIDateConverter()
        {
            DateTimeFormat = "yyyy-MM-dd";
        }
    }
}
