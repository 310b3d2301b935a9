/*
 * Platform hook that turns a media file into a rotated one.
 */
using Plugin.Media.Abstractions;

namespace de.bravavex.vellania.dd.SharedUI.Util.Media
{
    public interface IRotateMedia
    {
		MediaFile GetRotatedPictureMediaFile(MediaFile file);
    }
}
