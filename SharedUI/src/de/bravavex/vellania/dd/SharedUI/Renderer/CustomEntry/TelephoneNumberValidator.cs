/*
 * Behavior that checks BorderlessEntry text against a telephone pattern on every change. It
 * exposes the result as a read-only IsValid and switches the text between the theme color and red.
 */
using System.Text.RegularExpressions;
using Xamarin.Forms;

namespace de.bravavex.vellania.dd.SharedUI.Renderer.CustomEntry
{
    public class TelephoneNumberValidator : Behavior<BorderlessEntry>
    {
        /// <summary>
        /// The pattern allows an optional leading +, then digits, hyphens, slashes or whitespace,
        /// and must end in a digit: "+49 30/123-4" matches, while "123-" and "" do not.
        /// </summary>
        const string telephoneRegex = @"^[+]?[0-9\-\/\s]*[0-9]$";
        private static readonly BindablePropertyKey IsValidPropertyKey = 
            BindableProperty.CreateReadOnly("IsValid", typeof(bool), typeof(TelephoneNumberValidator), false);

        public static readonly BindableProperty IsValidProperty = IsValidPropertyKey.BindableProperty;

        public bool IsValid
        {
            get { return (bool)GetValue(IsValidProperty); }
            private set { SetValue(IsValidPropertyKey, value); }
        }

        protected override void OnAttachedTo(BorderlessEntry bindable)
        {
            bindable.TextChanged += HandleTextChanged;
        }

        void HandleTextChanged(object sender, TextChangedEventArgs e)
        {
            // If matching takes longer than 250 ms, the call throws RegexMatchTimeoutException
            // instead of returning.
            IsValid = Regex.IsMatch(e.NewTextValue, telephoneRegex, RegexOptions.IgnoreCase, System.TimeSpan.FromMilliseconds(250));
            ((BorderlessEntry)sender).TextColor = IsValid ? (Color)Application.Current.Resources["ddTextColor1"] : Color.Red;
        }

        protected override void OnDetachingFrom(BorderlessEntry bindable)
        {
            bindable.TextChanged -= HandleTextChanged;
        }
    }
}
