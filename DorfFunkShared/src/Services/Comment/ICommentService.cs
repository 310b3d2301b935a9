/*
 * Declares one asynchronous fetch of a single comment by id.
 */
using System.Threading.Tasks;

namespace DorfFunkShared.Services.Comment
{
    public interface ICommentService
    {
        Task FetchClientCommentAsync(string commentId);
    }
}
