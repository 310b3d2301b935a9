/*
 * Static helpers for getting a photo from the camera or gallery, asking for the camera and storage
 * permissions this needs, shrinking the photo file on disk, and choosing which sized URL of a
 * media item to load. TakePhotoAsync and PickPhotoAsync check availability, run the permission
 * checks, obtain a MediaFile and pass it to ShrinkImageToArea, which measures it with
 * GetDimensions, re-encodes it through ShrinkImageAndroid and overwrites the same path. On the
 * display side, DeviceSpecificImageSizeBaseline computes a device size class once and caches it in
 * a static field, also filling LongestScreenSideSize. GetModifier builds on both, and
 * GetBestUrlForCurrentContextAndDesiredSize uses it after first preferring sizes already in the
 * image disk cache.
 */
using Android.Content;
using Android.Graphics;
using Plugin.Media;
using Plugin.Media.Abstractions;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Essentials;
using Logger = de.bravavex.vellania.dd.BaseComponents.Logger;
using Plugin.Permissions.Abstractions;
using Plugin.Permissions;
using Android.Views;
using Android.Util;
using Android.Runtime;
using RENLAVO.AppComponents.Utils;
using RENLAVO.PlatformComponents.Service.Common.Model;
using Android.App;
using IO.Swagger.Model;
using de.bravavex.vellania.dd.SharedUI.Helpers.Media;
using FFImageLoading;
using PickMediaOptions = de.bravavex.vellania.dd.SharedUI.Helpers.Media.PickMediaOptions;
using PhotoSize = de.bravavex.vellania.dd.SharedUI.Helpers.Media.PhotoSize;
using PermissionStatus = Plugin.Permissions.Abstractions.PermissionStatus;
using Size = Xamarin.Forms.Size;

namespace de.bravavex.vellania.dd.SharedUI.Util.Media
{
    public class MediaUtil
    {
        /// <summary>
        /// Largest distance, in steps of the ordered size list, between the requested size and a
        /// cached size that may be used instead; GetModifier also clamps its result to plus or
        /// minus this value.
        /// </summary>
        private const int CachedImageSizeUsageRange = 2;
        /// <summary>
        /// Threshold of the size-to-longest-screen-side ratio below which GetModifier steps one
        /// size down.
        /// </summary>
        private const double SmallImageToDisplayRatio = 0.25;
        /// <summary>
        /// Threshold of the same ratio above which GetModifier steps one size up.
        /// </summary>
        private const double LargeImageToDisplayRatio = 0.9;

        /// <summary>
        /// Passed as MaxWidthHeight to the camera and the picker, limiting the longest side they
        /// deliver.
        /// </summary>
        public static int MaxLongestSide { get; set; } = 2560;
        /// <summary>
        /// Pixel area limit handed to ShrinkImageToArea after each capture or pick; a value of zero
        /// or less turns shrinking off.
        /// </summary>
        public static long MaxImageArea { get; set; } = 5000000;
        private static int jpgQuality = 60;

        /// <summary>
        /// Compression quality for the camera and picker, clamped into 0 to 100 on write, so 150 is
        /// stored as 100 and -5 as 0.
        /// </summary>
        public static int JpgQuality
        {
            get
            {
                return jpgQuality;
            }

            set
            {
                if (value > 100)
                {
                    jpgQuality = 100;
                }
                else if (value < 0)
                {
                    jpgQuality = 0;
                }
                else
                {
                    jpgQuality = value;
                }
            }
        }

