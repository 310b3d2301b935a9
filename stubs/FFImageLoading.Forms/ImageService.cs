// Stand-in for FFImageLoading's ImageService: its disk cache holds the keys (the MD5 of the URL) of
// the images a CachedImage has shown in this process; IMiniLogger is what its log is written to.
using System;
using System.Collections.Concurrent;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;

namespace FFImageLoading
{
    public class ImageService
    {
        public static ImageService Instance { get; } = new ImageService();

        public Config.Configuration Config { get; } = new Config.Configuration();
    }
}

namespace FFImageLoading.Config
{
    public class Configuration
    {
        public Cache.IDiskCache DiskCache { get; } = new Cache.DiskCache();

        public Helpers.IMD5Helper MD5Helper { get; } = new Helpers.MD5Helper();
    }
}

namespace FFImageLoading.Cache
{
    public interface IDiskCache
    {
        Task<bool> ExistsAsync(string key);
    }

    internal class DiskCache : IDiskCache
    {
        private readonly ConcurrentDictionary<string, bool> keys = new ConcurrentDictionary<string, bool>();

        public Task<bool> ExistsAsync(string key) => Task.FromResult(keys.ContainsKey(key));

        internal void Add(string key) => keys[key] = true;
    }
}

namespace FFImageLoading.Helpers
{
    /// <summary>Where the image loader writes its log.</summary>
    public interface IMiniLogger
    {
        void Debug(string message);

        void Error(string errorMessage);

        void Error(string errorMessage, Exception ex);
    }

    public interface IMD5Helper
    {
        string MD5(string input);
    }

    internal class MD5Helper : IMD5Helper
    {
        public string MD5(string input)
        {
            return Convert.ToHexString(System.Security.Cryptography.MD5.HashData(Encoding.UTF8.GetBytes(input)));
        }
    }
}
