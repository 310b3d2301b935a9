/*
 * Gives filter-bar pages a content view with zero margin and padding, plus empty appearing and
 * disappearing hooks that subclasses may override.
 */
namespace DorfFunkShared.Shared.UI.ScrollFilterBar
{
    public class FilterBarPageContentView : Xamarin.Forms.ContentView
    {
        public FilterBarPageContentView()
        {
            Margin = 0;
            Padding = 0;
        }

        public virtual void OnAppearing()
        {
        }

        public virtual void OnDisappearing()
        {
        }
    }
}
