/*
 * Builds the row of category buttons for composing a post: one button per enabled post type,
 * sorted by a shared ordering, followed by the user's groups they can post to. The constructor
 * starts UpdateCategoriesAsync without awaiting it. That method refills the view model's
 * collection and then rebuilds the buttons from it, wiring each button's Clicked to
 * OnCategoryClicked. A click marks the matching button active and the others inactive, stores the
 * choice in the bindable ActiveCategory and raises CategoryActivated. Category gives value
 * equality over post type and group identity.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using BaseComponents;
using RENLAVO.PlatformComponents.Service.Base.Util;
using de.bravavex.vellania.dd.SharedComponents;
using de.bravavex.vellania.dd.SharedComponents.FeatureManagement;
using DorfFunkShared.Services.Group;
using DorfFunkShared.Services.Group.Model;
using DorfFunkShared.Shared;
using DorfFunkShared.Shared.UI;
using DorfFunkShared.Shared.Util;
using IO.Swagger.Model;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static DorfFunkShared.Services.Group.Model.MembershipStatusExtensions;
using static IO.Swagger.Model.ClientPost;

namespace DorfFunkShared.UI.Post
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CategoriesView : ContentView
    {
        /// <summary>
        /// Backs ActiveCategory so the selection can be bound from XAML; with no default given, it
        /// starts as null until a button is clicked.
        /// </summary>
        public static readonly BindableProperty ActiveCategoryProperty =
            BindableProperty.Create(nameof(ActiveCategory), typeof(Category), typeof(CategoriesView));

        private readonly IGroupService _groupService;
        private readonly CategoriesViewModel _viewModel = new CategoriesViewModel();

        public CategoriesView()
        {
            InitializeComponent();

            _groupService = IoC.Resolve<IGroupService>(true);

            // Set before the update starts, so bindings see the Categories collection being
            // filled.
            BindingContext = _viewModel;

            // Not awaited, so the constructor returns before anything is loaded. Buttons appear
            // only after the group fetch finishes, because RebuildCategoriesInView runs after that
            // await.
            UpdateCategoriesAsync().RunDetached();
        }

        /// <summary>
        /// Each flag property asks FeatureManager again on every read, so a list rebuild reflects
        /// the flags as they are at that moment.
        /// </summary>
        public bool OffersEnabled =>
            FeatureManager.IsFeatureEnabled("de.welverel.vellania.dd.dorffunk.offer");
        public bool SeekingsEnabled =>
            FeatureManager.IsFeatureEnabled("de.welverel.vellania.dd.dorffunk.seeking");
        public bool HappeningsEnabled =>
            FeatureManager.IsFeatureEnabled("de.welverel.vellania.dd.dorffunk.happening.creation");
        public bool SuggestionsEnabled =>
            FeatureManager.IsFeatureEnabled("de.welverel.vellania.dd.dorffunk.suggestion.creation");
        public bool GroupsEnabled =>
            FeatureManager.IsFeatureEnabled("DorfFunkFeatures.Groups");
        public bool PrivateGroupsEnabled =>
            FeatureManager.IsFeatureEnabled("de.welverel.vellania.dd.dorffunk.group.accessibility.approval-required");
        public bool SpecialPostEnabled =>
            FeatureManager.IsFeatureEnabled("de.welverel.vellania.dd.dorffunk.specialpost");
        public bool GroupFeedTabEnabled =>
            FeatureManager.IsFeatureEnabled("DorfFunkFeatures.GroupFeedTabVisibility");

        public Category ActiveCategory
        {
            get => (Category)GetValue(ActiveCategoryProperty);
            set => SetValue(ActiveCategoryProperty, value);
        }

        public event EventHandler<EventArgs> CategoryActivated;

        /// <summary>
        /// Gossip is always present; every other post type depends on its flag. Sorting uses each
        /// type's index in OrderedPostTypes, and int.MaxValue if the lookup throws, which pushes
        /// that type to the end. Example: for [GOSSIP, OFFER] in that list, OFFER added after
        /// GOSSIP keeps order 0, 1; a type absent from the list gets IndexOf -1 and sorts first.
        /// </summary>
        private IList<Category> GetPostTypeCategories()
        {
            var categories = new List<Category>();

            if (SpecialPostEnabled)
            {
                categories.Add(new Category(PostTypeEnum.SPECIAL_POST));
            }
            categories.Add(new Category(PostTypeEnum.GOSSIP));

            if (OffersEnabled)
            {
                categories.Add(new Category(PostTypeEnum.OFFER));
            }
            if (SeekingsEnabled)
            {
                categories.Add(new Category(PostTypeEnum.SEEKING));
            }
            if (HappeningsEnabled)
            {
                categories.Add(new Category(PostTypeEnum.HAPPENING));
            }
            if (SuggestionsEnabled)
            {
                categories.Add(new Category(PostTypeEnum.SUGGESTION));
            }

            categories.Sort((c1, c2) =>
                    DefaultValueOnExceptionHelper
                        .Process(() => PostTypeValueFeatureHelper.OrderedPostTypes.IndexOf(c1.PostType), int.MaxValue)
                        .CompareTo(DefaultValueOnExceptionHelper
                            .Process(() => PostTypeValueFeatureHelper.OrderedPostTypes.IndexOf(c2.PostType), int.MaxValue)));

            return categories;
        }

        /// <summary>
        /// Returns an empty sequence unless both the groups flag and the group-feed-tab flag are
        /// on.
        /// </summary>
        private async Task<IEnumerable<Category>> GetGroupCategoriesAsync()
        {
            if (GroupsEnabled && GroupFeedTabEnabled)
            {
                // Resuming off the captured context is fine here, because only a lazy query is
                // built below; it is enumerated later, in UpdateCategoriesAsync.
                var groups = await _groupService
                    .GetGroupsAsync(GroupType.MyGroups)
                    .ConfigureAwait(false);

                // With private groups disabled, only publicly accessible groups pass. Every group
                // must also have a membership status that allows posting. Groups are sorted by
                // name.
                return groups
                    .Where(group => (PrivateGroupsEnabled || group.IsPublicAccessible) && group.MembershipStatus.CanPost())
                    .OrderBy(group => group.Name)
                    .Select(group => new Category(group));
            }

            return Enumerable.Empty<Category>();
        }

        /// <summary>
        /// Clears and refills the shared collection, then regenerates the buttons. ActiveCategory
        /// is left untouched.
        /// </summary>
        public async Task UpdateCategoriesAsync()
        {
            var categories = _viewModel.Categories;
            categories.Clear();

            foreach (var postTypeCategory in GetPostTypeCategories())
            {
                categories.Add(postTypeCategory);
            }
            // ConfigureAwait(true) resumes on the captured context, so the collection changes and
            // the button rebuild happen there, which is the UI thread when called from it.
            foreach (var groupCategory in await GetGroupCategoriesAsync().ConfigureAwait(true))
            {
                categories.Add(groupCategory);
            }

            RebuildCategoriesInView();
        }

        private void RebuildCategoriesInView()
        {
            // Old buttons are unsubscribed before removal so they no longer hold a reference to
            // this view's handler.
            RemoveAllCategoriesFromView();
            foreach (var category in _viewModel.Categories)
            {
                var button = new CategoryButton(category);
                button.Clicked += OnCategoryClicked;
                CategoriesContainer.Children.Add(button);
            }
        }

        private void RemoveAllCategoriesFromView()
        {
            foreach (CategoryButton categoryButton in GetCategoryButtons())
            {
                categoryButton.Clicked -= OnCategoryClicked;
            }

            CategoriesContainer.Children.Clear();
        }

        private IEnumerable<CategoryButton> GetCategoryButtons()
        {
            // Assumes every child of the container is a CategoryButton; any other child makes
            // enumeration throw InvalidCastException.
            return CategoriesContainer.Children.Cast<CategoryButton>();
        }

        /// <summary>
        /// Expects the sender to be a CategoryButton; any other sender yields null here and fails
        /// on the Category access.
        /// </summary>
        public void OnCategoryClicked(object sender, EventArgs args)
        {
            var button = sender as CategoryButton;
            ActivateCategory(button.Category);
        }

        /// <summary>
        /// Both paths raise CategoryActivated, so listeners are told even when the same category is
        /// clicked again. The early return skips touching the buttons.
        /// </summary>
        private void ActivateCategory(Category category)
        {
            //Already selected.
            if (category == ActiveCategory)
            {
                CategoryActivated?.Invoke(this, EventArgs.Empty);
                return;
            }

            // Uses == with no operator overload on Category, so a match here means the same
            // instance, not merely an equal Category.
            bool isActive = false;
            foreach (var categoryButton in GetCategoryButtons())
            {
                if (categoryButton.Category == category)
                {
                    isActive = true;
                    categoryButton.Active = true;
                }
                else
                {
                    categoryButton.Active = false;
                }
            }

            // If no button holds this instance, for example one from before a rebuild, the
            // selection becomes null and every button is inactive.
            ActiveCategory = isActive ? category : null;
            CategoryActivated?.Invoke(this, EventArgs.Empty);
        }
    }

    public class CategoriesViewModel : PropertyChangedViewModelBase
    {
        public ObservableCollection<Category> Categories { get; } = new ObservableCollection<Category>();
    }

    /// <summary>
    /// A Category is either a plain post type or a group; group categories always carry GOSSIP as
    /// their post type.
    /// </summary>
    public sealed class Category : IEquatable<Category>
    {
        public PostTypeEnum PostType { get; }

        public GroupModel Group { get; }

        public bool IsGroup => Group != null;

        public Category(PostTypeEnum postType)
        {
            PostType = postType;
            Group = null;
        }

        public Category(GroupModel group)
        {
            PostType = PostTypeEnum.GOSSIP;
            Group = group;
        }

        public override bool Equals(object obj)
        {
            return obj is Category other && Equals(other);
        }

        /// <summary>
        /// Two non-group categories are equal when their post types match. Two group categories are
        /// equal when EqualsIdentifiable reports the same group. A group and a non-group are never
        /// equal.
        /// </summary>
        public bool Equals(Category other)
        {
            if (other == null)
            {
                return false;
            }

            if (PostType != other.PostType)
            {
                return false;
            }

            if (!IsGroup && !other.IsGroup)
            {
                return true;
            }
            if (IsGroup && other.IsGroup && IdentifiableEqualityComparers.EqualsIdentifiable(Group, other.Group))
            {
                return true;
            }

            return false;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(PostType, Group);
        }
    }

    public static class CategoryExtensions
    {
        public static Color GetColor(this Category category)
        {
            // The group colour comes from the application resource "ddGroup"; the
            // ResourceDictionary indexer throws if that key is missing.
            return category.IsGroup ? (Color)Application.Current.Resources["ddGroup"] : category.PostType.GetColor();
        }

        public static string GetName(this Category category)
        {
            return category.IsGroup ? category.Group.Name : category.PostType.GetName();
        }
    }
}
