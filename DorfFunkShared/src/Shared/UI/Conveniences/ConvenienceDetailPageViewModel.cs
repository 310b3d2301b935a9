/*
 * Exposes one convenience item to a detail page, building its gallery once from the item's images
 * at Large size and deriving gallery and link visibility from the item.
 */
using System.Collections.ObjectModel;
using System.Linq;
using de.bravavex.vellania.dd.BaseComponents.Extensions;
using DorfFunkShared.Services.Convenience.Model;
using de.bravavex.vellania.dd.SharedUI.Util.Media;
using IO.Swagger.Model;

namespace DorfFunkShared.Shared.UI.Conveniences
{
    public class ConvenienceDetailPageViewModel : PropertyChangedViewModelBase
    {
        public ConvenienceModel Convenience { get; }
        
        public bool IsGalleryVisible => Convenience?.DetailImages?.Any() ?? false;
        /// <summary>
        /// With a null item or image list, the comparison becomes null &gt; 1, which is false; so
        /// the indicator needs at least two images.
        /// </summary>
        public bool ShowGalleryIndicator => Convenience?.DetailImages?.Count > 1;

        public bool IsUrlButtonVisible => !string.IsNullOrWhiteSpace(Convenience?.Url);
        /// <summary>
        /// The fallback applies only when UrlLabel is null; an empty label is kept as is.
        /// </summary>
        public string UrlLabel => Convenience?.UrlLabel ?? "Zum Dienst";

        public ObservableCollection<DetailImage> DetailImages { get; }

        public class DetailImage
        {
            public string ImageUrl { get; set; }
        }

        public ConvenienceDetailPageViewModel(ConvenienceModel convenience)
        {
            // Created first, so the gallery is an empty collection rather than null when
            // convenience is null.
            DetailImages = new ObservableCollection<DetailImage>();
            Convenience = convenience;

            if (Convenience?.DetailImages?.Any() ?? false)
            {
                // Each image gives one entry, in the same order; the collection is filled only
                // here.
                DetailImages.AddRange(
                    Convenience.DetailImages.Select(mi =>
                        new DetailImage()
                        {
                            ImageUrl =
                                MediaUtil.GetBestUrlForCurrentContextAndDesiredSize(mi, MediaItemSize.Large)
                        }));
            }
        }
    }
}
