using System.Threading.Tasks;
using de.bravavex.vellania.dd.SharedUI.Helpers.Media;
using Plugin.Media.Abstractions;
using PickMediaOptions = de.bravavex.vellania.dd.SharedUI.Helpers.Media.PickMediaOptions;

namespace de.bravavex.vellania.dd.SharedUI.Util.Media
{
	/// <summary>
	/// Resolved through DependencyService by MediaUtil.GetMediaFileAsync, which passes the app's
	/// own PickMediaOptions.
	/// </summary>
	public interface IMediaImplementation
	{
		/// <summary>
        /// Add back PickMediaOptions to be compatible with iOS and allow selection of picture sizes
        /// </summary>
        Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null);
	}
}
