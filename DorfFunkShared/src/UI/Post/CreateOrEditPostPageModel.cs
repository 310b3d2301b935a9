/*
 * View model behind a page for creating or editing a post, exposing the values a Xamarin.Forms
 * page binds to. Almost everything is derived from the current Category and its PostType, so the
 * Category setter raises change notifications for the dependent display properties and the
 * bindings re-read them. The remaining settable flags (cell visibility, location enabled, reorder
 * height) are pushed in by the page and likewise notify the values computed from them. Feature
 * flags, the suggestion and geo-area services and application colour resources are read on each
 * property get rather than cached.
 */
using System;
using System.Collections.ObjectModel;
using de.bravavex.vellania.dd.SharedComponents.FeatureManagement;
using DorfFunkShared.Services;
using DorfFunkShared.Services.Group.Model;
using DorfFunkShared.Shared.UI;
using DorfFunkShared.Environment;
using DorfFunkShared.Shared.Util;
using static IO.Swagger.Model.ClientPost;
using System.Net.Http;
using RENLAVO.PlatformComponents.Service.GeoArea;
using RENLAVO.PlatformComponents.Settings;
using DorfFunkShared.Shared.UI.Post.Attachment;

using Xamarin.Forms;
using Newtonsoft.Json.Linq;

namespace DorfFunkShared.UI.Post
{
    public class CreateOrEditPostPageModel : PropertyChangedViewModelBase
    {
        /// <summary>
        /// Backing field for Category; assign through the property so the dependent bindings are
        /// notified.
        /// </summary>
        Category _category;

        public Category Category
        {
            get { return _category; }
            // PostType, Group and every value built on them are computed on read, so each one
            // bound on the page has to be listed here to be refreshed when the category changes.
            set
            {
                _category = value;
                OnPropertyChanged(nameof(CategoryName));
                OnPropertyChanged(nameof(PostType));
                OnPropertyChanged(nameof(ChooseCategory));
                OnPropertyChanged(nameof(ImageCellColor));
                OnPropertyChanged(nameof(ContentColor));
                OnPropertyChanged(nameof(Placeholder));
                OnPropertyChanged(nameof(TextColor));
                OnPropertyChanged(nameof(arrowIconSource));
                OnPropertyChanged(nameof(ImageCellColor));
                OnPropertyChanged(nameof(Selectable));
                OnPropertyChanged(nameof(PostOptionCategoryImage));
                OnPropertyChanged(nameof(PostOptionCategoryTitle));
                OnPropertyChanged(nameof(PostOptionCategoryVisible));
                OnPropertyChanged(nameof(PostTypeSelectionCellVisible));
                OnPropertyChanged(nameof(PostOptionDateIsLast));
                OnPropertyChanged(nameof(PostOptionIsLast));
                OnPropertyChanged(nameof(PostOptionTitle));
                OnPropertyChanged(nameof(PostOptionAttachmentVisible));
                OnPropertyChanged(nameof(PostOptionAttachmentDetailText));
                OnPropertyChanged(nameof(LocationCellColor));
                OnPropertyChanged(nameof(PostOptionLocationDetailText));
                OnPropertyChanged(nameof(PostOptionLocationAccessoryImage));
                OnPropertyChanged(nameof(PostOptionImage));
            }
        }


        /// <summary>
        /// Null when no category is chosen yet; several getters below compare this nullable against
        /// enum values, and null simply fails those comparisons.
        /// </summary>
        public PostTypeEnum? PostType => Category?.PostType;

        public GroupModel Group => Category?.Group;

        /// <summary>
        /// Depends only on PostTypeSelectionCellVisible, whose setter raises the change for this
        /// property.
        /// </summary>
        public Color PageBackgroundColor => PostTypeSelectionCellVisible ? (Color)Application.Current.Resources["ddWhite"] : (Color)Application.Current.Resources["ddPageBackgroundColorMediumLight"];


        private EventHandler _chooseCategory;

