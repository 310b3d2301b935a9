using DorfFunkShared.Services.Chat.Model;
using DorfFunkShared.Shared.UI.Common;
using RENLAVO.PlatformComponents.Service.Person.Model;
using de.bravavex.vellania.dd.SharedComponents.FeatureManagement;
using de.bravavex.vellania.dd.BaseComponents;

namespace DorfFunkShared.UI.Chat
{
    /// <summary>
    /// Holds the open chat, along with the visibility, opacity and icon state derived from it, for
    /// the chat page bindings.
    /// </summary>
    public class ChatPageViewModel : RefreshableViewModelBase
    {
        /// <summary>
        /// Opacity of a half transparent element.
        /// </summary>
        private const double HALF_TRANSPARENT = 0.5;
        /// <summary>
        /// Opacity of a fully visible element.
        /// </summary>
        private const double NOT_TRANSPARENT = 1;

        /// <summary>
        /// Visibility of more button, depending on chatMenu featureFlag
        /// </summary>
        public bool MoreButtonEnabled { get { return FeatureManager.IsFeatureEnabled("DorfFunkFeatures.ChatMenu"); } }
        /// <summary>
        /// Visibility of the sendmessage add button
        /// </summary>
        public bool SendMessageAddButtonEnabled { get { return FeatureManager.IsFeatureEnabled("DorfFunkFeatures.ChatImages"); } }

        /// <summary>
        /// the currently open chat
        /// </summary>
        public ChatModel Chat
        {
            get { return _chat; }
            set
            {
                _chat = value;
                OnPropertyChanged(nameof(Chat));
                // These getters all read Chat, so they must be raised on every assignment or the
                // bound views keep stale values.
                OnPropertyChanged(nameof(MoreButtonOpacity));
                OnPropertyChanged(nameof(IsBlockedPlaceholderVisible));
                OnPropertyChanged(nameof(IsEmptyStatePlaceholderVisible));
                OnPropertyChanged(nameof(IsMessageListVisible));
                // Assigning null clears the partner and, through its setter, PartnerPerson as
                // well.
                PartnerParticipant = _chat?.GetPartnerParticipant();
            }
        }
        private ChatModel _chat = default;

        public ParticipantModel PartnerParticipant
        {
            get { return _parternParticipant; }
            private set
            {
                _parternParticipant = value;
                OnPropertyChanged(nameof(PartnerParticipant));

                // Keeps PartnerPerson in step with the participant. A null participant also yields
                // null here.
                PartnerPerson = _parternParticipant?.PersonReference;
            }
        }

        private ParticipantModel _parternParticipant = default;

        public PersonReferenceModel PartnerPerson
        {
            get { return _partnerPerson; }
            set
            {
                _partnerPerson = value;
                OnPropertyChanged(nameof(PartnerPerson));
            }
        }

        private PersonReferenceModel _partnerPerson;

        /// <summary>
        /// Whether the chat is blocked, hence the blocking placeholder is visible
        /// </summary>
        public bool IsBlockedPlaceholderVisible => Chat?.IsBlocked ?? false;

        /// <summary>
        /// Whether the chat is empty, hence the empty state placeholder is visible and the list of messages is not
        /// </summary>
        public bool IsEmptyStatePlaceholderVisible
        {
            get
            {
                // Blocked wins: with a blocked chat only the blocking placeholder shows, even if
                // the chat has no messages.
                return _isEmptyStatePlaceholderVisible && !IsBlockedPlaceholderVisible;
            }
            set
            {
                _isEmptyStatePlaceholderVisible = value;
                OnPropertyChanged(nameof(IsEmptyStatePlaceholderVisible));
                OnPropertyChanged(nameof(IsMessageListVisible));
            }
        }
        /// <summary>
        /// Starts true, so the empty placeholder shows until it is set to false.
        /// </summary>
        private bool _isEmptyStatePlaceholderVisible = true;

        /// <summary>
        /// Depends only on the blocked state, so the list stays visible while the empty placeholder
        /// is shown.
        /// </summary>
        public bool IsMessageListVisible => !IsBlockedPlaceholderVisible;

        /// <summary>
        /// the opacity of the more button. 50% for undefined chat, 100% for a chat
        /// </summary>
        public double MoreButtonOpacity => Chat == null ? HALF_TRANSPARENT : NOT_TRANSPARENT;

        private bool _isSendEnabled;
        /// <summary>
        /// interaction is enabled for the chat window
        /// </summary>
        public bool IsSendEnabled
        {
            get { return _isSendEnabled; }
            set
            {
                _isSendEnabled = value;
                OnPropertyChanged(nameof(IsSendEnabled));
                // SendImage is computed from IsSendEnabled and needs its own notification for the
                // icon to swap.
                OnPropertyChanged(nameof(SendImage));
            }
        }
        public BatchObservableCollection<ChatMessage> Messages { get; } = new BatchObservableCollection<ChatMessage>();

        /// <summary>
        /// the Image changes depending on the enabling of the send message entry
        /// </summary>
        public string SendImage
        {
            get
            {
                if (IsSendEnabled)
                {
                    return "iconSendComment.png";
                }
                return "ic_sendmessage_go_disabled.png";
            }
        }

        public ChatPageViewModel()
        {
        }
    }
}
