// Stand-in for Xamarin.Essentials' FilePicker: off a phone there is no document picker; the files
// a person picks are the paths the host or a test hands in (FilePicker.NextPickedPaths), none
// means the person cancelled.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public class DevicePlatform
    {
        private readonly string name;

        private DevicePlatform(string name)
        {
            this.name = name;
        }

        public static DevicePlatform Android { get; } = new DevicePlatform("Android");
        public static DevicePlatform iOS { get; } = new DevicePlatform("iOS");

        public override string ToString() => name;
    }

    public class FilePickerFileType
    {
        public FilePickerFileType(IDictionary<DevicePlatform, IEnumerable<string>> fileTypes)
        {
            Value = fileTypes.TryGetValue(DevicePlatform.Android, out var types) ? types.ToList() : new List<string>();
        }

        /// <summary>The types this phone's picker offers.</summary>
        public IEnumerable<string> Value { get; }
    }

    public class PickOptions
    {
        public FilePickerFileType FileTypes { get; set; }
    }

    public class FileResult
    {
        public FileResult(string fullPath)
        {
            FullPath = fullPath;
            FileName = Path.GetFileName(fullPath);
        }

        public string FullPath { get; }
        public string FileName { get; set; }

        public Task<Stream> OpenReadAsync() => Task.FromResult<Stream>(File.OpenRead(FullPath));
    }

    public static class FilePicker
    {
        /// <summary>The files the person picks next; taken by the next pick.</summary>
        public static IList<string> NextPickedPaths { get; set; }

        public static Task<IEnumerable<FileResult>> PickMultipleAsync(PickOptions options = null)
        {
            var paths = NextPickedPaths;
            NextPickedPaths = null;
            return Task.FromResult(paths == null || paths.Count == 0 ? null : paths.Select(p => new FileResult(p)));
        }
    }
}
