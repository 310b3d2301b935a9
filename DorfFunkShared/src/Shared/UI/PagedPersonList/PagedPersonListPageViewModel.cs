/*
 * Holds settable state for a paged list of person view models; the ObservableCollection raises
 * change events, so bound views see entries being added or removed.
 */
using System.Collections.ObjectModel;

namespace DorfFunkShared.Shared.UI.PagedPersonList
{
    public class PagedPersonListPageViewModel : PropertyChangedViewModelBase
    {
        public string PageTitle { get; set; } = "Teilnehmerliste";

        public int NextPageNumber { get; set; }

        public bool ReachedEnd { get; set; }

        public ObservableCollection<PagedPersonViewModel> PersonList { get; set; } = new ObservableCollection<PagedPersonViewModel>();

        /// <summary>
        /// Defaults to five until a caller assigns another value.
        /// </summary>
        public int ItemThreshold { get; set; } = 5;
    }
}
