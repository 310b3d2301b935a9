/*
 * Describes one person listed under an organization and gives it value equality over all five
 * stored members, with a hash code built from the same members so that equal instances hash alike.
 */
using System;
using DorfFunkShared.Services.Common.Model;

namespace DorfFunkShared.Services.Organization.Model
{
    public sealed class OrganizationPersonModel : RENLAVO.PlatformComponents.Service.Base.Util.IIdentifiable, IEquatable<OrganizationPersonModel> 
    {
        public string Id { get; }

        public string Category { get; }

        public string Name { get; }

        public string Position { get; }

        public RENLAVO.PlatformComponents.Service.Common.Model.MediaItemModel ProfilePicture { get; }

        /// <summary>
        /// Stores each argument without checks, so any of them may be null.
        /// </summary>
        public OrganizationPersonModel(string id, string category, string name, string position, RENLAVO.PlatformComponents.Service.Common.Model.MediaItemModel profilePicture)
        {
            Id = id;
            Category = category;
            Name = name;
            Position = position;
            ProfilePicture = profilePicture;
        }
  
        public bool Equals(OrganizationPersonModel other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // ProfilePicture goes through object.Equals, which handles null on either side and
            // otherwise defers to the media item's own Equals.
            return this.Id == other.Id && this.Category == other.Category && this.Name == other.Name && this.Position == other.Position && object.Equals(this.ProfilePicture, other.ProfilePicture);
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
            if (obj.GetType() != this.GetType())
            {
                return false;
            }
            return this.Equals((OrganizationPersonModel)obj);
        }

        public override int GetHashCode()
        {
            // Folds the same five members as Equals, with Name before Category. The order changes
            // the value but not its agreement with Equals. Null members contribute 0, so a person
            // with every member null hashes to 0.
            return ((((((((this.Id != null ? this.Id.GetHashCode() : 0) * 397) ^ (this.Name != null ? this.Name.GetHashCode() : 0)) * 397) ^ (this.Category != null ? this.Category.GetHashCode() : 0)) * 397) ^ (this.Position != null ? this.Position.GetHashCode() : 0)) * 397) ^ (this.ProfilePicture != null ? this.ProfilePicture.GetHashCode() : 0);
        }
    }
}
