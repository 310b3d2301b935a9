/*
 * Keeps a local Realm store of comments in step with the remote comment API. Fetch methods call
 * the generated API clients and hand the result to one of several persist paths; each path upserts
 * inside a Realm write and then raises ClientCommentsRetrievedEvent with the post id, so listeners
 * can re-read that post's comments. The request methods send create, change, delete, like, unlike
 * and flag requests, and then either store the comment carried in the confirmation or fetch it
 * again by id. A locally created comment with a temporary id can be swapped for the server copy in
 * one transaction. Fetch and persist failures are logged, and persist failures are also reported
 * through the event, while request failures are rethrown as DDRequestException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RENLAVO.PlatformComponents.Authentication;
using RENLAVO.PlatformComponents.RestEventQueueing;
using RENLAVO.PlatformComponents.Service;
using RENLAVO.PlatformComponents.Service.Common.Exchange.Model;
using de.bravavex.vellania.dd.BaseComponents;
using de.bravavex.vellania.dd.BaseComponents.Extensions;
using DorfFunkShared.Services.Comment;
using IO.Swagger.Api;
using IO.Swagger.Client;
using IO.Swagger.Model;
using Realms;

namespace DorfFunkShared.Services
{
    public class CommentService : BaseService, ICommentService
    {
        /// <summary>
        /// Backing field for the shared instance, created on the first read of Instance and reused
        /// after that.
        /// </summary>
        private static CommentService _instance;

        public static CommentService Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new CommentService();
                }

                return _instance;
            }
        }

        /// <summary>
        /// Private, so the only instance is the one that Instance creates.
        /// </summary>
        private CommentService() : base()
        {
        }


        #region Events

        /// <summary>
        /// Raised after comments for a post were written, deleted by replacement, or when a caller
        /// asks for it; handlers can then read the store again through GetClientCommentsForPost.
        /// </summary>
        public event EventHandler<ClientCommentsRetrievedEventArgs> ClientCommentsRetrievedEvent;
        /// <summary>
        /// Carries the affected post id, plus an Error that is null on success and set when the
        /// write behind the event failed.
        /// </summary>
        public class ClientCommentsRetrievedEventArgs : EventArgs
        {
            public ErrorResponse Error { get; set; }

            public string PostId { get; set; }

            public ClientCommentsRetrievedEventArgs(string postId) : this(postId, null)
            { }

            public ClientCommentsRetrievedEventArgs(string postId, ErrorResponse error)
            {
                // An empty or null post id is rejected, so every raise of the event must know
                // which post it concerns.
                if (String.IsNullOrEmpty(postId)) { throw new ArgumentOutOfRangeException(nameof(postId)); }

                this.PostId = postId;
                this.Error = error;
            }
        }

        #endregion Events

        #region Fetching

        /// <summary>
        /// Downloads all comments of one post and stores them through PersistClientCommentsAsync,
        /// which raises the event. Errors from the HTTP call itself are only logged, so no event is
        /// raised for them; a null response body makes the persist step throw
        /// ArgumentNullException, which also ends in the log here.
        /// </summary>
        public async Task FetchCommentsForPostAsync(string postId)
        {
            if (String.IsNullOrEmpty(postId)) { throw new ArgumentOutOfRangeException(nameof(postId)); }

            // A temporary post id belongs to a post that exists only locally, so there is nothing
            // to ask the server for and the method returns without any event.
            if (TemporaryIdManager.Instance.IsTemporaryId(postId)) { return; }

            if (!AuthManager.Instance.IsLoggedIn) { return; }

            var _dfApi = new GrapevinecommentApi();
            ApiResponse<List<ClientComment>> _response;
            try
            {
                _response = await _dfApi.GetAllCommentsForPostUsingGETAsyncWithHttpInfo(postId: postId);
                var _data = _response.Data;
                Logger.Debug("[CommentService.FetchCommentsForPost] post id" + postId);
                Logger.Trace("Data: " + _data?.ToString());
                await PersistClientCommentsAsync(_data, postId);
            }
            catch (Exception _exc)
            {
                Logger.Error("[CommentService.FetchCommentsForPost] Exception: " + _exc.Message, _exc);
            }
        }

        public async Task FetchClientCommentAsync(string commentId)
        {
            await FetchClientCommentAndReplaceTemporaryAsync(commentId, null);
        }

        /// <summary>
        /// With a null temporaryId the fetched comment is simply upserted; with a real id the
        /// server copy replaces the local placeholder. An empty string is rejected rather than
        /// treated as "no temporary id".
        /// </summary>
        public async Task FetchClientCommentAndReplaceTemporaryAsync(string commentId, string temporaryId = null)
        {
            if (String.IsNullOrEmpty(commentId)) { throw new ArgumentOutOfRangeException(nameof(commentId)); }
            if (temporaryId == String.Empty) { throw new ArgumentOutOfRangeException(nameof(temporaryId)); }

            if (!AuthManager.Instance.IsLoggedIn) { return; }

            var _dfApi = new GrapevinecommentApi();
            ApiResponse<ClientComment> _response;
            try
            {
                _response = await _dfApi.ReadSingleCommentUsingGETAsyncWithHttpInfo(commentId);
                var _data = _response.Data;
                Logger.Debug("[CommentService.FetchClientComment] comment id: " + commentId);
                Logger.Trace("Data: " + _data);
                // This choice decides whether the placeholder row with temporaryId is removed in
                // the same write as the new comment is added.
                if (temporaryId != null)
                {
                    await ReplaceClientCommentAsync(_data, temporaryId);
                }
                else
                {
                    await PersistClientCommentAsync(_data);
                }
            }
            catch (Exception _exc)
            {
                Logger.Error("[CommentService.FetchClientComment] Exception: " + _exc.Message, _exc);
            }
        }

        /// <summary>
        /// Refresh moves this Realm instance to the latest version, so writes committed by
        /// WriteAsync are visible here. Results are sorted by Created in ascending order and copied
        /// into a list.
        /// </summary>
        public List<IO.Swagger.Model.ClientComment> GetClientCommentsForPost(string postId)
        {
            if (string.IsNullOrEmpty(postId)) throw new ArgumentOutOfRangeException(nameof(postId));

            var _realmInstance = BaseDBInstance.RealmInstance;
            _realmInstance.Refresh();
            return _realmInstance.All<ClientComment>().Where(c => c.PostId.Equals(postId)).OrderBy(c => c.Created).ToList();
        }

        /// <summary>
        /// Returns every stored comment of every post, without the Refresh done in
        /// GetClientCommentsForPost.
        /// </summary>
        public List<IO.Swagger.Model.ClientComment> GetClientComments()
        {
            return BaseDBInstance.RealmInstance.All<ClientComment>().ToList();
        }

        /// <summary>
        /// Looks the comment up by primary key; yields null when no comment with that id is stored.
        /// </summary>
        public IO.Swagger.Model.ClientComment GetClientComment(string commentId)
        {
            if (string.IsNullOrEmpty(commentId)) throw new ArgumentOutOfRangeException(nameof(commentId));
            return BaseDBInstance.RealmInstance.Find<ClientComment>(commentId);
        }

        /// <summary>
        /// Upserts each comment of one post in a single write, then raises the event once. Comments
        /// already stored for the post but absent from the list are left in place. An empty list
        /// writes nothing but still raises the success event.
        /// </summary>
        private async Task PersistClientCommentsAsync(List<ClientComment> comments, string postId)
        {
            if (string.IsNullOrEmpty(postId)) { throw new ArgumentOutOfRangeException(nameof(postId)); }
            if (comments == null) throw new ArgumentNullException(nameof(comments));

            try
            {
                await BaseDBInstance.RealmInstance.WriteAsync(_asyncRealm =>
                {
                    foreach (var _comment in comments)
                    {
                        _comment.PrepareForRealm();
                        // Add with update set to true replaces a stored object that has the same
                        // primary key instead of failing on a duplicate id.
                        _asyncRealm.Add(_comment, true);
                        Logger.Debug("[CommentService.PersistClientCommentsAsync] Stored comment: " + _comment.Id);
                        Logger.Trace("Comment data: " + _comment?.ToString());
                    }
                    _asyncRealm.Refresh();
                });
                // Raised only after WriteAsync has completed, so handlers that query the store see
                // the new rows.
                ClientCommentsRetrievedEvent?.InvokeSafely(this, new ClientCommentsRetrievedEventArgs(postId));
            }
            catch (Exception _exc)
            {
                Logger.Error("[CommentService.PersistClientCommentsAsync] Exception: " + _exc.Message, _exc);
                // On failure the event still fires, carrying the decoded error, so listeners
                // waiting for this post get an answer.
                ClientCommentsRetrievedEvent?.InvokeSafely(this, new ClientCommentsRetrievedEventArgs(postId,
                    decodeException(_exc)));
            }
        }

        /// <summary>
        /// Upserts a single comment and raises the event for its post. The post id is read before
        /// the write starts. ConfigureAwait(true) resumes on the captured context, so the event is
        /// raised there.
        /// </summary>
        public async Task PersistClientCommentAsync(ClientComment comment)
        {
            if (comment == null) { throw new ArgumentNullException(nameof(comment)); }
            string _postId = comment.PostId;

            try
            {
                await BaseDBInstance.RealmInstance.WriteAsync(_asyncRealm =>
                {
                    try
                    {
                        comment.PrepareForRealm();
                        _asyncRealm.Add(comment, true);
                        Logger.Debug("[CommentService.PersistClientCommentsAsync] Stored comment: " + comment.Id);
                        Logger.Trace("Comment data: " + comment?.ToString());
                        _asyncRealm.Refresh();
                    }
                    catch (Exception e)
                    {
                        Logger.Error("[CommentService.PersistClientComment] Exception in async transaction: " +
                                     e.Message, e);
                        // Rethrown after logging so the outer catch raises the event with the
                        // error instead of the success event.
                        throw;
                    }
                }).ConfigureAwait(true);
                ClientCommentsRetrievedEvent?.InvokeSafely(this, new ClientCommentsRetrievedEventArgs(_postId));
            }
            catch (Exception _exc)
            {
                Logger.Error("[CommentService.PersistClientCommentsAsync] Exception: " + _exc.Message, _exc);
                ClientCommentsRetrievedEvent?.InvokeSafely(this, new ClientCommentsRetrievedEventArgs(_postId,
                    decodeException(_exc)));
            }
        }

        /// <summary>
        /// Stores a comment from the server but keeps the locally stored Liked and LikeCount
        /// values, so a local like state is not overwritten by this data.
        /// </summary>
        public async Task PersistClientCommentUsingAlreadyStoredInformationAsync(ClientComment comment)
        {
            await PersistClientCommentWithoutSpecificFieldsAsync(comment, new string[] { "Liked", "LikeCount" }).ConfigureAwait(true);
        }

        /// <summary>
        /// Upserts a comment while copying the named fields from the stored row into the incoming
        /// object first. Only "Liked" and "LikeCount" are recognised; other names are ignored.
        /// Example: stored Liked=true and LikeCount=5, incoming Liked=false and LikeCount=4, stored
        /// result Liked=true and LikeCount=5 with all other fields from the incoming comment. With
        /// no stored row the comment is written as given.
        /// </summary>
        private async Task PersistClientCommentWithoutSpecificFieldsAsync(ClientComment comment, params string[] notUpdatedFields)
        {
            if (comment == null) { throw new ArgumentNullException(nameof(comment)); }
            string _postId = comment.PostId;

            try
            {
                await BaseDBInstance.RealmInstance.WriteAsync(_asyncRealm =>
                {
                    try
                    {
                        comment.PrepareForRealm();
                        // The stored row must be read before Add, because Add with update
                        // overwrites its values.
                        var _existingComment = _asyncRealm.Find<ClientComment>(comment.Id);
                        if ((_existingComment != null) && (notUpdatedFields != null) && notUpdatedFields.Length > 0)
                        {
                            foreach (var notUpdatedField in notUpdatedFields)
                            {
                                switch (notUpdatedField)
                                {
                                    case "Liked":
                                        comment.Liked = _existingComment.Liked;
                                        break;
                                    case "LikeCount":
                                        comment.LikeCount = _existingComment.LikeCount;
                                        break;
                                }
                            }
                        }
                        _asyncRealm.Add(comment, true);
                        Logger.Debug("[CommentService.PersistClientCommentWithoutSpecificFieldsAsync] Stored comment: " + comment.Id);
                        Logger.Trace("Comment data: " + comment?.ToString());
                        _asyncRealm.Refresh();
                    }
                    catch (Exception e)
                    {
                        Logger.Error("[CommentService.PersistClientCommentWithoutSpecificFieldsAsync] Exception in async transaction: " +
                                     e.Message, e);
                        throw;
                    }
                }).ConfigureAwait(true);
                ClientCommentsRetrievedEvent?.InvokeSafely(this, new ClientCommentsRetrievedEventArgs(_postId));
            }
            catch (Exception _exc)
            {
                Logger.Error("[CommentService.PersistClientCommentWithoutSpecificFieldsAsync] Exception: " + _exc.Message, _exc);
                ClientCommentsRetrievedEvent?.InvokeSafely(this, new ClientCommentsRetrievedEventArgs(_postId,
                    decodeException(_exc)));
            }
        }

        /// <summary>
        /// Adds the server comment and removes the placeholder with temporaryId inside the same
        /// write, so both changes are committed together. A null temporaryId or a placeholder that
        /// is not found leaves only the add.
        /// </summary>
        internal async Task ReplaceClientCommentAsync(ClientComment comment, string temporaryId)
        {
            if (comment == null) { throw new ArgumentNullException(nameof(comment)); }
            string _postId = comment.PostId;

            try
            {
                await BaseDBInstance.RealmInstance.WriteAsync(_asyncRealm =>
                {
                    try
                    {
                        comment.PrepareForRealm();
                        _asyncRealm.Add(comment, true);
                        Logger.Debug("[CommentService.ReplaceClientComment] Stored comment: " + comment.Id);
                        Logger.Trace("Comment data: " + comment?.ToString());
                        if (temporaryId != null)
                        {
                            var _temporaryId = _asyncRealm.Find<ClientComment>(temporaryId);
                            if (_temporaryId != null)
                            {
                                _asyncRealm.Remove(_temporaryId);
                                Logger.Debug("[CommentService.ReplaceClientComment] Replced temporary comment " + temporaryId + " with comment " + comment.Id);
                            }
                        }
                        _asyncRealm.Refresh();
                    }
                    catch (Exception e)
                    {
                        Logger.Error("[CommentService.ReplaceClientComment] Exception in async transaction: " +
                                     e.Message, e);
                        throw;
                    }
                });
                ClientCommentsRetrievedEvent?.InvokeSafely(this, new ClientCommentsRetrievedEventArgs(_postId));
            }
            catch (Exception _exc)
            {
                Logger.Error("[CommentService.ReplaceClientComment] Exception: " + _exc.Message, _exc);
                ClientCommentsRetrievedEvent?.InvokeSafely(this, new ClientCommentsRetrievedEventArgs(_postId,
                    decodeException(_exc)));
            }
        }

        #endregion Fetching

        #region Other

        /// <summary>
        /// Raises the success event for a post without writing anything, for callers that changed
        /// comment data by other means. Exceptions from handlers are logged here, not passed on.
        /// </summary>
        public void TriggerCommentsRetrievedEvent(string postId)
        {
            if (String.IsNullOrEmpty(postId)) { throw new ArgumentOutOfRangeException(nameof(postId)); }
            try
            {
                ClientCommentsRetrievedEvent?.InvokeSafely(this, new ClientCommentsRetrievedEventArgs(postId));
            }
            catch (Exception _exc)
            {
                Logger.Error("[CommentService.TriggerCommentsRetrievedEvent] Exception: " + _exc.Message, _exc);
            }
        }

        /// <summary>
        /// Removes every stored comment of every post in one write; failures are logged and not
        /// thrown.
        /// </summary>
        public void DeleteClientComments()
        {
            try
            {
                var _realmInstance = BaseDBInstance.RealmInstance;
                _realmInstance.Write(() =>
                {
                    _realmInstance.RemoveAll<ClientComment>();
                    _realmInstance.Refresh();
                });
                Logger.Debug("[CommentService.DeleteClientComments] Deleted ClientComments");
            }
            catch (Exception _exc)
            {
                Logger.Error("[CommentService.DeleteClientComments] Exception: " + _exc.Message, _exc);
            }
        }

        /// <summary>
        /// Removes the given comment in one write. It expects an object stored in this Realm, such
        /// as one from GetClientComment. Failures are logged, not thrown, and no event is raised.
        /// </summary>
        public void DeleteClientComment(ClientComment comment)
        {
            if (comment == null) { throw new ArgumentNullException(nameof(comment)); }

            try
            {
                var _realmInstance = BaseDBInstance.RealmInstance;
                _realmInstance.Write(() =>
                {
                    _realmInstance.Remove(comment);
                    _realmInstance.Refresh();
                });
                Logger.Debug("[CommentService.DeleteClientComment] Deleted ClientComment");
            }
            catch (Exception _exc)
            {
                Logger.Error("[CommentService.DeleteClientComment] Exception: " + _exc.Message, _exc);
            }
        }

        /// <summary>
        /// Does nothing when no comment with this id is stored.
        /// </summary>
        public void DeleteClientComment(string commentId)
        {
            if (String.IsNullOrEmpty(commentId)) { throw new ArgumentOutOfRangeException(nameof(commentId)); }

            var _comment = GetClientComment(commentId);
            if (_comment != null)
            {
                DeleteClientComment(_comment);
            }
        }

        /// <summary>
        /// Deletes stored comments that are neither in the keep list nor attached to a live local
        /// post. A comment is removed when its id is not listed and its PostId is null, its post
        /// lookup yields null, or that post has ToBeDeleted set. Example: comment C1 on post P1,
        /// not listed, and P1 not found, so the ?? true branch selects C1. All removals share one
        /// transaction, so an exception before Commit leaves nothing deleted; it is logged.
        /// </summary>
        public void RemoveUnreferencedClientComments(List<string> commentIdsNotToDelete)
        {
            using (PerformanceLogger.LogRegion(nameof(PostService) + "." + nameof(RemoveUnreferencedClientComments)))
            {
                try
                {
                    var _commentsToDelete = GetClientComments().Where(c => !commentIdsNotToDelete.Contains(c.Id)).Where(c => c.PostId == null || (PostService.Instance.GetClientPost(c.PostId)?.ToBeDeleted ?? true)).ToList();
                    Logger.Info(_commentsToDelete.Count().ToString() + " comments will be deleted, as they are not referenced anymore");

                    var _realm = BaseDBInstance.RealmInstance;

                    using (Transaction _transaction = _realm.BeginWrite())
                    {

                    foreach (var _comment in _commentsToDelete)
                    {
                        // The comment's images are removed before the comment, while its list can
                        // still be read; only images stored in this Realm are removed.
                        _comment.ImagesList?.ForEach(m =>
                        {
                            if ((m as Realms.RealmObject)?.IsManaged == true)
                            {
                                _realm.Remove(m);
                            }
                        });

                        // Objects that are not stored in the Realm are skipped, since there is
                        // nothing to remove.
                        if (_comment.IsManaged)
                        {
                            _realm.Remove(_comment);
                        }
                    }

                    _transaction.Commit();
                    }
                }
                catch (Exception e)
                {
                    Logger.Error("Exception while deleting old posts: " + e.Message, e);
                }
            }
        }

        #endregion Other

        #region Requests

        /// <summary>
        /// Sends a create request and stores the result: the comment inside the confirmation is
        /// upserted directly, and otherwise it is downloaded by CommentId. Returns null without
        /// sending when logged out; any failure becomes a DDRequestException.
        /// </summary>
        public async Task<ClientCommentCreateConfirmation> SendClientCommentCreateRequestAsync(
            ClientCommentCreateRequest request)
        {
            if (request == null) { throw new ArgumentNullException(nameof(request)); }

            if (!AuthManager.Instance.IsLoggedIn) { return null; }

            var _dfApi = new GrapevinecommenteventsApi();
            try
            {
                var _result = await _dfApi.OnCommentCreateRequestUsingPOSTAsyncWithHttpInfo(request);
                var _confirmation = _result.Data;
                if (_confirmation?.Comment == null)
                {
                    await FetchClientCommentAsync(_confirmation.CommentId);
                }
                else
                {
                    await PersistClientCommentAsync(_confirmation.Comment);
                }

                return _confirmation;
            }
            catch (Exception _exc)
            {
                Logger.Error("[CommentService.SendClientCommentImageReorderRequest] Exception: " + _exc.Message, _exc);
                throw new DDRequestException(decodeException(_exc));
            }
        }

        /// <summary>
        /// Like SendClientCommentCreateRequestAsync, but the stored comment replaces the
        /// placeholder with request.TemporaryId. A null TemporaryId gives a plain upsert. An empty
        /// one makes the fetch path throw, which ends as a DDRequestException.
        /// </summary>
        public async Task<ClientCommentCreateConfirmation>
            SendClientCommentCreateRequestWithReplacingTemporaryCommentAsync(ClientCommentCreateRequest request)
        {
            if (request == null) { throw new ArgumentNullException(nameof(request)); }

            if (!AuthManager.Instance.IsLoggedIn) { return null; }

            var _dfApi = new GrapevinecommenteventsApi();
            try
            {
                var _result = await _dfApi.OnCommentCreateRequestUsingPOSTAsyncWithHttpInfo(request);
                var _confirmation = _result.Data;
                if (_confirmation?.Comment == null)
                {
                    await FetchClientCommentAndReplaceTemporaryAsync(_confirmation.CommentId, request.TemporaryId);
                }
                else
                {
                    await ReplaceClientCommentAsync(_confirmation.Comment, request.TemporaryId);
                }

                return _confirmation;
            }
            catch (Exception _exc)
            {
                Logger.Error("[CommentService.SendClientCommentImageReorderRequest] Exception: " + _exc.Message, _exc);
                throw new DDRequestException(decodeException(_exc));
            }
        }

        /// <summary>
        /// Sends a change request and then stores the updated comment from the confirmation, or
        /// downloads it by CommentId when the confirmation has none.
        /// </summary>
        public async Task<ClientCommentChangeConfirmation> SendClientCommentChangeRequestAsync(
            ClientCommentChangeRequest request)
        {
            if (request == null) { throw new ArgumentNullException(nameof(request)); }

            if (!AuthManager.Instance.IsLoggedIn) { return null; }

            var _dfApi = new GrapevinecommenteventsApi();
            try
            {
                var _result = await _dfApi.OnCommentChangeRequestUsingPOSTAsyncWithHttpInfo(request);
                var _confirmation = _result.Data;
                if (_confirmation?.Comment == null)
                {
                    await FetchClientCommentAsync(_confirmation.CommentId);
                }
                else
                {
                    await PersistClientCommentAsync(_confirmation.Comment);
                }

                return _confirmation;
            }
            catch (Exception _exc)
            {
                Logger.Error("[CommentService.SendClientCommentImageReorderRequest] Exception: " + _exc.Message, _exc);
                throw new DDRequestException(decodeException(_exc));
            }
        }

        /// <summary>
        /// Only sends the delete request and returns its confirmation; the local row is not removed
        /// here.
        /// </summary>
        public async Task<ClientCommentDeleteConfirmation> SendClientCommentDeleteRequestAsync(
            ClientCommentDeleteRequest request)
        {
            if (request == null) { throw new ArgumentNullException(nameof(request)); }

            if (!AuthManager.Instance.IsLoggedIn) { return null; }

            var _dfApi = new GrapevinecommenteventsApi();
            try
            {
                var _result = await _dfApi.OnCommentDeleteRequestUsingPOSTAsyncWithHttpInfo(request);
                return _result.Data;
            }
            catch (Exception _exc)
            {
                Logger.Error("[CommentService.SendClientCommentImageReorderRequest] Exception: " + _exc.Message, _exc);
                throw new DDRequestException(decodeException(_exc));
            }
        }

        /// <summary>
        /// After the server accepts the request, the local post is deleted through PostService. A
        /// failing request skips that step and throws DDRequestException.
        /// </summary>
        public async Task SendClientCommentDeleteAllFromPostRequestAsync(ClientCommentDeleteAllForPostRequest request)
        {
            if (request == null) { throw new ArgumentNullException(nameof(request)); }

            if (!AuthManager.Instance.IsLoggedIn) { return; }

            var _dfApi = new GrapevinecommenteventsApi();
            try
            {
                await _dfApi.OnCommentDeleteAllForPostRequestUsingPOSTAsyncWithHttpInfo(request);
                PostService.Instance.DeleteClientPost(request.PostId, true);
            }
            catch (Exception _exc)
            {
                Logger.Error("[CommentService.SendClientCommentDeleteAllFromPostRequestAsync] Exception: " + _exc.Message, _exc);
                throw new DDRequestException(decodeException(_exc));
            }
        }

        /// <summary>
        /// After flagging, the comment is downloaded again so the stored copy reflects the server
        /// state after the flag.
        /// </summary>
        public async Task FlagCommentAsync(string commentId, string description)
        {
            if (String.IsNullOrEmpty(commentId)) { throw new ArgumentOutOfRangeException(nameof(commentId)); }

            if (!AuthManager.Instance.IsLoggedIn) { return; }

            var _dfApi = new FilterFlagBlockGrapevineEventsApi();
            try
            {
                await _dfApi.CommentFlagRequestUsingPOSTWithHttpInfoAsync(
                    new ClientCommentFlagRequest(description, commentId));
                await FetchClientCommentAsync(commentId);
            }
            catch (Exception _exc)
            {
                Logger.Error("[CommentService.FlagComment] Exception: " + _exc.Message, _exc);
                throw new DDRequestException(decodeException(_exc));
            }
        }

        /// <summary>
        /// Sends a like and stores the returned comment, or downloads it by request.CommentId when
        /// none is returned. This uses the full upsert, so the server's Liked and LikeCount replace
        /// any values set by SetLocalClientCommentLikedAsync.
        /// </summary>
        internal async Task<ClientLikeCommentConfirmation> SendClientLikeCommentRequestAsync(ClientLikeCommentRequest request)
        {
            if (request == null) { throw new ArgumentNullException(nameof(request)); }

            if (!AuthManager.Instance.IsLoggedIn) { return null; }

            var _dfApi = new GrapevineCommentLikeEventsApi();
            try
            {
                var _response = await _dfApi.OnLikeCommentRequestUsingPOSTAsyncWithHttpInfo(request).ConfigureAwait(true);
                var _confirmation = _response?.Data;
                if (_confirmation?.Comment != null)
                {
                    await PersistClientCommentAsync(_confirmation.Comment).ConfigureAwait(true);
                }
                else
                {
                    await FetchClientCommentAsync(request.CommentId).ConfigureAwait(true);
                }

                return _confirmation;
            }
            catch (Exception _exc)
            {
                Logger.Error("[CommentService.SendClientLikeCommentRequestAsync] Exception: " + _exc.Message, _exc);
                throw new DDRequestException(decodeException(_exc));
            }
        }

        /// <summary>
        /// Counterpart of SendClientLikeCommentRequestAsync for unlike, with the same store or
        /// download choice.
        /// </summary>
        internal async Task<ClientUnlikeCommentConfirmation> SendClientUnlikeCommentRequestAsync(ClientUnlikeCommentRequest request)
        {
            if (request == null) { throw new ArgumentNullException(nameof(request)); }

            if (!AuthManager.Instance.IsLoggedIn) { return null; }

            var _dfApi = new GrapevineCommentLikeEventsApi();
            try
            {
                var _response = await _dfApi.OnUnlikeCommentRequestUsingPOSTAsyncWithHttpInfo(request).ConfigureAwait(true);
                var _confirmation = _response?.Data;
                if (_confirmation?.Comment != null)
                {
                    await PersistClientCommentAsync(_confirmation.Comment).ConfigureAwait(true);
                }
                else
                {
                    await FetchClientCommentAsync(request.CommentId).ConfigureAwait(true);
                }

                return _confirmation;
            }
            catch (Exception _exc)
            {
                Logger.Error("[CommentService.SendClientUnlikeCommentRequestAsync] Exception: " + _exc.Message, _exc);
                throw new DDRequestException(decodeException(_exc));
            }
        }

        /// <summary>
        /// Changes the like state of a stored comment locally, without a server call. The comment
        /// must already be stored; otherwise the lookup yields null and the write throws to the
        /// caller.
        /// </summary>
        internal async Task SetLocalClientCommentLikedAsync(string commentId, bool liked)
        {
            string _postId = null;
            await BaseDBInstance.RealmInstance.WriteAsync(_asyncRealm =>
             {
                 var _comment = _asyncRealm.Find<ClientComment>(commentId);
                 _comment.Liked = liked;
                 // The count moves by one and is kept at zero or above. Example: LikeCount 3 with
                 // liked=true gives 4; a null count with liked=false gives max(-1, 0) = 0.
                 _comment.LikeCount = Math.Max((_comment.LikeCount ?? 0) + (liked ? 1 : -1), 0);
                 _postId = _comment.PostId;
                 _asyncRealm.Add(_comment, true);
             }).ConfigureAwait(true);

            // The event needs a non-empty post id, so it is raised only when the comment has one.
            if (_postId != null)
            {
                ClientCommentsRetrievedEvent?.InvokeSafely(this, new ClientCommentsRetrievedEventArgs(_postId));
            }
        }

        #endregion Requests
    }
}
