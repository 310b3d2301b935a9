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
    }
}