        /// <summary>
        /// Returns null when no camera is usable, when a permission is refused, when capture yields
        /// no file, or when shrinking fails; otherwise returns the shrunk file. Memory statistics
        /// are logged before and after.
        /// </summary>
        public static async Task<MediaFile> TakePhotoAsync(Page page)
        {
            MemoryLogger.LogMemoryStats();
            if (!CrossMedia.Current.IsCameraAvailable || !CrossMedia.Current.IsTakePhotoSupported)
            {
                await page.DisplayAlert("Keine Kamera verfübar", "Die Kamera ist nicht verfübar oder die Berechtigung dafür fehlt.", "OK");
                return null;
            }

            if (!await CheckAndRequestPhotoAndStoragePermissionsAsync(page))
            {
                return null;
            }
            MediaFile file = await CrossMedia.Current.TakePhotoAsync(new StoreCameraMediaOptions
            {
                PhotoSize = Plugin.Media.Abstractions.PhotoSize.MaxWidthHeight,
                MaxWidthHeight = MaxLongestSide,
                Directory = "DigitaleDoerfer",
                Name = "DD-gossip-temp.jpg",
                CompressionQuality = JpgQuality
            });
            // On failure ShrinkImageToArea has already disposed the file, so only the reference is
            // dropped here.
            if (file != null && !ShrinkImageToArea(file, MaxImageArea))
            {
                file = null;
            }
            MemoryLogger.LogMemoryStats();
            return file;
        }

        /// <summary>
        /// A null page returns null at once, before any alert could be shown on it.
        /// </summary>
        public static async Task<MediaFile> PickPhotoAsync(Page page)
        {
            MemoryLogger.LogMemoryStats();
            if (page == null)
            {
                return null;
            }

            if (!CrossMedia.Current.IsPickPhotoSupported)
            {
                await page.DisplayAlert("Fehlende Berechtigung", "Um Fotos auszuwählen muss Zugriff auf den Speicher gewährt werden.", "OK");
                return null;
            }

            if (!await CheckAndRequestStoragePermissionsAsync(page))
            {
                return null;
            }

            // The app's own PickMediaOptions type makes GetMediaFileAsync route the pick to the
            // registered IMediaImplementation rather than to the plugin.
            MediaFile file = await GetMediaFileAsync(new PickMediaOptions
            {
                PhotoSize = PhotoSize.MaxWidthHeight,
                MaxWidthHeight = MaxLongestSide,
                CompressionQuality = JpgQuality
            });
            if (file != null && !ShrinkImageToArea(file, MaxImageArea))
            {
                file = null;
            }
            MemoryLogger.LogMemoryStats();
            return file;
        }

