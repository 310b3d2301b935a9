/*
 * Presents one organization on a detail page as bindable values: the constructor fixes the
 * organization and builds the gallery image list once, and the other properties are computed from
 * the organization on each read. Only the description-expansion flag changes after construction,
 * and its setter raises change notifications for the two properties derived from it, so bindings
 * refresh together.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using RENLAVO.PlatformComponents.Service.Common.Model;
using de.bravavex.vellania.dd.BaseComponents.Extensions;
using de.bravavex.vellania.dd.SharedUI.Util.Media;
using DorfFunkShared.Services.Organization.Model;
using IO.Swagger.Model;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Device = Xamarin.Forms.Device;

namespace DorfFunkShared.Shared.UI.Organizations
{
    public partial class OrganizationDetailPage
    {
    }

    public class OrganizationDetailPageViewModel : PropertyChangedViewModelBase
    {
        private bool isDescriptionExpanded = false;

        public OrganizationDetailPageViewModel(OrganizationModel organization)
        {
            DetailImages = new ObservableCollection<DetailImage>();
            Organization = organization;
            // With no organization or no detail images, the collection stays empty rather than
            // null, so bindings can always enumerate it.
            if (Organization?.DetailImages?.Any() ?? false)
            {
                // Each media item becomes one entry whose URL is chosen for medium size and the
                // current context.
                DetailImages.AddRange(Organization.DetailImages.Select(mi => new DetailImage
                {
                    ImageUrl = MediaUtil.GetBestUrlForCurrentContextAndDesiredSize(mi, MediaItemSize.MEDIUM)
                }));
            }
        }
        
        public OrganizationModel Organization { get; }
        public bool IsGalleryVisible => Organization?.DetailImages?.Any() ?? false;
        /// <summary>
        /// A null organization or image list makes the lifted comparison false, so the indicator
        /// appears only for two or more images.
        /// </summary>
        public bool ShowGalleryIndicator => Organization?.DetailImages?.Count > 1;
        public bool IsUrlButtonVisible => !string.IsNullOrWhiteSpace(Organization?.Url);
        public ObservableCollection<DetailImage> DetailImages { get; }
        /// <summary>
        /// Empty or whitespace parts are skipped. For example, street "Main 1", zip "12345" and
        /// city "Town" give "Main 1", a newline, then "12345 Town". A zip alone gives "12345" with
        /// a trailing space.
        /// </summary>
        public string Address
        {
            get
            {
                var address = "";
                if (!string.IsNullOrWhiteSpace(Organization.Address?.Street))
                    address += Organization.Address.Street + System.Environment.NewLine;
                if (!string.IsNullOrWhiteSpace(Organization.Address?.Zip))
                    address += Organization.Address.Zip + " ";
                if (!string.IsNullOrWhiteSpace(Organization.Address?.City))
                    address += Organization.Address.City;
                return address;
            }
        }
        /// <summary>
        /// Rebuilds the address on each read, so whitespace-only parts count as absent.
        /// </summary>
        public bool IsAddressVisible => !string.IsNullOrWhiteSpace(Address);
        public bool IsMailButtonVisible => !string.IsNullOrWhiteSpace(Organization?.EmailAddress);
        public bool IsPhoneButtonVisible => !string.IsNullOrWhiteSpace(Organization?.Phone);
        public bool IsLinkButtonVisible => !string.IsNullOrWhiteSpace(Organization?.Url);
        public bool IsButtonSectionVisible => IsMailButtonVisible || IsPhoneButtonVisible || IsUrlButtonVisible;
        public bool IsFactsSectionVisible => Organization?.Facts?.Any() == true;
        public bool IsPeopleSectionVisible => Organization?.OrganizationPersons?.Any() == true;
        public bool IsDescriptionExpanded
        {
            get => isDescriptionExpanded;
            set
            {
                isDescriptionExpanded = value;
                // Both derived properties read the backing field, so they must be notified here or
                // bound controls keep showing stale values.
                OnPropertyChanged(nameof(IsDescriptionExpanded));
                OnPropertyChanged(nameof(DescriptionMaxLines));
                OnPropertyChanged(nameof(DescriptionExpansionText));
            }
        }

        /// <summary>
        /// In Xamarin.Forms, MaxLines of -1 means no limit, so expanding shows the full text.
        /// Collapsed, the text is cut to five lines.
        /// </summary>
        public int DescriptionMaxLines => isDescriptionExpanded ? -1 : 5;
        public string DescriptionExpansionText => isDescriptionExpanded ? "Weniger anzeigen" : "Weiterlesen";
    }

    public class DetailImage
    {
        public string ImageUrl { get; set; }
    }
}
