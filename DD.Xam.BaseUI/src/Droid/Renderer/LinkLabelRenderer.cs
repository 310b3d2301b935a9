/*
 * Renders LinkLabel on Android as a label whose native TextView is clickable, auto-detects links
 * and shows them in the element's LinkColor. OnElementChanged sets this up once the base renderer
 * has a Control. OnElementPropertyChanged sends text, formatting and font changes to UpdateText,
 * which rebuilds the whole content: Text (plain or HTML) when it is set, otherwise a
 * SpannableString built from the FormattedText spans. A LinkColor change only recolors links.
 */
using System.ComponentModel;

using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Text.Method;
using Android.Text.Style;
using Android.Text.Util;
using Android.Views;
using Android.Widget;

using RENLAVO.Xam.BaseUI;
using RENLAVO.Xam.BaseUI.Droid.Renderer;

using de.bravavex.vellania.dd.BaseComponents;

using Xamarin.Forms.Platform.Android;
using Xamarin.Forms.Platform.Android.FastRenderers;

[assembly: Xamarin.Forms.ExportRenderer(typeof(LinkLabel), typeof(LinkLabelRenderer))]
namespace RENLAVO.Xam.BaseUI.Droid.Renderer
{
    public class LinkLabelRenderer : LabelRenderer
    {
        public LinkLabelRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(Xamarin.Forms.Platform.Android.ElementChangedEventArgs<Xamarin.Forms.Label> e)
        {
            // The base call must come first because it creates Control, which every step below
            // uses; while Control is null the setup is skipped.
            base.OnElementChanged(e);

            if(Control != null)
            {
                // A plain Label element gives null here, leaving the control as the base renderer
                // built it.
                var linkLabel = Element as LinkLabel;
                if(linkLabel != null)
                {
                    // Wrap-content on both axes replaces any layout parameters already on the
                    // control, so the TextView sizes itself to its text.
                    Control.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);

                    Control.Clickable = true;
                    Control.LongClickable = true;
                    // Web, email, phone and map links are all detected. The mask applies to plain
                    // and formatted text set after this point by UpdateText.
                    Control.AutoLinkMask = MatchOptions.All;
                    // Link color is applied once here; later changes arrive through the LinkColor
                    // branch of OnElementPropertyChanged.
                    Control.SetLinkTextColor(linkLabel.LinkColor.ToAndroid());
                }
            }
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The base renderer handles these properties first, so the text, color and font that
            // UpdateText sets afterwards are the ones that remain.
            base.OnElementPropertyChanged(sender, e);

            // Every property that affects content or font triggers a full rebuild, since
            // UpdateText sets text, color, typeface and size together; the literal "Renderer" name
            // is matched as well.
            if (e.PropertyName == "Renderer" || e.PropertyName == Xamarin.Forms.Label.TextProperty.PropertyName ||
                   e.PropertyName == Xamarin.Forms.Label.FormattedTextProperty.PropertyName ||
                   e.PropertyName == Xamarin.Forms.Label.TextColorProperty.PropertyName ||
                   e.PropertyName == Xamarin.Forms.Label.FontProperty.PropertyName ||
                   e.PropertyName == Xamarin.Forms.Label.FontSizeProperty.PropertyName ||
                   e.PropertyName == Xamarin.Forms.Label.FontAttributesProperty.PropertyName)
            {
                UpdateText();
            }
            // linkcolor changed
            else if (e.PropertyName == LinkLabel.LinkColorProperty.PropertyName)
            {
                // The cast relies on this renderer being exported for LinkLabel only.
                var linkLabel = (LinkLabel)Element;
                Control.SetLinkTextColor(linkLabel.LinkColor.ToAndroid());
            }
        }

        /// <summary>
        /// Text takes precedence over FormattedText; if both are null, the control keeps its
        /// current content and an error is logged. Without an element or control it does nothing.
        /// </summary>
        public void UpdateText()
        {
            if (Element == null || Control == null)
                return;

            var linkLabel = (LinkLabel)Element;

            if (linkLabel.Text != null)
            {
                UpdateTextViewWithNormalText(linkLabel);
            }
            else if (linkLabel.FormattedText != null)
            {
                UpdateTextViewWithFormattedText(linkLabel);
            }
            else
            {
                Logger.Error("Text and FormattedText are both null!");
            }
        }

