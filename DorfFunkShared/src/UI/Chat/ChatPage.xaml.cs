/*
 * Shows the message history of one chat with one partner and lets the user send to it, flag the
 * partner, or block and unblock them. The page opens either for a known chat id or from a post or
 * comment, and in the second case the chat may not exist until the first message is sent.
 * OnAppearing subscribes to the chat service events, resolves the chat or the partner person, and
 * loads messages on a background task. Loading turns the messages into a flat list with date rows
 * and a read marker, then syncs it into the view model's collection on the main thread under a
 * one-slot semaphore. Chat and message change events rebuild that list the same way until
 * OnDisappearing unsubscribes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using RENLAVO.Xam.BaseUI.CustomContentPages;
using RENLAVO.PlatformComponents.Service;
using RENLAVO.PlatformComponents.Service.Base;
using RENLAVO.PlatformComponents.Service.Base.Util;
using DorfFunkShared.Services.Chat;
using DorfFunkShared.Services.Chat.Model;
using DorfFunkShared.Shared;
using DorfFunkShared.Shared.UI;
using DorfFunkShared.Shared.UI.PostDetail;
using DorfFunkShared.Shared.UI.Common;
using de.bravavex.vellania.dd.BaseComponents;
using RENLAVO.PlatformComponents.Service.Person;
using RENLAVO.PlatformComponents.Service.Person.Model;
using de.bravavex.vellania.dd.SharedUI;
using IO.Swagger.Model;

using DorfFunkShared.Services;

using Plugin.Connectivity;
using RENLAVO.PlatformComponents.Settings;
using DorfFunkShared.Shared.UI.FlagContent;
using RENLAVO.Xam.BaseUI.Extension;

namespace DorfFunkShared.UI.Chat
{
    // Learn more about making custom code visible in the Xamarin.Forms previewer
    // by visiting https://aka.ms/xamarinforms-previewer
    public sealed partial class ChatPage : KeyboardAwareContentPage
    {
        /// <summary>
        /// Binding context of the page; Chat, PartnerPerson, Messages, the refresh state and the
        /// send and placeholder flags are read and written through it from both background and main
        /// threads.
        /// </summary>
        private readonly ChatPageViewModel _viewModel = new ChatPageViewModel();

        /// <summary>
        /// One slot, so list fills started by OnAppearing and by the change events run one at a
        /// time and never interleave their SyncFrom calls on the Messages collection.
        /// </summary>
        private readonly SemaphoreSlim _chatListLock = new SemaphoreSlim(1, 1);

        /// <summary>
        /// Static, so it is shared by every ChatPage instance: the id of a message to scroll to
        /// once. ScrollToStartupOrLastMessage clears it only when that message is found, so an id
        /// not yet loaded survives until a later fill.
        /// </summary>
        public static string StartupDetailItem;

        /// <summary>
        /// Null for pages opened from a post or comment until OnChatsChanged learns the id of a
        /// newly created chat.
        /// </summary>
        public string ChatId { get; private set; }
        public string PostId { get; }
        public string CommentId { get; }

        /// <summary>
        /// True only when PartnerPerson is non-null and not deleted; a null PartnerPerson gives
        /// null, which is not equal to false.
        /// </summary>
        private bool HasPartner => _viewModel.PartnerPerson?.IsDeleted == false;

        /// <summary>
        /// Text made only of whitespace still counts as sendable, because only null and empty are
        /// rejected.
        /// </summary>
        private bool CanSend(string text) => HasPartner && !string.IsNullOrEmpty(text);

        private readonly IChatService _chatService;
        /// <summary>
        /// Zero means the next message is the first one from this page, which makes
        /// SendMessageAsync use the post or comment variant of the service call.
        /// </summary>
        private int _messagesSendCount = 0;

        /// <summary>
        /// The labels double as identifiers: MoreButton_Tapped compares the string returned by the
        /// action sheet against these constants.
        /// </summary>
        private const string ActionFlag = "Melden";
        private const string ActionBlock = "Funker*in blockieren";
        private const string ActionUnblock = "Nicht mehr blockieren";
        private const string ActionCancel = "Abbrechen";
        private const string ActionOk = "OK";

        /// <summary>
        /// Exactly one of postId and commentId must be non-empty. With both empty or both set the
        /// constructor throws after the component is already initialized. ChatId stays null on this
        /// path.
        /// </summary>
        private ChatPage(string postId, string commentId)
        {
            InitializeComponent();
            _chatService = IoC.Resolve<IChatService>(true);

            if (String.IsNullOrEmpty(postId) && String.IsNullOrEmpty(commentId))
            {
                throw new ArgumentException($"At least postId or commentId must not be empty");
            }

            if (!String.IsNullOrEmpty(postId) && !String.IsNullOrEmpty(commentId))
            {
                throw new ArgumentException($"Only postId or commentId can be set");
            }

            PostId = postId;
            CommentId = commentId;

            InitializeChatPage();
        }
        /// <summary>
        /// A null post passes null, so the private constructor throws because both ids are empty.
        /// </summary>
        public ChatPage(ClientPost post) : this(post?.ID, null)
        { }

        public ChatPage(ClientComment comment) : this(null, comment?.Id)
        { }

        /// <summary>
        /// Used when the chat is already known, for example from a notification; an empty id
        /// throws.
        /// </summary>
        public ChatPage(string chatId)
        {
            InitializeComponent();
            _chatService = IoC.Resolve<IChatService>(true);

            if (String.IsNullOrEmpty(chatId))
            {
                throw new ArgumentException($"{nameof(chatId)} is empty");
            }

            ChatId = chatId;

            InitializeChatPage();
        }

        /// <summary>
        /// Shared by both construction paths, so it runs after the ids are set.
        /// </summary>
        private void InitializeChatPage()
        {
            NavigationPage.SetHasNavigationBar(this, false);
            // The banner over the post or comment the chat started on, and the date lines between
            // the messages, take their own cells.
            var templates = (ChatMessageTemplateSelector)Resources["MessageTemplateSelector"];
            // Banner and system messages share one template instance through the chained
            // assignment.
            templates.BannerTemplate = templates.SystemTemplate = CreateBannerTemplate();
            templates.DateTemplate = LoadDataTemplate();
            BindingContext = _viewModel;
            // The message name embeds ChatId as it is now, which is null for pages opened from a
            // post or comment; a ChatId assigned later does not change this subscription.
            MessagingCenter.Subscribe<NavigationMessagingCenterManager, string>
                (this, $"showDetailItem_{ChatId}", (_, messageId) =>
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        // Storing the id as well lets a later fill scroll to the message if it is
                        // not in the list yet, since ScrollToMessage does nothing for unknown ids.
                        StartupDetailItem = messageId;
                        ScrollToMessage(messageId);
                    });
                });
        }

        /// <summary>
        /// Resolves the chat only while the view model has none. It tries the chat id, then the
        /// post, then the comment, and falls back to a chat with the creator of that post or
        /// comment. When still no chat exists, it resolves the partner person so the page can work
        /// before a chat is created.
        /// </summary>
        private async Task LoadViewModelDataAsync()
        {
            var chat = _viewModel.Chat;
            string partnerId = null;
            if (chat == null)
            {
                if (ChatId != null)
                {
                    // navigated by notification click
                    chat = await _chatService.GetChatAsync(ChatId).ConfigureAwait(false);
                }
                else if (PostId != null)
                {
                    // navigated from a post
                    chat      = await _chatService.GetChatForPostAsync(PostId).ConfigureAwait(false);

                    // In case there is no chat yet, we need to get the partner from the post:
                    if (chat == null)
                    {
                        var post = PostService.Instance.GetClientPost(PostId);
                        partnerId = post.Creator.Id;
                    }
                }
                else if (CommentId != null)
                {
                    // navigate from a comment
                    chat      = await _chatService.GetChatForCommentAsync(CommentId).ConfigureAwait(false);

                    // In case there is no chat yet, we need to get the partner from the comments:
                    if (chat == null)
                    {
                        var comment = CommentService.Instance.GetClientComment(CommentId);
                        partnerId = comment.Creator.Id;
                    }
                }
            }

            // Also reached when a lookup by ChatId returned nothing; partnerId is still null then
            // and is passed as is.
            if (chat == null)
            {
                chat = await _chatService.GetChatForPersonAsync(partnerId).ConfigureAwait(false);
            }

            _viewModel.Chat = chat;

            // If we did not get a chat now, we need to resolve the partner person:
            if (chat == null)
            {
                // Without a chat, the partner comes from the post or comment creator id, so
                // HasPartner and the header work before the first message.
                var personService = IoC.Resolve<IPersonService>(true);
                _viewModel.PartnerPerson = personService.GetPersonReference(partnerId);
            }
        }

        /// <summary>
        /// Events are subscribed before loading, so changes that arrive during the load are not
        /// lost. The Batch refresh spans the whole sequence and Load spans only the local fill.
        /// Because of the ConfigureAwait(false) calls, the code after the first await may run off
        /// the UI thread, which is why the UI updates below are marshalled.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();

            _chatService.OnError             += OnChatServiceError;
            _chatService.OnChatsChanged      += OnChatsChanged;
            _chatService.OnMessagesChanged   += OnMessagesChanged;

            await _viewModel.RefreshState.BeginRefreshAsync(RefreshType.Batch).ConfigureAwait(false);
            await _viewModel.RefreshState.BeginRefreshAsync(RefreshType.Load).ConfigureAwait(false);
            // Started before the chat lookup, so the list fill waits at least the push animation
            // duration, counted from here, even when loading finishes sooner.
            var delayTask = Task.Delay(XamarinInfo.PagePushAnimationDuration).ConfigureAwait(false);
            await LoadViewModelDataAsync().ConfigureAwait(false);

            var messagesLoadTask = LoadChatMessagesAsync().ConfigureAwait(false);
            await delayTask;
            List<ChatMessage> chatList = await messagesLoadTask;
            await FillChatListAsync(chatList).ConfigureAwait(false);

            await _viewModel.RefreshState.EndRefreshAsync(RefreshType.Load).ConfigureAwait(false);

            // Runs after the cached messages are already shown; it only asks the server when a
            // chat exists and the device is online.
            await RefreshChatDataAsync().ConfigureAwait(false);
            await _viewModel.RefreshState.EndRefreshAsync(RefreshType.Batch).ConfigureAwait(false);

            // A null chat gives null, and null > 0 is false, so no read call is made without a
            // chat.
            if (_viewModel.Chat?.UnreadMessageCount > 0)
            {
                await _chatService.SetChatReadAsync(_viewModel.Chat.Id).ConfigureAwait(true);
            }

            Device.BeginInvokeOnMainThread(() =>
            {
                _viewModel.IsSendEnabled        = CanSend(Editor.Text);
            });

            // With no usable partner the editor is disabled and its placeholder explains why,
            // while CanSend already keeps sending off.
            if (!HasPartner)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    Editor.Placeholder = "Nicht möglich, Nutzer gelöscht";
                    Editor.IsEnabled   = false;
                });
            }
        }

        /// <summary>
        /// OnAppearing subscribes again on every appearance, so these removals keep each handler
        /// from running several times after the page is revisited.
        /// </summary>
        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            _chatService.OnChatsChanged    -= OnChatsChanged;
            _chatService.OnMessagesChanged -= OnMessagesChanged;
            _chatService.OnError           -= OnChatServiceError;
        }

        /// <summary>
        /// Handles three cases in order: the current chat was deleted, a chat was created while
        /// this page had none, or the current chat was updated. Any other change set is ignored.
        /// </summary>
        private async void OnChatsChanged(object sender, ChatsChangedEventArgs e)
        {
            ChatModel originalChat = _viewModel.Chat;
            if (e.ChangeSet.WasDeleted(originalChat))
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    // Pops only when the stack holds any page; the returned task is not awaited.
                    if (Navigation.NavigationStack.Count > 0)
                    {
                        Navigation.PopToRootAsync().ConfigureAwait(false);
                    }
                });
            }
            else if (originalChat == null && e.ChangeSet.HasCreated)
            {
                // That means that the current chat is null, i.e. it was not queried by the chat service yet when this
                // chat page was opened and assigned. So we need to update the chat now and the chat id. We will also
                // populate the chat list again. Otherwise the messages that were presented up to now might not be the
                // entire chat. 
                await LoadViewModelDataAsync().ConfigureAwait(false);
                ChatModel createdChat = _viewModel.Chat;
                if (createdChat != null)
                {
                    // From here on the page refers to the created chat by id, for example as the
                    // fallback in SendMessageAsync.
                    ChatId = createdChat.Id;
                    await PopulateChatListAsync().ConfigureAwait(false);
                }
            }
            else if (originalChat != null && e.ChangeSet.TryGetUpdated(originalChat, out var updatedChat))
            {
                // If the chat was updated, we need to update the chat state and might need to repopulate the chat list
                // if the partners read timestamp has changed. An easier way to check if we need to refresh the chat
                // list. Another possibility would be to store if the we need to repopulate. We just can't catch the
                // case that the messages and the chats event are produced concurrently and the message is processed
                // before the chats event, which would make the last message in the list "read" from the last request.
                _viewModel.Chat = updatedChat;
                // While a chat is blocked, OnMessagesChanged does not mark new messages read, so
                // unblocking marks the chat read once.
                if (originalChat.IsBlocked && !updatedChat.IsBlocked)
                {
                    await _chatService.SetChatReadAsync(updatedChat.Id).ConfigureAwait(false);
                }

                // The "Gelesen" marker depends on the partner's read timestamp, and blocking
                // changes whether the list is filled, so either change triggers a rebuild.
                if (originalChat.IsBlocked != updatedChat.IsBlocked || HasPartnerReadTimestampChanged(originalChat, updatedChat))
                {
                    await PopulateChatListAsync().ConfigureAwait(false);
                }
            }
        }

        /// <summary>
        /// Example: null and a value gives true, both null gives false, and two values compare by
        /// equality, so an unchanged timestamp gives false.
        /// </summary>
        private static bool HasPartnerReadTimestampChanged(ChatModel originalChat, ChatModel updatedChat)
        {
            DateTime? openReadTimestamp = originalChat.GetPartnerParticipant().ReadTimestamp;
            DateTime? updatedReadTimestamp = updatedChat.GetPartnerParticipant().ReadTimestamp;
            if (openReadTimestamp.HasValue != updatedReadTimestamp.HasValue)
            {
                return true;
            }

            if (!openReadTimestamp.HasValue)
            {
                return false;
            }

            return openReadTimestamp.Value != updatedReadTimestamp.Value;
        }

        /// <summary>
        /// Reacts only to created messages in the chat shown here while it is not blocked. Updates,
        /// deletions and messages for other chats are ignored. When it reacts, it rebuilds the list
        /// first and then marks the chat read.
        /// </summary>
        private async void OnMessagesChanged(object sender, MessagesChangedEventArgs e)
        {
            var chat            = _viewModel.Chat;
            var putativeNewChat = (chat != null) && (e.ChatId == chat.Id);
            var shouldUpdate    = putativeNewChat && (e.ChangeSet.HasCreated && !chat.IsBlocked);

            if (shouldUpdate)
            {
                await PopulateChatListAsync().ConfigureAwait(false);
                await _chatService.SetChatReadAsync(e.ChatId).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Does nothing when no message has that id; without an explicit position it scrolls the
        /// message to the end of the view.
        /// </summary>
        private void ScrollToMessage(string messageId, bool animated = false, ScrollToPosition? position = null)
        {
            var chatMessage = _viewModel.Messages.FirstOrDefault(m => m?.Id?.Equals(messageId) ?? false);
            if (chatMessage != null)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    MessagesListView.ScrollTo(chatMessage,
                        position ?? ScrollToPosition.End, animated);
                });
            }
        }

        /// <summary>
        /// Scrolls only when the list is already at the bottom, so a resize from the keyboard or a
        /// growing editor does not move a user who is reading older messages.
        /// </summary>
        private void ScrollMessagesListView()
        {
            if (_viewModel.Messages.Count > 0 && MessagesListView.IsAtBottom)
            {
                ScrollToMessage(_viewModel.Messages.Last().Id);
            }
        }

        /// <summary>
        /// A pending startup message takes precedence and is consumed once found; otherwise the
        /// last message is scrolled to the center.
        /// </summary>
        private void ScrollToStartupOrLastMessage()
        {
            if (_viewModel.Messages.Count > 0)
            {
                if (StartupDetailItem != null)
                {
                    var chatMessage = _viewModel.Messages.FirstOrDefault(m => m?.Id?.Equals(StartupDetailItem) ?? false);
                    if (chatMessage != null)
                    {
                        StartupDetailItem = null;
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            MessagesListView.ScrollTo(chatMessage, ScrollToPosition.End, false);
                        });
                        return;
                    }
                }

                ScrollToMessage(_viewModel.Messages.Last().Id, false, ScrollToPosition.Center);
            }
        }
        
        /// <summary>
        /// Example: a message from today gives "Heute" and one from yesterday gives "Gestern". One
        /// from two to six days back gives the weekday. One from seven or more days back in the
        /// current year gives the short string, the day and the month, and older years also add the
        /// year. A future date gives an empty string, which makes the caller add no date row.
        /// </summary>
        private static string GetDateText(DateTime newSentTime)
        {
            string newHeadingIntervalText = "";
            if (newSentTime.Date > DateTime.Today)
            {
                Logger.Trace("The sentTime of a chat message is greater than today. We have a message from the future!!!");
            }
            else if (newSentTime.Date == DateTime.Today)
            {
                newHeadingIntervalText = "Heute";
            }
            else if (newSentTime.Date == DateTime.Today.AddDays(-1))
            {
                newHeadingIntervalText = "Gestern";
            }
            else if (newSentTime.Date >= DateTime.Today.AddDays(-6))
            {
                newHeadingIntervalText = DateTimeUtils.GetLongLowerCaseWeekDayString(newSentTime);
            }
            else if (newSentTime.Year == DateTime.Today.Year)
            {
                newHeadingIntervalText = DateTimeUtils.getLocalizedShortString(newSentTime) + ". "
                                                            + newSentTime.Day + ". " + DateTimeUtils.GetShortLowerCaseMonthString(newSentTime);
            }
            else
            {
                newHeadingIntervalText = DateTimeUtils.getLocalizedShortString(newSentTime) + ". " 
                                                            + newSentTime.Day + ". " + DateTimeUtils.GetShortLowerCaseMonthString(newSentTime)
                                                            + " " + newSentTime.Year;
            }
            return newHeadingIntervalText;
        }

        /// <summary>
        /// Runs on the thread pool and returns a new list every call, so the fill step can sync
        /// from it without touching the view model collection here. Without a chat it returns an
        /// empty list.
        /// </summary>
        private Task<List<ChatMessage>> LoadChatMessagesAsync()
        {
            return Task.Run(async () =>
            {
                var chatList = new List<ChatMessage>();
                if (_viewModel.Chat == null)
                {
                    return chatList;
                }

                var partnerParticipant = _viewModel.PartnerParticipant;

                var messages       = await _chatService.GetMessagesAsync(_viewModel.Chat.Id).ConfigureAwait(false);
                // Starts at the date of DateTime.MinValue, so the first message with a timestamp
                // always gets a date row.
                var lastSentTime   = default(DateTime).Date;
                ChatMessage lastReadMessage = null;
                foreach (var message in messages)
                {
                    try
                    {
                        var chatMessage = new ChatMessage(message);
                        // Invisible messages are skipped before the date check, so they never
                        // create a date row.
                        if (!chatMessage.IsVisible)
                        {
                            continue;
                        }

                        if (message.SentTimestamp.HasValue)
                        {
                            var sentTime = message.SentTimestamp.Value.Date;
                            // Both values are midnight dates, so this is true only when the
                            // message falls on a later day. Example: messages at 23:50 and 00:10
                            // the next day differ by one day and get a new date row, while a
                            // message on an earlier day than the previous one gets none.
                            if (sentTime.Subtract(lastSentTime).TotalDays > 0)
                            {
                                var newText = GetDateText(sentTime);

                                if (newText != "")
                                {
                                    chatList.Add(new ChatMessage(newText, MessageType.DATE));
                                }
                            }

                            lastSentTime = sentTime;
                        }

                        // Only the user's own messages can carry the read marker; each one sent at
                        // or before the partner's read time replaces the previous candidate, so
                        // the last such one in iteration order wins.
                        if (message.SenderId?.Equals(PlatformComponentsSettings.PersonId) ?? false)
                        {
                            var sentTime = message.SentTimestamp;
                            var readTime = partnerParticipant?.ReadTimestamp;

                            if ((sentTime.HasValue && readTime.HasValue) && sentTime <= readTime)
                            {
                                lastReadMessage = chatMessage;
                            }
                        }
                        chatList.Add(chatMessage);
                    }
                    catch (Exception ex)
                    {
                        // One message that fails to convert is logged and left out, and the rest
                        // of the list is still built.
                        Logger.Error($"Could not display chat message due to exception: {ex.Message}", ex);
                    }
                }

                if (lastReadMessage != null)
                {
                    lastReadMessage.ReadText = "Gelesen";
                    lastReadMessage.IsReadTextVisible = true;
                }

                // Uses the count returned by the service, invisible messages included, not the
                // number of rows built.
                _viewModel.IsEmptyStatePlaceholderVisible = messages.Count == 0;

                return chatList;
            });
        }

        /// <summary>
        /// Returns before taking the lock when the chat is blocked, so a blocked chat keeps
        /// whatever list it already shows.
        /// </summary>
        private async Task FillChatListAsync(List<ChatMessage> chatList)
        {
            // No need to sync messages if we are blocked from the chat.
            if (_viewModel.Chat?.IsBlocked ?? false)
            {
                return;
            }

            await _chatListLock.WaitAsync().ConfigureAwait(false);

            Logger.Debug("Starting update of message list");
            try
            {
                // Sync and scroll run together on the main thread while the lock is held, so the
                // scroll sees the synced collection.
                await Device.InvokeOnMainThreadAsync(() =>
                {
                    _viewModel.Messages.SyncFrom(chatList,
                        HasChatMessageChanged);
                    ScrollToStartupOrLastMessage();
                }).ConfigureAwait(false);
            }
            finally
            {
                _chatListLock.Release();
                Logger.Debug("Finished update of message list");
            }
        }

        /// <summary>
        /// Only the queued state and the read marker decide whether a matching message counts as
        /// changed; other fields are not compared.
        /// </summary>
        private static bool HasChatMessageChanged(ChatMessage oldChatMessage, ChatMessage newChatMessage)
        {
            return oldChatMessage.IsQueued != newChatMessage.IsQueued
                || oldChatMessage.IsReadTextVisible != newChatMessage.IsReadTextVisible
                || oldChatMessage.ReadText != newChatMessage.ReadText;
        }

        /// <summary>
        /// Loads and then fills, the same two steps OnAppearing runs separately; used by the change
        /// event handlers.
        /// </summary>
        private async Task PopulateChatListAsync()
        {
            var chatList = await LoadChatMessagesAsync().ConfigureAwait(false);
            await FillChatListAsync(chatList).ConfigureAwait(false);
        }

        private async Task RefreshChatDataAsync()
        {
            var chat = _viewModel.Chat;
            if (chat != null && CrossConnectivity.Current.IsConnected)
            {
                await _viewModel.RefreshState.BeginRefreshAsync(RefreshType.Request).ConfigureAwait(false);

                // Both requests start before either is awaited, so they run concurrently, and the
                // Request refresh state ends only after both finish.
                var refreshChatTask = _chatService.RefreshChatAsync(chat.Id);
                var refreshMessageTask = _chatService.RefreshMessagesAsync(chat.Id);
                await Task
                    .WhenAll(refreshChatTask,
                        refreshMessageTask)
                    .ConfigureAwait(false);

                await _viewModel.RefreshState.EndRefreshAsync(RefreshType.Request).ConfigureAwait(false);
            }
        }

        private void BackButton_Tapped(object sender, EventArgs e)
        {
            // Pops only when a page lies below this one.
            if (Navigation.NavigationStack.Count > 1)
            {
                Device.BeginInvokeOnMainThread(async () =>
                    await Navigation.PopAsync().ConfigureAwait(false));
            }
        }

        /// <summary>
        /// The sheet is titled with the partner's name and offers block or unblock according to the
        /// chat's current state. Flagging uses the chat id, or the partner's id when no chat exists
        /// yet.
        /// </summary>
        private async void MoreButton_Tapped(object sender, EventArgs e)
        {
            var shouldBlockPerson = await DisplayActionSheet(
                _viewModel.PartnerPerson.FullName,
                ActionCancel,
                null,
                ActionFlag,
                _viewModel.Chat?.IsBlocked == true ? ActionUnblock : ActionBlock);

            if (shouldBlockPerson == ActionFlag)
            {
                await Navigation.PushPopupAsync(new FlagContentPage(FlagContentPage.FlagType.CHAT, _viewModel.Chat?.Id ?? _viewModel.PartnerPerson.Id), true);
            }

            if (shouldBlockPerson == ActionBlock)
            {
                await BlockPersonAsync(_viewModel.PartnerPerson).ConfigureAwait(false);
            }

            if(shouldBlockPerson == ActionUnblock)
            {
                await UnblockPersonAsync(_viewModel.PartnerPerson).ConfigureAwait(false);
            }

        }

        /// <summary>
        /// Asks for confirmation, then blocks the person and updates that person's posts on a
        /// background task. Afterwards it sends "FlaggedOrBlocked" from this page. Request errors
        /// are logged and passed to HandleError, and a null person throws before the dialog.
        /// </summary>
        private async Task BlockPersonAsync (PersonReferenceModel person)
        {
            Check.ArgumentIsNotNull(person, nameof(person));

            try
            {
                bool confirmBlock = await DisplayAlert(person.FullName + " blockieren?",
                    "Öffentliche & private Funks von dieser Person werden bei dir nicht mehr erscheinen.",
                    ActionBlock,
                    ActionCancel)
                    .ConfigureAwait(false);

                if(confirmBlock)
                {
                    await Task.Run(async () =>
                    {
                        await PersonService.Instance.BlockPersonAsync(person.Id).ConfigureAwait(false);

                        await PostService.Instance.UpdatePostsOfBlockedPersonAsync(
                            person.Id, true).ConfigureAwait(false);

                        MessagingCenter.Send(this, "FlaggedOrBlocked");
                    })
                    .ConfigureAwait(false);
                }
            }
            catch (DDRequestException e)
            {
                Logger.Error("BlockPerson failed: " + e.Message, e);
                HandleError(e.Error);
            }
        }

        /// <summary>
        /// Mirrors BlockPersonAsync with the unblock call and passes false for the posts update;
        /// other pages receive the same "FlaggedOrBlocked" message.
        /// </summary>
        private async Task UnblockPersonAsync(PersonReferenceModel person)
        {
            Check.ArgumentIsNotNull(person, nameof(person));

            try
            {
                bool confirmUnblock = await DisplayAlert(person.FullName + " nicht mehr blockieren?",
                    "Öffentliche & private Funks von dieser Person werden bei dir wieder erscheinen.",
                    ActionOk,
                    ActionCancel)
                    .ConfigureAwait(false);

                if (confirmUnblock)
                {
                    await Task.Run(async () =>
                    {
                        await PersonService.Instance.UnblockPersonAsync(person.Id).ConfigureAwait(false);

                        await PostService.Instance.UpdatePostsOfBlockedPersonAsync(
                        person.Id, false).ConfigureAwait(false);

                        MessagingCenter.Send(this, "FlaggedOrBlocked");
                    })
                    .ConfigureAwait(false);
                }
            }
            catch (DDRequestException e)
            {
                Logger.Error("UnblockPerson failed: " + e.Message, e);
                HandleError(e.Error);
            }
        }

        /// <summary>
        /// Only banner rows react: they open the post detail when the post is known to the post
        /// service, and otherwise they show an alert.
        /// </summary>
        private void Handle_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var chatMessage = e.Item as ChatMessage;
            if (chatMessage.Type == MessageType.BANNER)
            {
                var post = PostService.Instance.GetClientPost(chatMessage.PostId);
                if (post != null)
                {
                    PostDetailNavigationMessagingCenterManager.Instance.SendOpenPostDetailMessage(post.ID);
                }
                else
                {
                    DisplayAlert("Der Funk wurde nicht gefunden.", "Wir können den Funk nicht mehr finden. Jemand hat es sich wohl anders überlegt und ihn gelöscht oder es gibt eine Funkstörung. Versuche es später noch einmal", "Alles klar");
                }
            }
        }

        /// <summary>
        /// A size change can hide the newest message, so the list scrolls back to it when it was at
        /// the bottom.
        /// </summary>
        private void MessagesListView_OnSizeChanged(object sender, EventArgs e)
        {
            ScrollMessagesListView();
        }

        private void OnExtendedEditorHeightChanged(object sender, EventArgs e)
        {
            ScrollMessagesListView();
        }

        /// <summary>
        /// Keeps the send flag in step with every edit, using the same rule as the check in
        /// OnAppearing.
        /// </summary>
        private void ChatEditor_TextChanged(object sender, TextChangedEventArgs e)
        {
            _viewModel.IsSendEnabled = CanSend(e.NewTextValue);
        }

        /// <summary>
        /// The first message from a page opened on a post or comment goes through the post or
        /// comment call, so the server attaches it there. Later messages use the view model's chat
        /// id, or ChatId as the fallback. The counter rises only after the call returns, so an
        /// exception leaves the next attempt counted as the first. Example: opened from a post, the
        /// first send uses the post call and sets the count to one, and without any known chat id
        /// the second send is only logged.
        /// </summary>
        private async Task SendMessageAsync(string text)
        {
            bool isFirstMessage = _messagesSendCount == 0;

            if (PostId != null & isFirstMessage)
            {
                // New chat was created from a post, so we have to pass the postId to be sure the message was send
                // attached to the post.
                await _chatService.AddMessageRegardingPostAsync(PostId, text).ConfigureAwait(false);
                _messagesSendCount++;
            }
            else if (CommentId != null & isFirstMessage)
            {
                // New chat was created from a comment, so we have to pass the commentId to be sure the message was
                // send attached to the post.
                await _chatService.AddMessageRegardingCommentAsync(CommentId, text).ConfigureAwait(false);
                _messagesSendCount++;
            }
            else
            {
                // Chat already exists, so just add the message to the chat.
                string chatId = _viewModel.Chat?.Id ?? ChatId;
                if (chatId != null)
                {
                    await _chatService.AddMessageAsync(chatId, text).ConfigureAwait(false);
                    _messagesSendCount++;
                }
                else
                {
                    Logger.Error($"No chat to send message");
                }
            }
        }
    }
}
