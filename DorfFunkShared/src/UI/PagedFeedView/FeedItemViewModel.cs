/*
 * Turns one ClientPost into the display state of a feed card. The constructor copies timestamps
 * and event fields, picks the preview image and its crop, then sets colors, title and author per
 * post type, with organization data overriding the author last. UpdateFeedItemViewModel refreshes
 * counters, filter state and image visibility on each call, and re-derives id, author, text and
 * image only when the post's modification stamp changed. Computed properties read
 * IsDarkColorScheme, FilterStatus and isLastItem. The tap command debounces and sends an
 * open-post-detail message.
 */
using RENLAVO.PlatformComponents.RestEventQueueing;
using RENLAVO.Xam.BaseUI.FFImageTransformations;
using DorfFunkShared.Services;
using DorfFunkShared.Services.Group.Model;
using DorfFunkShared.Services.Organization.Exchange.Model;
using DorfFunkShared.Shared.UI.Feed;
using DorfFunkShared.Shared.UI.PostDetail;
using DorfFunkShared.Shared.Util;
using FFImageLoading.Work;
using IO.Swagger.Model;
using Plugin.Connectivity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;
using de.bravavex.vellania.dd.BaseComponents;
using de.bravavex.vellania.dd.SharedUI.Util.Media;

namespace DorfFunkShared.UI.PagedFeedView
{
    public class FeedItemViewModel : PostDetailsBase
    {
        public FeedItemViewModel(ClientPost post, GroupModel group = null) : base(post)
        {
            Created = post.Created ?? 0;
            LastActivity = post.LastActivity ?? 0;
            // Falls back to Created when the post was never modified, and to 0 when neither is
            // set.
            LastModified = post.LastModified ?? post.Created ?? 0;

            Group = group;
            HiddenForOtherHomeAreas = post.HiddenForOtherHomeAreas;

            HappeningStartTimestamp = post.Happening?.StartTime ?? 0;
            HappeningEndTimestamp = post.Happening?.EndTime ?? 0;
            // A post without a Happening counts as an all-day event; its start and end stamps
            // become 0.
            HappeningAllDayEvent = post.Happening?.AllDayEvent ?? true;
            HappeningAddressStreet = post.Happening?.CustomAddress?.Street;
            HappeningAddressZip = post.Happening?.CustomAddress?.Zip;
            HappeningAddressCity = post.Happening?.CustomAddress?.City;
            HappeningAddressName = post.Happening?.CustomAddress?.Name;


            // Prefers the first image that has a crop definition; for images [A without crop, B
            // with crop], B is shown. Otherwise the first image is used, or null when there are
            // none.
            MediaItem imageToShow = post?.ImagesList?.FirstOrDefault(i => i.RelativeImageCropDefinition != null) ?? post?.ImagesList?.FirstOrDefault();
            // When the image is hidden, the file name transparent.png is used as a placeholder.
            ImageUrl = IsImageVisible ? MediaUtil.GetBestUrlForCurrentContextAndDesiredSize(imageToShow, MediaItemSize.Small) : "transparent.png";

            if ((imageToShow?.RelativeImageCropDefinition) != null)
            {
                // Arguments go in the order width, height, x offset, y offset, all relative to the
                // image size.
                Transformations.Add(new RelativeCropTransformation(imageToShow.RelativeImageCropDefinition.RelativeWidth, imageToShow.RelativeImageCropDefinition.RelativeHeight, imageToShow.RelativeImageCropDefinition.RelativeOffsetX, imageToShow.RelativeImageCropDefinition.RelativeOffsetY));
            }

            ApplyTypeSpecificAdjustments(post);

            // A post whose id still starts with the temporary-id prefix is flagged as pending. The
            // ordinal comparison matches the prefix character by character, independent of
            // culture.
            IsPendingNetwork = this.PostId.StartsWith(TemporaryIdManager.Instance.GetPrefixForTemporaryIdType(TemporaryIdType.NormalEvents), StringComparison.Ordinal);
        }

