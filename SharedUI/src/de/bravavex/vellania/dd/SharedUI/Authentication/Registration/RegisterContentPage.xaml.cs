/*
 * Collects the first name, last name, an optional profile photo and, when the signed-in account
 * has no email, an email address for a new registration. On appearing, the names are prefilled
 * from the identity token's claims, and every text change recomputes whether the title bar's right
 * button is enabled. Tapping that button checks the fields again, stores them in a
 * RegistrationInformation and pushes one of two pages. If exactly one leaf area is available, the
 * terms page opens with that area preselected; otherwise the home area selection page opens.
 * Cancelling asks for confirmation, clears the access token and pops this page.
 */
using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Net.Mail;
using System.Threading.Tasks;
using RENLAVO.PlatformComponents.Authentication;
using RENLAVO.PlatformComponents.Service.GeoArea;
using RENLAVO.Xam.BaseUI.CustomContentPages;
using de.bravavex.vellania.dd.BaseComponents;
using de.bravavex.vellania.dd.SharedUI.Authentication.GeoAreaSelection;
using Plugin.Media.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MediaUtil = de.bravavex.vellania.dd.SharedUI.Util.Media.MediaUtil;
using ProfileEditOption = de.bravavex.vellania.dd.SharedUI.More.Profile.ProfileEditOption;
using ProfileEditOptionExtensions = de.bravavex.vellania.dd.SharedUI.More.Profile.ProfileEditOptionExtensions;

namespace de.bravavex.vellania.dd.SharedUI.Authentication.Registration
{
	[XamlCompilation( XamlCompilationOptions.Compile )]
	public partial class RegisterContentPage : BaseContentPage
	{
		/// <summary>
		/// Shown whenever no photo is chosen; SetPhoto falls back to it when given a null file.
		/// </summary>
		private const string placeholderImageSource = "upload_photo.png";
		/// <summary>
		/// Passed on unchanged to whichever page is pushed next, so that later pages can end the
		/// flow.
		/// </summary>
		private readonly Action    authenticationFlowFinishedAction;
		/// <summary>
		/// The currently chosen photo, or null for none; the action sheet offers deletion only
		/// while it is set.
		/// </summary>
		private          MediaFile file;
		/// <summary>
		/// Created once per page instance and refilled on each successful tap, so a second tap
		/// overwrites the same object before it is handed on.
		/// </summary>
		private          RegistrationInformation regInfo;

		public RegisterContentPage ( Action authenticationFlowFinishedAction )
		{
			InitializeComponent();
			this.authenticationFlowFinishedAction = authenticationFlowFinishedAction;

			NavigationPage.SetHasNavigationBar( this, false );
			// On iOS the page content is kept inside the safe area.
			Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.SetUseSafeArea( On<Xamarin.Forms.PlatformConfiguration.iOS>(), true );

			regInfo = new RegistrationInformation();
		}

		protected override void OnAppearing ()
		{
			base.OnAppearing();

			// ReadJwtToken only parses the token and does not validate it; it throws if the token
			// is missing or malformed. Because this runs on every appearing, returning to the page
			// replaces any edited names with the claim values.
			JwtSecurityToken token = new JwtSecurityTokenHandler().ReadJwtToken( AuthManager.IdentityToken );

			if ( token.Payload.TryGetValue( "given_name", out object firstname ) )
			{
				FirstNameTextBox.Text = ( string )firstname;
			}

			if ( token.Payload.TryGetValue( "family_name", out object lastname ) )
			{
				LastNameTextBox.Text = ( string )lastname;
			}

			// Called explicitly so the button state is correct even when neither claim exists and
			// no TextChanged event fires.
			CheckRightButtonEnabled();

			// The email entry appears only when the account has no email; the row is 31 high for
			// the entry and shrinks to 1 when hidden, so it leaves no gap.
			EmailTextBox.IsVisible     = string.IsNullOrWhiteSpace( AuthManager.Email );
			EmailTextBoxLine.IsVisible = EmailTextBox.IsVisible;
			EmailRow.Height            = EmailTextBox.IsVisible ? 31 : 1;
		}

		protected async void OnRightButtonTap ( object sender, EventArgs args )
		{
			// A tap while disabled does nothing; CheckRightButtonEnabled sets the flag.
			if ( TitleBarRightButton.IsEnabled )
			{
				await CreatePersonAsync();
			}
		}

