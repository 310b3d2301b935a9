/*
 * Enums choosing the camera (rear or front), a video quality level and a photo size mode.
 */
namespace de.bravavex.vellania.dd.SharedUI.Helpers.Media
{
    public enum CameraDevice
    {
        Rear,
        Front
    }

    public enum VideoQuality
    {
        Low,
        Medium,
        High
    }

    public enum PhotoSize
    {
        Small,
        Medium,
        Large,
        Full,
        Custom,
        MaxWidthHeight
    }
}
