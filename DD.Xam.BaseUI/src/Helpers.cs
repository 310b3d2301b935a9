namespace RENLAVO.Xam.BaseUI {
    /// <summary>
    /// The target image type
    /// </summary>
    public enum ZoomImageSourceType {
        /// <summary>
        /// LoadImage handles only these two values.
        /// </summary>
        WebSource,
        FileSource
    }

    /// <summary>
    /// possibe device orientations
    /// </summary>
    public enum DeviceOrientations {
        Undefined,
        Landscape,
        Portrait
    }
}