		/// <summary>
		/// The checks run in a fixed order and stop at the first failure, showing one alert for it.
		/// Only the two name validators go beyond the rules in CheckRightButtonEnabled, so an
		/// enabled button can still stop here.
		/// </summary>
		private async Task CreatePersonAsync ()
		{
			if ( string.IsNullOrWhiteSpace( FirstNameTextBox.Text ) )
			{
				await DisplayAlert( "\"Vorname\" wird benötigt",
					"Wir benötigen die Angabe, um dir alle Funktionen bieten zu können. Bitte fülle das Feld aus",
					"Alles klar!" );
				return;
			}

			if ( FirstNameTextBox.Text.Length > 255 )
			{
				await DisplayAlert( "Der \"Vorname\" ist zu lang",
					"Bitte gebe einen kürzeren Vornamen an.",
					"Alles klar!" );
				return;
			}

			if ( string.IsNullOrWhiteSpace( LastNameTextBox.Text ) )
			{
				await DisplayAlert( "\"Nachname\" wird benötigt",
					"Wir benötigen die Angabe, um dir alle Funktionen bieten zu können. Bitte fülle das Feld aus",
					"Alles klar!" );
				return;
			}

			if ( LastNameTextBox.Text.Length > 255 )
			{
				await DisplayAlert( "Der \"Nachname\" ist zu lang",
					"Bitte gebe einen kürzeren Nachnamen an.",
					"Alles klar!" );
				return;
			}

			if ( !FirstNameValidator.IsValid )
			{
				await DisplayAlert( "Vorname überprüfen",
					"Der eingegebene Name scheint nicht echt zu sein.",
					"Alles klar!" );
				return;
			}

			if ( !LastNameValidator.IsValid )
			{
				await DisplayAlert( "Nachname überprüfen",
					"Der eingegebene Name scheint nicht echt zu sein.",
					"Alles klar!" );
				return;
			}

			// An email is demanded only when the account carries none, which matches when the
			// entry is visible.
			if ( string.IsNullOrWhiteSpace( AuthManager.Email ) )
			{
				if ( string.IsNullOrWhiteSpace( EmailTextBox.Text ) )
				{
					await DisplayAlert( "\"E-Mail\" wird benötigt",
						"Wir benötigen die Angabe, um dir alle Funktionen bieten zu können. Bitte fülle das Feld aus",
						"Alles klar!" );
					return;
				}

				if ( !IsValidEmail( EmailTextBox.Text ) )
				{
					await DisplayAlert( "Ungültige E-Mail-Adresse",
						"Bitte gebe eine gültige E-Mail-Adresse an.",
						"Alles klar!" );
					return;
				}
			}

			regInfo.FirstName = FirstNameTextBox.Text;
			regInfo.LastName  = LastNameTextBox.Text;
			regInfo.Picture   = file;
			// Taken from the entry whether or not it was shown.
			regInfo.Email     = EmailTextBox.Text;


			// ConfigureAwait(true) resumes on the UI context, which the PushAsync calls below rely
			// on.
			var availableLeafGeoAreas =
				await GeoAreaService.Instance.FetchAvailableLeafGeoAreasAsync().ConfigureAwait( true );

			// Example: with areas [A], the terms page gets A as the home area and a list holding
			// only A's Id. With a null list or with zero, two or more areas, the user chooses on
			// the selection page.
			var onlyOneAvailableLeafGeoArea = availableLeafGeoAreas?.Count == 1;
			var firstAvailableLeafGeoArea = availableLeafGeoAreas?.FirstOrDefault();
			if ( !onlyOneAvailableLeafGeoArea || firstAvailableLeafGeoArea == null )
			{
				var selectGeoAreaPage = new HomeGeoAreaSelectionContentPage( regInfo, authenticationFlowFinishedAction );
				await Navigation.PushAsync( selectGeoAreaPage );
			}
			else
			{
				regInfo.HomeGeoArea = firstAvailableLeafGeoArea;
				regInfo.SelectedGeoAreaIds = new List<string> { firstAvailableLeafGeoArea.Id };
				var registrationTermsContentPage = new RegistrationTermsContentPage( regInfo,
					authenticationFlowFinishedAction );
				await Navigation.PushAsync( registrationTermsContentPage );
			}
		}

		protected void OnLeftButtonTap ( object sender, EventArgs e )
		{
			Cancel();
		}

		private void Cancel ()
		{
			// The alert and the navigation run on the main thread, and Cancel returns before the
			// user answers.
			Device.BeginInvokeOnMainThread( async () =>
			{
				if ( !await DisplayAlert( "Registrierung abbrechen",
					"Möchtest du die Registrierung wirklich abbrechen?",
					"Ja", "Doch nicht" ) )
				{
					return;
				}

				// Cleared once the user confirms, whether or not the pop below succeeds.
				AuthManager.AccessToken = null;
				try
				{
					await Navigation.PopAsync();
				}
				catch ( Exception ex )
				{
					Logger.Error( "[Navigation] " + ex.Message, ex );
				}

				// The photo file is released only after the pop attempt, including a failed one.
				file?.Dispose();
			} );
		}

		protected override bool OnBackButtonPressed ()
		{
			Cancel();
			// Returning true stops the default back navigation; Cancel decides whether to pop
			// after asking.
			return true;
		}

		private void FirstNameTextBox_TextChanged ( object sender, TextChangedEventArgs e )
		{
			CheckRightButtonEnabled();
		}

		private void LastNameTextBox_TextChanged ( object sender, TextChangedEventArgs e )
		{
			CheckRightButtonEnabled();
		}

		private void EmailTextBox_TextChanged ( object sender, TextChangedEventArgs e )
		{
			CheckRightButtonEnabled();
		}

