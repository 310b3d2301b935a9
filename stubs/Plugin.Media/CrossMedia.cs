// Stand-in for Plugin.Media's CrossMedia (the Xam.Plugin.Media package is not served here). There
// is no camera or photo library off a phone: a picked or taken photo is a file the host or a test
// hands in through CrossMedia.NextPhotoPath. TakePhotoAsync copies it into the app's data folder,
// as a camera writes its picture there; PickPhotoAsync copies it into the app's cache folder, as
// the real plugin does for a gallery photo, so the app may rewrite it (MediaUtil shrinks photos in
// place) without touching the file handed in. With no file handed in, both return null, as when
// the person cancels.
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Plugin.Media.Abstractions;

namespace Plugin.Media.Abstractions
{
    /// <summary>
    /// The camera and photo library.
    /// </summary>
    public interface IMedia
    {
        Task<bool> Initialize();
        bool IsCameraAvailable { get; }
        bool IsTakePhotoSupported { get; }
        bool IsPickPhotoSupported { get; }
        Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options, CancellationToken token = default);
        Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null, CancellationToken token = default);
    }
}

namespace Plugin.Media
{
    /// <summary>
    /// The phone's media plugin. Current answers from files handed in by the host or a test.
    /// </summary>
    public static class CrossMedia
    {
        private static readonly object Sync = new object();
        private static string nextPhotoPath;

        /// <summary>
        /// Path of an image file the person "takes" or "picks" next. It is used by the next
        /// TakePhotoAsync or PickPhotoAsync and then cleared; null means the person cancels.
        /// </summary>
        public static string NextPhotoPath
        {
            get { lock (Sync) return nextPhotoPath; }
            set { lock (Sync) nextPhotoPath = value; }
        }

        /// <summary>Whether the phone has a camera (a test may set false).</summary>
        public static bool CameraAvailable { get; set; } = true;

        /// <summary>Whether the photo library can be opened (a test may set false).</summary>
        public static bool PickPhotoSupported { get; set; } = true;

        public static IMedia Current { get; } = new MediaImplementation();

        internal static string TakeNextPhotoPath()
        {
            lock (Sync)
            {
                var path = nextPhotoPath;
                nextPhotoPath = null;
                return path;
            }
        }

        /// <summary>The app's data folder, as the phone gives it.</summary>
        internal static string DataFolder => Xamarin.Essentials.FileSystem.AppDataDirectory;
    }

    internal sealed class MediaImplementation : IMedia
    {
        public Task<bool> Initialize() => Task.FromResult(true);

        public bool IsCameraAvailable => CrossMedia.CameraAvailable;

        public bool IsTakePhotoSupported => CrossMedia.CameraAvailable;

        public bool IsPickPhotoSupported => CrossMedia.PickPhotoSupported;

        public Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options, CancellationToken token = default)
        {
            if (!IsCameraAvailable)
                throw new NotSupportedException("No camera available.");
            token.ThrowIfCancellationRequested();
            var source = CrossMedia.TakeNextPhotoPath();
            if (source == null)
                return Task.FromResult<MediaFile>(null);

            // Like the camera: <data>/Pictures/<Directory>/<Name>, a free name when it is taken.
            var folder = Path.Combine(CrossMedia.DataFolder, "Pictures");
            if (!string.IsNullOrEmpty(options?.Directory))
                folder = Path.Combine(folder, options.Directory);
            var name = string.IsNullOrEmpty(options?.Name)
                ? "IMG_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".jpg"
                : options.Name;
            var target = FreeName(folder, name);
            return Task.FromResult(CopyTo(source, target));
        }

        public Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null, CancellationToken token = default)
        {
            if (!IsPickPhotoSupported)
                throw new NotSupportedException("Picking photos is not supported.");
            token.ThrowIfCancellationRequested();
            var source = CrossMedia.TakeNextPhotoPath();
            if (source == null)
                return Task.FromResult<MediaFile>(null);

            var folder = Path.Combine(CrossMedia.DataFolder, "cache", "media");
            var target = FreeName(folder, Path.GetFileName(source));
            return Task.FromResult(CopyTo(source, target, albumPath: source));
        }

        private static MediaFile CopyTo(string source, string target, string albumPath = null)
        {
            if (!File.Exists(source))
                throw new FileNotFoundException("The photo handed in does not exist.", source);
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.Copy(source, target, overwrite: true);
            return new MediaFile(target, () => File.OpenRead(target), null, albumPath ?? target);
        }

        private static string FreeName(string folder, string name)
        {
            var baseName = Path.GetFileNameWithoutExtension(name);
            var extension = Path.GetExtension(name);
            var candidate = Path.Combine(folder, name);
            for (int i = 1; File.Exists(candidate); i++)
                candidate = Path.Combine(folder, baseName + "_" + i + extension);
            return candidate;
        }
    }
}
