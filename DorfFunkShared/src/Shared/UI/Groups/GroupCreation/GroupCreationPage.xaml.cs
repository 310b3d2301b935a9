/*
 * Drives a modal page that creates a new group or edits an existing one, depending on which
 * constructor built it. The view model holds the group data the page edits. The picture, name,
 * description, geo-area and accessibility handlers each open an action sheet, popup or modal page
 * and write its result back to the view model. CheckValidGroup dims the right button until a name
 * and a main geo area exist. A chosen picture is uploaded at once through the event queue, and its
 * temporary media item id is kept in a field.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using RENLAVO.PlatformComponents.RestEventQueueing;
using RENLAVO.PlatformComponents.RestEventQueueing.Events;
using DorfFunkShared.Services.Group;
using DorfFunkShared.Services.Group.Model;
using DorfFunkShared.Shared.UI.Groups.GroupCreation.GeoAreas;
using DorfFunkShared.Shared.Service.EventQueue.Event;
using IO.Swagger.Model;
using RENLAVO.PlatformComponents.Service.Common.Model;
using FFImageLoading;
using Plugin.Media.Abstractions;
using Rg.Plugins.Popup.Pages;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Font = Xamarin.Forms.Font;
using RENLAVO.Xam.BaseUI.CustomContentPages;
using BaseComponents;
using System.Runtime.CompilerServices;
using de.bravavex.vellania.dd.BaseComponents;
using de.bravavex.vellania.dd.SharedUI.Util.Media;
using RENLAVO.Xam.BaseUI.Extension;

namespace DorfFunkShared.Shared.UI.Groups.GroupCreation
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GroupCreationPage : BaseContentPage
    {
        /// <summary>
        /// Shared state for all handlers; the same instance is the BindingContext, so XAML bindings
        /// and code see the same values.
        /// </summary>
        private GroupCreationPageViewModel viewModel;
        /// <summary>
        /// Picture currently chosen on the device; null before any choice and after DeleteImage,
        /// which makes UploadImageAsync skip.
        /// </summary>
        private MediaFile file;
        /// <summary>
        /// Set from the event queue response after each upload and overwritten by later ones;
        /// DeleteImage does not clear it.
        /// </summary>
        private string temporaryMediaItemId;
        /// <summary>
        /// Becomes true only in DeleteImage, and SetImage resets it to false, so a new pick cancels
        /// an earlier delete.
        /// </summary>
        private bool deleteImage;

        public GroupCreationPage()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            // Field and BindingContext must be assigned before InitImage, which reads
            // viewModel.Group.
            BindingContext = viewModel = new GroupCreationPageViewModel();
            InitImage();
        }

        public GroupCreationPage(GroupModel group)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            // The passed group goes to the view model, which InitImage and the geo-area fallbacks
            // then read.
            BindingContext = viewModel = new GroupCreationPageViewModel(group);
            InitImage();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Re-checked on every appearance so the button opacity matches the current data, for
            // example after returning from the geo-area modal.
            CheckValidGroup();
        }

        private void InitImage()
        {
            // With no logo a placeholder and "add" label are shown; otherwise the small-size URL
            // of the existing logo is used.
            if (viewModel.Group?.Logo == null)
            {
                GroupPicture.Source = "upload_photo.png";
                PictureLabel.Text = "Gruppenbild hinzufügen";
            }
            else
            {
                GroupPicture.Source = viewModel.Group?.Logo?.GetLargestAvailableUrlForMediaItemSize(MediaItemSize.Small);
                PictureLabel.Text = "Gruppenbild ändern";
            }
        }

        private async void OnRightButtonTap(object sender, EventArgs e)
        {
            // An invalid group makes the tap do nothing except refresh the dimmed opacity; the
            // button is never disabled.
            if (!CheckValidGroup())
            {
                return;
            }
            
            // The view model's mode picks between saving edits and creating a new group.
            if (viewModel.IsEditMode)
            {
                EditGroupAsync();
            }
            else
            {
                await CreateGroupAsync().ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Returns true only for a non-whitespace name plus a main geo area id. Example: name "  "
        /// gives false and opacity 0.5. Opacity is posted to the main thread so any caller thread
        /// works.
        /// </summary>
        private bool CheckValidGroup()
        {
            if (!String.IsNullOrWhiteSpace(viewModel.GroupName))
            {
                // A fresh selection wins; the group's stored id is the fallback, which in edit
                // mode makes an untouched group valid.
                string mainGeoAreaId = viewModel.GeoAreaSelectionResult?.MainGeoArea?.Id ??
                                       viewModel.Group?.MainGeoAreaId;
                if (mainGeoAreaId != null)
                {
                    Device.BeginInvokeOnMainThread(() => { viewModel.RightButtonOpacity = 1.0; });
                    return true;
                }                
            }

            Device.BeginInvokeOnMainThread(() => { viewModel.RightButtonOpacity = 0.5; });
            return false;
        }

        private async void OnLeftButtonTap(object sender, EventArgs e)
        {
            await Close().ConfigureAwait(true);
        }

        protected override bool OnBackButtonPressed()
        {
            // Not awaited; returning true consumes the back press, and Close alone decides whether
            // the page leaves, after the user confirms.
            Close();

            return true;
        }

        private async Task Close()
        {
            // The left button and the hardware back button share this key with a two-second
            // window, so repeated presses go through one debounce key.
            await Debouncer.DebounceAsync(nameof(GroupCreation.GroupCreationPage) + '.' + nameof(Close), async () =>
            {
                // Title and message wording switch between editing and creation.
                bool okClicked = await DisplayAlert((viewModel.IsEditMode ? "Bearbeitung" : "Gruppenerstellung") + " abbrechen?",
                    "Möchtest du die " + (viewModel.IsEditMode ? "Bearbeitung" : "Gruppenerstellung") + " abbrechen?", "Ja", "Nein").ConfigureAwait(true);

                if (okClicked)
                {
                    try
                    {
                        await this.Navigation.PopModalAsync().ConfigureAwait(true);
                    }
                    catch (Exception exception)
                    {
                        // A failed pop is only logged and the page stays open.
                        Logger.Warn("Exception while popping modal: " + exception.Message, exception);
                    }
                }
            }, TimeSpan.FromSeconds(2)).ConfigureAwait(true);
        }

        private async void ChangePicture(object sender, EventArgs e)
        {
            await Debouncer.DebounceAsync(nameof(ChangePicture), async () =>
            {
                string gallery = "Bild auswählen";
                string photo = "Foto aufnehmen";
                string delete = "Bild löschen";
                
                string result;
                // "Bild löschen" is offered only when a picture exists, either a freshly chosen
                // file or the group's existing logo.
                if (file == null && viewModel?.Group?.Logo == null)
                {
                    result = await this.DisplayActionSheet("Gruppenbild hinzufügen", "Abbrechen", null, gallery,
                        photo);
                }
                else
                {
                    result = await this.DisplayActionSheet("Gruppenbild ändern", "Abbrechen", delete, gallery,
                        photo);
                }
                
                // A null result comes from dismissing the sheet; "Abbrechen" is the cancel button
                // text.
                if (result == null || result.Equals("Abbrechen"))
                {
                    return;
                }

                // The chosen handlers are not awaited here; the photo and gallery methods catch
                // and log their own errors.
                if (result.Equals(delete))
                {
                    DeleteImage();
                }
                else if (result.Equals(photo))
                {
                    TakePhotoAsync();
                }
                else if (result.Equals(gallery))
                {
                    PickImageFromGalleryAsync();
                }
            }, TimeSpan.FromSeconds(2)).ConfigureAwait(false);
        }

        /// <summary>
        /// Updates the preview, then starts the upload detached. After DeleteImage the null file
        /// makes the upload return at once.
        /// </summary>
        private void SetImage(MediaFile mediaFile)
        {
            deleteImage = false;
            
            if (mediaFile == null)
            {
                GroupPicture.Source = "upload_photo.png";
                PictureLabel.Text = "Gruppenbild hinzufügen";
            }
            else
            {
                GroupPicture.Source = ImageSource.FromFile(mediaFile.Path);
                PictureLabel.Text = "Gruppenbild ändern";
            }

            UploadImageAsync().RunDetached();
        }

        private async Task TakePhotoAsync()
        {
            try
            {
                var newFile = await MediaUtil.TakePhotoAsync(this);

                if (newFile == null)
                    return;

                // Stored only when non-null, so cancelling the camera or gallery keeps the
                // previous picture and its upload.
                file = newFile;

                SetImage(file);
            }
            catch (Exception ex)
            {
                Logger.Error("[TakePhoto] " + ex.Message, ex);
            }
        }

        private async Task PickImageFromGalleryAsync()
        {
            try
            {
                var newFile = await MediaUtil.PickPhotoAsync(this);

                if (newFile == null)
                    return;

                file = newFile;

                SetImage(file);
            }
            catch (Exception ex)
            {
                Logger.Error("[PickPhoto] " + ex.Message, ex);
            }
        }

        private void DeleteImage()
        {
            file = null;
            // Order matters: SetImage resets deleteImage to false, so the flag must be set
            // afterwards.
            SetImage(file);
            deleteImage = true;
        }

        private async Task UploadImageAsync()
        {
            if (file == null)
            {
                return;
            }

            // The queue's task is cast to Task<object> and its result to the id string; a
            // different runtime type would throw an InvalidCastException inside the detached task.
            object response = await (Task<object>) EventQueue.Instance.ForceQueueEventAsync(new DFTemporaryMediaItemUploadRequest()
            {
                LocalPath = file.Path
            });

            temporaryMediaItemId = (string) response;
        }


        private void ChangeGroupName(object sender, EventArgs e)
        {
            // Uses its own debounce key, unlike the description, geo-area and accessibility
            // handlers.
            Debouncer.Debounce(nameof(ChangeGroupName), () =>
            {
                EditorPage editorPage = new EditorPage("Gruppenname", "Gebe bitte einen Gruppennamen an.",
                    viewModel.GroupName, 50, false);

                editorPage.SaveAction = () =>
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        // An empty text is ignored, so the name cannot be cleared, but validity is
                        // still re-checked.
                        if (editorPage.Text?.Length > 0)
                        {
                            viewModel.GroupName = editorPage.Text;
                            GroupNameLabel.Text = viewModel.GroupName;
                        }

                        CheckValidGroup();
                    });
                };

                Navigation.PushPopupAsync(editorPage, true).ConfigureAwait(true);
            }, TimeSpan.FromSeconds(2));
        }

        private void ChangeGroupDescription(object sender, EventArgs e)
        {
            // Same key, nameof(GroupCreationPage), as the geo-area and accessibility handlers.
            Debouncer.Debounce(nameof(GroupCreationPage), () =>
            {
                EditorPage editorPage = new EditorPage("Beschreibung",
                    "Optional: Beschreibe, um was es bei der Gruppe geht.", viewModel.GroupDescription, 400, true);

                editorPage.SaveAction = () =>
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        // An empty result is ignored, so an existing description cannot be cleared
                        // through this editor.
                        if (editorPage.Text?.Length > 0)
                        {
                            viewModel.GroupDescription = editorPage.Text;
                            GroupDescriptionLabel.Text = viewModel.GroupDescription;
                        }
                    });
                };

                Navigation.PushPopupAsync(editorPage, true).ConfigureAwait(true);
            }, TimeSpan.FromSeconds(2));
        }

        private void ChangeGeoAreas(object sender, EventArgs e)
        {
            Debouncer.Debounce(nameof(GroupCreationPage), () =>
            {
                // Keeps the whole selection result, which overrides the group's stored areas in
                // CheckValidGroup and in later openings.
                Action<GeoAreaSelectionResult> completeCallback = result =>
                {
                    viewModel.GeoAreaSelectionResult = result;
                    CheckValidGroup();
                };

                // The selection page is seeded with the latest selection, falling back to the
                // group's saved main area and area ids.
                string mainGeoAreaId = viewModel?.GeoAreaSelectionResult?.MainGeoArea?.Id ??
                                       viewModel?.Group?.MainGeoAreaId;
                List<string> geoAreaIds = viewModel?.GeoAreaSelectionResult?.GeoAreaIds ??
                                          viewModel?.Group?.GeoAreaIds;
                
                GroupGeoAreaSelectionContentPage page = new GroupGeoAreaSelectionContentPage(completeCallback, 
                    mainGeoAreaId, geoAreaIds);
                
                // Wrapped in a NavigationPage so the selection page has its own navigation stack
                // inside the modal.
                Navigation.PushModalAsync(new NavigationPage(page)).ConfigureAwait(true);
                
            }, TimeSpan.FromSeconds(2));
        }

        private void ChangeAccessibility(object sender, EventArgs e)
        {
            Debouncer.Debounce(nameof(GroupCreationPage), () =>
            {
                // Each option's last argument marks whether it matches the current value, so the
                // current choice shows as selected.
                SelectionPage selectionPage = new SelectionPage("Zutritt", "WIE KANN MAN DER GRUPPE BEITRETEN?",
                    new List<SelectionItemModel>()
                    {
                        new SelectionItemModel(Accessibility.Public.ToString(),
                            "Öffentlich", "Jeder kann der Gruppe beitreten",
                            viewModel.AccessibilityValue == Accessibility.Public),
                        new SelectionItemModel(Accessibility.ApprovalRequired.ToString(),
                            "Nur auf Anfrage", "Beitritt erst nach Zustimmung durch Admins",
                            viewModel.AccessibilityValue == Accessibility.ApprovalRequired)
                    });
                // Subscribed once per popup; OnAccessibilitySelected unsubscribes so the page
                // holds no reference to this handler afterwards.
                selectionPage.OnSelected += OnAccessibilitySelected;
                Navigation.PushPopupAsync(selectionPage, true).ConfigureAwait(true);
            }, TimeSpan.FromSeconds(2));
        }

        private void OnAccessibilitySelected(object sender, SelectedItemEvent e)
        {
            if (sender is SelectionPage selectionPage)
            {
                selectionPage.OnSelected -= OnAccessibilitySelected;
            }
            
            // The identifier is the enum name from ToString above, parsed back with Public as the
            // fallback.
            viewModel.AccessibilityValue = e.SelectedItem.Identifier.ToEnum<Accessibility>(Accessibility.Public);
        }

        /// <summary>
        /// Reads viewModel.Group.Id, so it needs a loaded group; a null Group throws inside the try
        /// and ends in the error alert.
        /// </summary>
        private async void DeleteGroup(object sender, EventArgs e)
        {
            bool delete = await DisplayAlert("Gruppe löschen?", 
                "Sämtliche Inhalte werden unwiderruflich gelöscht.", 
                "Löschen", "Abbrechen").ConfigureAwait(true);
            if (!delete)
            {
                return;
            }

            try
            {
                await IoC.Resolve<IGroupService>(true).DeleteGroupAsync(viewModel.Group.Id).ConfigureAwait(true);
                await DisplayAlert("Gruppe gelöscht", 
                    "Sämtliche Inhalte der Gruppe wurden erfolgreich gelöscht.", 
                    "Alles klar").ConfigureAwait(true);

                // After a deletion the modal closes directly, skipping the cancel confirmation of
                // Close.
                await Navigation.PopModalAsync().ConfigureAwait(true);
            }
            catch (Exception ex)
            {
                Logger.Error("Could not delete group:" + ex.Message, ex);
                // Any failure, from the service or the first alert, is logged and reported with a
                // generic retry message.
                await DisplayAlert("Fehler", 
                    "Es gab ein Problem beim Löschen der Gruppe. Versuche es bitte später noch einmal.", 
                    "OK").ConfigureAwait(true);
            }
        }
    }
}
