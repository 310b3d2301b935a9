using System;

namespace IO.Swagger.Model
{
    /// <summary>
    /// Orders the media item sizes from the thumbnail up to the original.
    /// </summary>
    public static class MediaItemSizeExtensions
    {
        private static readonly MediaItemSize[] OrderedMediaItemSizes =
        {
            MediaItemSize.THUMBNAIL,
            MediaItemSize.XS,
            MediaItemSize.S,
            MediaItemSize.M,
            MediaItemSize.L,
            MediaItemSize.XL,
            MediaItemSize.Original
        };

        /// <summary>
        /// All sizes, smallest first. Each call returns a new array, so callers may change it.
        /// </summary>
        public static MediaItemSize[] GetOrderedMediaItemSizes()
        {
            return (MediaItemSize[])OrderedMediaItemSizes.Clone();
        }

        /// <summary>
        /// Less than zero when size is smaller than other, zero when they are the same, greater
        /// than zero when it is larger.
        /// </summary>
        public static int CompareToSize(this MediaItemSize size, MediaItemSize other)
        {
            return Array.IndexOf(OrderedMediaItemSizes, size).CompareTo(Array.IndexOf(OrderedMediaItemSizes, other));
        }

        /// <summary>
        /// The longest side, in pixels, of an image of this size; MediaUtil compares it with the
        /// screen's longest side.
        /// </summary>
        public static int Size(this MediaItemSize size)
        {
            switch (size)
            {
                case MediaItemSize.THUMBNAIL: return 100;
                case MediaItemSize.XS: return 240;
                case MediaItemSize.S: return 480;
                case MediaItemSize.M: return 800;
                case MediaItemSize.L: return 1280;
                case MediaItemSize.XL: return 1920;
                default: return 2560;
            }
        }

        /// <summary>
        /// True when size is larger than other.
        /// </summary>
        public static bool GreaterThan(this MediaItemSize size, MediaItemSize other)
        {
            return size.CompareToSize(other) > 0;
        }
    }
}
