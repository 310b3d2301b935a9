/*
 * Builds the page's whole view tree in code: a three-row grid holding a navigation bar, a search
 * bar inside a rounded frame, and a list area that an empty-result placeholder can cover. Texts,
 * visibility, enabled state, heights and the list's items come from bindings to named properties
 * on the page's binding context. Taps, search input and item selection go to the page's own
 * handlers, such as OnLeftButtonTap and Handle_ItemTapped. One cell template selector is created
 * here and used both as a page resource and as the list's ItemTemplate.
 */
using de.bravavex.vellania.dd.SharedUI.Authentication.GeoAreaSelection.ViewCells;
using RENLAVO.Xam.BaseUI.CustomContentPages;
using FFImageLoading.Forms;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace de.bravavex.vellania.dd.SharedUI.Authentication.GeoAreaSelection
{
    public partial class RecursiveGeoAreaSelectionListContentPage : BaseContentPage
    {

        #region (construction area)

		// The named views that InitializeComponent builds and the handlers reach.
		private GeoAreaCellSelector CellSelector;
		private Grid rootGrid;
		private StackLayout LeftBtnContainer;
		private Label LeftButton;
		private StackLayout RightBtnContainer;
		private Label RightButton;
		private SearchBar SearchBar;
		private Label ListTitle;
		private ListView GeoAreaListView;
		private StackLayout EmptyListPlaceholder;

		/// <summary>
		/// DataTemplate calls this factory whenever it creates content, so each realized row gets
		/// its own new GeoAreaCell rather than a shared instance.
		/// </summary>
		private static object LoadGeoAreaCellTemplate () => new GeoAreaCell();

		private static object LoadSearchGeoAreaCellTemplate () => new SearchGeoAreaCell();


		private void InitializeComponent ()
		{
			// Every resource below is read by key with a direct cast, so Application.Current must
			// be set and each key must exist with the expected type, or construction fails.
			var appResources = Application.Current.Resources;

			var geoAreaCell = new DataTemplate(LoadGeoAreaCellTemplate);
			var searchGeoAreaCell = new DataTemplate(LoadSearchGeoAreaCellTemplate);
			// The selector gets both templates. Which one an item receives is decided inside
			// GeoAreaCellSelector.
			CellSelector = new GeoAreaCellSelector
			{
				GeoAreaCell = geoAreaCell,
				SearchGeoAreaCell = searchGeoAreaCell
			};
			// Registering the same template and selector instances under keys lets anything that
			// looks them up by key reach the objects the list actually uses.
			Resources = new ResourceDictionary
			{
				{ "geoAreaCell", geoAreaCell },
				{ "searchGeoAreaCell", searchGeoAreaCell },
				{ "cellDataTemplateSelector", CellSelector }
			};
			BackgroundColor = (Color)appResources["ddNavigationBarColor"];

			rootGrid = new Grid
			{
				RowSpacing = 0,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				BackgroundColor = (Color)appResources["ddNavigationBarColor"]
			};
			// Row 0 is the bar, 44 units high on iOS and 56 elsewhere. Row 1 sizes itself to the
			// search frame, and row 2 takes all remaining height.
			rootGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(Device.RuntimePlatform == Device.iOS ? 44 : 56) });
			rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

			// navigation bar
			var navigationBar = new StackLayout
			{
				BackgroundColor = (Color)appResources["ddNavigationBarColor"],
				Orientation = StackOrientation.Horizontal,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Margin = new Thickness(0),
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			Grid.SetRow(navigationBar, 0);

			LeftBtnContainer = new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				HorizontalOptions = LayoutOptions.StartAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				Margin = new Thickness(10, 0, 0, 0)
			};
			var leftTap = new TapGestureRecognizer();
			// The recognizer sits on the container, so tapping either the image or the label
			// reaches OnLeftButtonTap.
			leftTap.Tapped += OnLeftButtonTap;
			LeftBtnContainer.GestureRecognizers.Add(leftTap);

			var leftImage = new Image
			{
				HeightRequest = 21,
				Aspect = Aspect.AspectFit,
				Margin = new Thickness(4, 0, 30, 0),
				HorizontalOptions = LayoutOptions.StartAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand
			};
			leftImage.SetBinding(Image.SourceProperty, "LeftButtonImage");
			// The image follows IsBackButtonVisible while the label follows IsAbortButtonVisible.
			// The left slot can therefore show an image, text, both or nothing, depending on the
			// context.
			leftImage.SetBinding(VisualElement.IsVisibleProperty, "IsBackButtonVisible");
			LeftBtnContainer.Children.Add(leftImage);

			LeftButton = new Label
			{
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				TextColor = (Color)appResources["ddWhite"],
				FontFamily = (OnPlatform<string>)appResources["PlatformFont"],
				FontSize = 17,
				VerticalTextAlignment = TextAlignment.Center
			};
			LeftButton.SetBinding(Label.TextProperty, "LeftButtonText");
			LeftButton.SetBinding(VisualElement.IsVisibleProperty, "IsAbortButtonVisible");
			LeftBtnContainer.Children.Add(LeftButton);
			navigationBar.Children.Add(LeftBtnContainer);

			// This empty, expanding layout acts as a spacer and pushes the right container toward
			// the far edge of the bar.
			navigationBar.Children.Add(new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand });

			RightBtnContainer = new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				HorizontalOptions = LayoutOptions.EndAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				Margin = new Thickness(0, 0, 10, 0)
			};
			// The right container is enabled only while HasCellSelected is true. The label's faded
			// look comes separately from RightButtonOpacity, not from this enabled state.
			RightBtnContainer.SetBinding(VisualElement.IsEnabledProperty, "HasCellSelected");
			var rightTap = new TapGestureRecognizer();
			rightTap.Tapped += OnRightButtonTap;
			RightBtnContainer.GestureRecognizers.Add(rightTap);

			// Unlike the left label, this text is fixed here and not bound.
			RightButton = new Label
			{
				Text = "Auswählen",
				HorizontalOptions = LayoutOptions.End,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				TextColor = (Color)appResources["ddWhite"],
				FontFamily = (OnPlatform<string>)appResources["PlatformFont"],
				FontSize = 17,
				VerticalTextAlignment = TextAlignment.Center
			};
			RightButton.SetBinding(VisualElement.OpacityProperty, "RightButtonOpacity");
			RightBtnContainer.Children.Add(RightButton);
			navigationBar.Children.Add(RightBtnContainer);
			rootGrid.Children.Add(navigationBar);

			// search bar
			var searchFrame = new Frame
			{
				Padding = new Thickness(0, 0, 0, 0),
				Margin = new Thickness(8, 2, 8, 4),
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				CornerRadius = 10,
				BorderColor = Color.Transparent,
				HasShadow = false
			};
			Grid.SetRow(searchFrame, 1);
			searchFrame.SetBinding(VisualElement.BackgroundColorProperty, "SearchBarFrameBackgroundColor");

			SearchBar = new SearchBar
			{
				AutomationId = "Heimatgemeinde suchen",
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				BackgroundColor = Color.Transparent,
				TextColor = (Color)appResources["ddBlack"],
				PlaceholderColor = Color.Gray,
				Placeholder = "Heimatgemeinde suchen...",
				CancelButtonColor = (Color)appResources["ddWhite"]
			};
			SearchBar.SearchButtonPressed += Handle_SearchButtonPressed;
			SearchBar.SetBinding(VisualElement.HeightRequestProperty, "SearchBarHeigth");
			SearchBar.SetBinding(SearchBar.SearchCommandProperty, "SearchCommand");
			// The command parameter is bound to the search bar's own Text, so SearchCommand
			// receives the current query whenever it runs.
			SearchBar.SetBinding(SearchBar.SearchCommandParameterProperty, new Binding("Text", source: SearchBar));
			// Text changes reach both Handle_TextChanged and the attached
			// SearchBarTextChangedBehavior. The search button raises both
			// Handle_SearchButtonPressed and SearchCommand.
			SearchBar.TextChanged += Handle_TextChanged;
			SearchBar.Focused += OnFocused;
			SearchBar.Unfocused += OnUnfocused;
			SearchBar.Behaviors.Add(new SearchBarTextChangedBehavior());
			searchFrame.Content = SearchBar;
			rootGrid.Children.Add(searchFrame);

			// list
			var listContainer = new StackLayout
			{
				Spacing = 0,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			Grid.SetRow(listContainer, 2);

			var header = new StackLayout
			{
				Padding = new Thickness(8, 0),
				BackgroundColor = (Color)appResources["ddHomeGeoAreaSelectionHeaderBackgroundColor"],
				HeightRequest = 39,
				VerticalOptions = LayoutOptions.Start
			};
			// The whole header strip, title included, is hidden when ShowTitle is false.
			header.SetBinding(VisualElement.IsVisibleProperty, "ShowTitle");

			ListTitle = new Label
			{
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				FontAttributes = FontAttributes.Bold,
				TextColor = (Color)appResources["ddWhite"],
				FontFamily = (OnPlatform<string>)appResources["PlatformFont"],
				FontSize = 15,
				Opacity = 0.9,
				VerticalTextAlignment = TextAlignment.Center
			};
			ListTitle.SetBinding(Label.TextProperty, "HeaderText");
			header.Children.Add(ListTitle);
			listContainer.Children.Add(header);

			var listFooterButton = new Button
			{
				BackgroundColor = (Color)appResources["ddPageBackgroundColorMediumLight"],
				FontSize = 17,
				Text = "Deine Gemeinde fehlt?",
				TextColor = (Color)appResources["ddBlue"]
			};
			// The list footer and the placeholder button share Handle_MissingGeoAreaClicked, so
			// the missing-area action stays reachable whether or not results exist.
			listFooterButton.Clicked += Handle_MissingGeoAreaClicked;

			GeoAreaListView = new ListView
			{
				BackgroundColor = (Color)appResources["ddPageBackgroundColorMediumLight"],
				SeparatorVisibility = SeparatorVisibility.None,
				RowHeight = 46,
				HasUnevenRows = true,
				AutomationId = "ItemTapped",
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				ItemTemplate = CellSelector,
				Footer = listFooterButton
			};
			GeoAreaListView.ItemTapped += Handle_ItemTapped;
			// ItemsView<Cell>.ItemsSourceProperty is the bindable property that ListView inherits
			// for its items. It is bound to GeoAreaSource.
			GeoAreaListView.SetBinding(ItemsView<Cell>.ItemsSourceProperty, "GeoAreaSource");
			listContainer.Children.Add(GeoAreaListView);
			rootGrid.Children.Add(listContainer);

			// placeholder for an empty result
			EmptyListPlaceholder = new StackLayout
			{
				VerticalOptions = LayoutOptions.FillAndExpand,
				Spacing = 0,
				BackgroundColor = (Color)appResources["ddPageBackgroundColorMediumLight"]
			};
			// The placeholder shares row 2 with the list container. Because it is added to the
			// grid later, it is drawn on top whenever IsPlaceholderVisible is true.
			Grid.SetRow(EmptyListPlaceholder, 2);
			EmptyListPlaceholder.SetBinding(VisualElement.IsVisibleProperty, "IsPlaceholderVisible");

			var placeholderContent = new StackLayout
			{
				Spacing = 0,
				Margin = new Thickness(0, 56, 0, 0)
			};
			// The content's vertical placement is bound, so the context decides where the 56-unit
			// top margin and the message block sit inside the placeholder.
			placeholderContent.SetBinding(View.VerticalOptionsProperty, "PlaceholderVerticalOptions");

			placeholderContent.Children.Add(new Label
			{
				HorizontalOptions = LayoutOptions.Center,
				Text = "Hoppla, nichts gefunden!",
				HorizontalTextAlignment = TextAlignment.Center,
				FontSize = 24,
				FontAttributes = FontAttributes.Bold,
				TextColor = (Color)appResources["ddBlack"],
				Opacity = 0.4
			});

			// CachedImage comes from FFImageLoading. DownsampleToViewSize makes it decode the file
			// at roughly the 72-unit requested height rather than at the image's full size.
			placeholderContent.Children.Add(new CachedImage
			{
				VerticalOptions = LayoutOptions.Center,
				Source = ImageSource.FromFile("ic_emtpystate_gesearch"),
				Margin = new Thickness(0, 22, 0, 16),
				HorizontalOptions = LayoutOptions.Center,
				HeightRequest = 72,
				DownsampleToViewSize = true
			});

			placeholderContent.Children.Add(new Label
			{
				HorizontalOptions = LayoutOptions.Center,
				Text = "Das tut uns leid. Bitte überprüfe deine Eingabe.",
				HorizontalTextAlignment = TextAlignment.Center,
				FontSize = 20,
				FontAttributes = FontAttributes.Bold,
				TextColor = (Color)appResources["ddBlack"],
				Opacity = 0.4
			});

			var placeholderButton = new Button
			{
				BackgroundColor = (Color)appResources["ddPageBackgroundColorMediumLight"],
				FontSize = 17,
				Text = "Deine Gemeinde fehlt?",
				TextColor = (Color)appResources["ddBlue"]
			};
			placeholderButton.Clicked += Handle_MissingGeoAreaClicked;
			placeholderContent.Children.Add(placeholderButton);

			EmptyListPlaceholder.Children.Add(placeholderContent);
			rootGrid.Children.Add(EmptyListPlaceholder);

			// The finished tree becomes the page content only after every child and binding is in
			// place.
			Content = rootGrid;
		}
		#endregion

    }
}
