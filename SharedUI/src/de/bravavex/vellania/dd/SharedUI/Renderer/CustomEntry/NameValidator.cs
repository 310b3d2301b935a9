using System;
using System.Text.RegularExpressions;
using Xamarin.Forms;

namespace de.bravavex.vellania.dd.SharedUI.Renderer.CustomEntry
{
    /// <summary>
    /// Marks a name invalid and turns the text red when it has a dot followed by more text with no
    /// space after it, contains '@', or is only digits and whitespace.
    /// </summary>
    public class NameValidator : Behavior<BorderlessEntry>
    {

        private static readonly BindablePropertyKey IsValidPropertyKey =
            BindableProperty.CreateReadOnly("IsValid", typeof(bool), typeof(NameValidator), false);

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
            // Examples: "J.Smith" is invalid, "J. Smith" and "Jr." are valid. A null NewTextValue
            // would throw.
            if (e.NewTextValue.Contains(".") && !e.NewTextValue.Contains(". ") && !Regex.IsMatch(e.NewTextValue, @"\.$"))
            {
                IsValid = false; //if string contains '.' -> return false  //and no whitespace after . is not allowed, without antoher character after it, multiple ocurrence for example 1. De3ae. are allowed!
            }
            else if (e.NewTextValue.Contains("@"))
            { //if string contains '@' -> return false
                IsValid = false;
            }
            else if (Regex.IsMatch(e.NewTextValue, @"^[\d\s]+$"))  //returns true if complete string consists of digits(d) and whitespace
            {
                IsValid = false;
            }
            else
            {
                IsValid = true;
            }

            ((BorderlessEntry)sender).TextColor = IsValid ? (Color)Application.Current.Resources["ddTextColor1"] : Color.Red;
        }

        protected override void OnDetachingFrom(BorderlessEntry bindable)
        {
            bindable.TextChanged -= bindable_TextChanged;
        }
    }
}
