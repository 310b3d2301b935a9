using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace IO.Swagger.Model
{
    /// <summary>
    /// A place given by the author of a happening or suggestion: a name, an address text and a position.
    /// </summary>
    [DataContract]
    public class ClientLocationDefinition : IEquatable<ClientLocationDefinition>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientLocationDefinition" /> class.
        /// </summary>
        [JsonConstructor]
        public ClientLocationDefinition()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientLocationDefinition" /> class.
        /// </summary>
        /// <param name="GpsLocation">GpsLocation.</param>
        /// <param name="LocationName">LocationName.</param>
        /// <param name="LocationString">LocationString.</param>
        public ClientLocationDefinition(GPSLocation GpsLocation = default, string LocationName = default, string LocationString = default)
        {
            this.GpsLocation = GpsLocation;
            this.LocationName = LocationName;
            this.LocationString = LocationString;
        }

        /// <summary>
        /// Gets or Sets GpsLocation
        /// </summary>
        [DataMember(Name="gpsLocation", EmitDefaultValue=false)]
        public GPSLocation GpsLocation { get; set; }

        /// <summary>
        /// Gets or Sets LocationName
        /// </summary>
        [DataMember(Name="locationName", EmitDefaultValue=false)]
        public string LocationName { get; set; }

        /// <summary>
        /// Gets or Sets LocationString
        /// </summary>
        [DataMember(Name="locationString", EmitDefaultValue=false)]
        public string LocationString { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class ClientLocationDefinition {\n");
            sb.Append("  GpsLocation: ").Append(GpsLocation).Append("\n");
            sb.Append("  LocationName: ").Append(LocationName).Append("\n");
            sb.Append("  LocationString: ").Append(LocationString).Append("\n");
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
            return this.Equals(input as ClientLocationDefinition);
        }

        /// <summary>
        /// Returns true if ClientLocationDefinition instances are equal
        /// </summary>
        /// <param name="input">Instance of ClientLocationDefinition to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientLocationDefinition input)
        {
            if (input == null)
                return false;

            return 
                (
                    Equals(this.GpsLocation, input.GpsLocation)
                ) && 
                (
                    Equals(this.LocationName, input.LocationName)
                ) && 
                (
                    Equals(this.LocationString, input.LocationString)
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
                if (this.GpsLocation != null)
                    hashCode = hashCode * 59 + this.GpsLocation.GetHashCode();
                if (this.LocationName != null)
                    hashCode = hashCode * 59 + this.LocationName.GetHashCode();
                if (this.LocationString != null)
                    hashCode = hashCode * 59 + this.LocationString.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
        {
            yield break;
        }
    }
}
