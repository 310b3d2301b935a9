using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Realms;

namespace IO.Swagger.Model
{
    /// <summary>
    /// A point given by latitude and longitude in degrees. It is stored with the object that
    /// links it (a geo area's center, a post's location) and has no key of its own. Like the crop
    /// definition of a media item, it keeps its nullable coordinates in plain properties, which
    /// Realm stores as they are.
    /// </summary>
    [DataContract]
    [Preserve(AllMembers = true)]
    public class GPSLocation : RealmObject, IEquatable<GPSLocation>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GPSLocation" /> class.
        /// </summary>
        /// <param name="Latitude">Latitude.</param>
        /// <param name="Longitude">Longitude.</param>
        public GPSLocation(double? Latitude = default(double?), double? Longitude = default(double?))
        {
            this.Latitude = Latitude;
            this.Longitude = Longitude;
        }

        /// <summary>
        /// Realm builds stored objects through a public parameterless constructor. [Preserve] keeps
        /// the linker from stripping it.
        /// </summary>
        [Preserve]
        public GPSLocation()
        {
        }

        /// <summary>
        /// Gets or Sets Latitude
        /// </summary>
        [DataMember(Name="latitude", EmitDefaultValue=false)]
        [Preserve]
        public double? Latitude { get; set; }

        /// <summary>
        /// Gets or Sets Longitude
        /// </summary>
        [DataMember(Name="longitude", EmitDefaultValue=false)]
        [Preserve]
        public double? Longitude { get; set; }

        /// <summary>
        /// True when both coordinates are set and within their ranges (latitude -90 to 90,
        /// longitude -180 to 180), so callers may read their values.
        /// </summary>
        [Ignored]
        [JsonIgnore]
        public bool IsValidLocation
        {
            get
            {
                return this.Latitude.HasValue && this.Longitude.HasValue &&
                       this.Latitude.Value >= -90 && this.Latitude.Value <= 90 &&
                       this.Longitude.Value >= -180 && this.Longitude.Value <= 180;
            }
        }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class GPSLocation {\n");
            sb.Append("  Latitude: ").Append(Latitude).Append("\n");
            sb.Append("  Longitude: ").Append(Longitude).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as GPSLocation);
        }

        /// <summary>
        /// Returns true if GPSLocation instances are equal
        /// </summary>
        /// <param name="input">Instance of GPSLocation to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(GPSLocation input)
        {
            if (input == null)
                return false;

            // Two points are equal when both coordinates are; two unset coordinates are equal.
            return
                (
                    this.Latitude == input.Latitude
                ) &&
                (
                    this.Longitude == input.Longitude
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            unchecked // Overflow is fine, just wrap
            {
                int hashCode = 41;
                if (this.Latitude != null)
                    hashCode = hashCode * 59 + this.Latitude.GetHashCode();
                if (this.Longitude != null)
                    hashCode = hashCode * 59 + this.Longitude.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
        {
            yield break;
        }
    }
}
