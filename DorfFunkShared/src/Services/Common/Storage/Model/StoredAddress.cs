using Realms;

namespace DorfFunkShared.Services.Common.Storage.Model
{
    /// <summary>
    /// Realm database address storage object.
    /// </summary>
    public sealed class StoredAddress : RealmObject
    {
        /// <summary>
        /// Address id.
        /// </summary>
        [PrimaryKey]
        public string Id { get; set; }

        /// <summary>
        /// Address name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Street.
        /// </summary>
        public string Street { get; set; }

        /// <summary>
        /// City.
        /// </summary>
        public string City { get; set; }

        /// <summary>
        /// Zip code.
        /// </summary>
        public string Zip { get; set; }

        /// <summary>
        /// Latitude.
        /// </summary>
        public double? Latitude { get; set; }

        /// <summary>
        /// Longitude.
        /// </summary>
        public double? Longitude { get; set; }

        // Merged from StoredAddress.SecondCopy.cs (the other copy of this class, left out of the build):
        // the members only that copy has.
        public string HouseNumber { get; set; }
        public string AdditionalInfo { get; set; }
        public string ZipCode { get; set; }
        public string Country { get; set; }
        /// <summary>
        /// Time the address was last used, as stored by the caller.
        /// </summary>
        public long LastUsedTime { get; set; }
    }
}
