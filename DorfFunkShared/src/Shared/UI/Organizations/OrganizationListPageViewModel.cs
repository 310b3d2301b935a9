/*
 * Backs an organization list page: it holds the entries shown, an emptiness flag that raises
 * change notification, and the tag filter given at construction, from which a German page title is
 * derived.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using DorfFunkShared.Services.Organization.Exchange.Model;

namespace DorfFunkShared.Shared.UI.Organizations
{
    public class OrganizationListPageViewModel : PropertyChangedViewModelBase
    {
        public ObservableCollection<OrganizationContentViewModel> OrganizationList { get; set; } = new ObservableCollection<OrganizationContentViewModel>();
        /// <summary>
        /// Starts true, so the page counts as empty until a caller sets it false.
        /// </summary>
        bool isEmpty = true;
        public bool IsEmpty
        {
            get
            {
                return this.isEmpty;
            }
            set
            {
                // Notifies on every set, even when the value is unchanged.
                this.isEmpty = value;
                OnPropertyChanged("IsEmpty");
            }
        }

        public List<ClientOrganization.OrganizationTagsEnum> Tags { get; set; }
        public OrganizationListPageViewModel(List<ClientOrganization.OrganizationTagsEnum> tags)
        {
            this.Tags = tags;
        }

        /// <summary>
        /// Computed on each read with no change notification. Null, empty or multiple tags give the
        /// generic title; for example, a single EMERGENCY tag skips the VOLUNTEERING check and
        /// yields the emergency title.
        /// </summary>
        public string Title => (this.Tags == null || !this.Tags.Any() || this.Tags.Count > 1) ? "Organisationen in deiner Region" :
            ((this.Tags.Contains(ClientOrganization.OrganizationTagsEnum.VOLUNTEERING))?"Ehrenamt in deiner Region":
            ((this.Tags.Contains(ClientOrganization.OrganizationTagsEnum.EMERGENCY))? "Blaulichtorganisationen in deiner Region" :"Organisationen in deiner Region"));
            
    }
}
