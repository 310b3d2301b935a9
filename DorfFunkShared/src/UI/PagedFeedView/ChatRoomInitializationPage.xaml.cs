/*
 * Holds the loaded feed items and paging counters for a paged feed list. It derives the German
 * texts shown for an empty list from the page type and post type. It also tracks whether the
 * footer is shown and how tall it is. Setters raise change notifications for the derived
 * properties that read them, so bindings on the placeholders and the footer height refresh when
 * their inputs change. The end-of-list text asks PostService for the post day limit of the current
 * post type.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using DorfFunkShared.Services;
using Xamarin.Forms;

namespace DorfFunkShared.UI.PagedFeedView
{
    public class PagedFeedListViewModel : Shared.UI.PropertyChangedViewModelBase
    {
        /// <summary>
        /// Plain auto-properties that raise no change notification, so bindings do not see later
        /// updates to them.
        /// </summary>
        public int NextPageNumber { get; set; } = 0;
        public int ItemThreshold { get; set; } = 5;
        ObservableCollection<FeedItemViewModel> _feedItems = new ObservableCollection<FeedItemViewModel>();

        public ObservableCollection<FeedItemViewModel> FeedItems
        {
            get => _feedItems;
            // Replacing the collection raises a FeedItems change; adds and removes inside it are
            // reported by ObservableCollection itself.
            set
            {
                _feedItems = value;
                OnPropertyChanged();
            }
        }

        private string _placeholderTopText;
        public string PlaceholderTopText
        {
            // Recomputed on each read. For a page type the switch does not cover, it returns the
            // last stored value, which is null until the setter is used. For FEED, OWN or
            // PARTICIPATED, a value set earlier is overwritten on the next read.
            get
            {
                switch (PostPageType)
                {
                    case Shared.Service.Model.PostPageType.FEED: _placeholderTopText = "Noch herrscht Funkstille"; break;
                    case Shared.Service.Model.PostPageType.OWN: _placeholderTopText = "Funkbereit!"; break;
                    case Shared.Service.Model.PostPageType.PARTICIPATED:  _placeholderTopText = "Bereit zum Mitfunken?"; break;
                }
                return _placeholderTopText;
            }
            set => _placeholderTopText = value;
        }

        private string _placeholderBottomText;
        public string PlaceholderBottomText
        {
            get
            {
                switch (PostPageType)
                {
                    // For FEED the text also depends on PostType: news items and happenings get
                    // their own text, while any other or null post type gets the general prompt.
                    case Shared.Service.Model.PostPageType.FEED:    
                        switch (PostType)
                        {
                            case IO.Swagger.Model.ClientPost.PostTypeEnum.NEWS_ITEM: _placeholderBottomText = "Aktuell gibt es keine" + System.Environment.NewLine + "Neuigkeiten."; break;
                            case IO.Swagger.Model.ClientPost.PostTypeEnum.HAPPENING: _placeholderBottomText = "Zurzeit stehen keine" + System.Environment.NewLine + "Veranstaltungen an."; break;
                            default: _placeholderBottomText = "Das lässt sich schnell ändern:" + System.Environment.NewLine + "Funk doch mal was!"; break;
                        }
                        break;
                    case Shared.Service.Model.PostPageType.OWN: _placeholderBottomText = "Deine Gemeinde freut sich darauf, von dir zu hören."; break;
                    case Shared.Service.Model.PostPageType.PARTICIPATED:    _placeholderBottomText = "Hier findest du Funks, die du kommentiert hast."; break;
                }
                return _placeholderBottomText;
            }
            set => _placeholderBottomText = value;
        }

        private Shared.Service.Model.PostPageType _postPageType;

        public Shared.Service.Model.PostPageType PostPageType
        {
            get => _postPageType;
            // Raises changes for both placeholder texts because their getters read this value; no
            // change is raised for PostPageType itself.
            set
            {
                _postPageType = value;
                OnPropertyChanged(nameof(PlaceholderTopText));
                OnPropertyChanged(nameof(PlaceholderBottomText));
            }
        }

        private IO.Swagger.Model.ClientPost.PostTypeEnum? _postType;

        public IO.Swagger.Model.ClientPost.PostTypeEnum? PostType
        {
            get => _postType;
            set
            {
                _postType = value;
                OnPropertyChanged(nameof(PlaceholderTopText));
                OnPropertyChanged(nameof(PlaceholderBottomText));
            }
        }

        private PostSortType? _sortType = null;

        public PostSortType? SortType
        {
            get => _sortType;
            set 
            {
                _sortType = value;
                OnPropertyChanged();
            }
        }
        
        /// <summary>
        /// -1 is the Xamarin.Forms default HeightRequest and leaves the footer at its natural
        /// height, while 0 collapses it. The property has no setter, so FooterVisibility's setter
        /// raises its change.
        /// </summary>
        public int FooterHeightRequest
        {
            get => FooterVisibility ? -1 : 0;
        }
     
        private bool _footerVisibility = false;
        
        public bool FooterVisibility
        {
            get => _footerVisibility;
            set
            {
                _footerVisibility = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(FooterHeightRequest));
            }
        }

        /// <summary>
        /// Shows the footer once any item is loaded; with 0 items it sets false, which gives a
        /// height of 0.
        /// </summary>
        public void UpdateFooterVisibility() => FooterVisibility = FeedItems.Count > 0;
        
        private bool _reachedEnd = false;

        public bool ReachedEnd
        {
            get => _reachedEnd;
            // Only notifies listeners of FooterVisibility and FooterHeightRequest; it does not
            // change _footerVisibility, so bound views re-read the current values.
            set
            {
                _reachedEnd = value;
                OnPropertyChanged(nameof(FooterVisibility));
                OnPropertyChanged(nameof(FooterHeightRequest));
            }
        }
        
        private int PostDayLimit() => PostService.Instance.GetPostDayLimit(PostType); 
        
        /// <summary>
        /// The day-limit wording appears only on FEED pages with a nonzero limit; a limit of 14
        /// gives "letzten 14 Tagen". PostDayLimit is queried twice, and the second result is the
        /// one shown.
        /// </summary>
        public string NoFurtherPostsText => PostPageType == Shared.Service.Model.PostPageType.FEED && PostDayLimit() != 0 ? "Es gibt keine weiteren Funks aus den letzten " + PostDayLimit() + " Tagen." : "Es gibt keine weiteren Funks in diesem Kanal.";
        
        private List<Services.Organization.Exchange.Model.ClientOrganization.OrganizationTagsEnum> _requiredOrganizationTags;
        public List<Services.Organization.Exchange.Model.ClientOrganization.OrganizationTagsEnum> RequiredOrganizationTags
        {
            get => _requiredOrganizationTags;
            set
            {
                _requiredOrganizationTags = value;
                OnPropertyChanged();
            }
        }
        
        private List<Services.Organization.Exchange.Model.ClientOrganization.OrganizationTagsEnum> _forbiddenOrganizationTags;
        public List<Services.Organization.Exchange.Model.ClientOrganization.OrganizationTagsEnum> ForbiddenOrganizationTags
        {
            get => _forbiddenOrganizationTags;
            set
            {
                _forbiddenOrganizationTags = value;
                OnPropertyChanged();
            }
        }
    }
}