        /// <summary>
        /// Stores only the first handler it is given: while the field is already set, later
        /// assignments are ignored, though they still raise a change notification.
        /// </summary>
        public EventHandler ChooseCategory
        {
            get { return _chooseCategory; }
            set
            {
                if (null == _chooseCategory)
                    _chooseCategory = value;

                OnPropertyChanged(nameof(ChooseCategory));
            }
        }

        bool _postTypeSelectionCellVisible;

        public bool PostTypeSelectionCellVisible
        {
            get { return _postTypeSelectionCellVisible; }
            set
            {
                _postTypeSelectionCellVisible = value;
                OnPropertyChanged(nameof(PostTypeSelectionCellVisible));
                OnPropertyChanged(nameof(PageBackgroundColor));
            }
        }

        bool _contentCellVisible;

        public bool ContentCellVisible
        {
            get { return _contentCellVisible; }
            set
            {
                _contentCellVisible = value;
                OnPropertyChanged(nameof(ContentCellVisible));
            }
        }

        /// <summary>
        /// Derived from ReorderGridHeight, so the reorder grid counts as visible only for a
        /// positive height; zero or negative hides it.
        /// </summary>
        public bool ReorderGridVisible
        {
            get { return ReorderGridHeight > 0; }
        }

        bool _postOptionLocationVisible;

        public bool PostOptionLocationVisible
        {
            get { return _postOptionLocationVisible; }
            set
            {
                _postOptionLocationVisible = value;
                OnPropertyChanged(nameof(PostOptionLocationVisible));
            }
        }

        bool _postLocationCellIsEnable;

        /// <summary>
        /// Toggling this changes the icon, detail text, colour and accessory image of the location
        /// cell, so all of them are notified.
        /// </summary>
        public bool PostLocationCellIsEnable
        {
            get { return _postLocationCellIsEnable; }
            set
            {
                _postLocationCellIsEnable = value;
                OnPropertyChanged(nameof(LocationCategoryImage));
                OnPropertyChanged(nameof(PostLocationCellIsEnable));
                OnPropertyChanged(nameof(PostOptionLocationDetailText));
                OnPropertyChanged(nameof(LocationCellColor));
                OnPropertyChanged(nameof(PostOptionLocationAccessoryImage));
            }
        }

        double _reorderGridHeight;

        public double ReorderGridHeight
        {
            get => _reorderGridHeight;
            set
            {
                _reorderGridHeight = value;
                OnPropertyChanged(nameof(ReorderGridHeight));
                OnPropertyChanged(nameof(ReorderGridVisible));
            }
        }

        string _postOptionLocationDetailDeactivatedText;

        /// <summary>
        /// Text shown for the location of a suggestion whose location cell is disabled;
        /// PostOptionLocationDetailText falls back to it, hence both are notified.
        /// </summary>
        public string PostOptionLocationDetailDeactivatedText
        {
            get => _postOptionLocationDetailDeactivatedText;
            set
            {
                _postOptionLocationDetailDeactivatedText = value;
                OnPropertyChanged(nameof(PostOptionLocationDetailText));
                OnPropertyChanged(nameof(PostOptionLocationDetailDeactivatedText));
            }
        }

        string _postOptionLocationDetailText;
        /// <summary>
        /// Shown when no location text has been set and the suggestion-disabled case does not
        /// apply.
        /// </summary>
        const string PostOptionLocationDetailTextDefault = "Keine Angabe";

        /// <summary>
        /// An explicitly set text always wins. Otherwise a SUGGESTION with the location cell
        /// disabled shows the deactivated text, and every other case shows the default; for example
        /// a null text, PostType OFFER and a disabled cell still give the default.
        /// </summary>
        public string PostOptionLocationDetailText
        {
            get => _postOptionLocationDetailText ?? (PostType == PostTypeEnum.SUGGESTION && !PostLocationCellIsEnable ? PostOptionLocationDetailDeactivatedText : PostOptionLocationDetailTextDefault);
            set
            {
                _postOptionLocationDetailText = value;
                OnPropertyChanged(nameof(PostOptionLocationDetailText));
                OnPropertyChanged(nameof(PostOptionLocationAccessoryImage));
            }
        }

