/*
 * Holds an organization's details: the constructor stores each argument as given, and getter-only
 * properties expose them. The lists it exposes can still be changed in place by anyone holding
 * them. Equality and hashing use the same twelve members, so equal instances always share a hash
 * code. Facts and Tags take part in neither. Lists and media items are compared with their own
 * Equals, which for List<T> means the same instance.
 */
using System;
using System.Collections.Generic;
using DorfFunkShared.Services.Common.Model;
using static DorfFunkShared.Services.Organization.Exchange.Model.ClientOrganization;

namespace DorfFunkShared.Services.Organization.Model
{
    /// <summary>
    /// Identity for IIdentifiable comes from Id, but equality below uses far more than Id, so two
    /// models with the same Id and different names are unequal.
    /// </summary>
    public sealed class OrganizationModel : RENLAVO.PlatformComponents.Service.Base.Util.IIdentifiable, IEquatable<OrganizationModel>
    {
        public string Id { get; }

        public AddressModel Address { get; }

        public string Description { get; }

        public List<RENLAVO.PlatformComponents.Service.Common.Model.MediaItemModel> DetailImages { get; }

        public string EmailAddress { get; }

        public List<OrganizationFact> Facts { get; }

        public string LocationDescription { get; }

        public RENLAVO.PlatformComponents.Service.Common.Model.MediaItemModel LogoImage { get; }

        public string Name { get; }

        public RENLAVO.PlatformComponents.Service.Common.Model.MediaItemModel OverviewImage { get; }

        public string Phone { get; }

        public string Url { get; }

        public List<OrganizationPersonModel> OrganizationPersons { get; }

        public List<OrganizationTagsEnum> Tags { get; }

        /// <summary>
        /// No argument is checked or copied, and null is accepted for every parameter. The passed
        /// lists are shared with the caller, so later edits to them show through this model.
        /// </summary>
        public OrganizationModel(string id, AddressModel address, string description,
            List<RENLAVO.PlatformComponents.Service.Common.Model.MediaItemModel> detailImages, string emailAddress,
            List<OrganizationFact> facts, string locationDescription,
            RENLAVO.PlatformComponents.Service.Common.Model.MediaItemModel logoImage, string name,
            RENLAVO.PlatformComponents.Service.Common.Model.MediaItemModel overviewImage, string phone, string url,
            List<OrganizationPersonModel> organizationPersons, List<OrganizationTagsEnum> tags)
        {
            Id = id;
            Address = address;
            Description = description;
            DetailImages = detailImages;
            EmailAddress = emailAddress;
            Facts = facts;
            LocationDescription = locationDescription;
            LogoImage = logoImage;
            Name = name;
            OverviewImage = overviewImage;
            Phone = phone;
            Url = url;
            OrganizationPersons = organizationPersons;
            Tags = tags;
        }

        public bool Equals(OrganizationModel other)
        {
            // With no == operator defined on this type, this is a plain reference check against
            // null.
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Strings compare by value, while DetailImages and OrganizationPersons go through
            // object.Equals, which for List<T> is reference identity. Two models built from
            // separate but identical lists are therefore unequal. Facts and Tags are not compared.
            return this.Id == other.Id && object.Equals(this.Address, other.Address) && this.Description == other.Description && object.Equals(this.DetailImages, other.DetailImages) && this.EmailAddress == other.EmailAddress && this.LocationDescription == other.LocationDescription && object.Equals(this.LogoImage, other.LogoImage) && this.Name == other.Name && object.Equals(this.OverviewImage, other.OverviewImage) && this.Phone == other.Phone && this.Url == other.Url && object.Equals(this.OrganizationPersons, other.OrganizationPersons);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // This requires an exact type match. Because the class is sealed, it only rejects
            // objects of other types.
            if (obj.GetType() != this.GetType())
            {
                return false;
            }
            return this.Equals((OrganizationModel)obj);
        }

        public override int GetHashCode()
        {
            // Each member's hash, or 0 when null, is folded in as h * 397 ^ next, in the same
            // order as Equals. For example, Id hash 1 and Address hash 2 give 1 * 397 ^ 2 = 399
            // after the first step. Lists hash by reference, matching how Equals treats them.
            return (((((((((((((((((((((((this.Id != null) ? this.Id.GetHashCode() : 0) * 397) ^ ((this.Address != null) ? this.Address.GetHashCode() : 0)) * 397) ^ ((this.Description != null) ? this.Description.GetHashCode() : 0)) * 397) ^ ((this.DetailImages != null) ? this.DetailImages.GetHashCode() : 0)) * 397) ^ ((this.EmailAddress != null) ? this.EmailAddress.GetHashCode() : 0)) * 397) ^ ((this.LocationDescription != null) ? this.LocationDescription.GetHashCode() : 0)) * 397) ^ ((this.LogoImage != null) ? this.LogoImage.GetHashCode() : 0)) * 397) ^ ((this.Name != null) ? this.Name.GetHashCode() : 0)) * 397) ^ ((this.OverviewImage != null) ? this.OverviewImage.GetHashCode() : 0)) * 397) ^ ((this.Phone != null) ? this.Phone.GetHashCode() : 0)) * 397) ^ ((this.Url != null) ? this.Url.GetHashCode() : 0)) * 397) ^ ((this.OrganizationPersons != null) ? this.OrganizationPersons.GetHashCode() : 0);
        }
    }
}
