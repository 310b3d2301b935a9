/*
 * Represents one attachment row and derives its display values from its state: the bottom bar
 * margin from whether it is the last row, and the icon, text colour and external link icon from
 * the view type. Each setter raises change notifications for its own property and for every
 * computed property that reads it, so bound views refresh those values although they have no
 * backing fields. Id, TemporaryId, Name, Path and Type are plain properties and raise no
 * notifications.
 */
using System;
using Xamarin.Forms;

namespace DorfFunkShared.Shared.UI.Post.Attachment
{
    public class AttachmentItem : PropertyChangedViewModelBase
    {
        private bool _isLast;
        private AttachmentViewType _attachmentViewType;

        public string Id { get; set; }
        public string TemporaryId { get; set; }
        public string Name { get; set; }
        public string Path { get; set; }
        public AttachmentType Type { get; set; }

        /// <summary>
        /// Only name and type are required; id, temporary id and path default to null when omitted.
        /// </summary>
        public AttachmentItem(string name, AttachmentType type, string id = null, string temporaryId = null, string path = null)
        {
            this.Id = id;
            this.TemporaryId = temporaryId;
            this.Name = name;
            this.Type = type;
            this.Path = path;
        }

        /// <summary>
        /// The last item gets no margin, and every other item gets a 16-unit left inset with zero
        /// on the other sides.
        /// </summary>
        public Thickness BottomBarMargin
        {
            get
            {
                if (IsLast)
                {
                    return new Thickness(0);
                }

                return new Thickness(16, 0, 0, 0);
            }
        }

        public bool IsLast
        {
            get
            {
                return _isLast;
            }
            set
            {
                _isLast = value;
                OnPropertyChanged(nameof(IsLast));
                // BottomBarMargin is computed from IsLast, so it must be re-notified here or bound
                // views keep the old margin.
                OnPropertyChanged(nameof(BottomBarMargin));
            }
        }

        public AttachmentViewType AttachmentViewType
        {
            get
            {
                return _attachmentViewType;
            }
            set
            {
                _attachmentViewType = value;
                OnPropertyChanged(nameof(AttachmentViewType));
                OnPropertyChanged(nameof(Icon));
                OnPropertyChanged(nameof(TextColor));
                OnPropertyChanged(nameof(LinkIcon));
            }
        }

        public string Icon
        {
            get
            {
                // The icon depends on both Type and AttachmentViewType, but only a change of
                // AttachmentViewType raises a notification for it.
                return AttachmentUtil.GetAttachmentIcon(this.Type, this.AttachmentViewType);
            }
        }

        public Color TextColor
        {
            get
            {
                // DETAIL uses the ddWhite resource and every other view type uses ddBlack, looked
                // up from the application resources on each read.
                if (this.AttachmentViewType == AttachmentViewType.DETAIL)
                {
                    return (Color)Application.Current.Resources["ddWhite"];
                }

                return (Color)Application.Current.Resources["ddBlack"];
            }
        }

        public string LinkIcon
        {
            get
            {
                // This follows the same split as TextColor: DETAIL gets the post link icon name,
                // and any other view type gets the comment link icon name.
                if (this.AttachmentViewType == AttachmentViewType.DETAIL)
                {
                    return "ic_post_externallink";
                }

                return "ic_comment_externallink";
            }
        }

    }
}
