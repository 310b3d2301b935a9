using Xamarin.Forms;

namespace RENLAVO.Xam.BaseUI
{
    /// <summary>
    /// Template selector for gallery images in <see cref="GalleryView"/>. Distinguishes zoomable images from non-zoomable ones.
    /// </summary>
    public class GalleryViewTemplateSelector : DataTemplateSelector
    {
        // Template for zoomable image
        public DataTemplate ZoomImageTemplate { get; set; }
        // Template for non-zoomable images
        public DataTemplate ImageTemplate { get; set; }
        // Template for non-zoomable and cropped images
        public DataTemplate CropImageTemplate { get; set; }

        /// <summary>
        /// Returns the <see cref="GalleryImage"/>'s <see cref="DataTemplate"/> depending on whether it is zoomable or not. 
        /// </summary>
        /// <param name="item">The image item.</param>
        /// <param name="container">the parent object.</param>
        /// <returns>The selected <see cref="DataTemplate"/>.</returns>
        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            GalleryImage galleryImage = item as GalleryImage;
            // Zoomable is checked before cropped, so an image that is both gets the zoom template
            // without its transformations.
            if (galleryImage?.IsZoomable == true)
            {
                return ZoomImageTemplate;
            }
            else if (galleryImage?.IsCropped == true)
            {
                return CropImageTemplate;
            }
            else
            {
                // A null item or one that is not a GalleryImage falls through to here, because the
                // null-conditional checks are not true.
                return ImageTemplate;
            }
        }
    }
}
