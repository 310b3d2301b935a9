using Realms;

namespace RENLAVO.PlatformComponents.Service.Features.Storage
{
    /// <summary>
    /// Represents a feature flag that is stored locally.
    /// </summary>
    public class StoredFeature : RealmObject
    {
        /// <summary>
        /// Gets or sets the primary key for this feature entry.
        /// </summary>
        /// <value>
        ///  The identifier.
        /// </value>
        [PrimaryKey]
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the feature identifier as defined on the server.
        /// </summary>
        /// <value>
        /// The feature identifier.
        /// </value>
        public string FeatureIdentifier { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="StoredFeature"/> is enabled.
        /// </summary>
        /// <value>
        ///   <c>true</c> if enabled; otherwise, <c>false</c>.
        /// </value>
        public bool Enabled { get; set; }

        /// <summary>
        /// Gets or sets the feature values json.
        /// </summary>
        /// <value>
        /// The feature values.
        /// </value>
        public string FeatureValues { get; set; }
    }
}
