/*
 * Shows the signed-in user's profile, read from the local database, and lets the user switch into
 * an edit mode, check the entries and send an update with optional address, community and profile
 * photo. The constructor builds the two toolbar buttons and fills the fields from the database.
 * Each OnAppearing fetches from the server when online, and the PersonFetched event brings control
 * back to PopulatePerson. Edit state lives in isEditing, File and profileImageIsDeleted, and
 * UpdateIsEditing must run after isEditing changes so the toolbar and fields match it.
 * shouldUpdateData is cleared before going to the community picker or the camera or gallery, so
 * coming back does not reload data over unsaved entries.
 */
#nullable enable
using de.bravavex.vellania.dd.BaseComponents;
using de.bravavex.vellania.dd.SharedComponents;
using de.bravavex.vellania.dd.SharedComponents.FeatureManagement;
using de.bravavex.vellania.dd.SharedComponents.LieferBar;
using de.bravavex.vellania.dd.SharedUI.Renderer.CustomEntry;
using de.bravavex.vellania.dd.SharedUI.Util.Media;
using RENLAVO.PlatformComponents.Authentication;
using RENLAVO.PlatformComponents.Service.Common.Exchange.Model;
using RENLAVO.PlatformComponents.Service.Person;
using RENLAVO.Xam.BaseUI.CustomContentPages;
using RENLAVO.Xam.BaseUI.LoadingIndicator;
using FFImageLoading.Forms;
using IO.Swagger.Model;
using Plugin.Connectivity;
using Plugin.Media;
using Plugin.Media.Abstractions;
using System;
using System.IO;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Address = IO.Swagger.Model.Address;
using FileImageSource = Xamarin.Forms.FileImageSource;

