/*
 * Sends the form values to the group service to create a new group or change an existing one, then
 * closes the modal page, or logs the failure and shows an alert. The view model holds the form
 * state, and setting its Group switches it into edit mode. Its display properties fall back to
 * placeholder text when values are null. Both save methods read the view model plus the page's
 * temporaryMediaItemId and deleteImage fields. Content visibility follows accessibility: Public
 * gives Anyone, and any other value gives Members.
 */
using System;
using System.Threading.Tasks;
using DorfFunkShared.Services.Group;
using DorfFunkShared.Services.Group.Model;
using DorfFunkShared.Shared.UI.Groups.GroupCreation.GeoAreas;
using IO.Swagger.Model;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RENLAVO.PlatformComponents.Service.Base.Model;
using RENLAVO.PlatformComponents.Service.GeoArea;
using de.bravavex.vellania.dd.BaseComponents;
using RENLAVO.Xam.BaseUI.CustomContentPages;

namespace DorfFunkShared.Shared.UI.Groups.GroupCreation
{
	public partial class GroupCreationPage : BaseContentPage
	{
		
		Task<Page> CloseModalAsync() => Navigation.PopModalAsync();

		private async Task CreateGroupAsync()
		{
			try
			{
				await IoC.Resolve<IGroupService>(true).CreateGroupAsync(
					viewModel.GroupDescription,
					null,
					viewModel.AccessibilityValue,
					viewModel.AccessibilityValue == Accessibility.Public ? ContentVisibility.Anyone : ContentVisibility.Members,
					Visibility.Anyone,
					viewModel.GeoAreaSelectionResult?.GeoAreaIds,
					temporaryMediaItemId,
					viewModel.GeoAreaSelectionResult?.MainGeoArea?.Id,
					viewModel.GroupName,
					viewModel.ShortName).ConfigureAwait(false);

				// The service call used ConfigureAwait(false), so execution may resume off the UI
				// thread; navigation is therefore marshalled back to the main thread.
				await Device.InvokeOnMainThreadAsync(() => Navigation.PopModalAsync()).ConfigureAwait(true);
			}
			catch (Exception e)
			{
				// On failure the modal is not popped, so the page and its entered values stay open
				// for another attempt.
				Logger.Error("Could not create group:" + e.Message, e);
				await Device.InvokeOnMainThreadAsync(() => DisplayAlert("Fehler", "Es gab ein Problem beim Erstellen der Gruppe. Versuche es bitte später noch einmal.", "OK")).ConfigureAwait(true);
			}
		}

		private async Task EditGroupAsync()
		{
			try
			{
				// Logo choice: with deleteImage set, null is sent; otherwise a newly uploaded
				// temporary item wins over the group's existing logo id; with neither, null is
				// sent.
				ClientMediaItemPlaceHolder logo = null;
				if (!deleteImage)
				{
					if (temporaryMediaItemId != null)
						logo = new ClientMediaItemPlaceHolder(null, temporaryMediaItemId);
					else if (viewModel.Group?.Logo?.Id != null)
						logo = new ClientMediaItemPlaceHolder(viewModel.Group?.Logo?.Id, null);
				}

				var groupService = IoC.Resolve<IGroupService>(true);
				// Requires edit mode; a null Group throws here, and the catch below turns that
				// into the error alert.
				string groupId = viewModel.Group.Id;

				await groupService.ChangeGroupAsync(
					viewModel.GroupDescription,
					null,
					viewModel.AccessibilityValue,
					viewModel.AccessibilityValue == Accessibility.Public ? ContentVisibility.Anyone : ContentVisibility.Members,
					groupId,
					Visibility.Anyone,
					viewModel.GeoAreaSelectionResult?.GeoAreaIds ?? viewModel.Group?.GeoAreaIds,
					logo,
					viewModel.GeoAreaSelectionResult?.MainGeoArea?.Id ?? viewModel.Group?.MainGeoAreaId,
					viewModel.GroupName,
					viewModel.ShortName).ConfigureAwait(false);

				await Device.InvokeOnMainThreadAsync(() => Navigation.PopModalAsync()).ConfigureAwait(true);
			}
			catch (Exception e)
			{
				Logger.Error("Could not edit group:" + e.Message, e);
				await Device.InvokeOnMainThreadAsync(() => DisplayAlert("Fehler", "Es gab ein Problem beim Ändern der Gruppe. Versuche es bitte später noch einmal.", "OK")).ConfigureAwait(true);
			}
		}

	}