		/// <summary>
		/// Continuing is allowed only when both names are non-blank and at most 255 characters
		/// long, and an email exists either on the account or in the entry. Example: with names
		/// "Anna" and "Berg", no account email and the entry "x", MailAddress throws
		/// FormatException, so the button is disabled and shown at opacity 0.5.
		/// </summary>
		private void CheckRightButtonEnabled ()
		{
			bool firstNameValid
				= !string.IsNullOrWhiteSpace( FirstNameTextBox.Text )
				  && FirstNameTextBox.Text.Length <= 255;
			bool lastNameValid
				= !string.IsNullOrWhiteSpace( LastNameTextBox.Text )
				  && LastNameTextBox.Text.Length <= 255;
			bool loggedInEmail = !string.IsNullOrWhiteSpace( AuthManager.Email );
			bool emailValid
				= !string.IsNullOrWhiteSpace( EmailTextBox.Text )
				  && IsValidEmail( EmailTextBox.Text );

			if ( firstNameValid
				 && lastNameValid
				 && ( loggedInEmail || emailValid ) )
			{
				TitleBarRightButton.IsEnabled = true;
				RightButton.Opacity           = 1;
			}
			else
			{
				TitleBarRightButton.IsEnabled = false;
				RightButton.Opacity           = 0.5;
			}
		}

		/// <summary>
		/// Parsing with MailAddress is the test; a FormatException counts as invalid, and the
		/// parsed instance is not used further.
		/// </summary>
		private bool IsValidEmail ( string emailaddress )
		{
			try
			{
				var m = new MailAddress( emailaddress );
				return true;
			}
			catch ( FormatException )
			{
				return false;
			}
		}

		/// <summary>
		/// A null file shows the placeholder with "add" text; otherwise the image is loaded from
		/// the file's path with "change" text.
		/// </summary>
		private void SetPhoto ( MediaFile mediaFile )
		{
			if ( mediaFile == null )
			{
				profileImage.Source  = placeholderImageSource;
				profileImageText.Text = "Profilbild hinzufügen";
			}
			else
			{
				profileImage.Source  = ImageSource.FromFile( mediaFile.Path );
				profileImageText.Text = "Profilbild ändern";
			}
		}

		private async void TakePhoto ()
		{
			try
			{
				// A null result, for example when the user cancels, keeps any earlier photo.
				MediaFile newFile = await MediaUtil.TakePhotoAsync( this );
				if ( newFile == null )
				{
					return;
				}

				file = newFile;
				SetPhoto( file );
			}
			catch ( Exception ex )
			{
				Logger.Error( "[TakePhoto] " + ex.Message, ex );
			}
		}

		private async void PickPhoto ()
		{
			try
			{
				// As with TakePhoto, a null result leaves the current photo in place.
				MediaFile newFile = await MediaUtil.PickPhotoAsync( this );
				if ( newFile == null )
				{
					return;
				}

				file = newFile;

				SetPhoto( file );
			}
			catch ( Exception ex )
			{
				Logger.Error( "[PickPhoto] " + ex.Message, ex );
			}
		}

		/// <summary>
		/// The delete option is the destructive button and appears only while a photo is set. The
		/// returned text is matched against each option's text to pick the action.
		/// </summary>
		private async void ChangeProfilePicture ( object sender, EventArgs e )
		{
			string action = null;
			if ( file == null )
			{
				action = await DisplayActionSheet( "Profilbild hinzufügen",
					"Abbrechen",
					null,
					ProfileEditOptionExtensions.GetText( ProfileEditOption.PHOTOGALLERY ),
					ProfileEditOptionExtensions.GetText( ProfileEditOption.TAKEAPHOTO ) );
			}
			else
			{
				action = await DisplayActionSheet( "Profilbild ändern",
					"Abbrechen",
					ProfileEditOptionExtensions.GetText( ProfileEditOption.DELETEPHOTO ),
					ProfileEditOptionExtensions.GetText( ProfileEditOption.PHOTOGALLERY ),
					ProfileEditOptionExtensions.GetText( ProfileEditOption.TAKEAPHOTO ) );
			}

			Console.WriteLine( "Action: " + action );
			// The sheet returns null when dismissed and "Abbrechen" when its cancel button is
			// chosen.
			if (action == null || action.Equals("Abbrechen") )
			{
				return;
			}
			else if ( action.Equals( ProfileEditOptionExtensions.GetText( ProfileEditOption.DELETEPHOTO ) ) )
			{
				DeletePhoto();
			}
			else if ( action.Equals( ProfileEditOptionExtensions.GetText( ProfileEditOption.TAKEAPHOTO ) ) )
			{
				// TakePhoto and PickPhoto are async void and are not awaited, so this handler
				// returns before the photo is set.
				TakePhoto();
			}
			else if ( action.Equals( ProfileEditOptionExtensions.GetText( ProfileEditOption.PHOTOGALLERY ) ) )
			{
				PickPhoto();
			}
		}

		private void DeletePhoto ()
		{
			file = null;
			SetPhoto( file );
		}

		/// <summary>
		/// Exposes the right label as a View; the setter casts, so assigning anything but a Label
		/// throws InvalidCastException.
		/// </summary>
		public View TitleBarRightButton
		{
			get => RightButton;
			set => RightButton = ( Label ) value;
		}
	}
}