        /// <summary>
        /// Dispatches on the exact runtime type of options: the app's PickMediaOptions goes to the
        /// dependency service, the plugin's PickMediaOptions goes to the plugin, and anything else,
        /// derived types included, yields null. A missing gallery activity is logged and also
        /// yields null.
        /// </summary>
        public static async Task<MediaFile> GetMediaFileAsync(object options)
        {
            try
            {
                if (options.GetType() == typeof(PickMediaOptions))
                {
                    return await DependencyService.Get<IMediaImplementation>().PickPhotoAsync(options as PickMediaOptions);
                }
                else
                {
                    if (options.GetType() == typeof(Plugin.Media.Abstractions.PickMediaOptions))
                    {
                        return await CrossMedia.Current.PickPhotoAsync(options as Plugin.Media.Abstractions.PickMediaOptions);
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            catch (ActivityNotFoundException)
            {
                Logger.Error("Activity not found exception on opening gallery", null);
                return null;
            }
        }

        /// <summary>
        /// On iOS an already denied camera permission only shows an alert pointing to the settings
        /// and returns false. Otherwise a missing permission is requested, preceded by a rationale
        /// alert when the platform asks for one. Storage is checked only once the camera is
        /// granted, so the result is true only when both are granted.
        /// </summary>
        public static async Task<bool> CheckAndRequestPhotoAndStoragePermissionsAsync(Page page)
        {
            PermissionStatus cameraPermissionStatus = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Camera);
            if (Device.RuntimePlatform.Equals("iOS") && cameraPermissionStatus == PermissionStatus.Denied)
            {
                await page.DisplayAlert("Kameraberechtigungen fehlen", "Um Fotos aufzunehmen, benötigen wir den Zugriff auf die Kamera. Gehe bitte in die Einstellungen und erlaube Zugriff auf die Kamera.", "OK");
                return false;
            }

            if (cameraPermissionStatus != PermissionStatus.Granted)
            {
                if (await CrossPermissions.Current.ShouldShowRequestPermissionRationaleAsync(Permission.Camera))
                {
                    await page.DisplayAlert("Kameraberechtigungen", "Um Fotos aufzunehmen, benötigen wir den Zugriff auf die Kamera.", "OK");
                }

                var status = await CrossPermissions.Current.RequestPermissionsAsync(new[] { Permission.Camera });
                // The answer of the request replaces the status that was checked first, so the
                // grant test below sees the user's choice.
                cameraPermissionStatus = status[Permission.Camera];
            }

            bool cameraGranted = cameraPermissionStatus == PermissionStatus.Granted;
            bool storageGranted = true;
            if (cameraGranted)
            {
                // On iOS the storage check is short-circuited and counts as granted; on other
                // platforms it may show its own alerts and request.
                storageGranted = Device.RuntimePlatform.Equals("iOS") || await CheckAndRequestStoragePermissionsAsync(page);
            }

            return cameraGranted && storageGranted;
        }

        /// <summary>
        /// Checks the Photos permission on iOS and Storage elsewhere, following the same pattern as
        /// the camera check: an iOS denial ends in an alert and false, any other missing grant is
        /// requested, with a rationale first when the platform asks for one.
        /// </summary>
        public static async Task<bool> CheckAndRequestStoragePermissionsAsync(Page page)
        {
            Permission storagePermissionType = Permission.Storage;
            if (Device.RuntimePlatform.Equals("iOS"))
            {
                storagePermissionType = Permission.Photos;
            }

            PermissionStatus storagePermission = await CrossPermissions.Current.CheckPermissionStatusAsync(storagePermissionType);
            if (Device.RuntimePlatform.Equals("iOS") && storagePermission == PermissionStatus.Denied)
            {
                if (storagePermissionType == Permission.Storage)
                {
                    await page.DisplayAlert("Speicherberechtigung fehlt", "Um Bilder auszuwählen oder zu speichern, benötigen wir den Zugriff auf den Speicher. Gehe bitte in die Einstellungen und erlaube Zugriff auf den Speicher.", "OK");
                }
                else if (storagePermissionType == Permission.Photos)
                {
                    await page.DisplayAlert("Zugriff auf Fotos fehlt", "Um Bilder auszuwählen oder zu speichern, benötigen wir den Zugriff auf deine Fotos. Gehe bitte in die Einstellungen und erlaube Zugriff auf die Kameraberechtigungen.", "OK");
                }
                return false;
            }

            if (storagePermission != PermissionStatus.Granted)
            {
                if (await CrossPermissions.Current.ShouldShowRequestPermissionRationaleAsync(storagePermissionType))
                {
                    if (storagePermissionType == Permission.Storage)
                    {
                        await page.DisplayAlert("Speicherberechtigung", "Um Bilder auszuwählen oder zu speichern, benötigen wir den Zugriff auf den Speicher.", "OK");
                    }
                    else if (storagePermissionType == Permission.Photos)
                    {
                        await page.DisplayAlert("Zugriff auf Fotos", "Um Bilder auszuwählen oder zu speichern, benötigen wir den Zugriff auf deine Fotos.", "OK");
                    }
                }

                var status = await CrossPermissions.Current.RequestPermissionsAsync(new[] { storagePermissionType });
                storagePermission = status[storagePermissionType];
            }

            return storagePermission == PermissionStatus.Granted;
        }

        /// <summary>
        /// Reads the whole file into memory, measures it, and writes re-encoded bytes back to the
        /// same path. A maxArea of zero or less returns true and leaves the file untouched. Returns
        /// false, after disposing the file, when re-encoding produced null or no bytes.
        /// </summary>
        public static bool ShrinkImageToArea(MediaFile file, long maxArea)
        {
            if (maxArea <= 0)
            {
                return true;
            }

            byte[] imageData;
            Stream inputStream = file.GetStream();

            using (MemoryStream memoryStream = new MemoryStream())
            {
                // The data is copied out and the input stream released before the same path is
                // overwritten further down.
                inputStream.CopyTo(memoryStream);
                imageData = memoryStream.ToArray();
                memoryStream.Close();
            }
            inputStream.Dispose();
            inputStream.Close();

            Size fileDimensions = GetDimensions(file.Path);

            // Size holds doubles; the long casts give an integer pixel area that cannot overflow
            // int for large photos.
            long currentArea = (long)fileDimensions.Width * (long)fileDimensions.Height;

            // Only on iOS does an image already within the limit skip re-encoding; on other
            // platforms every file goes through ShrinkImageAndroid.
            if (currentArea <= maxArea && Device.RuntimePlatform == "iOS")
            {
                return true;
            }

            // The area ratio is turned into a per-side factor by its square root, e.g. 4000 x 3000
            // = 12,000,000 against 5,000,000 gives 2.4, root about 1.549, and sides of 2582 x
            // 1936.
            float ratio = (float)currentArea / maxArea;

            ratio = (float)Math.Sqrt(ratio);

            byte[] outputImageData = ShrinkImageAndroid(imageData, (int)(fileDimensions.Width / ratio),
                (int)(fileDimensions.Height / ratio));

            if (outputImageData != null && outputImageData.Length > 0)
            {
                File.WriteAllBytes(file.Path, outputImageData);
            }
            else
            {
                file.Dispose();
                return false;
            }

            return true;

        }

        /// <summary>
        /// InJustDecodeBounds makes the decoder read only the header, filling OutWidth and
        /// OutHeight without allocating pixels.
        /// </summary>
        private static Size GetDimensions(string fileName)
        {
            BitmapFactory.Options options = new BitmapFactory.Options()
            {
                InJustDecodeBounds = true
            };
            BitmapFactory.DecodeFile(fileName, options);

            return new Size(options.OutWidth, options.OutHeight);
        }

        /// <summary>
        /// Decodes bounds only to learn the size, picks InSampleSize from how much of the Java heap
        /// is free, decodes the subsampled bitmap, and returns it as JPEG bytes. Null means
        /// decoding failed; an empty array means memory was too low.
        /// </summary>
        private static byte[] ShrinkImageAndroid(byte[] imageData, float width, float height)
        {
            BitmapFactory.Options bitmapOptions = new BitmapFactory.Options()
            {
                InJustDecodeBounds = true
            };
            var originalImage = BitmapFactory.DecodeByteArray(imageData, 0, imageData.Length, bitmapOptions);
            int imageHeight = bitmapOptions.OutHeight;
            int imageWidth = bitmapOptions.OutWidth;
            int inSampleSize = 1;

            float maxMemoryInMB = Java.Lang.Runtime.GetRuntime().MaxMemory() / 1024f / 1024f;
            float totalMemoryInMB = Java.Lang.Runtime.GetRuntime().TotalMemory() / 1024f / 1024f;
            float freeMemoryInMB = Java.Lang.Runtime.GetRuntime().FreeMemory() / 1024f / 1024f;

            // Used heap (total minus free) as a percent of the maximum heap; the next line inverts
            // it, e.g. max 256, total 200, free 50 gives 58.6 used and 41.4 free, so InSampleSize
            // becomes 2.
            float freeMemoryInMBPercent = ((totalMemoryInMB - freeMemoryInMB) / maxMemoryInMB) * 100;
            float freeRAMPercentage = 100 - freeMemoryInMBPercent;

            // Below 5 percent free nothing is decoded; the empty result makes the caller dispose
            // the file and report failure.
            if (freeRAMPercentage < 5)
            {
                GC.Collect();
                return new byte[0];
            }
            else if (freeRAMPercentage > 5 && freeRAMPercentage < 30)
            {
                inSampleSize = 4;
            }
            else if (freeRAMPercentage > 30 && freeRAMPercentage < 50)
            {
                inSampleSize = 2;
            }
            else
            {
                int maxImageWidth = 2560;
                int maxImageHeight = 1920;

                // The height is compared with 2560 and the width with 1920.
                if (imageHeight > maxImageWidth || imageWidth > maxImageHeight)
                {
                    int halfImageHeight = imageHeight / 2;
                    int halfImageWidth = imageWidth / 2;

                    // Calculate a inSampleSize that is a power of 2 - the decoder will use a value that is a power of 2
                    inSampleSize = 2;
                    // Doubles the factor while both halved sides, divided by it, stay at or above
                    // their limits, e.g. height 12000 and width 9000 give halves 6000 and 4500:
                    // factor 2 gives 3000 and 2250, both at least the limits, so 4; then 1500 is
                    // below, so 4 is kept.
                    while ((halfImageHeight / inSampleSize) >= maxImageWidth && (halfImageWidth / inSampleSize) >= maxImageHeight)
                    {
                        inSampleSize *= 2;
                    }
                }
            }

            // A sample size of n makes the decoder return about 1/n of each side; bounds-only mode
            // is switched off so pixels are decoded this time.
            bitmapOptions.InSampleSize = inSampleSize;
            bitmapOptions.InJustDecodeBounds = false;

            originalImage = BitmapFactory.DecodeByteArray(imageData, 0, imageData.Length, bitmapOptions);


            if (originalImage == null)
            {
                return null;
            }

            using (MemoryStream memoryStream = new MemoryStream())
            {
                // Re-encoded at quality 100, independent of JpgQuality.
                originalImage.Compress(Bitmap.CompressFormat.Jpeg, 100, memoryStream);

                byte[] modifiedImageData = memoryStream.ToArray();

                // Recycle frees the bitmap's pixel memory right away instead of waiting for
                // collection.
                originalImage.Recycle();
                originalImage.Dispose();
                GC.Collect();

                return modifiedImageData;
            }
        }

        /// <summary>
        /// Set only inside the DeviceSpecificImageSizeBaseline getter, and stays 0 if reading the
        /// display fails.
        /// </summary>
        public static int LongestScreenSideSize { get; private set; }

        /// <summary>
        /// Null until the getter first runs; afterwards it holds the cached result.
        /// </summary>
        private static MediaItemSize? deviceSpecificImageSizeBaseline = null;
        /// <summary>
        /// Starts from Medium on phones and Gallery otherwise, then shifts by a modifier: +1 for
        /// the densest screens, -1 for low density, 0 in between, minus 2 under 1000 MB of device
        /// RAM or minus 1 under 2000 MB. The shifted index is clamped into the ordered size list
        /// and cached. E.g. a phone with density 2 and 1500 MB lands one step before Medium. If
        /// reading display or RAM throws, it is logged and the modifier reached so far still
        /// applies.
        /// </summary>
        public static MediaItemSize DeviceSpecificImageSizeBaseline
        {
            get
            {
                if (deviceSpecificImageSizeBaseline != null)
                {
                    return (MediaItemSize)deviceSpecificImageSizeBaseline;
                }
                if (Device.Idiom == TargetIdiom.Phone)
                {
                    deviceSpecificImageSizeBaseline = MediaItemSize.Medium;
                }
                else
                {
                    deviceSpecificImageSizeBaseline = MediaItemSize.Gallery;
                }

                int modifier = 0;
                try
                {
                    DisplayMetrics metrics = new DisplayMetrics();
                    var windowManager = Android.App.Application.Context.GetSystemService(Context.WindowService).JavaCast<IWindowManager>();
                    windowManager.DefaultDisplay.GetRealMetrics(metrics);
                    int deviceHeight = metrics.HeightPixels;
                    int deviceWidth = metrics.WidthPixels;
                    int density;
                    switch (metrics.DensityDpi)
                    {
                        case DisplayMetricsDensity.Low:
                        case DisplayMetricsDensity.Medium:
                        case DisplayMetricsDensity.Tv:
                        case DisplayMetricsDensity.High:
                        case DisplayMetricsDensity.D260:
                            // between 120 and 260 dpi
                            density = 1;
                            break;
                        case DisplayMetricsDensity.D280:
                        case DisplayMetricsDensity.D300:
                        case DisplayMetricsDensity.Xhigh:
                        case DisplayMetricsDensity.D340:
                        case DisplayMetricsDensity.D360:
                        case DisplayMetricsDensity.D400:
                            // between 280 and 400 dpi
                            density = 2;
                            break;
                        case DisplayMetricsDensity.D420:
                        case DisplayMetricsDensity.Xxhigh:
                        case DisplayMetricsDensity.D560:
                        case DisplayMetricsDensity.Xxxhigh:
                            // between 420 and 640 dpi
                            density = 3;
                            break;
                        // Densities not listed above count as the lowest group.
                        default:
                            density = 1;
                            break;
                    }

                    LongestScreenSideSize = Math.Max(deviceHeight, deviceWidth);

                    if (density == 3)
                    {
                        modifier++;
                    }
                    else if (density == 1)
                    {
                        modifier--;
                    }

                    long totalMemory = MemoryUtils.GetDeviceRamSizeInMB();
                    if (totalMemory < 1000)
                    {
                        modifier = modifier - 2;
                    }
                    else if (totalMemory < 2000)
                    {
                        modifier--;
                    }
                }
                catch (Exception e)
                {
                    Logger.Error("[MediaUtil.DeviceSpecificImageSizeModifier] Exception: " + e.Message, e);
                }

                // Clamping keeps the index inside the array, so a baseline not found there (index
                // -1) still yields the first entry.
                int index = Math.Min(Math.Max(Array.IndexOf(MediaItemSizeExtensions.GetOrderedMediaItemSizes(), deviceSpecificImageSizeBaseline) + modifier, 0),
                    MediaItemSizeExtensions.GetOrderedMediaItemSizes().Length - 1);
                deviceSpecificImageSizeBaseline = MediaItemSizeExtensions.GetOrderedMediaItemSizes()[index];
                return (MediaItemSize)(deviceSpecificImageSizeBaseline == null ? MediaItemSize.Gallery : deviceSpecificImageSizeBaseline);
            }
        }

        /// <summary>
        /// Prefers sizes that have a URL, are already in the image disk cache (looked up by the MD5
        /// of their URL, waited on synchronously) and lie at most two steps from the requested
        /// size. Among these it takes the one latest in the ordered list, e.g. with request index 3
        /// and cached indexes 1 and 4, index 4. Without a cached match the requested index is
        /// shifted by GetModifier, clamped, and resolved through
        /// GetLargestAvailableUrlForMediaItemSize.
        /// </summary>
        public static string GetBestUrlForCurrentContextAndDesiredSize(MediaItem mediaItem, MediaItemSize size = default(MediaItemSize), bool avoidThumbnail = false)
        {
            if (mediaItem == null)
            {
                return null;
            }

            MediaItemSize[] orderedMediaItemSizes = MediaItemSizeExtensions.GetOrderedMediaItemSizes();

            int requestedIndex = Array.IndexOf(orderedMediaItemSizes, size);

            var readyImageUris = orderedMediaItemSizes
                .Where(s => mediaItem.GetUrlForMediaItemSize(s) != null)
                .Where(s => ImageService.Instance.Config.DiskCache.ExistsAsync(ImageService.Instance.Config.MD5Helper.MD5(mediaItem.GetUrlForMediaItemSize(s))).Result)
                .Where(s => Math.Abs(requestedIndex - Array.IndexOf(orderedMediaItemSizes, s)) <= CachedImageSizeUsageRange);

            // The query is lazy, so Any and Last each run the cache lookups again.
            if (readyImageUris.Any())
            {
                return mediaItem.GetUrlForMediaItemSize(readyImageUris.Last());
            }

            int modifier = GetModifier(size);
            int closestMediaItemIndex = Math.Min(Math.Max(requestedIndex + modifier, 0), orderedMediaItemSizes.Length - 1);

            return mediaItem.GetLargestAvailableUrlForMediaItemSize(orderedMediaItemSizes[closestMediaItemIndex], avoidThumbnail);
        }

        /// <summary>
        /// Same selection as the MediaItem overload, for a MediaItemModel and without the thumbnail
        /// flag.
        /// </summary>
        public static string GetBestUrlForCurrentContextAndDesiredSize(RENLAVO.PlatformComponents.Service.Common.Model.MediaItemModel mediaItem, MediaItemSize size)
        {
            if (mediaItem == null)
            {
                return null;
            }

            MediaItemSize[] orderedMediaItemSizes = MediaItemSizeExtensions.GetOrderedMediaItemSizes();

            int requestedIndex = Array.IndexOf(orderedMediaItemSizes, size);

            var readyImageUris = orderedMediaItemSizes
                .Where(s => mediaItem.GetUrlForMediaItemSize(s) != null)
                .Where(s => ImageService.Instance.Config.DiskCache.ExistsAsync(ImageService.Instance.Config.MD5Helper.MD5(mediaItem.GetUrlForMediaItemSize(s))).Result)
                .Where(s => Math.Abs(requestedIndex - Array.IndexOf(orderedMediaItemSizes, s)) <= CachedImageSizeUsageRange);

            if (readyImageUris.Any())
            {
                return mediaItem.GetUrlForMediaItemSize(readyImageUris.Last());
            }

            int modifier = GetModifier(size);
            int closestMediaItemIndex = Math.Min(Math.Max(requestedIndex + modifier, 0), orderedMediaItemSizes.Length - 1);

            return mediaItem.GetLargestAvailableUrlForMediaItemSize(orderedMediaItemSizes[closestMediaItemIndex]);
        }

        /// <summary>
        /// Starts as the baseline index minus the requested index, so requestedIndex plus this
        /// value first points at the baseline. It is raised by one when size.Size() exceeds 0.9 of
        /// the longest screen side, lowered by one below 0.25, lowered again when no WiFi profile
        /// is present, then clamped to -2 to 2. E.g. baseline 3, request 2, ratio 0.42, no WiFi: 1
        /// + 0 - 1 = 0. The baseline is read first, which also fills LongestScreenSideSize for the
        /// ratio.
        /// </summary>
        private static int GetModifier(MediaItemSize size)
        {
            int modifier = Array.IndexOf(MediaItemSizeExtensions.GetOrderedMediaItemSizes(), DeviceSpecificImageSizeBaseline) -
                    Array.IndexOf(MediaItemSizeExtensions.GetOrderedMediaItemSizes(), size);

            double screenDimensionSizeRatio = (double)size.Size() / LongestScreenSideSize;

            // Afhängig von der Bildauflösung verwenden wir ein höher oder niedriger aufgelöstes Bild
            if (screenDimensionSizeRatio > LargeImageToDisplayRatio)
            {
                modifier++;
            }
            else if (screenDimensionSizeRatio < SmallImageToDisplayRatio)
            {
                modifier--;
            }

            // Wenn nur mobile connection -> schlechtere Qualität wählen, wenn wifi nicht existiert,
            // wird dies auch als mobile profil angesehen!!
            if (!Connectivity.ConnectionProfiles.Contains(ConnectionProfile.WiFi))
            {
                modifier--;
            }

            return Math.Max(Math.Min(modifier, CachedImageSizeUsageRange), -CachedImageSizeUsageRange);
        }
    }
};
