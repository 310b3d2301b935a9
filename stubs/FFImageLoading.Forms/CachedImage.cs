// Stand-in for FFImageLoading.Forms: a CachedImage is an Image; caching, downsampling and
// transformations are the renderer's part and are only kept as set. A URL it shows goes into
// ImageService's disk cache.
using System.Collections.Generic;
using FFImageLoading.Work;
using Xamarin.Forms;

namespace FFImageLoading.Work
{
    public enum ImageSource { Url, CompiledResource, ApplicationBundle, Filepath, Stream, EmbeddedResource }

    public interface ITransformation
    {
        string Key { get; }
    }
}

namespace FFImageLoading.Forms
{
    public class CachedImage : Image
    {
        public static readonly BindableProperty LoadingPlaceholderProperty =
            BindableProperty.Create(nameof(LoadingPlaceholder), typeof(Xamarin.Forms.ImageSource), typeof(CachedImage));

        public static readonly BindableProperty ErrorPlaceholderProperty =
            BindableProperty.Create(nameof(ErrorPlaceholder), typeof(Xamarin.Forms.ImageSource), typeof(CachedImage));

        public static readonly BindableProperty DownsampleToViewSizeProperty =
            BindableProperty.Create(nameof(DownsampleToViewSize), typeof(bool), typeof(CachedImage), false);

        public static readonly BindableProperty DownsampleUseDipUnitsProperty =
            BindableProperty.Create(nameof(DownsampleUseDipUnits), typeof(bool), typeof(CachedImage), false);

        public static readonly BindableProperty DownsampleHeightProperty =
            BindableProperty.Create(nameof(DownsampleHeight), typeof(double), typeof(CachedImage), 0d);

        public static readonly BindableProperty TransformationsProperty =
            BindableProperty.Create(nameof(Transformations), typeof(List<ITransformation>), typeof(CachedImage),
                defaultValueCreator: _ => new List<ITransformation>());

        [TypeConverter(typeof(ImageSourceConverter))]
        public Xamarin.Forms.ImageSource LoadingPlaceholder
        {
            get => (Xamarin.Forms.ImageSource)GetValue(LoadingPlaceholderProperty);
            set => SetValue(LoadingPlaceholderProperty, value);
        }

        [TypeConverter(typeof(ImageSourceConverter))]
        public Xamarin.Forms.ImageSource ErrorPlaceholder
        {
            get => (Xamarin.Forms.ImageSource)GetValue(ErrorPlaceholderProperty);
            set => SetValue(ErrorPlaceholderProperty, value);
        }

        public bool DownsampleToViewSize
        {
            get => (bool)GetValue(DownsampleToViewSizeProperty);
            set => SetValue(DownsampleToViewSizeProperty, value);
        }

        public bool DownsampleUseDipUnits
        {
            get => (bool)GetValue(DownsampleUseDipUnitsProperty);
            set => SetValue(DownsampleUseDipUnitsProperty, value);
        }

        public double DownsampleHeight
        {
            get => (double)GetValue(DownsampleHeightProperty);
            set => SetValue(DownsampleHeightProperty, value);
        }

        public List<ITransformation> Transformations
        {
            get => (List<ITransformation>)GetValue(TransformationsProperty);
            set => SetValue(TransformationsProperty, value);
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            // The cache key is added as soon as a URL source is set, though nothing is downloaded;
            // in FFImageLoading the disk cache gets an entry only once the image has actually been
            // loaded.
            if (propertyName == SourceProperty.PropertyName && Source is UriImageSource uri && uri.Uri != null)
            {
                var config = FFImageLoading.ImageService.Instance.Config;
                ((FFImageLoading.Cache.DiskCache)config.DiskCache).Add(config.MD5Helper.MD5(uri.Uri.OriginalString));
            }
        }
    }
}