namespace de.bravavex.vellania.dd.SharedUI.More.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyProfile : BaseContentPage
    {
        /// <summary>
        /// Photo taken or picked in the current edit session; its stream is sent with the update,
        /// and it is cleared whenever an edit session starts or the photo is deleted.
        /// </summary>
        public MediaFile? File { get; private set; }
        /// <summary>
        /// True while the fields are editable; after changing it, call UpdateIsEditing so toolbar
        /// texts and field states follow.
        /// </summary>
        private bool isEditing;
        private PersonService personService;
        private ClientPerson person;
        /// <summary>
        /// Community shown in CommunityEntry; being static, its value is shared by every instance
        /// of this page, and on save its Id is written to CommunityService.communityId.
        /// </summary>
        public static Community community;
        /// <summary>
        /// Reference taken at the last LoadCommunity; OnAppearing compares it with community by
        /// reference to decide whether to rewrite the entry text.
        /// </summary>
        public static Community oldCommunity;

        /// <summary>
        /// Set when the user picks the delete option and passed with the update request; reset when
        /// a new photo is chosen, when editing starts and when editing is cancelled.
        /// </summary>
        private bool profileImageIsDeleted;
        private bool isUpdatingPerson;

        /// <summary>
        /// Writing this also sets IsBusy, so the left toolbar button ignores taps for as long as a
        /// save is running.
        /// </summary>
        private bool IsUpdatingPerson
        {
            get => isUpdatingPerson;
            set
            {
                isUpdatingPerson = value;
                IsBusy = value;
            }
        }

        // This flag is used to make sure that navigating to select e.g. the community
        // doesn't automatically update the personal data.
        private bool shouldUpdateData = true;
        private bool _ShowAddressSection;
        /// <summary>
        /// Read once from the feature flag in the constructor. Besides hiding the address row, it
        /// decides whether the address is filled in by PopulatePerson and whether it is sent by
        /// SaveEditedPersonDataAsync.
        /// </summary>
        public bool ShowAddressSection
        {
            get => _ShowAddressSection;
            private set
            {
                _ShowAddressSection = value;
                // The address row is 56 units high when shown and collapses to 0 when hidden.
                AddressCell.Height = value ? 56 : 0;
                OnPropertyChanged(nameof(ShowAddressSection));
            }
        }
    
        public MyProfile()
        {
            InitializeComponent();
            BindingContext = this;
            // InitializeComponent must run first, because this setter writes AddressCell.Height.
            ShowAddressSection = FeatureManager.IsFeatureEnabled("ShowAddressInProfile");
            personService = PersonService.Instance;
            NavigationPage.SetBackButtonTitle(this, "");
            UpdateIsEditing();
            
            CrossMedia.Current.Initialize();

            // The right button has two roles. Outside edit mode it only switches editing on;
            // inside edit mode it saves. The IsUpdatingPerson guard drops extra taps while a save
            // is still being awaited.
            ToolbarButtonR = new ToolbarItem("Bearbeiten", null,
                async () =>
                {
                    if (IsUpdatingPerson)
                    {
                        return;
                    }
                    
                    if (isEditing)
                    {
                        // If the timeout is reached before the indicator is stopped,
                        // ActivityIndicatorTimeoutEventHandler shows a generic error alert.
                        TimeoutActivityIndicator.StartActivityIndicatorWithTimeout(15);
                        IsUpdatingPerson = true;

                        await SaveEditedPersonDataAsync();

                        // SaveEditedPersonDataAsync catches every exception, so this reset runs
                        // after each save attempt.
                        IsUpdatingPerson = false;
                    }
                    else
                    {
                        isEditing = true;
                        UpdateIsEditing();
                    }
                })
            {
                Order = ToolbarItemOrder.Primary,
                Priority = 1
            };
           
            // In edit mode this button acts as Cancel: it leaves editing, drops a pending delete
            // and reloads the data so the fields lose unsaved changes. Outside edit mode it pops
            // the page, but only on phones that are not Android, matching where
            // SetToolbarLeftButtonTextAndIcon enables it.
            ToolbarButtonL = new ToolbarItem("", "", () =>
            {
                if (IsBusy)
                {
                    return;
                }
                
                if (isEditing)
                {
                    isEditing = false;
                    profileImageIsDeleted = false;

                    UpdateIsEditing();
                    GetData();
                }
                else
                {
                    if(Device.Idiom != TargetIdiom.Tablet && Device.RuntimePlatform != Device.Android) {
                        Navigation.PopAsync();
                    }
                }
            })
            {
                Order = ToolbarItemOrder.Primary,
                Priority = 0
            };

            // Needed so the title is not oversized
            SetToolbarLeftButtonTextAndIcon();
            PopulatePerson();

            // The community row grows to its content only when the LieferBar feature is on.
            if (FeatureManager.IsFeatureEnabled("LieferBar"))
            {
                CommunityRow.Height = GridLength.Auto;
            }
            TimeoutActivityIndicator.ActivityIndicatorTimeoutEvent += ActivityIndicatorTimeoutEventHandler;
        }

        /// <summary>
        /// Entering edit mode hides the e-mail row and clears any pending photo and delete flag, so
        /// each session starts with the saved picture. Leaving it restores the back button and the
        /// e-mail row. The e-mail entry is never enabled, although it is still checked on save.
        /// </summary>
        private void UpdateIsEditing()
        {
            if (isEditing)
            {
                ToolbarButtonR.Text = "Fertig";
                ToolbarButtonL.Text = "Abbrechen";
                ToolbarButtonL.Icon = new FileImageSource { File = "" };
                ToolbarButtonL.IsEnabled = true;
                EMailCell.Height = 0;
                profileImageIsDeleted = false;
                File = null;
            }
            else
            {
                ToolbarButtonR.Text = "Bearbeiten";
                SetToolbarLeftButtonTextAndIcon();
                EMailCell.Height = GridLength.Auto;
            }

            // Can only edit fields when isEditing
            FirstNameEntry.IsEnabled = isEditing;
            LastNameEntry.IsEnabled = isEditing;
            CityEntry.IsEnabled = isEditing;
            StreetEntry.IsEnabled = isEditing;
            ZipEntry.IsEnabled = isEditing;
            PhoneEntry.IsEnabled = isEditing;
            //Not editable
            EmailEntry.IsEnabled = false;

            // The arrow is only toggled when the community can be changed; otherwise it is left as
            // it is.
            if (!CommunityService.Instance.HasFixedCommunity && FeatureManager.IsFeatureEnabled("LieferBar"))
            {
                CommunityArrow.IsVisible = isEditing;
            }
        }

        /// <summary>
        /// Works only while editing. shouldUpdateData is cleared so the OnAppearing on return keeps
        /// the unsaved entries. The top-of-stack check stops a second tap from pushing a second
        /// selection page.
        /// </summary>
        private void OnCommunityArrowTapped(object sender, EventArgs e)
        {
            if (isEditing)
            {
                shouldUpdateData = false;
                var navStack = Navigation.NavigationStack;
                if (navStack[navStack.Count - 1].GetType() != typeof(CommunitySelectionListView))
                {
                    var communityList = new CommunitySelectionListView();
                    Navigation.PushAsync(communityList);
                }
            }
        }

        /// <summary>
        /// Looks up the community stored under CommunityService.communityId. oldCommunity is set to
        /// the same reference, so OnAppearing sees no change until community is replaced.
        /// </summary>
        private void LoadCommunity()
        {
            community = CommunityService.Instance.fetchCommunityByIDFromDB(CommunityService.communityId);

            if (CommunityEntry is not null && community is not null)
            {
                CommunityEntry.Text = community.Name;
            }
            
            oldCommunity = community;
        }

        /// <summary>
        /// On tablets and on Android the left button is disabled with no icon; everywhere else it
        /// shows a back arrow. The text is cleared in both cases.
        /// </summary>
        private void SetToolbarLeftButtonTextAndIcon()
        {
            ToolbarButtonL.Text = "";

            if(Device.Idiom == TargetIdiom.Tablet || Device.RuntimePlatform == Device.Android) {
                ToolbarButtonL.IsEnabled = false;
                ToolbarButtonL.Icon = new FileImageSource { File = "" };
            } else {
                ToolbarButtonL.IsEnabled = true;
                ToolbarButtonL.Icon = new FileImageSource { File = "arrowBack.png" };
            }
        }

        /// <summary>
        /// Chooses which picture source ProfileImageToString returns.
        /// </summary>
        public enum ProfileImage { NO_IMAGE, SELECTED_IMAGE, PROFILE_SAVED_IMAGE };

        /// <summary>
        /// Does nothing when logged out. When online, the result comes back later through
        /// PersonFetched, which calls PopulatePerson; when offline, the stored copy is shown at
        /// once.
        /// </summary>
        private void GetData()
        {
            if (!AuthManager.Instance.IsLoggedIn) return;
            if (CrossConnectivity.Current.IsConnected) RequestPersonData();
            else PopulatePerson();
        }

        /// <summary>
        /// Toolbar items are added again on each appearance because OnDisappearing removes them.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            RefreshToolbarItems();
            
            if (shouldUpdateData)
            {
                GetData();
            }

            // The text is rewritten only when community is a different object from the one loaded
            // last.
            if (CommunityEntry is not null && community != oldCommunity)
            {
                CommunityEntry.Text = community.Name;
            }
            
            // Fire only now that the success case can edit UI without thread issues
            personService.PersonFetched += OnPersonFetched;
        }

        /// <summary>
        /// On error it alerts the user and clears the busy state so the buttons respond again. On
        /// success it reads the person again from the local database.
        /// </summary>
        private void OnPersonFetched(object sender, PersonService.PersonFetchedEventArgs e)
        {
            if (e.Error != null)
            {
                HandleError(e.Error);
                IsUpdatingPerson = false;
                return;
            }

            PopulatePerson();
        }

        /// <summary>
        /// Unsubscribing here pairs with the subscription in OnAppearing, so the handler is
        /// attached only while the page is visible.
        /// </summary>
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            RemoveToolbarItems();
            personService.PersonFetched -= OnPersonFetched;
        }

