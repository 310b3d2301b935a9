using System.Collections.Generic;
using de.bravavex.vellania.dd.SharedUI;
using DorfFunkShared.Shared.UI.PostDetail;
using DorfFunkShared.Shared.UI.ScrollFilterBar;
using DorfFunkShared.Shared.Util;
using IO.Swagger.Model;
using RENLAVO.Xam.BaseUI.CustomContentPages;
using Xamarin.Forms;

namespace DorfFunkShared.UI.ScrollFilterBar
{
    /// <summary>
    /// The feed tab's root page: a scrollable bar of post type filters ("Alle" first, then the post
    /// types in their feature order) above the feed of the selected filter, and the search in its
    /// bar. Each filter's feed is created on its first selection and kept.
    /// </summary>
    public class FilterBarPage : BaseContentPage
    {
        /// <summary>
        /// Post id to open on the next OnAppearing; consumed once and cleared there, or cleared by
        /// the "openDetailPage_Feed" message so the same post is not opened twice.
        /// </summary>
        public static string StartupDetailPage { get; set; }

        /// <summary>The feeds by their filter's post type name ("" for "Alle").</summary>
        private readonly Dictionary<string, FilterBarPageContentView> feedContents = new Dictionary<string, FilterBarPageContentView>();
        private readonly ContentView contentContainer = new ContentView { VerticalOptions = LayoutOptions.FillAndExpand };
        private FilterBarPageContentView currentContent;

        public FilterBarPage()
        {
            Title = "Feed";

            StackLayout filterBar = new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 0 };
            filterBar.Children.Add(CreateFilterButton("Alle", null));
            foreach (ClientPost.PostTypeEnum postType in PostTypeValueFeatureHelper.OrderedPostTypes)
            {
                filterBar.Children.Add(CreateFilterButton(ClientPost.PostTypeEnumToName(postType), postType));
            }

            Content = new StackLayout
            {
                Spacing = 0,
                Children =
                {
                    new ScrollView
                    {
                        Orientation = ScrollOrientation.Horizontal,
                        BackgroundColor = (Color)Application.Current.Resources["ddPostTypeFilterBarBackgroundColor"],
                        Content = filterBar
                    },
                    contentContainer
                }
            };

            ShowFeed(null);

            // The feed's search: Tabs opens the search page on this message.
            ToolbarItems.Add(new ToolbarItem("Suchen", null, PostDetailNavigationMessagingCenterManager.Instance.SendOpenPostSearchMessage));

            MessagingCenter.Subscribe<NavigationMessagingCenterManager, string>(this,
                "openDetailPage_Feed", (sender, openDetail) =>
                {
                    StartupDetailPage = null;
                    PostDetailNavigationMessagingCenterManager.Instance.SendOpenPostDetailMessage(openDetail);
                });
        }

        private Button CreateFilterButton(string text, ClientPost.PostTypeEnum? postType)
        {
            Button button = new Button
            {
                Text = text,
                BackgroundColor = Color.Transparent,
                TextColor = (Color)Application.Current.Resources["ddWhite"]
            };
            button.Clicked += (sender, e) =>
            {
                currentContent?.OnDisappearing();
                ShowFeed(postType);
                currentContent.OnAppearing();
            };
            return button;
        }

        private void ShowFeed(ClientPost.PostTypeEnum? postType)
        {
            if (!feedContents.TryGetValue(postType.ToString(), out FilterBarPageContentView feedContent))
            {
                feedContent = new PagedFeedContent(postType);
                feedContents.Add(postType.ToString(), feedContent);
            }
            currentContent = feedContent;
            contentContainer.Content = feedContent;
        }

        /// <summary>
        /// Hands the app's resume on to the shown feed.
        /// </summary>
        public void OnAppResume()
        {
            (currentContent as IFeedContent)?.OnAppResume();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            if (StartupDetailPage != null)
            {
                PostDetailNavigationMessagingCenterManager.Instance.SendOpenPostDetailMessage(StartupDetailPage);
                StartupDetailPage = null;
            }
            currentContent.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            currentContent.OnDisappearing();
        }
    }
}
