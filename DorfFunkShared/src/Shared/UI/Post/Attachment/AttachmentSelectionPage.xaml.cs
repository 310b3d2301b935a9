/*
 * A modal page where the user reviews, adds and removes the attachments of a post or comment
 * before confirming. Picked files go through FilePicker and AttachmentUtil filtering, and each
 * accepted file is queued for upload; a returned temporary id becomes a new AttachmentItem. Every
 * change to the list passes through UpdateViewModelAttachments, which rebuilds the collection,
 * marks the last item and refreshes the title and confirm button. Ids of removed items build up in
 * DeletedAttachments and go, with the current list, to AttachmentsSelected subscribers on the
 * right button; either button closes the popup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RENLAVO.Xam.BaseUI.BaseModal;
using System.Collections.ObjectModel;
using de.bravavex.vellania.dd.BaseComponents;
using RENLAVO.Xam.BaseUI.Extension;
using Xamarin.Essentials;
using Microsoft.AppCenter.Analytics;
using RENLAVO.AppComponents.Utils;
using DorfFunkShared.Shared.Service.EventQueue.Event;
using RENLAVO.PlatformComponents.RestEventQueueing;

namespace DorfFunkShared.Shared.UI.Post.Attachment
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AttachmentSelectionPage : BaseModalPage
    {
        /// <summary>
        /// Hides the base class member of the same name; ChildContent is bound to this instance,
        /// and its Attachments collection is replaced on every change.
        /// </summary>
        private new AttachmentSelectionPageViewModel viewModel;

        public event EventHandler<AttachmentsSelectedEventArgs> AttachmentsSelected;

        /// <summary>
        /// Holds the Id of each removed saved item, or the TemporaryId of a removed new upload; it
        /// outlives list rebuilds and is handed out on confirm.
        /// </summary>
        private readonly ObservableCollection<string> DeletedAttachments = new ObservableCollection<string>();

        public AttachmentSelectionPage(ObservableCollection<AttachmentItem> attachments,
            AttachmentViewType viewType)
        {
            InitializeComponent();

            ChildContent.BindingContext = viewModel = new AttachmentSelectionPageViewModel(viewType);

            SetTitleBarContents(ModalType.TitleWithBothButtons, "Anhänge", "Fertig", "Abbrechen");

            // A null list gives false here, since a lifted comparison against null is false, so
            // confirm starts disabled.
            SetTitleBarButtonState(true, attachments?.Count > 0);

            // A null list becomes an empty one so the title and button logic can count it.
            UpdateViewModelAttachments(attachments ?? new ObservableCollection<AttachmentItem>());
        }

        //==========================================================================================
        // Load Attachments
        //==========================================================================================

        private async Task AddAttachmentsAsync()
        {
            try
            {
                Analytics.TrackEvent("Picking attachments for " +
                    (viewModel.AttachmentViewType == AttachmentViewType.POST ? "Post" : "Comment"));

                // ConfigureAwait(true) keeps later steps on the UI context, which they need to
                // touch the page and view model; a null pick result skips all processing.
                var selectedAttachments = (await FilePicker.PickMultipleAsync(AttachmentUtil.GetPickOptions()).ConfigureAwait(true))?.ToList();

                if (selectedAttachments != null)
                {
                    // The count already present and the view type go along; a null result ends the
                    // method without alert, upload or memory logging.
                    var filteredAttachments = await AttachmentUtil.FilterSelectedAttachmentsAsync(selectedAttachments,
                        viewModel.Attachments.Count(), viewModel.AttachmentViewType).ConfigureAwait(true);

                    if (filteredAttachments == null)
                    {
                        return;
                    }

                    // The alert does not stop processing: any attachments the result still holds
                    // are uploaded afterwards.
                    if (filteredAttachments.IsError)
                    {
                        await DisplayAlert(filteredAttachments.ErrorTitle, filteredAttachments.ErrorMessage, "Alles Klar").ConfigureAwait(true);
                    }

                    foreach (var attachment in filteredAttachments.Attachments)
                    {
                        // Each upload is awaited in turn, so items join the list in the order they
                        // were picked.
                        await UploadAttachmentAsync(attachment).ConfigureAwait(true);
                    }
                }
            }
            catch (Exception e)
            {
                // Failures are only logged; uploads finished before the failure stay in the list.
                Logger.Error("Picking attachments failed: " + e.Message, e);
            }

            MemoryLogger.LogMemoryStats();
        }

        private async Task UploadAttachmentAsync(FileResult selectedAttachment)
        {
            var name = selectedAttachment.FileName;

            var type = AttachmentUtil.GetAttachmentType(name);

            // The queued request's result is cast to string and used as the temporary id; null
            // means nothing is added.
            string temporaryId = (string) await EventQueue.Instance.ForceQueueEventAsync(new DFTemporaryDocumentItemUploadRequest()
            {
                FileName = selectedAttachment.FileName,
                FilePath = selectedAttachment.FullPath
            }).ConfigureAwait(true);

            if (temporaryId == null)
            {
                return;
            }

            var attachments = viewModel.Attachments;

            // The new item has no Id, only a TemporaryId, so deletion matches it by TemporaryId.
            attachments.Add(new AttachmentItem(name, type, null, temporaryId, null));

            UpdateViewModelAttachments(attachments);
        }

        //==========================================================================================
        // Listeners
        //==========================================================================================

        public void OnAttachmentDeleteTapped(object sender, EventArgs e)
        {
            var attachment = (AttachmentItem)((TappedEventArgs)e)?.Parameter;

            if (attachment != null)
            {
                var attachments = viewModel.Attachments;

                // Saved items are matched by Id, new uploads by TemporaryId; Id is checked first
                // when both are set.
                if (attachment.Id != null)
                {
                    var deleteAttachment = attachments.First(a => a.Id == attachment.Id);

                    if (deleteAttachment != null)
                    {
                        attachments.Remove(deleteAttachment);
                        DeletedAttachments.Add(deleteAttachment.Id);
                    }
                }
                else if (attachment.TemporaryId != null)
                {
                    var deleteAttachment = attachments.First(a => a.TemporaryId == attachment.TemporaryId);

                    if (deleteAttachment != null)
                    {
                        attachments.Remove(deleteAttachment);
                        DeletedAttachments.Add(deleteAttachment.TemporaryId);
                    }
                }

                UpdateViewModelAttachments(attachments);
            }
        }

        private void UpdateViewModelAttachments(ObservableCollection<AttachmentItem> attachments)
        {
            // Builds a new collection of the same item objects and sets IsLast by index: with
            // three items, only index 2 gets true.
            viewModel.Attachments = new ObservableCollection<AttachmentItem>(attachments?.Select(
                (a, i) =>
                {
                    a.IsLast = (i == attachments.Count - 1);
                    return a;
                }));

            // Confirm stays enabled after removing every item, because a deletion still has to be
            // reported.
            SetTitleBarButtonState(true, attachments.Count > 0 || DeletedAttachments.Count > 0);

            // With two items and a limit of 5 the title reads "Anhänge (2/5)".
            SetTitleBarContents(ModalType.Other, $"Anhänge ({attachments.Count}/{viewModel.AttachmentsLimit})");
        }

        protected override async void OnLeftButtonTap(object sender, EventArgs e)
        {
            // Cancel closes without raising AttachmentsSelected, so uploads and deletions made
            // here go unreported.
            base.OnLeftButtonTap(sender, e);

            await PopAsync();
        }

        protected override async void OnRightButtonTap(object sender, EventArgs e)
        {
            base.OnRightButtonTap(sender, e);

            // Subscribers get the current list and the removed ids before the popup closes.
            AttachmentsSelected?.InvokeSafely(this, new AttachmentsSelectedEventArgs(viewModel.Attachments, DeletedAttachments));

            await PopAsync();
        }

        public async void OnAddAttachmentsClicked(object sender, EventArgs e)
        {
            await AddAttachmentsAsync();
        }

        private async Task PopAsync()
        {
            try
            {
                // Pops only when a popup is open; any exception is logged as a warning rather than
                // thrown.
                if (Navigation.PopupStack().Count > 0)
                {
                    await Navigation.PopPopupAsync(true);
                }
            }
            catch (Exception e)
            {
                Logger.Warn("[AttachmentSelectionPage] Exception while poping popup: " + e.Message, e);
            }
        }
    }
}
