namespace RENLAVO.Xam.BaseUI.FFImageTransformations {
    /// <summary>
    /// interface for relativ image cropping
    /// </summary>
    public interface IRelativeCropTransformation {
        /// <summary>
        /// Size of crop relative to original image
        /// </summary>
        double RelativeWidth { get; set; }

        /// <summary>
        /// Size of crop relative to original image
        /// </summary>
        double RelativeHeight { get; set; }

        /// <summary>
        /// Relative X offset to center the crop
        /// </summary>
        double RelativeOffsetX { get; set; }

        /// <summary>
        /// Relative Y offset to center the crop
        /// </summary>
        double RelativeOffsetY { get; set; }
    }
}
