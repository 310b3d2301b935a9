/*
 * Turns every text change of an attached search bar into a run of its search command, so searching
 * follows typing instead of waiting for submit.
 */
using Xamarin.Forms;

namespace de.bravavex.vellania.dd.SharedUI.Authentication.GeoAreaSelection
{
    public class SearchBarTextChangedBehavior : Behavior<SearchBar>
    {
        protected override void OnAttachedTo(SearchBar bindable)
        {
            base.OnAttachedTo(bindable);

            bindable.TextChanged += Bindable_TextChanged;
        }

        protected override void OnDetachingFrom(SearchBar bindable)
        {
            base.OnDetachingFrom(bindable);

            bindable.TextChanged -= Bindable_TextChanged;
        }

        /// <summary>
        /// Passes the new text as the command parameter; if no command is bound, nothing happens.
        /// </summary>
        private void Bindable_TextChanged(object sender, TextChangedEventArgs e)
        {
            ((SearchBar)sender).SearchCommand?.Execute(e.NewTextValue);
        }
    }
}
