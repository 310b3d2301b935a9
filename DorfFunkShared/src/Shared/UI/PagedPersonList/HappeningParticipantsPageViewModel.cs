/*
 * Adapts a happening participants page model to IPersonReferencePage by reading each value from
 * the wrapped Page on every access, so assigning a new Page changes all results.
 */
namespace DorfFunkShared.Shared.UI.PagedPersonList {
	public class HappeningParticipantsPageViewModel : IPersonReferencePage {
		public System.Collections.Generic.IList<RENLAVO.PlatformComponents.Service.Person.Model.PersonReferenceModel> PersonReferences 
        {
			get
			{
				return Page.Participants;
			}
		}
		public int PageNumber { 
			get
            {
				return Page.PageNumber;
			} 
		}
		public bool IsLast 
        {
			get
            {
				// A null IsLast on the model reads as false, meaning the page is not treated as
				// the last one.
				return Page.IsLast.GetValueOrDefault();
			}
		}
		public DorfFunkShared.Services.HappeningParticipation.Model.HappeningParticipantsPageModel Page { get; set; }
		
        public HappeningParticipantsPageViewModel(DorfFunkShared.Services.HappeningParticipation.Model.HappeningParticipantsPageModel page)
        {
			this.Page = page;
		}
	}
}
