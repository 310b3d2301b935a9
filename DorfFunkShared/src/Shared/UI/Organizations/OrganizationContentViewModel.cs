/*
 * Wraps an organization model and an image height for display, and derives visibility and a height
 * request from whether the organization is null.
 */
using DorfFunkShared.Services.Organization.Model;

namespace DorfFunkShared.Shared.UI.Organizations
{
    public class OrganizationContentViewModel : PropertyChangedViewModelBase
    {
        public OrganizationContentViewModel(OrganizationModel organizationModel, int imageHeight)
        {
            Organization = organizationModel;
            ImageHeight = imageHeight;
        }

        public OrganizationModel Organization { get; set; }

        public bool IsVisible => Organization != null;
        /// <summary>
        /// Yields 0 when Organization is null and -1 when one is set.
        /// </summary>
        public double HeightRequest => IsVisible ? -1 : 0;

        public int ImageHeight { get; set; }
    }
}
