using System.Threading.Tasks;

namespace DorfFunkShared.Services.Post
{
	/// <summary>
	/// Post service.
	/// </summary>
	public interface IPostService
	{
		/// <summary>
		/// Only the post id is passed in.
		/// </summary>
		Task FetchClientPostAsync(string clientPostId);
	}
}
