using System;
using System.Linq;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace RENLAVO.PlatformComponents.Service.Features.Exchange
{
    /// <summary>
    /// A feature of the app as the platform configures it for the app variant, the user or a geo
    /// area: whether it is on, and its settings.
    /// </summary>
    [DataContract]
    public class ClientFeature : IEquatable<ClientFeature>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientFeature" /> class.
        /// </summary>
        /// <param name="Enabled">Enabled.</param>
        /// <param name="FeatureIdentifier">FeatureIdentifier.</param>
        /// <param name="FeatureValues">FeatureValues.</param>
        public ClientFeature(bool? Enabled = null, string FeatureIdentifier = null, Dictionary<string, object> FeatureValues = null)
        {
            this.Enabled = Enabled;
            this.FeatureIdentifier = FeatureIdentifier;
            this.FeatureValues = FeatureValues;
        }

        /// <summary>
        /// Whether the feature is on.
        /// </summary>
        [DataMember(Name="enabled", EmitDefaultValue=false)]
        public bool? Enabled { get; set; }

        /// <summary>
        /// The name of the feature, such as "de.welverel.vellania.dd.dorffunk.attachment".
        /// </summary>
        [DataMember(Name="featureIdentifier", EmitDefaultValue=false)]
        public string FeatureIdentifier { get; set; }

        /// <summary>
        /// The settings of the feature by name; null when it has none.
        /// </summary>
        [DataMember(Name="featureValues", EmitDefaultValue=false)]
        public Dictionary<string, object> FeatureValues { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class ClientFeature {\n");
            sb.Append("  Enabled: ").Append(Enabled).Append("\n");
            sb.Append("  FeatureIdentifier: ").Append(FeatureIdentifier).Append("\n");
            sb.Append("  FeatureValues: ").Append(FeatureValues).Append("\n");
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
            return this.Equals(input as ClientFeature);
        }

        /// <summary>
        /// Returns true if ClientFeature instances are equal
        /// </summary>
        /// <param name="input">Instance of ClientFeature to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientFeature input)
        {
            if (input == null)
                return false;

            return 
                (
                    this.Enabled == input.Enabled ||
                    (this.Enabled != null &&
                    this.Enabled.Equals(input.Enabled))
                ) && 
                (
                    this.FeatureIdentifier == input.FeatureIdentifier ||
                    (this.FeatureIdentifier != null &&
                    this.FeatureIdentifier.Equals(input.FeatureIdentifier))
                ) && 
                (
                    this.FeatureValues == input.FeatureValues ||
                    this.FeatureValues != null &&
                    input.FeatureValues != null &&
                    this.FeatureValues.Count == input.FeatureValues.Count &&
                    !this.FeatureValues.Except(input.FeatureValues).Any()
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
                if (this.Enabled != null)
                    hashCode = hashCode * 59 + this.Enabled.GetHashCode();
                if (this.FeatureIdentifier != null)
                    hashCode = hashCode * 59 + this.FeatureIdentifier.GetHashCode();
                if (this.FeatureValues != null)
                    hashCode = hashCode * 59 + this.FeatureValues.GetHashCode();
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
