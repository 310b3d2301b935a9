namespace de.bravavex.vellania.dd.SharedUI.Helpers.Media
{
    /// <summary>
    /// The app's own options for picking a photo (MediaUtil.PickPhotoAsync), handed to
    /// IMediaImplementation.PickPhotoAsync: size mode, longest side in pixels, JPEG quality.
    /// </summary>
    public class PickMediaOptions
    {
        public PhotoSize PhotoSize { get; set; } = PhotoSize.Full;
        public int? MaxWidthHeight { get; set; }
        public int CompressionQuality { get; set; } = 100;
    }
}
