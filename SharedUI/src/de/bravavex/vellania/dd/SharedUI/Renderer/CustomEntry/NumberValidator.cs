/*
 * Behavior that marks a BorderlessEntry valid when its text parses as a double and colors the text
 * red when it does not.
 */
using Xamarin.Forms;

namespace de.bravavex.vellania.dd.SharedUI.Renderer.CustomEntry
{
    public class NumberValidator : Behavior<BorderlessEntry>
    {

        private static readonly BindablePropertyKey IsValidPropertyKey = BindableProperty.CreateReadOnly("IsValid", typeof(bool), typeof(NumberValidator), false);
        public static readonly BindableProperty IsValidProperty = IsValidPropertyKey.BindableProperty;

        public bool IsValid
        {
            get { return (bool)GetValue(IsValidProperty); }
            private set { SetValue(IsValidPropertyKey, value); }
        }

        protected override void OnAttachedTo(BorderlessEntry bindable)
        {
            bindable.TextChanged += bindable_TextChanged;
        }

        private void bindable_TextChanged(object sender, TextChangedEventArgs e)
        {
            double result;
            // TryParse uses the current culture. For example, "42" is valid, while "" and "4a" are
            // not and turn the text red.
            IsValid = double.TryParse(e.NewTextValue, out result);

            ((BorderlessEntry)sender).TextColor = IsValid ? (Color)Application.Current.Resources["ddTextColor1"] : Color.Red;
        }

        /// <summary>
        /// Unsubscribing here stops the handler from running once the behavior is removed from the
        /// entry.
        /// </summary>
        protected override void OnDetachingFrom(BorderlessEntry bindable)
        {
            bindable.TextChanged -= bindable_TextChanged;
        }
    }
}
