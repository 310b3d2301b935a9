using System;
using System.Linq;
using IO.Swagger.Model;

namespace RENLAVO.PlatformComponents.Service.Common.Model
{
    /// <summary>
    /// Contains extension methods for model class <see cref="MediaItemModel"/>.
    /// </summary>
    public static class MediaItemModelExtensions
    {

        /// <summary>
        /// Gets the image url for the <see cref="MediaItemModel"/> for a specific <see cref="MediaItemSize"/>.
        /// </summary>
        /// <param name="mediaItemModel">The image object for which to get the url.</param>
        /// <param name="mediaItemSize">The size of the image url to get</param>
        /// <returns>The url that is loadable from an <see cref="System.Net.Http.HttpClient"/>.</returns>
        public static string GetUrlForMediaItemSize(this MediaItemModel mediaItemModel, MediaItemSize mediaItemSize)
        {
            if (mediaItemModel == null)
            {
                return null;
            }
            // Any value outside the seven named sizes, such as one cast from an int, falls through
            // to the throw below.
            switch (mediaItemSize)
            {
                case MediaItemSize.THUMBNAIL:
                    return mediaItemModel.ThumbnailSource;
                case MediaItemSize.XS:
                    return mediaItemModel.ExtraSmallSource;
                case MediaItemSize.S:
                    return mediaItemModel.SmallSource;
                case MediaItemSize.M:
                    return mediaItemModel.MediumSource;
                case MediaItemSize.L:
                    return mediaItemModel.LargeSource;
                case MediaItemSize.XL:
                    return mediaItemModel.ExtraLargeSource;
                case MediaItemSize.Original:
                    return mediaItemModel.OriginalSource;
            }
            throw new ArgumentOutOfRangeException(nameof(mediaItemSize), $"Unknown media item size: {mediaItemSize}");
        }

        /// <summary>
        /// Retrieves the url for an image in the specified size. If the url is not available, it will try to fallback to the next lower size.
        /// If nothing  is found using lower sizes, tries it with higher sizes now.
        /// </summary>
        /// <param name="mediaItemModel">The <see cref="MediaItemModel"/> to get the url for.</param>
        /// <param name="mediaItemSize">The image size to retrieve.</param>
        /// <returns>The url for the image with the best available size.</returns>
        public static string GetLargestAvailableUrlForMediaItemSize(this MediaItemModel mediaItemModel,
            MediaItemSize mediaItemSize)
        {
            // This query is deferred, so each Any or LastOrDefault below evaluates the urls again.
            var sizesAvailable =
                MediaItemSizeExtensions.GetOrderedMediaItemSizes()
                    .Where(s => mediaItemModel.GetUrlForMediaItemSize(s) != null);
            // Any size that does not exceed the requested one counts as a fallback, so the first
            // branch picks the largest such size that has a url. GetOrderedMediaItemSizes is taken
            // to run from small to large, which makes LastOrDefault the closest match.
            if (sizesAvailable.Any(s => s.CompareToSize(mediaItemSize) < 1))
            {
                return mediaItemModel.GetUrlForMediaItemSize(
                    sizesAvailable.LastOrDefault(s => s.CompareToSize(mediaItemSize) < 1));
            }
            // This branch is reached only when no size at or below the request has a url. It
            // returns the last available larger size in that order.
            if (sizesAvailable.Any(s => s.GreaterThan(mediaItemSize)))
            {
                return mediaItemModel.GetUrlForMediaItemSize(sizesAvailable.LastOrDefault(s => s.GreaterThan(mediaItemSize)));
            }
            // A null model reaches this throw as well, because every size then yields null.
            throw new InvalidOperationException("Could not determine a suitable image size, seems like all urls are null");
        }
    }
}
