/*
 * A Xamarin.Forms label that takes its font size, margin, alignment, weight and line breaking from
 * the bindable TextType value. ApplyChanges does the styling. It runs when the label gets a
 * parent, right after the font family is set, and again each time TextType changes, so a type that
 * is bound or set later still takes effect. The cases only assign properties and never reset them.
 * Switching from one type to another therefore leaves every property the new case does not touch
 * at its earlier value.
 */
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorfFunkShared
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public class CustomLabel : Label
    {
        /// <summary>
        /// Of these members, TITLE1, HEADER1, HeaderDetail1, FOOTER1, BUTTON0, BUTTON1, NUMBER and
        /// DEFAULT have no styling of their own, so ApplyChanges leaves the label unchanged for
        /// them.
        /// </summary>
        public enum Type { TITLE0, TITLE1, HEADER0, HEADER1, HeaderDetail0, HeaderDetail1, FOOTER0, FOOTER1, TEXTDETAIL0, 
            TEXTDETAIL1, BUTTON0, BUTTON1, COMMENT, NUMBER, MENU, CATEGORY, DATE, TextDetailFlaggedBlock, BOLD, ITALIC, DEFAULT}

        /// <summary>
        /// Backing store for TextType. The default is DEFAULT, so an unset label gets only the font
        /// family and keeps the base Label's other values.
        /// </summary>
        public static readonly BindableProperty TextTypeProperty = BindableProperty.Create(nameof(TextType), typeof(Type),
            typeof(CustomLabel), Type.DEFAULT);

        /// <summary>
        /// Declared with new, so it hides the inherited member. Code that holds the control as a
        /// plain Label reads the base member, not this one.
        /// </summary>
        public new Type TextType
        {
            get { return (Type)GetValue(TextTypeProperty); }
            set { SetValue(TextTypeProperty, value); }
        }


        /// <summary>
        /// Called when the label is attached to or removed from a parent, which means the style can
        /// be reapplied more than once.
        /// </summary>
        protected override void OnParentSet()
        {
            base.OnParentSet();

            // No case in ApplyChanges sets FontFamily, so this value survives every restyle.
            FontFamily = "Roboto";
            ApplyChanges();
        }

        /// <summary>
        /// Fires for every property change, including the ones ApplyChanges itself causes. Only a
        /// TextType change leads back into ApplyChanges, so restyling does not recurse.
        /// </summary>
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            // So updates are reflected if the text type is set after binding
            if (propertyName?.Equals(TextTypeProperty.PropertyName) == true)
            {
                ApplyChanges();
            }
        }

        /// <summary>
        /// Maps the current TextType onto label properties. For example, TextDetailFlaggedBlock
        /// gives 15-point italic word-wrapped text, aligned to the top left with no margin.
        /// </summary>
        private void ApplyChanges()
        {
            switch (TextType)
            {
                case Type.TITLE0:
                    this.FontSize = 16;
                    this.Margin = new Thickness(8, 0);
                    this.HorizontalTextAlignment = TextAlignment.Center;
                    this.VerticalTextAlignment = TextAlignment.Center;
                    this.FontAttributes = FontAttributes.Bold;
                    this.LineBreakMode = LineBreakMode.TailTruncation;
                    break;
                case Type.HEADER0:
                    this.FontSize = 14;
                    this.LineBreakMode = LineBreakMode.TailTruncation;
                    this.Margin = new Thickness(0);
                    this.HorizontalTextAlignment = TextAlignment.Start;
                    this.FontAttributes = FontAttributes.Bold;
                    break;
                case Type.HeaderDetail0:
                    this.FontSize = 11;
                    this.Margin = new Thickness(0);
                    this.HorizontalTextAlignment = TextAlignment.Start;
                    this.FontAttributes = FontAttributes.None;
                    this.LineBreakMode = LineBreakMode.TailTruncation;
                    break;
                case Type.TEXTDETAIL0:
                    this.FontSize = 15;
                    this.HorizontalTextAlignment = TextAlignment.Start;
                    this.VerticalTextAlignment = TextAlignment.Start;
                    this.Margin = new Thickness(0);
                    this.FontAttributes = FontAttributes.Bold;
                    break;
                // Matches TEXTDETAIL0 in size, alignment and margin, but uses italic instead of
                // bold and wraps words instead of leaving LineBreakMode unchanged.
                case Type.TextDetailFlaggedBlock:
                    this.FontSize = 15;
                    this.HorizontalTextAlignment = TextAlignment.Start;
                    this.VerticalTextAlignment = TextAlignment.Start;
                    this.Margin = new Thickness(0);
                    this.FontAttributes = FontAttributes.Italic;
                    this.LineBreakMode = LineBreakMode.WordWrap;
                    break;
                // BOLD and ITALIC only change the weight or slant and keep whatever size, margin
                // and alignment the label already has.
                case Type.BOLD:
                    this.FontAttributes = FontAttributes.Bold;
                    break;
                case Type.ITALIC:
                    this.FontAttributes = FontAttributes.Italic;
                    break;
                case Type.TEXTDETAIL1:
                    this.FontSize = 17;
                    this.HorizontalTextAlignment = TextAlignment.Start;
                    this.Margin = new Thickness(0);
                    this.FontAttributes = FontAttributes.Bold;
                    this.LineBreakMode = LineBreakMode.TailTruncation;
                    break;
                case Type.MENU:
                    this.FontSize = 14;
                    this.Margin = new Thickness(0);
                    this.HorizontalTextAlignment = TextAlignment.Center;
                    this.FontAttributes = FontAttributes.Bold;
                    break;
                case Type.FOOTER0:
                    this.FontSize = 13;
                    this.Margin = new Thickness(0);
                    this.HorizontalTextAlignment = TextAlignment.Start;
                    this.FontAttributes = FontAttributes.Bold;
                    // Taps pass through the footer to the elements underneath. No other case sets
                    // this back to false, so it stays set if the type later changes.
                    this.InputTransparent = true;
                    break;
                case Type.COMMENT:
                    this.FontSize = 15;
                    this.HorizontalTextAlignment = TextAlignment.Start;
                    this.Margin = new Thickness(0);
                    this.LineBreakMode = LineBreakMode.TailTruncation;
                    break;
                // DATE and CATEGORY set the label's placement in its parent layout through
                // VerticalOptions and HorizontalOptions, not just the text alignment inside it.
                case Type.DATE:
                    this.FontSize = 14;
                    this.VerticalOptions = LayoutOptions.Center;
                    this.HorizontalOptions = LayoutOptions.Center;
                    this.Margin = new Thickness(0);
                    break;
                case Type.CATEGORY:
                    this.FontSize = 17;
                    this.VerticalOptions = LayoutOptions.Center;
                    this.FontAttributes = FontAttributes.Bold;
                    this.HorizontalTextAlignment = TextAlignment.Start;
                    this.HorizontalOptions = LayoutOptions.Center;
                    this.Margin = new Thickness(0);
                    break;
                // These types share the default branch and change nothing.
                case Type.TITLE1:
                case Type.HEADER1:
                case Type.HeaderDetail1:
                case Type.FOOTER1:
                case Type.BUTTON0:
                case Type.BUTTON1:
                case Type.NUMBER:
                default:
                    break;
            }
        }
    }
}
