// Stand-in for Plugin.Media's Abstractions (the Xam.Plugin.Media package is not served here):
// MediaFile and the options and enum the project passes to the camera and the photo picker.
using System;
using System.IO;

namespace Plugin.Media.Abstractions
{
    /// <summary>
    /// How a photo is scaled; the stand-in keeps the file as handed in.
    /// </summary>
    public enum PhotoSize
    {
        Small,
        Medium,
        Large,
        Full,
        Custom,
        MaxWidthHeight
    }

    /// <summary>
    /// Options for picking a photo from the library.
    /// </summary>
    public class PickMediaOptions
    {
        public PhotoSize PhotoSize { get; set; } = PhotoSize.Full;
        public int? MaxWidthHeight { get; set; }
        public int CompressionQuality { get; set; } = 100;
    }

    /// <summary>
    /// Options for taking a photo: where the camera writes it (Directory, Name under the app's
    /// pictures folder) and how it is scaled.
    /// </summary>
    public class StoreCameraMediaOptions
    {
        public string Directory { get; set; }
        public string Name { get; set; }
        public PhotoSize PhotoSize { get; set; } = PhotoSize.Full;
        public int? MaxWidthHeight { get; set; }
        public int CompressionQuality { get; set; } = 100;
    }

    /// <summary>
    /// A photo on disk: its Path and a stream over it. After Dispose, GetStream throws.
    /// </summary>
    public sealed class MediaFile : IDisposable
    {
        private readonly string path;
        private readonly string albumPath;
        private Func<Stream> streamGetter;
        private Func<Stream> streamGetterForExternalStorage;
        private bool isDisposed;

        public MediaFile(string path, Func<Stream> streamGetter, Func<Stream> streamGetterForExternalStorage = null, string albumPath = null)
        {
            this.path = path;
            this.streamGetter = streamGetter;
            this.streamGetterForExternalStorage = streamGetterForExternalStorage;
            this.albumPath = albumPath;
        }

        public string Path
        {
            get
            {
                if (isDisposed)
                    throw new ObjectDisposedException(null);
                return path;
            }
        }

        public string AlbumPath
        {
            get
            {
                if (isDisposed)
                    throw new ObjectDisposedException(null);
                return albumPath;
            }
        }

        public Stream GetStream()
        {
            if (isDisposed)
                throw new ObjectDisposedException(null);
            return streamGetter();
        }

        public Stream GetStreamWithImageRotatedForExternalStorage()
        {
            if (isDisposed)
                throw new ObjectDisposedException(null);
            return (streamGetterForExternalStorage ?? streamGetter)();
        }

        public void Dispose()
        {
            if (isDisposed)
                return;
            isDisposed = true;
            streamGetter = null;
            streamGetterForExternalStorage = null;
        }
    }
}