        private void ApplyTypeSpecificAdjustments(ClientPost post)
        {
            // Runs from the constructor after the image is set. The organization block after the
            // switch runs last, so it overrides the author name and picture set here.
            switch (ItemType)
            {
                case ClientPost.PostTypeEnum.GOSSIP:
                    // A gossip post without a group id keeps the gossip color; one with a group id
                    // gets a white, light-scheme card.
                    if (String.IsNullOrEmpty(post.Gossip.GroupId))
                    {
                        BackgroundColor = (Color)Application.Current.Resources["ddGossip"];
                    }
                    else
                    {
                        BackgroundColor = (Color)Application.Current.Resources["ddWhite"];
                        IsDarkColorScheme = false;

                        // The group title bar depends on whether a GroupModel was passed to the
                        // constructor, not on the post's group id.
                        if (IsGroupPost)
                        {
                            IsTitleVisible = true;
                            Title = GroupName;
                            TitleBackgroundColor = (Color)Application.Current.Resources["ddGroup"];
                        }
                    }

                    break;
                case ClientPost.PostTypeEnum.HAPPENING:

                    //Title Header:
                    if (post.Happening?.StartTime != null)
                    {
                        IsTitleVisible = true;

                        // EndTime 0 is treated like a missing end. Dates are compared as local
                        // calendar days, so an event ending today is not yet marked as past.
                        // Example: an end date of yesterday gives Bereits stattgefunden.
                        if (post.Happening?.EndTime != null &&
                            post.Happening?.EndTime != 0 &&
                            post.Happening.EndTime.Value.toDateTimeLocal().Date < DateTime.Today)
                        {
                            //event day covered
                            Title = "Bereits stattgefunden";
                        }
                        else if ((post.Happening?.EndTime == null || post.Happening?.EndTime == 0) &&
                                      post.Happening.StartTime.Value.toDateTimeLocal().Date < DateTime.Today)
                        {
                            //Event day not covered:
                            Title = "Bereits stattgefunden";
                        }
                        else if (post.Happening?.EndTime != null &&
                                 post.Happening?.EndTime != 0 &&
                                 post.Happening.EndTime.Value.toDateTimeLocal().Date > post.Happening.StartTime.Value.toDateTimeLocal().Date)
                        {
                            // A range is shown only when the end falls on a later day than the
                            // start. The format gives the day, a period, the culture's short month
                            // name and a literal period.
                            Title = post.Happening.StartTime.Value.toDateTimeLocal().ToString("d. MMM.") + " - " + post.Happening.EndTime.Value.toDateTimeLocal().ToString("d. MMM.");
                        }
                        else
                        {
                            // Events on a single day, or with no end, show only the start date.
                            Title = post.Happening.StartTime.Value.toDateTimeLocal().ToString("d. MMM.");
                        }
                    }
                    else
                    {
                        // With no start time, the title bar stays hidden, but TitleBackgroundColor
                        // below is still set.
                        IsTitleVisible = false;
                    }

                    if (post.Creator == null)
                    {
                        // Events without a creator show the site name, or DorfNews when there is
                        // none, and the site picture or the named fallback icon.
                        PersonName = post?.Happening?.SiteName ?? "DorfNews";
                        PersonImageUrl = post?.Happening?.SitePicture != null ? MediaUtil.GetBestUrlForCurrentContextAndDesiredSize(post.Happening.SitePicture, MediaItemSize.SmallThumbnail, false) : "btn_menu_news_inactive";
                    }
                    BackgroundColor = (Color)Application.Current.Resources["ddWhite"];
                    IsDarkColorScheme = false;
                    TitleBackgroundColor = (Color)Application.Current.Resources["ddHappening"];
                    break;
                case ClientPost.PostTypeEnum.OFFER:
                    BackgroundColor = (Color)Application.Current.Resources["ddOffer"];
                    break;
                case ClientPost.PostTypeEnum.SEEKING:
                    BackgroundColor = (Color)Application.Current.Resources["ddSeeking"];
                    break;
                case ClientPost.PostTypeEnum.NEWS_ITEM:
                    BackgroundColor = (Color)Application.Current.Resources["ddWhite"];

                    //title
                    IsTitleVisible = true;
                    // When Categories is null, the lifted comparison yields false, so the site
                    // name becomes the title.
                    bool hasCategory = post?.NewsItem?.Categories?.Length > 0;
                    // ?? binds tighter than ?:, so the DorfNews fallback applies only to the
                    // no-category branch.
                    Title = (!hasCategory) ? post?.NewsItem?.SiteName ?? "DorfNews" : post?.NewsItem.Categories;

                    //"Person"
                    PersonName = post?.NewsItem?.SiteName ?? "DorfNews";
                    PersonImageUrl = post?.NewsItem?.SitePicture != null ? MediaUtil.GetBestUrlForCurrentContextAndDesiredSize(post.NewsItem.SitePicture, MediaItemSize.SmallThumbnail, false) : "btn_menu_news_inactive";

                    PersonNameStringIsVisible = hasCategory;
                    if (!PersonNameStringIsVisible)
                    {
                        // With the name line hidden, the place line moves down 8 units from the
                        // default margin of (36, 0, 0, 0).
                        PlaceMargin = new Thickness(36, 8, 0, 0);
                    }

                    IsDarkColorScheme = false;
                    TitleBackgroundColor = (Color)Application.Current.Resources["ddNews"];
                    break;

                case ClientPost.PostTypeEnum.SUGGESTION:
                    BackgroundColor = (Color)Application.Current.Resources["ddSuggestion"];
                    if (post?.Suggestion?.CustomAddress != null)
                    {
                        // Only suggestions with a custom address get a map position. The address
                        // must also carry a GpsLocation, whose coordinates are cast to double.
                        FeedItemPosition = new Xamarin.Forms.GoogleMaps.Position((double)post.Suggestion.CustomAddress.GpsLocation.Latitude, (double)post.Suggestion.CustomAddress.GpsLocation.Longitude);
                        FeedItemLocationName = post?.Suggestion?.CustomAddress?.Name;
                    }
                    break;

                case ClientPost.PostTypeEnum.SPECIAL_POST:
                    BackgroundColor = (Color)Application.Current.Resources["ddWhite"];

                    //title
                    IsTitleVisible = true;
                    IsDarkColorScheme = false;
                    TitleBackgroundColor = (Color)Application.Current.Resources["ddSpecialPost"];
                    string title = SpecialPostHelper.GetDorfHelferTypeDisplayNameFromEnum(post.SpecialPost.DorfHelferTypeEnumValue);
                    if (!String.IsNullOrEmpty(title))
                        title += " in ";
                    // If the helper type has a display name X, the title reads X in followed by
                    // the special post name; an empty name leaves only the special post name.
                    Title = title + ClientPost.SpecialPostName;

                    break;

                default:
                    // Post types not listed above fall back to the gossip background.
                    BackgroundColor = (Color)Application.Current.Resources["ddGossip"];
                    break;
            }

            if (this.OrganizationModel != null)
            {
                // Keeps the name and picture set earlier when the organization has no name or
                // logo.
                PersonName = this.OrganizationModel?.Name ?? PersonName;
                PersonImageUrl = this.OrganizationModel?.LogoImage != null ? MediaUtil.GetBestUrlForCurrentContextAndDesiredSize(this.OrganizationModel.LogoImage, 
                                                                                MediaItemSize.SmallThumbnail) : PersonImageUrl;
                // Contains on a null Tags list yields null, and GetValueOrDefault turns that into
                // false. The emergency-aid colors apply only to news items.
                if ((this.OrganizationModel?.Tags?.Contains(ClientOrganization.OrganizationTagsEnum.PUBLIC_EMERGENCY_AID)).GetValueOrDefault() &&
                    ItemType == ClientPost.PostTypeEnum.NEWS_ITEM)
                {
                    //Officical Newsitem
                    BackgroundColor = (Color)Application.Current.Resources["ddWhite"];
                    TitleBackgroundColor = (Color)Application.Current.Resources["ddEmergencyAidColor"];
                }
            }
        }

