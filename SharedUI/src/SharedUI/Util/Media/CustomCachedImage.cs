/*
 * Cached image whose constructor sets DownsampleHeight to 900 by default.
 */
using FFImageLoading.Forms;
using Xamarin.Forms;

namespace SharedUI.Util.Media {
    public class CustomCachedImage : CachedImage {
        public CustomCachedImage() {
            DownsampleHeight = 900;
        }

    }
}
