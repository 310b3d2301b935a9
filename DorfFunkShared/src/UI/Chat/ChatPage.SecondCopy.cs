/*
 * Builds the one-to-one chat screen in code and connects it to a ChatPageViewModel. The
 * constructor first builds the view tree, then binds the editor placeholder, sets the view model
 * as binding context, and subscribes to the app-update message. Most controls are bound by
 * property name, so the view model's properties decide what is visible and enabled. Taps and
 * button clicks are forwarded to the view model, or to the navigation and chat services when
 * leaving the page. The fields keep the rows and controls that the rest of this partial class
 * reaches.
 */
using System;
using System.ComponentModel;
using Xamarin.Forms;
using DorfFunkShared.UI.Chat;
using System.Timers;
using Plugin.CurrentActivity;
using RENLAVO.Xam.BaseUI.CustomContentPages;
using DorfFunkShared.Util;

namespace DorfFunkShared.UI.Chat
{
    [Xamarin.Forms.Xaml.XamlCompilation(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public sealed partial class ChatPage : KeyboardAwareContentPage
    {
        /// <summary>
        /// Not set in the code shown.
        /// </summary>
        private bool isFirstDateHeaderAppearing;

        /// <summary>
        /// NavBar and ChatMessages are the root grid's first two rows; a third Auto row below them
        /// holds the message bar.
        /// </summary>
        private RowDefinition NavBar;
        private RowDefinition ChatMessages;
        private ExtendedListView MessagesListView;
        private Grid ChatGrid;
        /// <summary>
        /// Starts at height 0, so the strip of images above the editor takes no space until this
        /// row is changed.
        /// </summary>
        private RowDefinition CommentImagesRow;
        private RowDefinition EditorRow;
        private StackLayout CommentImages;
        private ExtendedEditor Editor;
        private Button SendButton;

        public ChatPage() : base(false, true)
        {
            // Must come first: Editor is only created in InitializeComponent, so the placeholder
            // binding below would otherwise hit a null field.
            InitializeComponent();

            // The editor placeholder follows the view model's "Placeholder" value and replaces the
            // fixed "Privat funken" text once the binding context is set below.
            Editor.SetBinding(Xamarin.Forms.Editor.PlaceholderProperty, "Placeholder");

            // Every binding set in InitializeComponent resolves against this view model from here
            // on.
            BindingContext = new ChatPageViewModel();

            // Unsubscribing first keeps only one handler for this message even when several chat
            // pages are created, so an earlier page is not called again and a handler is never
            // registered twice.
            MessagingCenter.Unsubscribe<string>(Constants.MESSAGINGCENTER_UPDATED_APP, Constants.MESSAGINGCENTER_UPDATED_APP);
            MessagingCenter.Subscribe<string>(Constants.MESSAGINGCENTER_UPDATED_APP, Constants.MESSAGINGCENTER_UPDATED_APP, PermissionChanged);
        }

        /// <summary>
        /// Builds the whole view tree and assigns it to Content. Root row 1 holds three overlapping
        /// layers, each shown by its own flag: the message list (IsMessageListVisible, which also
        /// shows the message bar), the empty state (IsEmptyStatePlaceholderVisible), and the
        /// blocked note spanning rows 1–2 (IsBlockedPlaceholderVisible). Banner and system messages
        /// share one template.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ResourceDictionary();
            var mediaItemToSourceConverter = new DorfFunkShared.Shared.UI.ValueConverter.MediaItemToSourceConverter();
            resources.Add("MediaItemToSourceConverter", mediaItemToSourceConverter);

            var incomingMessageTemplate = new DataTemplate(LoadIncomingMessageTemplate);
            resources.Add("IncomingMessageTemplate", incomingMessageTemplate);
            var outgoingMessageTemplate = new DataTemplate(LoadOutgoingMessageTemplate);
            resources.Add("OutgoingMessageTemplate", outgoingMessageTemplate);
            var bannerMessageTemplate = new DataTemplate(LoadBannerMessageTemplate);
            resources.Add("BannerMessageCell", bannerMessageTemplate);
            var dateMessageTemplate = new DataTemplate(LoadDateMessageTemplate);
            resources.Add("DateMessageCell", dateMessageTemplate);

            var chatTemplateSelector = new ChatTemplateSelector
            {
                IncomingTemplate = incomingMessageTemplate,
                OutgoingTemplate = outgoingMessageTemplate,
                BannerTemplate = bannerMessageTemplate,
                SystemTemplate = bannerMessageTemplate,
                DateTemplate = dateMessageTemplate
            };
            resources.Add("chatTemplateSelector", chatTemplateSelector);
            Resources = resources;

            SetValue(Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);
            BackgroundColor = (Color)Application.Current.Resources["ddNavigationBarColor"];

            var rootGrid = new Grid { RowSpacing = 0 };
            NavBar = new RowDefinition { Height = GridLength.Auto };
            rootGrid.RowDefinitions.Add(NavBar);
            ChatMessages = new RowDefinition { Height = GridLength.Star };
            rootGrid.RowDefinitions.Add(ChatMessages);
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            rootGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var navigationBar = new RENLAVO.Xam.BaseUI.ExtendedNavBar
            {
                BackgroundColor = (Color)Application.Current.Resources["ddNavigationBarColor"],
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                TitleTextColor = (Color)Application.Current.Resources["ddWhite"]
            };
            Grid.SetRow(navigationBar, 0);
            navigationBar.SetBinding(RENLAVO.Xam.BaseUI.ExtendedNavBar.BarImageSourceProperty,
                new Binding("PartnerPerson.ProfilePicture", converter: mediaItemToSourceConverter, converterParameter: "icon_profile.png"));
            navigationBar.SetBinding(RENLAVO.Xam.BaseUI.ExtendedNavBar.TitleTextProperty, "PartnerPerson.FullName");
            navigationBar.SetValue(RENLAVO.Xam.BaseUI.ExtendedNavBar.TitleTextFontAttributesProperty, FontAttributes.Bold);
            navigationBar.SetValue(RENLAVO.Xam.BaseUI.ExtendedNavBar.TitleTextFontSizeProperty, 16d);
            navigationBar.SetValue(RENLAVO.Xam.BaseUI.ExtendedNavBar.FirstButtonSourceProperty, "btn_post_more");
            navigationBar.SetValue(RENLAVO.Xam.BaseUI.ExtendedNavBar.FirstButtonHeightRequestProperty, 8d);
            navigationBar.SetValue(RENLAVO.Xam.BaseUI.ExtendedNavBar.BackButtonAutomationIdProperty, "ChatBackButtonID");
            navigationBar.SetValue(RENLAVO.Xam.BaseUI.ExtendedNavBar.FirstButtonAutomationIdProperty, "ChatMoreButtonID");
            navigationBar.BackButtonTapped += BackButton_Tapped;
            navigationBar.FirstButtonTapped += MoreButton_Tapped;
            rootGrid.Children.Add(navigationBar);

            MessagesListView = new ExtendedListView(ListViewCachingStrategy.RetainElement)
            {
                StyleId = "MessagesListView",
                BackgroundColor = (Color)Application.Current.Resources["ddWhite"],
                HasUnevenRows = true,
                RowHeight = -1,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                ItemTemplate = chatTemplateSelector,
                SeparatorVisibility = SeparatorVisibility.None
            };
            Grid.SetRow(MessagesListView, 1);
            MessagesListView.SetBinding(ListView.IsRefreshingProperty, "RefreshState.IsRefreshing");
            MessagesListView.SetBinding(ListView.ItemsSourceProperty, "Messages");
            MessagesListView.SetValue(Xamarin.Forms.PlatformConfiguration.iOSSpecific.ListView.RowAnimationsEnabledProperty, false);
            MessagesListView.ItemTapped += Handle_ItemTapped;
            MessagesListView.SizeChanged += MessagesListView_OnSizeChanged;
            MessagesListView.SetBinding(VisualElement.IsVisibleProperty, "IsMessageListVisible");
            rootGrid.Children.Add(MessagesListView);

            var emptyStateLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                BackgroundColor = (Color)Application.Current.Resources["ddPageBackgroundColorMediumLight"]
            };
            Grid.SetRow(emptyStateLayout, 1);
            emptyStateLayout.SetBinding(VisualElement.IsVisibleProperty, "IsEmptyStatePlaceholderVisible");

            var emptyStateContent = new StackLayout
            {
                Spacing = 0,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Padding = new Thickness(20, 0, 20, 0)
            };
            emptyStateContent.Children.Add(new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                Text = "Noch herrscht Funkstille",
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = 24,
                FontAttributes = FontAttributes.Bold,
                TextColor = (Color)Application.Current.Resources["ddBlack"],
                Opacity = 0.4
            });
            emptyStateContent.Children.Add(new FFImageLoading.Forms.CachedImage
            {
                VerticalOptions = LayoutOptions.Center,
                Source = ImageSource.FromFile("ic_emptystate_feed"),
                Margin = new Thickness(0, 16, 0, 16),
                HorizontalOptions = LayoutOptions.Center,
                HeightRequest = 72,
                DownsampleToViewSize = true
            });
            emptyStateContent.Children.Add(new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                Text = "Sende private Funks, die nur für euch sichtbar sind.",
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = 20,
                FontAttributes = FontAttributes.Bold,
                TextColor = (Color)Application.Current.Resources["ddBlack"],
                Opacity = 0.4
            });
            emptyStateLayout.Children.Add(emptyStateContent);
            rootGrid.Children.Add(emptyStateLayout);