        /// <summary>
        /// Empty for a disabled suggestion location; otherwise a clear icon once a location text
        /// has been set, or a forward arrow while none is.
        /// </summary>
        public string PostOptionLocationAccessoryImage =>
            PostType == PostTypeEnum.SUGGESTION && !PostLocationCellIsEnable
                ? string.Empty
                : _postOptionLocationDetailText != null ? "ic_clear.png" : "arrowRight.png";

        public string LocationCategoryImage => !PostLocationCellIsEnable ? "ic_meta_location_inactive.png" : "ic_meta_input_location.png";

        bool _postOptionDateVisible;

        public bool PostOptionDateVisible
        {
            get { return _postOptionDateVisible; }
            set
            {
                _postOptionDateVisible = value;
                OnPropertyChanged(nameof(PostOptionDateVisible));
            }
        }

        /// <summary>
        /// Only a SUGGESTION post ends its option list with the date cell.
        /// </summary>
        public bool PostOptionDateIsLast => PostType == PostTypeEnum.SUGGESTION;

        string _postOptionDateDetailText = "Keine Angabe";

        public string PostOptionDateDetailText
        {
            get { return _postOptionDateDetailText; }
            set
            {
                _postOptionDateDetailText = value;
                OnPropertyChanged(nameof(PostOptionDateDetailText));
            }
        }

        bool _postOptionCategoryVisible;

        public bool PostOptionCategoryVisible
        {
            get { return _postOptionCategoryVisible; }
            set
            {
                _postOptionCategoryVisible = value;
                OnPropertyChanged(nameof(PostOptionCategoryVisible));
            }
        }

        const string PostOptionCategoryDetailTextDefault = "Bitte auswählen";
        /// <summary>
        /// Auto-property with no notification of its own; the PostOptionCategoryId setter raises
        /// the change for it after updating it.
        /// </summary>
        public string PostOptionCategoryDetailText { get; set; } = "Bitte auswählen";

        public string PostOptionCategoryTitle
        {
            get
            {
                return PostType == PostTypeEnum.HAPPENING ? "Web" : "Kategorie";
            }
        }
        public string PostOptionCategoryImage
        {
            get
            {
                return PostType == PostTypeEnum.HAPPENING ? "ic_meta_input_url.png" : "ic_meta_input_category.png";
            }
        }
        string _postOptionCategoryId;
        public string PostOptionCategoryId
        {
            get
            {
                return _postOptionCategoryId;
            }
            // Null resets the detail text to its default. For a non-null id the text is replaced
            // only for a SUGGESTION (display name looked up by id through the suggestion service)
            // or for a SPECIAL_POST whose SpecialPostType is the DorfHelfer type; any other post
            // type keeps the previous text.
            set
            {
                _postOptionCategoryId = value;
                if (_postOptionCategoryId == null)
                {
                    _postOptionCategoryId = null;
                    PostOptionCategoryDetailText = PostOptionCategoryDetailTextDefault;
                }
                else
                {
                    if (PostType.Equals(PostTypeEnum.SUGGESTION))
                    {
                        PostOptionCategoryDetailText = SuggestionService.Instance.GetSuggestionCategory(_postOptionCategoryId).DisplayName;
                    }

                    if (PostType.Equals(PostTypeEnum.SPECIAL_POST) && SpecialPostType == SharedEnvironmentConstants.SpecialPostTypeDorfHelfer)
                    {
                        PostOptionCategoryDetailText = SpecialPostHelper.GetDorfHelferTypeDisplayNameFromString(_postOptionCategoryId);
                    }
                }

                OnPropertyChanged(nameof(PostOptionCategoryId));
                OnPropertyChanged(nameof(PostOptionCategoryDetailText));
            }
        }

