/*
 * Decides which files a user may attach to a post or comment and how they are shown. The
 * attachment feature looked up through FeatureService supplies the per-post and per-comment
 * counts, the size cap and the allowed media types, with built-in defaults when it is absent;
 * every limit property queries it anew. GetPickOptions turns the allowed media types into file
 * picker filters for iOS and Android and, as a side effect, stores the format label that
 * GetAllowedMediaTypes later returns. After picking, FilterSelectedAttachmentsAsync drops files
 * over the size cap and then files beyond the count limit, reporting both in a FilteredAttachments
 * result, while GetAttachmentType and GetAttachmentIcon pick an icon from the file name's ending.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using RENLAVO.PlatformComponents.Service.Features;
using DorfFunkShared.Shared.Features;
using Xamarin.Essentials;

namespace DorfFunkShared.Shared.UI.Post.Attachment
{
    /// <summary>
    /// Result of FilterSelectedAttachmentsAsync: the files kept plus a German title and message
    /// listing those that were dropped. IsError is true when any file was dropped; ErrorMessage is
    /// filled even when it is false, then holding only two line breaks, so callers should check
    /// IsError rather than the message.
    /// </summary>
    public class FilteredAttachments
    {
        public List<FileResult> Attachments { get; set; }
        public bool IsError { get; set; }
        public string ErrorTitle { get; set; }
        public string ErrorMessage { get; set; }
    }

    public static class AttachmentUtil
    {
        private const int DefaultAttachmentsLimit = 5;
        /// <summary>
        /// Kilobytes; AttachmentSizeLimit multiplies by 1000 to get bytes, so the default is
        /// 10,000,000 bytes, shown as 10 MB.
        /// </summary>
        private const int DefaultAttachmentSizeLimitKb = 10000;
        private const string DefaultAllowedMediaTypesString = "Formate: pdf, docx, pptx, xlsx, txt";

        /// <summary>
        /// Set only by GetPickOptions when at least one allowed media type was recognised, and
        /// never cleared afterwards; until then GetAllowedMediaTypes falls back to the default
        /// label.
        /// </summary>
        public static string AllowedMediaTypesString;

        /// <summary>
        /// Each read performs a fresh feature lookup, so a change in the feature service shows up
        /// on the next access.
        /// </summary>
        public static int AttachmentsLimitPost =>
            GetAttachmentFeature()?.MaxNumberAttachmentsPerPost ?? DefaultAttachmentsLimit;

        public static int AttachmentsLimitComments =>
            GetAttachmentFeature()?.MaxNumberAttachmentsPerComment ?? DefaultAttachmentsLimit;

        /// <summary>
        /// Bytes in decimal units (1 KB = 1000 bytes), which matches the division by 1,000,000 used
        /// wherever a megabyte figure is shown.
        /// </summary>
        public static long AttachmentSizeLimit =>
            (GetAttachmentFeature()?.MaxFileSizeKb ?? DefaultAttachmentSizeLimitKb) * 1000;

        private static AttachmentFeature GetAttachmentFeature()
        {
            // Returns null when the feature is not available, which makes every caller fall back
            // to its default.
            var attachmentFeature = FeatureService.Instance.GetFeatureByName("de.fhg.vellania.dd.dorffunk.attachment");
            return attachmentFeature == null ? null : new AttachmentFeature(attachmentFeature);
        }

        /// <summary>
        /// DETAIL and any unlisted view type share the post limit; only COMMENT uses the separate
        /// comment limit.
        /// </summary>
        public static int GetAttachmentsLimit(AttachmentViewType attachmentViewType)
        {
            switch (attachmentViewType)
            {
                case AttachmentViewType.POST:
                case AttachmentViewType.DETAIL:
                {
                    return AttachmentsLimitPost;
                }
                case AttachmentViewType.COMMENT:
                {
                    return AttachmentsLimitComments;
                }
                default:
                {
                    return AttachmentsLimitPost;
                }
            }
        }

        public static string GetAttachmentSizeLimit()
        {
            // Integer division truncates: a 1,500 KB limit gives 1,500,000 / 1,000,000 = 1, so the
            // label reads "Max. 1 MB pro Datei".
            return "Max. " + AttachmentSizeLimit / 1000000 + " MB pro Datei";
        }

        public static PickOptions GetPickOptions()
        {
            var iOSFileTypes = new List<string>();
            var androidFileTypes = new List<string>();
            var allowedMediaTypesString = new List<string>();
            
            // Null when the feature is missing, in which case the loop is skipped and the full
            // default lists below apply.
            var allowedMediaTypes = GetAttachmentFeature()?.AllowedMediaTypes;
            // Each entry is matched by substring, ignoring case, and only the first matching
            // branch adds its iOS type identifiers, Android MIME type and short label; an entry
            // matching none adds nothing here.
            allowedMediaTypes?.ForEach(allowedMediaType =>
            {
                if (allowedMediaType.Contains("pdf", StringComparison.InvariantCultureIgnoreCase))
                {
                    iOSFileTypes.Add("UTType.PDF");
                    iOSFileTypes.Add("com.adobe.pdf");
                    androidFileTypes.Add("application/pdf");
                    allowedMediaTypesString.Add("pdf");
                }
                else if (allowedMediaType.Contains("wordprocessingml.document", StringComparison.InvariantCultureIgnoreCase))
                {
                    iOSFileTypes.Add("org.openxmlformats.wordprocessingml.document");
                    androidFileTypes.Add("application/vnd.openxmlformats-officedocument.wordprocessingml.document");
                    allowedMediaTypesString.Add("docx");
                }
                else if (allowedMediaType.Contains("presentationml.presentation", StringComparison.InvariantCultureIgnoreCase))
                {
                    iOSFileTypes.Add("org.openxmlformats.presentationml.presentation");
                    androidFileTypes.Add("application/vnd.openxmlformats-officedocument.presentationml.presentation");
                    allowedMediaTypesString.Add("pptx");
                }
                else if (allowedMediaType.Contains("spreadsheetml.sheet", StringComparison.InvariantCultureIgnoreCase))
                {
                    iOSFileTypes.Add("org.openxmlformats.spreadsheetml.sheet");
                    androidFileTypes.Add("application/vnd.openxmlformats-officedocument.spreadsheetml.sheet");
                    allowedMediaTypesString.Add("xlsx");
                }
                else if (allowedMediaType.Contains("text/plain", StringComparison.InvariantCultureIgnoreCase))
                {
                    iOSFileTypes.Add("UTType.PlainText");
                    iOSFileTypes.Add("public.plain-text");
                    androidFileTypes.Add("text/plain");
                    allowedMediaTypesString.Add("txt");
                }
            });

            // No recognised entry, or no feature at all, means no narrowing to a subset: all five
            // supported formats are offered.
            if (iOSFileTypes.Count == 0)
            {
                iOSFileTypes = new List<string> {"UTType.PDF", "com.adobe.pdf", "org.openxmlformats.wordprocessingml.document", "org.openxmlformats.presentationml.presentation", "org.openxmlformats.spreadsheetml.sheet", "UTType.PlainText", "public.plain-text"};
            }

            if (androidFileTypes.Count == 0)
            {
                androidFileTypes = new List<string> {"application/pdf", "application/vnd.openxmlformats-officedocument.wordprocessingml.document", "application/vnd.openxmlformats-officedocument.presentationml.presentation", "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", "text/plain"};
            }

            // The raw feature entries are also appended to both platform lists, so types not
            // recognised above still reach the picker; Distinct below removes duplicates such as
            // application/pdf appearing both as mapped and as raw entry.
            if (allowedMediaTypes != null)
            {
                iOSFileTypes.AddRange(allowedMediaTypes);
                androidFileTypes.AddRange(allowedMediaTypes);
            }

            if (allowedMediaTypesString?.Count > 0)
            {
                // For example, feature entries for PDF and plain text give "Formate: pdf, txt".
                var allowedMediaTypesStringConcat = String.Join(", ", allowedMediaTypesString.ToArray());
                AllowedMediaTypesString = "Formate: " +  allowedMediaTypesStringConcat;
            }
            
            var allowedFiles = new FilePickerFileType(
                new Dictionary<DevicePlatform, IEnumerable<string>>
                {
                    {DevicePlatform.iOS, iOSFileTypes.Distinct()},
                    {DevicePlatform.Android, androidFileTypes.Distinct()}
                });

            return new PickOptions {FileTypes = allowedFiles};
        }

        /// <summary>
        /// Reflects the most recent GetPickOptions call, so it only shows the configured formats
        /// once the picker options have been built.
        /// </summary>
        public static string GetAllowedMediaTypes()
        {
            return !string.IsNullOrEmpty(AllowedMediaTypesString) ? AllowedMediaTypesString : DefaultAllowedMediaTypesString;
        }
        
        /// <summary>
        /// POST and COMMENT use the list icon set, DETAIL the post icon set; an unknown view type
        /// gets the post default icon whatever the file type.
        /// </summary>
        public static string GetAttachmentIcon(AttachmentType attachmentType, AttachmentViewType attachmentViewType)
        {
            switch (attachmentViewType)
            {
                case AttachmentViewType.POST:
                case AttachmentViewType.COMMENT:
                {
                    switch (attachmentType)
                    {
                        case AttachmentType.DOCX:
                        {
                            return "ic_list_docx";
                        }
                        case AttachmentType.PPTX:
                        {
                            return "ic_list_pptx";
                        }
                        case AttachmentType.XLXS:
                        {
                            return "ic_list_xlxs";
                        }
                        case AttachmentType.TXT:
                        {
                            return "ic_list_txt";
                        }
                        case AttachmentType.PDF:
                        {
                            return "ic_list_pdf";
                        }
                        default:
                        {
                            return "ic_list_default";
                        }
                    }
                }
                case AttachmentViewType.DETAIL:
                {
                    switch (attachmentType)
                    {
                        case AttachmentType.DOCX:
                        {
                            return "ic_post_docx";
                        }
                        case AttachmentType.PPTX:
                        {
                            return "ic_post_pptx";
                        }
                        case AttachmentType.XLXS:
                        {
                            return "ic_post_xlxs";
                        }
                        case AttachmentType.TXT:
                        {
                            return "ic_post_txt";
                        }
                        case AttachmentType.PDF:
                        {
                            return "ic_post_pdf";
                        }
                        default:
                        {
                            return "ic_post_default";
                        }
                    }  
                }
                default:
                {
                    return "ic_post_default";
                }
            }
        }

        public static AttachmentType GetAttachmentType(string fileName)
        {
            // Only the ending is checked, without a dot and ignoring case: "Report.PDF" gives PDF,
            // and a name like "notes_txt" also gives TXT. The suffixes do not overlap, so the
            // order of the arms does not change the result.
            return fileName switch
            {
                null => AttachmentType.DEFAULT,
                _ when fileName.EndsWith("pdf", StringComparison.OrdinalIgnoreCase) => AttachmentType.PDF,
                _ when fileName.EndsWith("txt", StringComparison.OrdinalIgnoreCase) => AttachmentType.TXT,
                _ when fileName.EndsWith("docx", StringComparison.OrdinalIgnoreCase) => AttachmentType.DOCX,
                _ when fileName.EndsWith("pptx", StringComparison.OrdinalIgnoreCase) => AttachmentType.PPTX,
                _ when fileName.EndsWith("xlsx", StringComparison.OrdinalIgnoreCase) => AttachmentType.XLXS,
                _ => AttachmentType.DEFAULT
            };
        }

        public static async Task<FilteredAttachments> FilterSelectedAttachmentsAsync(List<FileResult> selectedAttachments, 
            int currentNumberOfAttachments = 0, AttachmentViewType attachmentViewType = AttachmentViewType.POST)
        {
            // Both limits are read once up front so the whole pass uses the same values even if
            // the feature changes meanwhile.
            var attachmentsLimit = GetAttachmentsLimit(attachmentViewType);
            var attachmentSizeLimit = AttachmentSizeLimit;
            
            var filteredAttachments = new List<FileResult>();
            var foreignFiles = false;
            var errorTitle = "";
            var errorMsg = "";
            var errorMsgFiles = new StringBuilder();

            foreach(var attachment in selectedAttachments)
            {
                // The file is opened only to read its length; an exception from opening propagates
                // to the caller and no partial result is returned.
                var attachmentStream = await attachment.OpenReadAsync();
                if (attachmentStream.Length > attachmentSizeLimit)
                {
                    errorMsgFiles.Append(" • " + attachment.FileName + " (> " + attachmentSizeLimit / 1000000 + " MB)" + System.Environment.NewLine);
                }
                else
                {
                    filteredAttachments.Add(attachment);
                }
            }
            
            // A count mismatch here can only come from the size check, since nothing else has
            // removed items yet.
            if (filteredAttachments.Count != selectedAttachments.Count)
            {
                errorTitle = "Maximale Dateigröße überschritten";
                errorMsg = "Pro Datei sind max." + attachmentSizeLimit / 1000000 + " MB erlaubt. Folgende Dateien wurden daher nicht hinzugefügt:";
                foreignFiles = true;
            }

            // The count check runs on the files that passed the size check, together with those
            // already attached.
            if (filteredAttachments.Count + currentNumberOfAttachments > attachmentsLimit)
            {
                // With attachments already present, files from index limit − current onward are
                // removed: limit 5, current 2 and five new files give start 3, length 2, keeping
                // three for a total of five; if current already reaches the limit, start clamps to
                // 0 and every new file is dropped. With none present, the range starts at limit −
                // 1 and ends one before the last item, so the final file is kept: limit 5 and
                // seven files remove indices 4 and 5, leaving five.
                var startIndex = Math.Max(0, currentNumberOfAttachments > 0
                    ? attachmentsLimit - currentNumberOfAttachments
                    : attachmentsLimit - 1);
                var length = currentNumberOfAttachments > 0
                    ? filteredAttachments?.Count - startIndex
                    : filteredAttachments?.Count - startIndex - 1;
                // length is int? only because of the ?. access; a null becomes 0.
                if (length == null) length = 0;
                
                foreach (var filteredAttachment in filteredAttachments?.GetRange(startIndex, length.Value))
                {
                    errorMsgFiles.Append(" • " + filteredAttachment.FileName + System.Environment.NewLine);
                }

                filteredAttachments?.RemoveRange(startIndex, length.Value);

                // The title and message are replaced so one text covers both size and count
                // rejections; the size-rejected names stay in errorMsgFiles ahead of the
                // count-rejected ones.
                if (foreignFiles)
                {
                    errorTitle = "Maximale Größe & Anzahl von Dateien überschritten";
                    errorMsg = "Pro Beitrag sind max. " + attachmentsLimit + " Anhänge mit bis zu " + attachmentSizeLimit / 1000000 + " MB pro Datei möglich. Folgende Dateien wurden daher nicht hinzugefügt:";
                }
                else
                {
                    errorTitle = "Maximale Anzahl von Dateien überschritten";
                    errorMsg = "Pro Beitrag sind max. " + attachmentsLimit + " Anhänge möglich. Folgende Dateien wurden daher nicht hinzugefügt:";
                }
                foreignFiles = true;
            }

            // ErrorMessage is the message, a blank line, then the bullet list of rejected files.
            return new FilteredAttachments
            {
                Attachments = filteredAttachments,
                IsError = foreignFiles,
                ErrorTitle = errorTitle,
                ErrorMessage = errorMsg + System.Environment.NewLine + System.Environment.NewLine + errorMsgFiles
            };
        }
    }
}
