namespace DorfFunkShared.Shared.UI.Post.Attachment
{
    /// <summary>
    /// Represents the different Enum Types of the Attachments in the feed. Every Attachment Type gets his own specific Visual.
    /// </summary>
    public enum AttachmentType
    {
        /// <summary>
        /// Members carry implicit values from 0 in declaration order, so insert new types before
        /// DEFAULT only if no stored or compared numeric values depend on them.
        /// </summary>
        PDF,
        DOCX,
        PPTX,
        /// <summary>
        /// The member is spelled XLXS; renaming it breaks every switch or mapping that uses this
        /// name.
        /// </summary>
        XLXS,
        TXT,
        DEFAULT
    }

    /// <summary>
    /// The enum <c>AttachmentViewType</c> models the position in the view. Attachments will be represented with a different format depending at which position they are.
    /// </summary>
    public enum AttachmentViewType {
        /// <summary>
        /// The attachment is put in a post in the feed.
        /// </summary>
        POST,
        /// <summary>
        /// The attachment is put in a comment
        /// </summary>
        COMMENT,
        /// <summary>
        /// The attachment is put in the mydispatch page.
        /// </summary>
        DETAIL
    }
}
