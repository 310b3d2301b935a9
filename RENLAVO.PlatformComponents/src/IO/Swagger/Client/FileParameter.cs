using System.IO;

namespace IO.Swagger.Client
{
    /// <summary>
    /// A file sent as a part of a multipart request.
    /// </summary>
    public class FileParameter
    {
        public FileParameter(string name, byte[] content, string fileName = null, string contentType = null)
        {
            Name = name;
            Content = content;
            FileName = fileName ?? "no_file_name_provided";
            ContentType = contentType;
        }

        /// <summary>
        /// The file read whole from the stream.
        /// </summary>
        public static FileParameter Create(string name, Stream stream, string fileName = null, string contentType = null)
        {
            return new FileParameter(name, ApiClient.ReadAsBytes(stream), fileName, contentType);
        }

        /// <summary>
        /// The name of the form part.
        /// </summary>
        public string Name { get; set; }

        public string FileName { get; set; }

        public string ContentType { get; set; }

        public byte[] Content { get; set; }
    }
}