        /// <summary>
        /// Maps the Forms flag set onto Android's four styles; for example, Bold | Italic gives
        /// BoldItalic and no flags gives Normal.
        /// </summary>
        static Android.Graphics.TypefaceStyle GetTypefaceStyle(Xamarin.Forms.FontAttributes fontAttributes)
        {
            bool isBold = (fontAttributes & Xamarin.Forms.FontAttributes.Bold) != 0;
            bool isItalic = (fontAttributes & Xamarin.Forms.FontAttributes.Italic) != 0;

            if (isBold && isItalic)
                return TypefaceStyle.BoldItalic;
            else if (isBold)
                return TypefaceStyle.Bold;
            else if (isItalic)
                return TypefaceStyle.Italic;
            else
                return TypefaceStyle.Normal;
        }

		/// <summary>
		/// Sets the color, then the content according to TextType, then the font; Html goes through
		/// Html.FromHtml, and any other TextType is shown as raw text.
		/// </summary>
		private void UpdateTextViewWithNormalText(LinkLabel element)
        {
			Control.SetTextColor(element.TextColor.ToAndroid());

            // Set Text Type - plain text or HTML 
            if (element.TextType == Xamarin.Forms.TextType.Html)
            {
                // Clearing the mask before SetText keeps Linkify from stripping the anchor spans
                // that FromHtml created; the mask is restored afterwards so later plain text is
                // still auto-linked.
                Control.AutoLinkMask = 0;
                // Deprication introduced in Android API level 24.
                if ((int)Build.VERSION.SdkInt >= 24)
                {
                    // A Spannable buffer keeps the HTML spans. Compact mode
                    // separates block elements with a single newline.
                    Control.SetText(Html.FromHtml(element.Text, FromHtmlOptions.ModeCompact), TextView.BufferType.Spannable);
                }
                else
                {
                    // Below API 24 only the overload without flags is available.
                    Control.SetText(Android.Text.Html.FromHtml(element.Text), TextView.BufferType.Spannable);
                }
                Control.AutoLinkMask = MatchOptions.All;
                // LinkMovementMethod makes the link spans react to taps.
                Control.MovementMethod = LinkMovementMethod.Instance;
            }
            else
            {
                Control.Text = element.Text;
            }

            // Font Settings
            Control.SetTypeface(null, GetTypefaceStyle(element.FontAttributes));
            Control.SetTextSize(Android.Util.ComplexUnitType.Dip, (float)element.FontSize);
            // Font.ToTypeface replaces the typeface set two lines above, so the final typeface
            // comes from Font.
            Control.Typeface = element.Font.ToTypeface();
		}

        /// <summary>
        /// Spans are laid over consecutive ranges of the concatenated string: with spans "Hi " and
        /// "there", the first covers [0,3) and the second [3,8). Each range gets the span's color,
        /// bold/italic style and an absolute size in dip.
        /// </summary>
        private void UpdateTextViewWithFormattedText(LinkLabel element)
        {
            Control.SetTextColor(element.TextColor.ToAndroid());

            var formattedString = new SpannableString((string)element.FormattedText);
            int currentCharacter = 0;
            foreach (Xamarin.Forms.Span span in element.FormattedText.Spans)
            {
                var spanTextLength = span.Text.Length;
                formattedString.SetSpan(new ForegroundColorSpan(span.ForegroundColor.ToAndroid()), currentCharacter, currentCharacter + spanTextLength, default(SpanTypes));
                formattedString.SetSpan(new StyleSpan(GetTypefaceStyle(span.FontAttributes)), currentCharacter, currentCharacter + spanTextLength, default(SpanTypes));
                formattedString.SetSpan(new AbsoluteSizeSpan((int)span.FontSize, true), currentCharacter, currentCharacter + spanTextLength, default(SpanTypes));
                currentCharacter += spanTextLength;
            }
            Control.SetText(formattedString, TextView.BufferType.Spannable);
        }
    }
}