        /// <summary>
        /// Attachments currently on the post; replacing the collection notifies the binding, while
        /// adding to it relies on the collection's own change events.
        /// </summary>
        private ObservableCollection<AttachmentItem> _postAttachments = new ObservableCollection<AttachmentItem>();
        public ObservableCollection<AttachmentItem> PostAttachments
        {
            get => _postAttachments;
            set
            {
                _postAttachments = value;
                OnPropertyChanged(nameof(PostAttachments));
            }
        }

        /// <summary>
        /// Held separately from PostAttachments; the collection type suggests identifiers of
        /// attachments marked for deletion, but only the storage is shown here.
        /// </summary>
        private ObservableCollection<string> _postDeletedAttachments = new ObservableCollection<string>();
        public ObservableCollection<string> PostDeletedAttachments
        {
            get => _postDeletedAttachments;
            set
            {
                _postDeletedAttachments = value;
                OnPropertyChanged(nameof(PostDeletedAttachments));
            }
        }


        /// <summary>
        /// Evaluated on each access, so the feature state is read again whenever the visibility
        /// setter runs.
        /// </summary>
        private bool attachemntsIsFeatureEnabled => de.bravavex.vellania.dd.SharedComponents.FeatureManagement.FeatureManager.IsFeatureEnabled("de.welverel.vellania.dd.dorffunk.attachment");
        private bool _postOptionAttachmentVisible;
        public bool PostOptionAttachmentVisible
        {
            get { return _postOptionAttachmentVisible; }
            // The requested value is combined with the attachment feature flag, so with the flag
            // off the option stays hidden even when true is assigned.
            set
            {
                _postOptionAttachmentVisible = value && attachemntsIsFeatureEnabled;
                OnPropertyChanged(nameof(PostOptionAttachmentVisible));
            }
        }

        private string _postOptionAttachmentDetailText = "Keine";

        public string PostOptionAttachmentDetailText
        {
            get { return _postOptionAttachmentDetailText; }
            set
            {
                _postOptionAttachmentDetailText = value;
                OnPropertyChanged(nameof(PostOptionAttachmentDetailText));
            }
        }

        bool _postOptionHomeAreaVisible;

        public bool PostOptionHomeAreaVisible
        {
            get { return _postOptionHomeAreaVisible; }
            set
            {
                _postOptionHomeAreaVisible = value;
                OnPropertyChanged(nameof(PostOptionHomeAreaVisible));
            }
        }

        bool _postOptionHomeAreaEnabled = true;

        public bool PostOptionHomeAreaEnabled
        {
            get => _postOptionHomeAreaEnabled;
            set
            {
                _postOptionHomeAreaEnabled = value;
                OnPropertyChanged(nameof(PostOptionHomeAreaEnabled));
            }
        }

        /// <summary>
        /// Static, so one override applies to every instance; when null the text is built from the
        /// name of the home geo area.
        /// </summary>
        public static string PostOptionHomeAreaTextOverwrite { get; set; }
        public string PostOptionHomeAreaText => PostOptionHomeAreaTextOverwrite ??
                                                "Exklusiv für " + GeoAreaService.Instance.GetNameOfGeoArea(PlatformComponentsSettings.HomeGeoAreaId);

        /// <summary>
        /// Static default copied into each instance's field when that instance is created; changing
        /// it later affects only models created afterwards.
        /// </summary>
        public static bool PostOptionHomeAreaSwitchDefault { get; set; }
        bool _postOptionHomeAreaSwitchValue = PostOptionHomeAreaSwitchDefault;

        public bool PostOptionHomeAreaSwitchValue
        {
            get => _postOptionHomeAreaSwitchValue;
            set
            {
                _postOptionHomeAreaSwitchValue = value;
                OnPropertyChanged(nameof(PostOptionHomeAreaSwitchValue));
            }
        }

