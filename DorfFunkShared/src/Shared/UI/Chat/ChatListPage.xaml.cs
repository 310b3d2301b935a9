/*
 * Shows the user's chats as a list bound to a ChatListViewModel and keeps that list in step with
 * IChatService. OnAppearingAsync subscribes to the service's activity and change events, loads the
 * chats the service returns and then asks the service to refresh, while OnDisappearing removes
 * those handlers, so the two are meant to be called in pairs. Service activity and the
 * pull-to-refresh command drive the view model's RefreshState, and change events rebuild the items
 * through PopulateChatsListAsync. Tapping a row sends a message asking for that chat to be opened.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BaseComponents;
using de.bravavex.vellania.dd.BaseComponents;
using de.bravavex.vellania.dd.SharedComponents.Util;
using DorfFunkShared.Services.Chat;
using DorfFunkShared.Services.Chat.Model;
using DorfFunkShared.Shared.UI.PostDetail;
using Nito.AsyncEx;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RENLAVO.PlatformComponents.Service.Base;
using DorfFunkShared.Shared.UI.Common;
using Plugin.Connectivity;

namespace DorfFunkShared.Shared.UI.Chat
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChatListPage : ContentView
    {
        private readonly IChatService _chatService;
        private readonly ChatListViewModel _viewModel = new ChatListViewModel();

        public ChatListPage()
        {
            InitializeComponent();
            BindingContext = _viewModel;
            _chatService = IoC.Resolve<IChatService>(true);
            // RefreshCommand builds a new Command on every get, so the list view keeps the single
            // instance assigned here.
            ChatListView.RefreshCommand = RefreshCommand;
        }

        private void Handle_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            if (e.Item is ChatCellViewModel cell)
            {
                PostDetailNavigationMessagingCenterManager.Instance.SendOpenChatByIdMessage(cell.ChatId);
            }
        }

        public System.Windows.Input.ICommand RefreshCommand => new Command(() =>
        {
            if (CrossConnectivity.Current.IsConnected)
            {
                // Not awaited: the list picks up new data later through OnChatsChanged, provided
                // the page is subscribed.
                _chatService.RefreshChatsAsync().RunDetached();
            }
            else
            {
                // Offline, no refresh will run, so the pull-to-refresh spinner is switched off
                // here before the alert is shown.
                Device.BeginInvokeOnMainThread(() => { ChatListView.IsRefreshing = false; });
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Aktualisieren nicht möglich",
                        "Bitte prüfe deine Internetverbindung und versuche es erneut.", "Alles klar!");
                });
            }
        });


        private async Task PopulateChatsListAsync()
        {
            // The Load begin/end pair brackets the whole rebuild, so the view model knows a load
            // is in progress from fetch to merge.
            await _viewModel.RefreshState.BeginRefreshAsync(RefreshType.Load, nameof(PopulateChatsListAsync))
                .ConfigureAwait(false);

            var chats = await _chatService.GetChatsAsync().ConfigureAwait(false);

            // Cell models are built off the UI thread; chats whose GetPartnerParticipant returns
            // null are left out of the list.
            var chatViewModels = await Task.Run(() =>
                {
                    var chatViewModels = new List<ChatCellViewModel>();
                    var previousCellModel = chatViewModels.LastOrDefault();
                    foreach (var chat in chats)
                    {
                        var partnerParticipant = chat.GetPartnerParticipant();
                        if (partnerParticipant != null)
                        {
                            chatViewModels.Add(
                                new ChatCellViewModel(chat, partnerParticipant,
                                    (object)previousCellModel == chat ));
                        }
                    }

                    return chatViewModels;
                })
                .ConfigureAwait(false);

            await DeviceUtils.InvokeOnMainThreadAsync(() =>
            {
                // Merges into the bound Items collection on the main thread, matching old and new
                // entries by Chat equality rather than replacing the collection.
                _viewModel.Items.SyncFrom(chatViewModels,
                    (a, b) => a.Chat.Equals(b.Chat)
                );
                _viewModel.IsEmptyStatePlaceholderVisible = !_viewModel.Items.Any();
            }).ConfigureAwait(false);

            await _viewModel.RefreshState.EndRefreshAsync(RefreshType.Load, nameof(PopulateChatsListAsync))
                .ConfigureAwait(false);
        }

        public async Task OnAppearingAsync()
        {
            // Handlers are attached before the service refresh at the end of this method so its
            // activity and change events reach this page; calling this twice without
            // OnDisappearing attaches them twice.
            _chatService.OnActivity += OnChatServiceActivity;
            _chatService.OnChatsChanged += OnChatsChanged;
            // The outer Batch spans both the local load and the service refresh, with the nested
            // Load and Request pairs inside it.
            await _viewModel.RefreshState.BeginRefreshAsync(RefreshType.Batch, nameof(OnAppearingAsync))
                .ConfigureAwait(false);
            await PopulateChatsListAsync().ConfigureAwait(false);
            await _chatService.RefreshChatsAsync().ConfigureAwait(false);
            await _viewModel.RefreshState.EndRefreshAsync(RefreshType.Batch, nameof(OnAppearingAsync))
                .ConfigureAwait(false);
        }

        public void OnDisappearing()
        {
            _chatService.OnChatsChanged -= OnChatsChanged;
            _chatService.OnActivity -= OnChatServiceActivity;
        }

        /// <summary>
        /// Begin opens Batch then Request, and End closes them in reverse, so each Request stays
        /// nested inside a Batch.
        /// </summary>
        private async void OnChatServiceActivity(object sender, ActivityEventArgs e)
        {
            if (e.ActivityType == ActivityType.Refreshing)
            {
                if (e.IsBegin)
                {
                    await _viewModel.RefreshState.BeginRefreshAsync(RefreshType.Batch,
                        nameof(OnChatServiceActivity)).ConfigureAwait(false);
                    await _viewModel.RefreshState.BeginRefreshAsync(RefreshType.Request,
                        nameof(OnChatServiceActivity)).ConfigureAwait(false);
                }
                else if (e.IsEnd)
                {
                    await _viewModel.RefreshState.EndRefreshAsync(RefreshType.Request,
                        nameof(OnChatServiceActivity)).ConfigureAwait(false);
                    await _viewModel.RefreshState.EndRefreshAsync(RefreshType.Batch,
                        nameof(OnChatServiceActivity)).ConfigureAwait(false);
                }
            }
        }

        private void OnChatsChanged(object sender, ChatsChangedEventArgs e)
        {
            // Example: a change set with nothing created or deleted and one updated chat whose
            // New.IsBlocked is true causes no reload; one more updated chat that is not blocked
            // makes it reload.
            if (e.ChangeSet.HasCreated
                || e.ChangeSet.HasDeleted
                || e.ChangeSet.Updated.Any(chat => !chat.New.IsBlocked)
            )
            {
                // AsyncContext.Run blocks the thread raising the event until the list has been
                // rebuilt.
                AsyncContext.Run(PopulateChatsListAsync);
            }
        }
    }
}
