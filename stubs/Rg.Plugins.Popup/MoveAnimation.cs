// Stand-in for Rg.Plugins.Popup's MoveAnimation: the popup's content slides in from above or
// below the page and out again the same way, as Xamarin.Forms animates it.
using System.Threading.Tasks;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Enums
{
    /// <summary>
    /// Only Top and Bottom exist here. Rg.Plugins.Popup's MoveAnimationOptions also offers Center,
    /// Left and Right, which slide the content horizontally.
    /// </summary>
    public enum MoveAnimationOptions
    {
        Top,
        Bottom,
    }
}

namespace Rg.Plugins.Popup.Animations
{
    public class MoveAnimation : FadeAnimation
    {
        private double _defaultTranslationY;

        public MoveAnimationOptions PositionIn { get; set; } = MoveAnimationOptions.Bottom;

        public MoveAnimationOptions PositionOut { get; set; } = MoveAnimationOptions.Bottom;

        public override void Preparing(View content, PopupPage page)
        {
            base.Preparing(content, page);
            if (content == null) return;
            _defaultTranslationY = content.TranslationY;
        }

        public override void Disposing(View content, PopupPage page)
        {
            base.Disposing(content, page);
            if (content == null) return;
            content.TranslationY = _defaultTranslationY;
        }

        public override async Task Appearing(View content, PopupPage page)
        {
            await base.Appearing(content, page).ConfigureAwait(true);
            if (content == null) return;
            content.TranslationY = GetOffset(PositionIn, content, page);
            await content.TranslateTo(content.TranslationX, _defaultTranslationY, DurationIn, EasingIn).ConfigureAwait(true);
        }

        public override async Task Disappearing(View content, PopupPage page)
        {
            await base.Disappearing(content, page).ConfigureAwait(true);
            if (content == null) return;
            _defaultTranslationY = content.TranslationY;
            await content.TranslateTo(content.TranslationX, GetOffset(PositionOut, content, page), DurationOut, EasingOut).ConfigureAwait(true);
        }

        /// <summary>Where the content stands outside the page: above it for Top, below it for Bottom.</summary>
        private double GetOffset(MoveAnimationOptions position, View content, Page page)
        {
            int topOffset = GetTopOffset(content, page);
            return position == MoveAnimationOptions.Top ? topOffset : -topOffset;
        }
    }
}
