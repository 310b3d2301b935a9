/*
 * Holds one address as a value: equality and hashing cover all seven fields, so two instances with
 * the same fields count as equal and hash alike wherever they come from, and ToString builds a
 * display line from the postal fields only.
 */
using System;
using RENLAVO.PlatformComponents.Service.Base.Util;

namespace DorfFunkShared.Services.Common.Model
{
    /// <summary>
    /// An address as the services hand it to the app (see AddressModelMapper): immutable; the
    /// coordinates are both set or both null.
    /// </summary>
    public sealed class AddressModel : IIdentifiable, IEquatable<AddressModel>
    {
        public string Id { get; }

        public string Name { get; }

        public string Street { get; }

        public string City { get; }

        public string Zip { get; }

        public double? Latitude { get; }

        public double? Longitude { get; }

        public AddressModel(string id, string name, string street, string city, string zip, double? latitude, double? longitude)
        {
            Id = id;
            Name = name;
            Street = street;
            City = city;
            Zip = zip;
            Latitude = latitude;
            Longitude = longitude;
        }

        public bool Equals(AddressModel other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Strings compare by content, and the nullable coordinates use lifted ==, so null
            // equals null but null never equals any number.
            return Id == other.Id && Name == other.Name && Street == other.Street && City == other.City &&
                   Zip == other.Zip && Latitude == other.Latitude && Longitude == other.Longitude;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as AddressModel);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Each field is folded in, in a fixed order, as hash*59 + field hash, starting
                // from 41; unchecked lets the product wrap on overflow instead of throwing, and
                // null fields add 0.
                int hashCode = 41;
                hashCode = hashCode * 59 + (Id?.GetHashCode() ?? 0);
                hashCode = hashCode * 59 + (Name?.GetHashCode() ?? 0);
                hashCode = hashCode * 59 + (Street?.GetHashCode() ?? 0);
                hashCode = hashCode * 59 + (City?.GetHashCode() ?? 0);
                hashCode = hashCode * 59 + (Zip?.GetHashCode() ?? 0);
                // A null double? yields hash 0, the same as a missing string, so no null check is
                // needed here.
                hashCode = hashCode * 59 + Latitude.GetHashCode();
                hashCode = hashCode * 59 + Longitude.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// Street, zip and city on one line, leaving out what is missing.
        /// </summary>
        public override string ToString()
        {
            // string.Join treats null as empty, so Zip "12345" with a null City gives "12345 ",
            // which Trim reduces to "12345".
            var zipCity = string.Join(" ", new[] { Zip, City }).Trim();
            // Example: a null Street gives ", 12345", and trimming spaces and commas leaves
            // "12345"; with every part missing the result is the empty string.
            return string.Join(", ", new[] { Street, zipCity }).Trim(' ', ',');
        }
    }
}