#pragma warning disable CS4014
        /// <summary>
        /// Clearing shouldUpdateData keeps the return from the camera from reloading data over the
        /// edits. A null result, as when the user cancels, leaves the current photo and preview as
        /// they are. The preview uses the local file path.
        /// </summary>
        private async void TakePhoto()
        {
            shouldUpdateData = false;
            var newFile = await MediaUtil.TakePhotoAsync(this);
            if (newFile is not null)
            {
                profileImageIsDeleted = false;
                File = newFile;
                ProfilePicture.Source = ImageSource.FromFile(ProfileImageToString(ProfileImage.SELECTED_IMAGE));
            }
        }

        /// <summary>
        /// Same flow as TakePhoto, except the photo comes from the gallery.
        /// </summary>
        private async void PickPhoto()
        {
            shouldUpdateData = false;
            var newFile = await MediaUtil.PickPhotoAsync(this);
            if (newFile is not null)
            {
                profileImageIsDeleted = false;
                File = newFile;
                ProfilePicture.Source = ImageSource.FromFile(ProfileImageToString(ProfileImage.SELECTED_IMAGE));
            }
        }
#pragma warning restore CS4014

        /// <summary>
        /// Works only while editing. If there is no pending or saved picture, or the picture was
        /// just deleted, the sheet offers only camera and gallery. Otherwise it adds delete as the
        /// destructive option. Example: saved picture present, File null, not deleted, so the
        /// change sheet with delete is shown.
        /// </summary>
        private async void ChangeProfilePicture(object sender, EventArgs e)
        {
            if (!isEditing) { return; }

            string action;

            if ((File == null && person?.ProfilePicture == null) || profileImageIsDeleted)
            {
                action = await DisplayActionSheet("Foto hinzufügen", "Abbrechen", null,
                    ProfileEditOption.TAKEAPHOTO.GetText(), ProfileEditOption.PHOTOGALLERY.GetText()
                );
            }
            else
            {
                action = await DisplayActionSheet("Foto ändern", "Abbrechen", ProfileEditOption.DELETEPHOTO.GetText(),
                    ProfileEditOption.TAKEAPHOTO.GetText(), ProfileEditOption.PHOTOGALLERY.GetText()
                );
            }

            Console.WriteLine("Action: " + action);
            // A null result, such as a dismissed sheet, is treated like the cancel button.
            if (action == null || action.Equals("Abbrechen")) { return; }

            if (action.Equals(ProfileEditOption.DELETEPHOTO.GetText()))
            {
                // No stream is uploaded after this; the flag alone tells the update request to
                // remove the picture.
                profileImageIsDeleted = true;
                File = null;
                ProfilePicture.Source = ProfileImageToString(ProfileImage.NO_IMAGE);
            }

            // Both calls are async void and not awaited, so this method returns before the photo
            // is chosen.
            if (action.Equals(ProfileEditOption.TAKEAPHOTO.GetText())) { TakePhoto(); }
            if (action.Equals(ProfileEditOption.PHOTOGALLERY.GetText())) { PickPhoto(); }
        }

        /// <summary>
        /// When person is null nothing is sent, but UpdateIsEditing still runs. The else-if chain
        /// reports only the first failing check: connectivity, names, e-mail, phone, ZIP, street,
        /// city, then the name validators. Optional fields are checked only when they are not
        /// empty. After a failed check isEditing stays true, so the user stays in edit mode.
        /// </summary>
        private async Task SaveEditedPersonDataAsync()
        {
            try
            {
                if (person != null)
                {
                    if (!CrossConnectivity.Current.IsConnected)
                    {
                        displayAlertSafely("Keine Internetverbindung", "Bitte prüfe deine Internetverbindung und versuche es erneut.", "Alles klar!");
                    }
                    else if (string.IsNullOrEmpty(FirstNameEntry.Text))
                    {
                        displayAlertSafely("\"Vorname\" wird benötigt", "Wir benötigen die Angabe, um dir alle Funktionen bieten zu können. Bitte fülle das Feld aus", "Alles klar!");
                    }
                    else if (FirstNameEntry.Text.Length > 255)
                    {
                        displayAlertSafely("Der \"Vorname\" ist zu lang", "Bitte gebe einen kürzeren Vorname an.", "Alles klar!");
                    }
                    else if (string.IsNullOrEmpty(LastNameEntry.Text))
                    {
                        displayAlertSafely("\"Nachname\" wird benötigt", "Wir benötigen die Angabe, um dir alle Funktionen bieten zu können. Bitte fülle das Feld aus", "Alles klar!");
                    }

                    else if (LastNameEntry.Text.Length > 255)
                    {
                        displayAlertSafely("Der \"Nachname\" ist zu lang", "Bitte gebe einen kürzeren Nachnamen an.", "Alles klar!");
                    }
                    else if (string.IsNullOrEmpty(EmailEntry.Text))
                    {
                        displayAlertSafely("\"E-mail\" wird benötigt", "Wir benötigen die Angabe, um dir alle Funktionen bieten zu können. Bitte fülle das Feld aus", "Alles klar!");
                    }
                    else if (EmailEntry.Text.Length > 255)
                    {
                        displayAlertSafely("Die \"E-mail\" ist zu lang", "Bitte gebe eine kürzere Adresse an.", "Alles klar!");
                    }
                    else if (!emailValidator.IsValid)
                    {
                        displayAlertSafely("E-Mail überprüfen", "Die eingegebene E-Mail-Adresse scheint nicht korrekt zu sein. Bitte überprüfe die Angabe.", "Alles klar!");
                    }
                    else if (!string.IsNullOrEmpty(PhoneEntry.Text) && !phoneValidator.IsValid)
                    {
                        displayAlertSafely("Telefonnummer überprüfen", "Die eingegebene Telefonnummer scheint nicht korrekt zu sein. Bitte überprüfe die Angabe.", "Alles klar!");
                    }
                    else if (!string.IsNullOrEmpty(PhoneEntry.Text) && PhoneEntry.Text.Length > 255)
                    {
                        displayAlertSafely("Die \"Telefonnummer\" ist zu lang", "Bitte gebe eine kürzere Telefonnummer an.", "Alles klar!");
                    }
                    else if (!string.IsNullOrEmpty(ZipEntry.Text) && !zipValidator.IsValid)
                    {
                        displayAlertSafely("Postleitzahl überprüfen", "Die eingegebene Postleitzahl scheint nicht korrekt zu sein. Bitte überprüfe die Angabe.", "Alles klar!");
                    }
                    else if (!string.IsNullOrEmpty(ZipEntry.Text) && ZipEntry.Text.Length > 5)
                    {
                        displayAlertSafely("Die \"PLZ\" ist zu lang", "Bitte gebe eine korrekte Postleitzahl an.", "Alles klar!");
                    }
                    else if (!string.IsNullOrEmpty(StreetEntry.Text) && StreetEntry.Text.Length > 255)
                    {
                        displayAlertSafely("Der \"Straßenname\" ist zu lang", "Bitte gebe einen kürzeren Straßenamen an.", "Alles klar!");
                    }
                    else if (!string.IsNullOrEmpty(CityEntry.Text) && CityEntry.Text.Length > 255) //No MaxLength given
                    {
                        displayAlertSafely("Der \"Ortsname\" ist zu lang", "Bitte gebe einen kürzeren Ortsnamen an.", "Alles klar!");
                    }
                    else if (!FirstNameValidator.IsValid)
                    {
                        displayAlertSafely("Vorname überprüfen", "Der eingegebene Name scheint nicht echt zu sein.", "Alles klar!");
                    }
                    else if (!LastNameValidator.IsValid)
                    {
                        displayAlertSafely("Nachname überprüfen", "Der eingegebene Name scheint nicht echt zu sein.", "Alles klar!");
                    }
                    else
                    {
                        // The chosen community id is stored before the request is sent, so it
                        // stays changed even if the request fails.
                        if (FeatureManager.IsFeatureEnabled("LieferBar"))
                        {
                            if (CommunityService.communityId != community.Id)
                                CommunityService.communityId = community.Id;
                        }

                        var firstName = FirstNameEntry.Text;
                        var lastName = LastNameEntry.Text;
                        var email = EmailEntry.Text;
                        var phone = PhoneEntry.Text;

                        var street = StreetEntry.Text;
                        var city = CityEntry.Text;
                        var zip = ZipEntry.Text;

                        var clientPersonUpdateRequest = new ClientPersonUpdateRequest(firstName, lastName, email, null, phone);

                        // Only when the address section is shown: all three fields blank sets
                        // addressIsEmpty with a null address; all three filled builds an Address
                        // named after the person; any other mix alerts the user and stops.
                        // Example: street "A", city empty, ZIP "12345" gives the alert. When the
                        // section is hidden, address stays null and addressIsEmpty stays false.
                        Address? address = null;
                        var addressIsEmpty = false;
                        if (ShowAddressSection)
                        {
                            addressIsEmpty = string.IsNullOrWhiteSpace(street)
                                             && string.IsNullOrWhiteSpace(city)
                                             && string.IsNullOrWhiteSpace(zip);
                            if (!addressIsEmpty)
                            {
                                if (!string.IsNullOrWhiteSpace(street)
                                    && !string.IsNullOrWhiteSpace(city)
                                    && !string.IsNullOrWhiteSpace(zip))
                                {
                                    address = new Address()
                                    {
                                        Street = street,
                                        Zip = zip,
                                        City = city,
                                        Name = person.FullName
                                    };
                                }
                                else
                                {
                                    displayAlertSafely("Wohnort überprüfen", "Der eingegebene Wohnort scheint nicht vollständig zu sein. Bitte überprüfe die Angabe.", "Alles klar!");
                                    // isEditing is still true here, so this call also clears File
                                    // and profileImageIsDeleted, and a pending photo change has to
                                    // be made again.
                                    UpdateIsEditing();
                                    return;
                                }
                            }
                        }

                        await personService.SendUpdatePersonRequestAsync(clientPersonUpdateRequest, address, addressIsEmpty, File?.GetStream(), profileImageIsDeleted);
                        // Edit mode ends only after the request has been awaited without throwing.
                        isEditing = false;
                        TimeoutActivityIndicator.StopActivityIndicator();
                    }
                }
                // Reached after validation failures too. With isEditing still true, this also
                // clears the pending photo and the delete flag.
                UpdateIsEditing();
            }
            catch (Exception ex)
            {
                // The exception is only logged. isEditing keeps its value and UpdateIsEditing is
                // skipped.
                TimeoutActivityIndicator.StopActivityIndicator();
                Logger.Error("[saveEditedPersonData] Exception" + ex.Message);
            }
        }
        
        /*
         * Workaround to prevent showing two alerts at the same time, which can happen when a timeout accurs
         * and a not correct input is given.
         * This is to prevent the stopping of editing before the person data is refreshed.
         */
        private async void displayAlertSafely(string title, string message, string cancel)
        {
            // Once the timeout has fired, its own alert is already showing, so the validation
            // alert is dropped. Otherwise the spinner is stopped first so it does not keep running
            // behind the alert.
            if (!TimeoutActivityIndicator.IsTimeoutReached())
            {
                TimeoutActivityIndicator.StopActivityIndicator();
                await DisplayAlert(title, message, cancel).ConfigureAwait(true);
            }
        }

        /// <summary>
        /// The work is queued on the main thread because it changes UI and is also called from the
        /// PersonFetched handler. If the database has no person, the fields keep their contents.
        /// Address fields are cleared when there is no address or the section is hidden. The saved
        /// picture is shown unless a delete is pending.
        /// </summary>
        private void PopulatePerson()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                person = personService.GetOwnPersonFromDB();
                if (person != null)
                {
                    FirstNameEntry.Text = person.FirstName;
                    LastNameEntry.Text = person.LastName;
                    if (person.Address != null && ShowAddressSection)
                    {
                        StreetEntry.Text = person.Address.Street;
                        CityEntry.Text = person.Address.City;
                        ZipEntry.Text = person.Address.Zip;
                    }
                    else
                    {
                        StreetEntry.Text = "";
                        CityEntry.Text = "";
                        ZipEntry.Text = "";
                    }
                    EmailEntry.Text = person.Email;
                    PhoneEntry.Text = person.PhoneNumber;

                    ProfilePicture.Source = person.ProfilePicture is not null && !profileImageIsDeleted
                        ? ProfileImageToString(ProfileImage.PROFILE_SAVED_IMAGE)
                        : ProfileImageToString(ProfileImage.NO_IMAGE);

                    ProfileName.Text = person.FirstName + " " + person.LastName;
               
                    if (FeatureManager.IsFeatureEnabled("LieferBar"))
                    {
                        LoadCommunity();
                    }
                }
            });
        }

        /// <summary>
        /// Every case falls back to the placeholder: for a selected image when File is null, and
        /// for a saved image when MediaUtil gives no URL for the default size.
        /// </summary>
        private string ProfileImageToString(ProfileImage profileImage)
        {
            switch (profileImage)
            {
                case ProfileImage.NO_IMAGE:
                    return "profilePlaceholder.png";
                case ProfileImage.SELECTED_IMAGE:
                    return File?.Path ?? "profilePlaceholder.png";
                case ProfileImage.PROFILE_SAVED_IMAGE:
                    return MediaUtil.GetBestUrlForCurrentContextAndDesiredSize(person?.ProfilePicture, default(MediaItemSize), false) ?? "profilePlaceholder.png";
            }
            return "profilePlaceholder.png";
        }

        /// <summary>
        /// Nothing is returned to the caller; the fetched data arrives through the PersonFetched
        /// event.
        /// </summary>
        private async void RequestPersonData()
        {
            await personService.FetchOwnPersonDataAsync();
        }

        /// <summary>
        /// Clear runs after the two removals, so any other toolbar items on the page are removed as
        /// well.
        /// </summary>
        private void RemoveToolbarItems()
        {
            ToolbarItems.Remove(ToolbarButtonR);
            ToolbarItems.Remove(ToolbarButtonL);
            ToolbarItems.Clear();
        }

        /// <summary>
        /// The event may be raised away from the UI thread, so the alert is shown through the main
        /// thread.
        /// </summary>
        private void ActivityIndicatorTimeoutEventHandler(object sender, ActivityIndicatorTimeoutEventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                await DisplayAlert("Huch! Da lief etwas schief.", "Das tut uns Leid. Versuch es bitte später nochmal.", "Alles klar!");
            });
        }
        private void AddToolbarItems()
        {
            ToolbarItems.Add(ToolbarButtonR);
            ToolbarItems.Add(ToolbarButtonL);
        }

        /// <summary>
        /// Removing first keeps repeated appearances from adding the buttons twice; logged-out
        /// users get no buttons.
        /// </summary>
        private void RefreshToolbarItems()
        {
            RemoveToolbarItems();
            
            if (AuthManager.Instance.IsLoggedIn)
            {
                AddToolbarItems();
            }
        }

        /// <summary>
        /// Only the exact type string "Unknown Error" gets its own message; every other type is
        /// logged with its name and shown a generic alert. Neither alert is awaited.
        /// </summary>
        private void HandleError(ErrorResponse error)
        {
            if (error.type == "Unknown Error")
            {
                Logger.Error("[MyProfile] Unknown Error");
                DisplayAlert("Huch! Da lief etwas schief.",
                    "Das tut uns Leid. Versuche es bitte später noch einmal.", "Alles klar!");
            }
            else
            {
                Logger.Error("[MyProfile] Default Error: " + error.type);
                DisplayAlert("Fehler", "Leider ist hier irgendetwas schiefgegangen. Versuche es bitte später noch einmal.", "Alles klar!");
            }
        }
    }
}
