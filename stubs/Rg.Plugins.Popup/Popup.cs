// Stand-in for Rg.Plugins.Popup: a PopupPage is a real page, and PopupNavigation keeps the stack
// of shown popups, which the host's screen draws above the app's pages; the back key goes to the
// top popup first.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Contracts;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Contracts
{
    public interface IPopupAnimation
    {
        void Preparing(View content, PopupPage page);
        void Disposing(View content, PopupPage page);
        Task Appearing(View content, PopupPage page);
        Task Disappearing(View content, PopupPage page);
    }

    public interface IPopupNavigation
    {
        IReadOnlyList<PopupPage> PopupStack { get; }
        Task PushAsync(PopupPage page, bool animate = true);
        Task PopAsync(bool animate = true);
        Task PopAllAsync(bool animate = true);
        Task RemovePageAsync(PopupPage page, bool animate = true);
    }
}

namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : ContentPage
    {
        public static readonly BindableProperty AnimationProperty =
            BindableProperty.Create(nameof(Animation), typeof(IPopupAnimation), typeof(PopupPage));

        public static readonly BindableProperty HasSystemPaddingProperty =
            BindableProperty.Create(nameof(HasSystemPadding), typeof(bool), typeof(PopupPage), true);

        public static readonly BindableProperty CloseWhenBackgroundIsClickedProperty =
            BindableProperty.Create(nameof(CloseWhenBackgroundIsClicked), typeof(bool), typeof(PopupPage), true);

        public static readonly BindableProperty BackgroundInputTransparentProperty =
            BindableProperty.Create(nameof(BackgroundInputTransparent), typeof(bool), typeof(PopupPage), false);

        public static readonly BindableProperty CloseAndroidKeyboardProperty =
            BindableProperty.Create(nameof(CloseAndroidKeyboard), typeof(bool), typeof(PopupPage), true);

        public IPopupAnimation Animation
        {
            get => (IPopupAnimation)GetValue(AnimationProperty);
            set => SetValue(AnimationProperty, value);
        }

        public bool HasSystemPadding
        {
            get => (bool)GetValue(HasSystemPaddingProperty);
            set => SetValue(HasSystemPaddingProperty, value);
        }

        public bool CloseWhenBackgroundIsClicked
        {
            get => (bool)GetValue(CloseWhenBackgroundIsClickedProperty);
            set => SetValue(CloseWhenBackgroundIsClickedProperty, value);
        }

        /// <summary>
        /// A popup leaves the back key to Popup.SendBackPressed, which closes it; a page's own
        /// override returns true when it dealt with the key itself.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            return false;
        }

        /// <summary>Touches on the background go through to the page below (the renderer's part).</summary>
        public bool BackgroundInputTransparent
        {
            get => (bool)GetValue(BackgroundInputTransparentProperty);
            set => SetValue(BackgroundInputTransparentProperty, value);
        }

        /// <summary>Android's keyboard closes when the popup shows (the renderer's part).</summary>
        public bool CloseAndroidKeyboard
        {
            get => (bool)GetValue(CloseAndroidKeyboardProperty);
            set => SetValue(CloseAndroidKeyboardProperty, value);
        }
    }
}

namespace Rg.Plugins.Popup.Services
{
    public class PopupNavigation : IPopupNavigation
    {
        private readonly List<PopupPage> _stack = new List<PopupPage>();

        private PopupNavigation()
        {
            // Popups are drawn above the app's pages.
            Xamarin.Forms.Platform.Android.Screen.ExtraPages = () => PopupStack;
        }

        public static IPopupNavigation Instance { get; } = new PopupNavigation();

        public IReadOnlyList<PopupPage> PopupStack
        {
            get
            {
                lock (_stack)
                {
                    return _stack.ToArray();
                }
            }
        }

        public async Task PushAsync(PopupPage page, bool animate = true)
        {
            lock (_stack)
            {
                // A page already on the stack is added a second time in this stub, unlike
                // Rg.Plugins.Popup, whose PushAsync throws an InvalidOperationException for a page
                // that has been pushed already.
                _stack.Add(page);
            }

            page.Parent = Application.Current;
            if (animate && page.Animation != null)
            {
                page.Animation.Preparing(page.Content, page);
                page.SendAppearing();
                await page.Animation.Appearing(page.Content, page).ConfigureAwait(true);
            }
            else
            {
                page.SendAppearing();
            }
        }

        public async Task PopAsync(bool animate = true)
        {
            PopupPage top;
            lock (_stack)
            {
                top = _stack.Count == 0 ? null : _stack[_stack.Count - 1];
            }

            if (top == null)
            {
                throw new System.IndexOutOfRangeException("No Page in PopupStack");
            }

            await RemovePageAsync(top, animate).ConfigureAwait(true);
        }

        public async Task PopAllAsync(bool animate = true)
        {
            foreach (var page in PopupStack)
            {
                await RemovePageAsync(page, animate).ConfigureAwait(true);
            }
        }

        public async Task RemovePageAsync(PopupPage page, bool animate = true)
        {
            // As the plugin, a call from another thread is done on the main thread, where the screen is drawn.
            if (Device.IsInvokeRequired)
            {
                await Device.InvokeOnMainThreadAsync(() => RemovePageAsync(page, animate)).ConfigureAwait(false);
                return;
            }

            lock (_stack)
            {
                if (!_stack.Contains(page))
                {
                    throw new System.InvalidOperationException("The page has not been pushed yet or has been removed already");
                }
            }

            if (animate && page.Animation != null)
            {
                await page.Animation.Disappearing(page.Content, page).ConfigureAwait(true);
                page.Animation.Disposing(page.Content, page);
            }

            lock (_stack)
            {
                _stack.Remove(page);
            }

            page.SendDisappearing();
            page.Parent = null;
        }
    }
}

namespace Rg.Plugins.Popup
{
    public static class Popup
    {
        /// <summary>
        /// The back key: the top popup gets it first and closes unless its OnBackButtonPressed
        /// handles it; without a popup the activity's own back handling runs. True when a popup
        /// took it.
        /// </summary>
        public static bool SendBackPressed(Action backPressedHandler = null)
        {
            IReadOnlyList<PopupPage> stack = PopupNavigation.Instance.PopupStack;
            if (stack.Count == 0)
            {
                backPressedHandler?.Invoke();
                return false;
            }

            PopupPage top = stack[stack.Count - 1];
            if (!top.SendBackButtonPressed())
            {
                PopupNavigation.Instance.RemovePageAsync(top);
            }

            return true;
        }
    }
}

namespace Rg.Plugins.Popup.Extensions
{
    public static partial class NavigationExtension
    {
        public static Task PushPopupAsync(this INavigation sender, PopupPage page, bool animate = true)
        {
            return PopupNavigation.Instance.PushAsync(page, animate);
        }

        public static Task RemovePopupPageAsync(this INavigation sender, PopupPage page, bool animate = true)
        {
            return PopupNavigation.Instance.RemovePageAsync(page, animate);
        }
    }
}
