/*
 * Customizes a text editor whose styling, automation id and placeholder colors are chosen by its
 * EditorType when it is attached to a parent. It caps typed text at MaxTextLength by truncating
 * and showing an alert. When KeyboardHeight changes and ShouldAdjustMaxHeight is set, it shrinks
 * MaxHeight once, based on the page height captured at construction. Other code can raise
 * HeightChanged through InvokeEditorHeightChanged.
 */
using System;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using de.bravavex.vellania.dd.SharedComponents.FeatureManagement;

namespace DorfFunkShared.Util
{
    /// <summary>
    ///     Editor that provides Dorffunk-specialized features such as
    ///     - Dynamic autosizing
    ///     - Transparent background
    ///     - Multi-purpose: Post/Comment/Flag/Chat/Standard
    ///     - Pass a MaxCharacterLength -> Warning
    /// </summary>
    public class ExtendedEditor : Editor
    {
        /// <summary>
        /// Fixed pixel allowances subtracted from the page height before MaxHeight is derived for
        /// Comment and Chat editors.
        /// </summary>
        private const int NavBarHeight = 75;
        private const int EditorRowHeight = 60;
        /// <summary>
        /// Read once in the constructor, so a later change in the main page's height is not picked
        /// up.
        /// </summary>
        public double PageHeight { get; }
        /// <summary>
        /// Set after the first queued MaxHeight adjustment, so later KeyboardHeight changes do not
        /// shrink MaxHeight again.
        /// </summary>
        private bool IsAlreadyAdjustedMaxHeight;


        public static readonly BindableProperty EditorTypeProperty =
            BindableProperty.Create("EditorType", typeof(EditorType), typeof(ExtendedEditor),
                EditorType.Standard, BindingMode.OneWay);

        public EditorType EditorType
        {
            get => (EditorType) GetValue(EditorTypeProperty);
            set => SetValue(EditorTypeProperty, value);
        }
        
        /// <summary>
        /// Defaults to 500; the keyboard adjustment can only lower it, never raise it.
        /// </summary>
        public static readonly BindableProperty MaxHeightProperty =
            BindableProperty.Create("MaxHeight", typeof(double), typeof(ExtendedEditor),
                default(double) + 500, BindingMode.OneWay);

        public double MaxHeight
        {
            get => (double) GetValue(MaxHeightProperty);
            set => SetValue(MaxHeightProperty, value);
        }

        /// <summary>
        /// Defaults to 2000 characters and is enforced in OnTextChanged.
        /// </summary>
        public static readonly BindableProperty MaxTextLengthProperty =
            BindableProperty.Create("MaxTextLength", typeof(int), typeof(ExtendedEditor),
                default(int) + 2000, BindingMode.OneWay);

        public int MaxTextLength
        {
            get => (int) GetValue(MaxTextLengthProperty);
            set => SetValue(MaxTextLengthProperty, value);
        }

        public static readonly BindableProperty ShouldAdjustMaxHeightProperty =
            BindableProperty.Create("ShouldAdjustMaxHeight", typeof(bool), typeof(ExtendedEditor),
                false, BindingMode.OneWay);

        public bool ShouldAdjustMaxHeight
        {
            get => (bool) GetValue(ShouldAdjustMaxHeightProperty);
            set => SetValue(ShouldAdjustMaxHeightProperty, value);
        }
        
        /// <summary>
        /// Defaults to 1; only a change to this property triggers the MaxHeight adjustment.
        /// </summary>
        public static readonly BindableProperty KeyboardHeightProperty =
            BindableProperty.Create("KeyboardHeight", typeof(double), typeof(ExtendedEditor),
                default(double) + 1, BindingMode.OneWay);

        public double KeyboardHeight
        {
            get => (double) GetValue(KeyboardHeightProperty);
            set => SetValue(KeyboardHeightProperty, value);
        }

