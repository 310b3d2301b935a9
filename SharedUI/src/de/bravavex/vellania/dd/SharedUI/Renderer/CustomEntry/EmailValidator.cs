using System.Text.RegularExpressions;
using Xamarin.Forms;

namespace de.bravavex.vellania.dd.SharedUI.Renderer.CustomEntry
{
    /// <summary>
    /// Marks an e-mail address valid when it has the form local@domain.tld (no spaces) and turns
    /// the text red otherwise; the default EmailBehavior of BorderlessEntry and MyProfile's
    /// emailValidator.
    /// </summary>
    public class EmailValidator : Behavior<BorderlessEntry>
    {
        private const string EmailPattern = @"^[^@\s]+@[^@\s]+\.[^@\s]+$";

        private static readonly BindablePropertyKey IsValidPropertyKey =
            BindableProperty.CreateReadOnly("IsValid", typeof(bool), typeof(EmailValidator), false);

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

        void bindable_TextChanged(object sender, TextChangedEventArgs e)
        {
            IsValid = e.NewTextValue != null && Regex.IsMatch(e.NewTextValue.Trim(), EmailPattern);
            ((BorderlessEntry)sender).TextColor = IsValid ? (Color)Application.Current.Resources["ddTextColor1"] : Color.Red;
        }

        protected override void OnDetachingFrom(BorderlessEntry bindable)
        {
            bindable.TextChanged -= bindable_TextChanged;
        }
    }
}
