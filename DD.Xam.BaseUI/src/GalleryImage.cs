/*
 * Holds the settings for one gallery image: its source and thumbnail, placeholder and error
 * placeholder sources, zoom flag and display aspect. Optional relative crop values are turned into
 * an image transformation list when read.
 */
using System.Collections.Generic;
using RENLAVO.Xam.BaseUI.FFImageTransformations;
using FFImageLoading.Transformations;
using FFImageLoading.Work;
using Xamarin.Forms;

namespace RENLAVO.Xam.BaseUI
{
    public class GalleryImage
    {
        public bool IsZoomable { get; set; }
        public string ImageId { get; set; }
        public string ImageSource { get; set; }
        public string ImageThumbnailSource { get; set; }
        public string PlaceholderSource { get; set; }
        public string ErrorPlaceholderSource { get; set; }
        public Aspect ImageAspect { get; set; } = Aspect.AspectFill;

        /// <summary>
        /// The four crop values below are used only while this flag is true.
        /// </summary>
        public bool IsCropped { get; set; } = false;
        public double CropRelativeWidth { get; set; }
        public double CropRelativeHeight { get; set; }
        public double CropRelativeOffsetX { get; set; }
        public double CropRelativeOffsetY { get; set; }
        /// <summary>
        /// Builds a new list on every read, so changes made to a returned list are not kept. The
        /// list is empty when not cropped; otherwise it holds one RelativeCropTransformation, given
        /// width, height, offset X and offset Y in that order.
        /// </summary>
        public List<ITransformation> Transformations
        {
            get
            {
                if(!IsCropped)
                {
                    return new List<ITransformation>();
                }
                else
                {
                    return new List<ITransformation>()
                    {
                        new RelativeCropTransformation(CropRelativeWidth, CropRelativeHeight, CropRelativeOffsetX, CropRelativeOffsetY)
                    };
                }
            }
        }
    }
}