	public class GroupCreationPageViewModel : PropertyChangedViewModelBase
	{
		private GroupModel _group = null;
		public GroupModel Group
		{
			get => _group;
			set
			{
				_group = value;
				// Derived properties read Group, so each one needs a change notification when
				// Group is replaced.
				OnPropertyChanged(nameof(IsEditMode));
				OnPropertyChanged(nameof(GroupName));
				OnPropertyChanged(nameof(GroupNameText));
				OnPropertyChanged(nameof(GroupDescription));
				OnPropertyChanged(nameof(GroupDescriptionText));
				OnPropertyChanged(nameof(GeoAreaName));
				OnPropertyChanged(nameof(AccessibilityText));
			}
		}

		public bool IsEditMode => Group != null;
		
		private string _groupName = null;
		public string GroupName
		{
			get => _groupName;
			set
			{
				_groupName = value;
				OnPropertyChanged(nameof(GroupNameText));
				OnPropertyChanged(nameof(GroupName));
			}
		}
		
		/// <summary>
		/// Placeholder shown while no name has been entered.
		/// </summary>
		public string GroupNameText => _groupName ?? "Bitte angeben";
		
		private string _groupDescription = null;
		public string GroupDescription
		{
			get => _groupDescription;
			set
			{
				_groupDescription = value;
				OnPropertyChanged(nameof(GroupDescriptionText));
				OnPropertyChanged(nameof(GroupDescription));
			}
		}
		
		public string GroupDescriptionText => _groupDescription ?? "(Optional)";
		
		private GeoAreaSelectionResult _geoAreaSelectionResult = null;
		public GeoAreaSelectionResult GeoAreaSelectionResult
		{
			get => _geoAreaSelectionResult;
			set
			{
				_geoAreaSelectionResult = value;
				OnPropertyChanged(nameof(GeoAreaSelectionResult));
				OnPropertyChanged(nameof(GeoAreaName));
			}
		}

		public string GeoAreaName
		{
			get
			{
				// A fresh selection's main area name takes precedence; otherwise the existing
				// group's main area is looked up by id.
				string name = GeoAreaSelectionResult?.MainGeoArea?.Name;
				if (name == null)
				{
					if (Group?.MainGeoAreaId != null)
						name = GeoAreaService.Instance.GetGeoArea(Group.MainGeoAreaId).Name;
				}

				// Example: main area "A" with 3 selected ids gives "A & 3 Orte". With no name but
				// 2 ids, the null name concatenates as empty, giving " & 2 Orte", which is not
				// whitespace and is returned.
				if (GeoAreaSelectionResult?.GeoAreaIds?.Count > 0)
					name += $" & {GeoAreaSelectionResult.GeoAreaIds.Count} Orte";
				else
				{
					if (Group?.GeoAreaIds?.Count > 0)
						name += $" & {Group.GeoAreaIds.Count} Orte";
				}

				if (string.IsNullOrWhiteSpace(name))
					name = "Bitte auswählen";

				return name;
			}
		}

		private Accessibility _accessibility = Accessibility.Public;
		public Accessibility AccessibilityValue
		{
			get => _accessibility;
			set
			{
				_accessibility = value;
				OnPropertyChanged(nameof(AccessibilityValue));
				OnPropertyChanged(nameof(AccessibilityText));
			}
		}

		public string AccessibilityText
		{
			get
			{
				switch (AccessibilityValue)
				{
					case Accessibility.Public:
						return "Öffentlich";
					case Accessibility.ApprovalRequired:
						return "Nur auf Anfrage";
				}
				// Any other accessibility value falls back to the public label.
				return "Öffentlich";
			}
		}

		private double rightButtonOpacity = 1;

		public double RightButtonOpacity
		{
			get => rightButtonOpacity;
			set
			{
				rightButtonOpacity = value;
				OnPropertyChanged(nameof(RightButtonOpacity));
			}
		}
		
		public string RightButtonText => IsEditMode ? "Übernehmen" : "Erstellen";

		
		public GroupCreationPageViewModel(){}

		/// <summary>
		/// Group is assigned first, and the editable fields are then copied from it; group must not
		/// be null.
		/// </summary>
		public GroupCreationPageViewModel(GroupModel group)
		{
			Group = group;
			GroupName = Group.Name;
			GroupDescription = Group.Description;
			AccessibilityValue = Group.Accessibility;
		}

		/// <summary>
		/// Takes at most the first two characters, uppercased: "dorf" gives "DO" and "a" gives "A".
		/// GroupName must be non-null.
		/// </summary>
		public string ShortName => GroupName.Substring(0, Math.Min(GroupName.Length, 2)).ToUpper();
	}
}
