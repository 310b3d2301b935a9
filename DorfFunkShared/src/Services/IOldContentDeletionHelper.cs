/*
 * Declares one asynchronous operation, DeleteOldContentAsync, for removing old stored content. The
 * interface sets no rule for what counts as old; callers await the returned task to learn of
 * completion or failure.
 */
using System.Threading.Tasks;
using RENLAVO.PlatformComponents.Service.Base.Storage;
using DorfFunkShared.Services.Chat;
using DorfFunkShared.Services.Comment;
using DorfFunkShared.Services.Convenience;
using DorfFunkShared.Services.Group;
using DorfFunkShared.Services.Organization;
using DorfFunkShared.Services.Chat.Storage;
using DorfFunkShared.Services.Convenience.Storage;
using DorfFunkShared.Services.Group.Storage;
using DorfFunkShared.Services.Organization.Storage;
using IO.Swagger.Api;
using IO.Swagger.Client;
using IO.Swagger.Model;

namespace DorfFunkShared.Services
{
    public interface IOldContentDeletionHelper
    {
        Task DeleteOldContentAsync();
    }
}