        protected override void OnParentSet()
        {
            base.OnParentSet();
            // Styling is applied whenever a parent is set, using the EditorType current at that
            // moment, so changing EditorType later does not restyle the editor.
            BackgroundColor = Color.Transparent;
            AutoSize = EditorAutoSizeOption.TextChanges;
            FontSize = 18;
            Margin = new Thickness(0);
            HorizontalOptions = LayoutOptions.FillAndExpand;
            IsTabStop = false;

            switch (EditorType)
            {
                case EditorType.Post:
                    AutomationId = "CreateOrEditEditor";
                    TextColor = Color.White;
                    // Keeps the size of groups stable
                    VerticalOptions = LayoutOptions.FillAndExpand;
                    PlaceholderColor = (Color) Application.Current.Resources["ddWhite45"];
                    break;

                case EditorType.Flag:
                    AutomationId = "FlagEditor";
                    TextColor = (Color) Application.Current.Resources["ddBlack"];
                    VerticalOptions = LayoutOptions.FillAndExpand;
                    PlaceholderColor = (Color) Application.Current.Resources["ddEntryPlaceholderTextColor"];
                    break;

                case EditorType.Comment:
                    AutomationId = "CommentEditor";
                    TextColor = (Color) Application.Current.Resources["ddBlack"];
                    Margin = new Thickness(0, 0, 25, 0);
                    VerticalOptions = LayoutOptions.CenterAndExpand;
                    PlaceholderColor = (Color) Application.Current.Resources["ddEmptyCommentChatEditorPlaceholderTextColor"];
                    break;

                case EditorType.Chat:
                    AutomationId = "ChatEditor";
                    // When the chat images feature is off, the negative left margin pulls the
                    // editor 28 units left; otherwise it gets the same margin as a comment editor.
                    Margin = FeatureManager.IsFeatureEnabled("DorfFunkFeatures.ChatImages") ? new Thickness(0, 0, 25, 0) : new Thickness(-28, 0, 25, 0);
                    VerticalOptions = LayoutOptions.CenterAndExpand;
                    TextColor = (Color)Application.Current.Resources["ddBlack"];
                    PlaceholderColor = (Color)Application.Current.Resources["ddEmptyCommentChatEditorPlaceholderTextColor"];
                    break;

                // Standard leaves PlaceholderColor at its default.
                case EditorType.Standard:
                    AutomationId = "Editor";
                    TextColor = (Color) Application.Current.Resources["ddBlack"];
                    VerticalOptions = LayoutOptions.FillAndExpand;
                    break;
            }
        }

        public ExtendedEditor()
        {
            TextChanged += OnTextChanged;
            // Requires Application.Current.MainPage to exist when the editor is created.
            PageHeight = Application.Current.MainPage.Height;
        }
        
        ~ExtendedEditor()
        {
            TextChanged -= OnTextChanged;
        }
        
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            if (propertyName == KeyboardHeightProperty.PropertyName)
            {
                if (ShouldAdjustMaxHeight)
                {
                    if (!IsAlreadyAdjustedMaxHeight)
                    {
                        // The calculation is queued on the main thread, so it reads KeyboardHeight
                        // and MaxHeight when it runs rather than when the change fires.
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            // Example: PageHeight 800 and KeyboardHeight 300 give 800 - 75 - 60 -
                            // 300 = 365.
                            var editorMaxHeight = PageHeight - NavBarHeight - EditorRowHeight - KeyboardHeight;
                            switch (EditorType)
                            {
                                case EditorType.Comment:
                                    // Continuing the example, 365 * 0.4 = 146, which is below the
                                    // default 500, so MaxHeight becomes 146; the comparison acts
                                    // as a minimum.
                                    editorMaxHeight = editorMaxHeight * 0.4;
                                    MaxHeight = editorMaxHeight > MaxHeight ? MaxHeight : editorMaxHeight;
                                    break;

                                case EditorType.Chat:
                                    // With chat images enabled the factor is 0.4, otherwise 0.5,
                                    // so the example gives 146 or 182.5.
                                    editorMaxHeight = editorMaxHeight * (FeatureManager.IsFeatureEnabled("DorfFunkFeatures.ChatImages") ? 0.4 : 0.5);
                                    MaxHeight = editorMaxHeight > MaxHeight ? MaxHeight : editorMaxHeight;
                                    break;
                            }

                            // Set for every EditorType, including those whose MaxHeight is left
                            // unchanged.
                            IsAlreadyAdjustedMaxHeight = true;
                        });
                    }
                }
            }
        }

        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            // Example: with MaxTextLength 2000, a paste that makes the text 2005 characters long
            // keeps the first 2000.
            if (e.NewTextValue != null && e.NewTextValue.Length > MaxTextLength)
            {
                // Assigning Text raises TextChanged again, but the new length equals
                // MaxTextLength, so the check fails and no further truncation or alert follows.
                Text = Text.Remove(MaxTextLength);
                Device.BeginInvokeOnMainThread(async () => await Application.Current.MainPage.DisplayAlert(
                    "Hoppla, maximale Länge erreicht!",
                    string.Format("Es tut uns leid, aber unsere Funkantennen sind auf maximal {0} Zeichen ausgelegt.", MaxTextLength), "Alles Klar"));
            }
        }
        
        public event EventHandler HeightChanged;
        /// <summary>
        /// Lets other code notify HeightChanged subscribers; nothing in this class calls it itself.
        /// </summary>
        public void InvokeEditorHeightChanged()
        {
            HeightChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