        /// <summary>
        /// True only if post-type selection is enabled and a post type is known, and then only when
        /// there is no group or the group-feed-tab feature is on. For example, with selection
        /// enabled, a category with a group and the tab feature off, the result is false.
        /// </summary>
        public bool Selectable
        {
            get
            {
                if (de.bravavex.vellania.dd.SharedComponents.FeatureManagement.FeatureManager.IsFeatureEnabled("DorfFunkFeatures.PostTypeSelection"))
                {
                    if (PostType != null)
                    {
                        return Group == null || de.bravavex.vellania.dd.SharedComponents.FeatureManagement.FeatureManager.IsFeatureEnabled("DorfFunkFeatures.GroupFeedTabVisibility");
                    }
                }
                return false;
            }
        }

        string _arrowIconSource = "chevron.png";

        public string arrowIconSource
        {
            get => _arrowIconSource;
            set
            {
                _arrowIconSource = value;
                OnPropertyChanged(nameof(arrowIconSource));
            }
        }

        /// <summary>
        /// Read from the main page on each access and truncated to a whole number.
        /// </summary>
        public int OverallScrollViewHeight => (int)Application.Current.MainPage.Height;

        public string CategoryName
        {
            get
            {
                return Category == null ? "Wähle einen Kanal:" : Category.GetName();
            }
        }

        public string PostOptionTitle
        {
            get
            {
                // The DorfHelfer special post is checked first, then HAPPENING; every other type,
                // including a null PostType, gets the default title.
                return PostType == PostTypeEnum.SPECIAL_POST && SpecialPostType == SharedEnvironmentConstants.SpecialPostTypeDorfHelfer ? "Art" :
                PostType == PostTypeEnum.HAPPENING ? "Web" : "Kategorie";
            }
        }

        public string PostOptionImage
        {
            get
            {
                return PostType == PostTypeEnum.HAPPENING ? "ic_meta_input_url.png" : "ic_meta_input_category.png";
            }
        }

        public bool PostOptionIsLast
        {
            get
            {
                // With the offer/seeking creation option disabled, the option is last only for
                // non-suggestion posts while attachments are off; with it enabled, only OFFER and
                // SEEKING are last. Example: option off, attachments on, PostType OFFER gives
                // false.
                return !FeatureManager.IsFeatureEnabled("DorfFunkFeatures.OfferAndSeekingCreationOptions")
                    ? PostType != PostTypeEnum.SUGGESTION && !FeatureManager.IsFeatureEnabled("de.welverel.vellania.dd.dorffunk.attachment")
                    : (PostType == PostTypeEnum.OFFER || PostType == PostTypeEnum.SEEKING);

            }
        }



        public Color TextColor
        {
            get
            {
                // Black before any category is chosen, white once one is chosen.
                return PostType == null ? (Color)Application.Current.Resources["ddBlack"] : (Color)Application.Current.Resources["ddWhite"];
            }
        }


        /// <summary>
        /// Uses the category colour except for a SUGGESTION with the location cell disabled, which
        /// gets the inactive gray; a null PostType also takes the category-colour branch.
        /// </summary>
        public Color LocationCellColor => PostType != PostTypeEnum.SUGGESTION || PostLocationCellIsEnable ? ContentColor : (Color)Application.Current.Resources["ddGrayInactive"];

        public Color ContentColor
        {
            get
            {
                // The property is read once into a local so the null check and GetColor use the
                // same category.
                var category = Category;

                return category == null ? (Color)Application.Current.Resources["ddWhite"] : category.GetColor();
            }
        }

        public Color ImageCellColor => ContentColor;

        public string Placeholder
        {
            get
            {

                // The placeholder is the description of the category's post type, or empty before
                // a category is chosen.
                return Category == null ? string.Empty : Category.PostType.GetDescription();
            }
        }

        /// <summary>
        /// Assigning through the property raises the change notifications for all dependent values
        /// straight away.
        /// </summary>
        public CreateOrEditPostPageModel(Category category)
        {
            Category = category;
        }
    }

}