        public void UpdateFeedItemViewModel(ClientPost post)
        {
            if (post == null)
            {
                // The argument is checked before any field is touched, so a null post changes
                // nothing.
                throw new ArgumentNullException(nameof(post));
            }

            CommentCount = post.CommentCount ?? 0;
            // A null Liked value counts as not liked.
            IsLiked = post.Liked == true;
            LikeCount = post.LikeCount ?? 0;
            FilterStatus = post.FilterStatusEnumValue;
            // Images are hidden whenever any filter status is set, even when the post has images;
            // a missing ImagesList counts as no images.
            IsImageVisible = FilterStatus == null && post.ImagesList?.Count > 0;

            //update profile image
            if (post.Creator != null)
            {
                // The profile image is refreshed on every call, outside the modification check
                // below.
                PersonImageUrl = GetProfileImageForPerson(post?.Creator);
            }

            // Id, author, text and image are re-derived only when the stored stamp differs from
            // the post's. Afterwards PostLastModified holds the post's LastModified, or 0 when it
            // is null.
            if (PostLastModified != post.LastModified)
            {
                PostId = post.ID;
                CreatorId = post.Creator?.Id;

                // Follows the same order as the constructor: creator name, then site name for
                // creator-less events and news, and finally the organization name.
                PersonName = post.Creator?.FullName ?? "";
                if (ItemType == ClientPost.PostTypeEnum.HAPPENING && post.Creator == null)
                {
                    PersonName = post?.Happening?.SiteName ?? "DorfNews";
                }
                else if (ItemType == ClientPost.PostTypeEnum.NEWS_ITEM && post.Creator == null)
                {
                    PersonName = post?.NewsItem?.SiteName ?? "DorfNews";
                }
                if (this.OrganizationModel != null)
                {
                    PersonName = this.OrganizationModel?.Name ?? PersonName;
                }

                Text = post.Text;
                PostLastModified = post.LastModified ?? 0;


                MediaItem imageToShow = post?.ImagesList?.FirstOrDefault(i => i.RelativeImageCropDefinition != null) ?? post?.ImagesList?.FirstOrDefault();
                // Uses the IsImageVisible value just computed, so a filtered post gets the
                // transparent placeholder.
                ImageUrl = IsImageVisible ? MediaUtil.GetBestUrlForCurrentContextAndDesiredSize(imageToShow, MediaItemSize.Small) : "transparent.png";

                if ((imageToShow?.RelativeImageCropDefinition) != null)
                {
                    // The list is emptied before the new crop is added, so only one crop applies.
                    Transformations.Clear();
                    Transformations.Add(new RelativeCropTransformation(imageToShow.RelativeImageCropDefinition.RelativeWidth, imageToShow.RelativeImageCropDefinition.RelativeHeight, imageToShow.RelativeImageCropDefinition.RelativeOffsetX, imageToShow.RelativeImageCropDefinition.RelativeOffsetY));
                }
            }

            // These four properties are announced so that bound views re-read them after the
            // update.
            OnPropertyChanged(nameof(IsImageVisible));
            OnPropertyChanged(nameof(PersonImageUrl));
            OnPropertyChanged(nameof(FilterStatus));
            OnPropertyChanged(nameof(ImageUrl));
        }