            var messageBar = new StackLayout
            {
                BackgroundColor = (Color)Application.Current.Resources["ddAddChatMessageBarColor"],
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(messageBar, 2);
            messageBar.SetBinding(VisualElement.IsVisibleProperty, "IsMessageListVisible");

            ChatGrid = new Grid
            {
                StyleId = "ChatGrid",
                BackgroundColor = Color.Transparent,
                ColumnSpacing = 0,
                RowSpacing = 0,
                Padding = new Thickness(16, 7, 16, 7),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            CommentImagesRow = new RowDefinition { Height = new GridLength(0) };
            ChatGrid.RowDefinitions.Add(CommentImagesRow);
            EditorRow = new RowDefinition { Height = GridLength.Auto };
            ChatGrid.RowDefinitions.Add(EditorRow);
            ChatGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40) });
            ChatGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            ChatGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(45) });

            var editorFrame = new Frame
            {
                HasShadow = false,
                Margin = new Thickness(0, 0, 7, 0),
                Padding = new Thickness(0),
                BackgroundColor = (Color)Application.Current.Resources["ddWhite"],
                CornerRadius = 20,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetColumn(editorFrame, 0);
            Grid.SetRow(editorFrame, 0);
            Grid.SetColumnSpan(editorFrame, 2);
            Grid.SetRowSpan(editorFrame, 2);
            ChatGrid.Children.Add(editorFrame);

            var commentImagesLayout = new StackLayout
            {
                Margin = new Thickness(0, 10, 7, 0),
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Vertical,
                Spacing = 10
            };
            Grid.SetColumn(commentImagesLayout, 0);
            Grid.SetRow(commentImagesLayout, 0);
            Grid.SetColumnSpan(commentImagesLayout, 2);

            CommentImages = new StackLayout
            {
                StyleId = "CommentImages",
                Spacing = 10,
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            var commentImagesScrollView = new ScrollView
            {
                BackgroundColor = Color.Transparent,
                Margin = new Thickness(10, 0, 10, 0),
                Orientation = ScrollOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Content = CommentImages
            };
            commentImagesLayout.Children.Add(commentImagesScrollView);
            commentImagesLayout.Children.Add(new BoxView
            {
                HeightRequest = 0.25,
                BackgroundColor = (Color)Application.Current.Resources["ddEditorImageDividerColor"],
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.End
            });
            ChatGrid.Children.Add(commentImagesLayout);

            var addButton = new Button
            {
                Margin = new Thickness(0, 0, 0, 11),
                BackgroundColor = (Color)Application.Current.Resources["ddWhite"],
                Image = "iconSendMessageAdd.png",
                HeightRequest = 18,
                WidthRequest = 18,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.End
            };
            Grid.SetColumn(addButton, 0);
            Grid.SetRow(addButton, 1);
            addButton.SetBinding(VisualElement.IsVisibleProperty, "SendMessageAddButtonEnabled");
            ChatGrid.Children.Add(addButton);

            Editor = new ExtendedEditor
            {
                StyleId = "Editor",
                Placeholder = "Privat funken"
            };
            Grid.SetColumn(Editor, 1);
            Grid.SetRow(Editor, 1);
            Editor.SetValue(ExtendedEditor.EditorTypeProperty, EditorType.Chat);
            Editor.SetValue(ExtendedEditor.MaxHeightProperty, 150d);
            Editor.TextChanged += ChatEditor_TextChanged;
            Editor.HeightChanged += OnExtendedEditorHeightChanged;
            Editor.SetValue(ExtendedEditor.ShouldAdjustMaxHeightProperty, true);
            Editor.Focused += OnChatEditorFocused;
            ChatGrid.Children.Add(Editor);

            SendButton = new Button
            {
                StyleId = "SendButton",
                BackgroundColor = (Color)Application.Current.Resources["ddWhite"],
                HeightRequest = 41.5,
                WidthRequest = 41.5,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.End
            };
            Grid.SetColumn(SendButton, 2);
            Grid.SetRow(SendButton, 1);
            SendButton.SetBinding(VisualElement.IsEnabledProperty, "IsSendEnabled");
            SendButton.SetBinding(Button.ImageProperty, "SendImage");
            SendButton.SetValue(Button.BorderRadiusProperty, 20);
            SendButton.Clicked += SendMessageButtonClicked;
            ChatGrid.Children.Add(SendButton);

            messageBar.Children.Add(ChatGrid);
            rootGrid.Children.Add(messageBar);

            var blockedLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                BackgroundColor = (Color)Application.Current.Resources["ddWhite"],
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(blockedLayout, 1);
            Grid.SetRowSpan(blockedLayout, 2);
            blockedLayout.SetBinding(VisualElement.IsVisibleProperty, "IsBlockedPlaceholderVisible");
            blockedLayout.Children.Add(new Label
            {
                Text = "Funks von dieser Person werden blockiert.",
                TextColor = (Color)Application.Current.Resources["ddTextColor1"],
                FontSize = 17,
                FontAttributes = FontAttributes.Italic,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(16, 0, 16, 0)
            });
            rootGrid.Children.Add(blockedLayout);

            Content = rootGrid;
        }

        public void SendMessageButtonClicked(object sender, EventArgs e)
        {
            // The send command receives no parameter; the message comes from the view model's own
            // state.
            ViewModel.SendChatMessageCommand.Execute(null);
        }

        public void BackButton_Tapped(object sender, EventArgs e)
        {
            // The current chat partner and the focused message are cleared before navigating back,
            // so a later screen does not act on this conversation.
            MenuAccessService.ResetCurrentChatPartner();
            FunkChatService.ResetFocusedChatMessage();
            // Leaves through the navigator from ServiceContainer rather than the page's own
            // Navigation.
            ServiceContainer.Resolve<IFunkUINavigator>().GoBack();
        }

        /// <summary>
        /// Handler for the app-update message subscribed in the constructor; it leaves the reaction
        /// to the view model.
        /// </summary>
        void PermissionChanged(object sender)
        {
            ViewModel.PermissionChanged();
        }
    }
}
