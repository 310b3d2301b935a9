/*
 * Holds the state of an attachment picker: the current list of attachments and the limits read
 * once from AttachmentUtil for the given view type. Title, IsAddEnabled, AddButtonColor and
 * FooterHeight are computed from the attachment count and the limit, and the Attachments setter
 * re-notifies each of them. They therefore refresh only when a new collection is assigned, not
 * when items are added to or removed from the existing one.
 */
using System;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace DorfFunkShared.Shared.UI.Post.Attachment
{
    public class AttachmentSelectionPageViewModel : PropertyChangedViewModelBase
    {
        private ObservableCollection<AttachmentItem> _attachments;
        private AttachmentViewType _attachmentViewType;
        public ObservableCollection<AttachmentItem> Attachments
        {
            get
            {
                return _attachments;
            }
            set
            {
                _attachments = value;
                OnPropertyChanged("Attachments");
                OnPropertyChanged("IsAddEnabled");
                OnPropertyChanged("AddButtonColor");
                OnPropertyChanged("Title");
                OnPropertyChanged("FooterHeight");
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
                OnPropertyChanged("AttachmentViewType");
                OnPropertyChanged("Title");
            }
        }

        /// <summary>
        /// This is set once in the constructor from the view type passed in, so later changes to
        /// AttachmentViewType do not recompute it.
        /// </summary>
        public int AttachmentsLimit { get; private set; }
        public string AllowedMediaTypes { get; private set; }
        public string AttachmentSizeLimit { get; private set; }
        public string Title
        {
            get
            {
                // For example, 2 attachments with a limit of 5 give "Dateianhänge (2/5)".
                return $"Dateianhänge ({Attachments.Count}/{AttachmentsLimit})";
            }
        }
        public bool IsAddEnabled
        {
            get
            {
                // Adding stays possible while the count is below the limit; at 5 of 5 it turns
                // false, and AddButtonColor switches to the disabled colour.
                return Attachments.Count < AttachmentsLimit;
            }
        }

        public Color AddButtonColor
        {
            get
            {
                if (IsAddEnabled)
                {
                    return (Color)Application.Current.Resources["ddNavigationBarColor"];
                }
                else
                {
                    return (Color)Application.Current.Resources["ddDisabledButtonColor"];
                }
            }
        }

        public double FooterHeight
        {
            get
            {
                // Returns -1 when at least one attachment exists and 0 when the list is empty.
                return (Attachments.Count > 0 ? -1 : 0);
            }
        }

        public AttachmentSelectionPageViewModel(AttachmentViewType attachmentViewType)
        {
            this.AttachmentViewType = attachmentViewType;
            this.AttachmentsLimit = AttachmentUtil.GetAttachmentsLimit(attachmentViewType);
            this.AllowedMediaTypes = AttachmentUtil.GetAllowedMediaTypes();
            this.AttachmentSizeLimit = AttachmentUtil.GetAttachmentSizeLimit();
        }

    }
}
