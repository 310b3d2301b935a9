/*
 * Extends a list view with a bindable IsAtBottom flag that other code can set and bind to.
 */
using Xamarin.Forms;

namespace DorfFunkShared.Util
{
    public class ExtendedListView : ListView
    {
        public ExtendedListView() { }

        public ExtendedListView(ListViewCachingStrategy strategy) : base(strategy) { }

        public bool IsAtBottom
        {
            get => (bool) GetValue(IsAtBottomProperty);
            set => SetValue(IsAtBottomProperty, value);
        }
        /// <summary>
        /// Defaults to true, so the list counts as being at the bottom until the flag is set
        /// otherwise.
        /// </summary>
        public static readonly BindableProperty IsAtBottomProperty =
            BindableProperty.Create("IsAtBottom", typeof(bool), typeof(ExtendedListView),
                true, BindingMode.OneWay);
    }
}