        public long Created { get;}
        public long LastModified { get; }
        public long LastActivity { get; }
        public Color BackgroundColor { get; private set; }
        public bool IsTitleVisible { get; private set; }

        /// <summary>
        /// Default left indent of 36 units; news items without a category switch to (36, 8, 0, 0).
        /// </summary>
        public Thickness PlaceMargin { get; private set; } = new Thickness(36, 0, 0, 0);
        public string Title { get; set; }
        public Color TitleTextColor { get; }
        public Color TitleBackgroundColor { get; private set; }
        public string ImageUrl { get; private set; }

        /// <summary>
        /// Image transformations from FFImageLoading that are applied to ImageUrl; it holds a
        /// relative crop when the chosen image defines one.
        /// </summary>
        public List<ITransformation> Transformations { get; set; } = new List<ITransformation>();

        public bool PersonImageIsVisible { get; private set; } = true;
        public bool PersonNameStringIsVisible { get; private set; } = true;

        private bool isLastItem = false;
        public int LineLimit 
        {
            // The text shows 3 lines next to an image and 8 lines without one.
            get { if (IsImageVisible) { return 3; } else { return 8; } }
        }
        public string QueueIconSource
        {
            get
            {
                // Light cards, where IsDarkColorScheme is false, use the dark queue icon; dark
                // cards use the light variant.
                if (!IsDarkColorScheme)
                {
                    return "ic_queue_on_black.png";
                }
                return "ic_queue.png";
            }
        }
        public Color QueueTextColor
        {
            get
            {
                if (!IsDarkColorScheme)
                {
                    // Light cards get the status color resource; dark cards get white text.
                    return (Color)Application.Current.Resources["ddGroupPostCreationStatusColor"];
                }
                return (Color)Application.Current.Resources["ddWhite"];
            }
        }
        public CustomLabel.Type CustomLabelTextType
        {
            get
            {
                // Blocked or flagged posts are drawn in italics; all others, including posts with
                // a null status, in bold.
                if ((FilterStatus == ClientPost.FilterStatusEnum.BLOCKED) || (FilterStatus == ClientPost.FilterStatusEnum.FLAGGED))
                {
                    return CustomLabel.Type.ITALIC;
                }
                return CustomLabel.Type.BOLD;
            }
        }

