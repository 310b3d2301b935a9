using System;
using System.Collections.ObjectModel;

namespace DorfFunkShared.Shared.UI.Post.Attachment
{
    /// <summary>
    /// Carries the picker result: the current attachment list plus the strings recorded for deleted
    /// attachments.
    /// </summary>
    public class AttachmentsSelectedEventArgs : EventArgs
    {
        public ObservableCollection<AttachmentItem> Attachments { get; set; }
        public ObservableCollection<string> DeletedAttachments { get; set; }
        /// <summary>
        /// The temporary ids of one uploaded document or image, for handlers that take a single file.
        /// </summary>
        public string ClientAttachmentID { get; set; }
        public string ClientMediaID { get; set; }
        public AttachmentsSelectedEventArgs(ObservableCollection<AttachmentItem> attachments, ObservableCollection<string> deletedAttachments)
        {
            this.Attachments = attachments;
            this.DeletedAttachments = deletedAttachments;
        }
    }
}
