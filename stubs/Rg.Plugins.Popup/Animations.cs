// Stand-in for Rg.Plugins.Popup's animations: the content moves as Xamarin.Forms animates it;
// the background fade is the renderer's part and does nothing here.
using System.Threading.Tasks;
using Rg.Plugins.Popup.Contracts;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Animations.Base
{
    public abstract class BaseAnimation : IPopupAnimation
    {
        public uint DurationIn { get; set; } = 200;
        public uint DurationOut { get; set; } = 200;
        public Easing EasingIn { get; set; } = Easing.Linear;
        public Easing EasingOut { get; set; } = Easing.Linear;

        public abstract void Preparing(View content, PopupPage page);
        public abstract void Disposing(View content, PopupPage page);
        public abstract Task Appearing(View content, PopupPage page);
        public abstract Task Disappearing(View content, PopupPage page);

        /// <summary>How far up the content must move to stand above the page.</summary>
        protected virtual int GetTopOffset(View content, Page page)
        {
            return -(int)(content.Height + page.Height) / 2;
        }
    }

    public class FadeBackgroundAnimation : BaseAnimation
    {
        public override void Preparing(View content, PopupPage page)
        {
        }

        public override void Disposing(View content, PopupPage page)
        {
        }

        public override Task Appearing(View content, PopupPage page)
        {
            return Task.CompletedTask;
        }

        public override Task Disappearing(View content, PopupPage page)
        {
            return Task.CompletedTask;
        }
    }
}

namespace Rg.Plugins.Popup.Animations
{
    public class FadeAnimation : Base.FadeBackgroundAnimation
    {
    }
}