        /// <summary>
        /// Set only for suggestions with a custom address and null for every other post.
        /// </summary>
        public Xamarin.Forms.GoogleMaps.Position? FeedItemPosition { get; private set; } = null;
        public string FeedItemLocationName { get; private set; } = null;         
        /// <summary>
        /// Fixed at construction; only the message below changes with connectivity.
        /// </summary>
        public bool IsPendingNetwork { get; }
        public string IsPendingNetworkMessage
        {
            get
            {
                // Evaluated on every read, so the text reflects the connection state at the moment
                // it is read.
                if(CrossConnectivity.Current.IsConnected)
                {
                    return "Wird gefunkt...";
                }
                else
                {
                    return "Wartet auf Internet...";
                }
            }
        }
        public bool HiddenForOtherHomeAreas { get; }

        public GroupModel Group { get; }

        public bool IsGroupPost => Group != null;
        public bool IsLastItem 
        {
            set
            {
                // Also raises LastItemBottomBarMargin, because that margin is derived from this
                // flag.
                this.isLastItem = value;
                OnPropertyChanged(nameof(IsLastItem));
                OnPropertyChanged(nameof(LastItemBottomBarMargin));
            }
            get
            {
                return isLastItem;
            }
        }

        public Thickness LastItemBottomBarMargin
        {
            get
            {
                // The last card gets a bottom margin of 7; all others get 0.
                if (isLastItem)
                {
                    return new Thickness(5, 7, 5, 7);
                }
                return new Thickness(5, 7, 5, 0);
            }

        }

        /// <summary>
        /// Gives an empty string for posts without a group, so the title never becomes null.
        /// </summary>
        public string GroupName => Group?.Name ?? string.Empty;

        public long HappeningStartTimestamp { get; }
        public long HappeningEndTimestamp { get; }
        public bool HappeningAllDayEvent { get; }
        public string HappeningAddressStreet { get; }
        public string HappeningAddressCity { get;  }
        public string HappeningAddressZip { get; }
        public string HappeningAddressName { get; }

        public ICommand FeedItemTapped
        {
            get
            {
                // Each read of the property creates a new Command that captures this instance's
                // PostId.
                return new Command(async () =>
                {
                    // The debounce key is a constant string, so taps on every feed item share one
                    // key and a one-second window.
                    await Debouncer.DebounceAsync("OnFeedItemTapped", async () =>
                    {
                        try
                        {
                            PostDetailNavigationMessagingCenterManager.Instance.SendOpenPostDetailMessage(PostId);
                        }
                        catch (RENLAVO.PlatformComponents.Service.DDRequestException e)
                        {
                            // Only DDRequestException is caught and logged; any other exception
                            // leaves the handler.
                            ServiceLogger.Error(e.Error, nameof(FeedItemTapped));
                        }
                    }, TimeSpan.FromSeconds(1));
                });
            }
        }
    }
}
