/*
 * Holds one convenience as an immutable value for the app. Equality compares every field: strings
 * by content, the two single images through their own Equals, and the detail images item by item
 * in order. The hash uses only the Id, which stays consistent because equal models always share an
 * Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENLAVO.PlatformComponents.Service.Base.Util;
using RENLAVO.PlatformComponents.Service.Common.Model;

namespace DorfFunkShared.Services.Convenience.Model
{
    /// <summary>
    /// A convenience (a service offered in the region) as the convenience service hands it to the
    /// app; the fields of StoredConvenience, immutable.
    /// </summary>
    public sealed class ConvenienceModel : IIdentifiable, IEquatable<ConvenienceModel>
    {
        public string Id { get; }

        public string Name { get; }

        public string Description { get; }

        public string OrganizationName { get; }

        public MediaItemModel OrganizationLogo { get; }

        public MediaItemModel OverviewImage { get; }

        /// <summary>
        /// Holds the list passed to the constructor, not a copy, and is never null after
        /// construction.
        /// </summary>
        public List<MediaItemModel> DetailImages { get; }

        public string Url { get; }

        public string UrlLabel { get; }

        public ConvenienceModel(string id, string name, string description, string organizationName,
            MediaItemModel organizationLogo, MediaItemModel overviewImage, List<MediaItemModel> detailImages,
            string url, string urlLabel)
        {
            Id = id;
            Name = name;
            Description = description;
            OrganizationName = organizationName;
            OrganizationLogo = organizationLogo;
            OverviewImage = overviewImage;
            // Defaulting to an empty list keeps SequenceEqual in Equals from receiving null.
            DetailImages = detailImages ?? new List<MediaItemModel>();
            Url = url;
            UrlLabel = urlLabel;
        }

        public bool Equals(ConvenienceModel other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // The static Equals call lets either logo be null. SequenceEqual treats the same
            // images in a different order as unequal.
            return Id == other.Id && Name == other.Name && Description == other.Description &&
                   OrganizationName == other.OrganizationName && Equals(OrganizationLogo, other.OrganizationLogo) &&
                   Equals(OverviewImage, other.OverviewImage) && DetailImages.SequenceEqual(other.DetailImages) &&
                   Url == other.Url && UrlLabel == other.UrlLabel;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as ConvenienceModel);
        }

        public override int GetHashCode()
        {
            // Models with the same Id but different content share a hash, which is allowed; a null
            // Id hashes to 0.
            return Id?.GetHashCode() ?? 0;
        }
    }
}
