using RENLAVO.PlatformComponents.Service.Person.Model;

namespace DorfFunkShared.Shared.UI.PagedPersonList
{
    /// <summary>
    /// One row of a paged person list: the person's name, an optional detail such as a role, and
    /// whether it is the list's last row.
    /// </summary>
    public class PagedPersonViewModel : PropertyChangedViewModelBase
    {
        private string personDetail;
        private bool isLastItem;

        public PagedPersonViewModel(PersonReferenceModel person)
        {
            Person = person;
        }

        public PersonReferenceModel Person { get; }

        public string FullName => Person?.FullName;

        public string PersonDetail
        {
            get => personDetail;
            set
            {
                personDetail = value;
                OnPropertyChanged();
            }
        }

        public bool IsLastItem
        {
            get => isLastItem;
            set
            {
                isLastItem = value;
                OnPropertyChanged();
            }
        }
    }
}
