/*
 * Broadcasts requests to open posts, chats, conveniences, organizations or post search through the
 * Xamarin.Forms MessagingCenter, with one shared instance as sender. Each request goes out under
 * its own message name constant, so subscribers must match that name, this sender type and the
 * argument type to receive it.
 */
using DorfFunkShared.Services.Convenience.Model;
using DorfFunkShared.Services.Organization.Model;
using Xamarin.Forms;

namespace DorfFunkShared.Shared.UI.PostDetail
{
    public class PostDetailNavigationMessagingCenterManager
    {
        static PostDetailNavigationMessagingCenterManager _instance;

        /// <summary>
        /// nameof makes each message name equal to its constant's identifier, e.g.
        /// "OpenPostDetails".
        /// </summary>
        public const string OpenPostDetails = nameof(OpenPostDetails);

        public const string OpenChatById = nameof(OpenChatById);
        public const string OpenChatForPost = nameof(OpenChatForPost);
        public const string OpenChatForComment = nameof(OpenChatForComment);

        public const string OpenConvenience = nameof(OpenConvenience);

        public const string OpenOrganization = nameof(OpenOrganization);

        public const string OpenPostSearch = nameof(OpenPostSearch);

        /// <summary>
        /// Created on first access and reused afterwards, so all messages share one sender.
        /// </summary>
        public static PostDetailNavigationMessagingCenterManager Instance => _instance ?? (_instance = new PostDetailNavigationMessagingCenterManager());

        /// <summary>
        /// Private so that Instance is the only way to obtain a sender.
        /// </summary>
        PostDetailNavigationMessagingCenterManager()
        {
        }

        public void SendOpenPostDetailMessage(string postId)
        {
            MessagingCenter.Send(this, OpenPostDetails, postId);
        }

        public void SendOpenChatByIdMessage(string chatId)
        {
            MessagingCenter.Send(this, OpenChatById, chatId);
        }

        public void SendOpenChatForPostMessage(string postId)
        {
            MessagingCenter.Send(this, OpenChatForPost, postId);
        }

        public void SendOpenChatForCommentMessage(string commentId)
        {
            MessagingCenter.Send(this, OpenChatForComment, commentId);
        }

        public void SendOpenConvenienceMessage(ConvenienceModel convenienceModel)
        {
            MessagingCenter.Send(this, OpenConvenience, convenienceModel);
        }

        public void SendOpenOrganizationMessage(OrganizationModel organizationModel)
        {
            MessagingCenter.Send(this, OpenOrganization, organizationModel);
        }

        public void SendOpenPostSearchMessage()
        {
            // Sent without an argument, so only subscriptions registered without an argument type
            // receive it.
            MessagingCenter.Send(this, OpenPostSearch);
        }
    }
}
