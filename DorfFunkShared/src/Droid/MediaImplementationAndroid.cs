/*
 * Carries out photo picking on Android by forwarding to Plugin.Media's
 * CrossMedia.Current.PickPhotoAsync, and registers itself with the Xamarin.Forms Dependency
 * attribute so DependencyService can find it. The app's own PickMediaOptions is copied field by
 * field into the plugin's options type, and a null argument passes null through to the plugin.
 */
using System.Threading.Tasks;
using de.bravavex.vellania.dd.SharedUI.Util.Media;
using Plugin.Media;
using Plugin.Media.Abstractions;
using PickMediaOptions = de.bravavex.vellania.dd.SharedUI.Helpers.Media.PickMediaOptions;

[assembly: Xamarin.Forms.Dependency(typeof(DorfFunkShared.Droid.MediaImplementationAndroid))]

namespace DorfFunkShared.Droid
{
    /// <summary>
    /// Android's IMediaImplementation, which MediaUtil.PickPhotoAsync resolves through
    /// DependencyService: picks the photo through Plugin.Media with the app's size options.
    /// </summary>
    public class MediaImplementationAndroid : IMediaImplementation
    {
        public Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null)
        {
            // PhotoSize is cast between the two enum types, so the conversion relies on both enums
            // using the same numeric values.
            return CrossMedia.Current.PickPhotoAsync(options == null ? null : new Plugin.Media.Abstractions.PickMediaOptions
            {
                PhotoSize = (PhotoSize) options.PhotoSize,
                MaxWidthHeight = options.MaxWidthHeight,
                CompressionQuality = options.CompressionQuality
            });
        }
    }
}
