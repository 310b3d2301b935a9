namespace de.bravavex.vellania.dd.SharedComponents.LieferBar
{
    using System;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Text;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using de.bravavex.vellania.dd.BaseComponents;
    using OpenAPIDateConverter = IO.Swagger.Client.OpenAPIDateConverter;

    /// <summary>
    /// ClientAppVariantChangeSelectedCommunityRequest
    /// </summary>
    [DataContract]
        public class ClientAppVariantChangeSelectedCommunityRequest : IEquatable<ClientAppVariantChangeSelectedCommunityRequest>, IValidatableObject
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientAppVariantChangeSelectedCommunityRequest" /> class.
        /// </summary>
        /// <param name="AppVariantIdentifier">identifier of the app variant for which the communities should be changed.</param>
        /// <param name="NewSelectedCommunityIds">the communities the app variant should change to.</param>
        public ClientAppVariantChangeSelectedCommunityRequest(string AppVariantIdentifier = null, List<string> NewSelectedCommunityIds = null)
        {
            // Both arguments may be null. A null member stays null and, because EmitDefaultValue
            // is false, its key is left out of the JSON instead of being sent as null.
            this.AppVariantIdentifier = AppVariantIdentifier;
            this.NewSelectedCommunityIds = NewSelectedCommunityIds;
        }
        
        /// <summary>
        /// identifier of the app variant for which the communities should be changed.
        /// </summary>
        /// <value>identifier of the app variant for which the communities should be changed.</value>
        [DataMember(Name="appVariantIdentifier", EmitDefaultValue=false)]
        public string AppVariantIdentifier { get; set; }

        /// <summary>
        /// the communities the app variant should change to
        /// </summary>
        /// <value>the communities the app variant should change to</value>
        [DataMember(Name="newSelectedCommunityIds", EmitDefaultValue=false)]
        public List<string> NewSelectedCommunityIds { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class ClientAppVariantChangeSelectedCommunityRequest {\n");
            sb.Append("  AppVariantIdentifier: ").Append(AppVariantIdentifier).Append("\n");
            sb.Append("  NewSelectedCommunityIds: ").Append(NewSelectedCommunityIds).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // The output is indented, and null members are omitted because of
            // EmitDefaultValue=false.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj)
        {
            // Null or any other type becomes null through the 'as' cast, so the typed overload
            // returns false.
            return this.Equals(obj as ClientAppVariantChangeSelectedCommunityRequest);
        }

        /// <summary>
        /// Returns true if ClientAppVariantChangeSelectedCommunityRequest instances are equal
        /// </summary>
        /// <param name="other">Instance of ClientAppVariantChangeSelectedCommunityRequest to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientAppVariantChangeSelectedCommunityRequest other)
        {
            if (other == null)
                return false;

            // Each member matches when both sides are null, or when the left side is non-null and
            // equal. The id lists are compared element by element in order, so the same ids in a
            // different order do not match.
            return 
                (
                    this.AppVariantIdentifier == other.AppVariantIdentifier ||
                    this.AppVariantIdentifier != null &&
                    this.AppVariantIdentifier.Equals(other.AppVariantIdentifier)
                ) && 
                (
                    this.NewSelectedCommunityIds == other.NewSelectedCommunityIds ||
                    this.NewSelectedCommunityIds != null && other.NewSelectedCommunityIds != null &&
                    this.NewSelectedCommunityIds.SequenceEqual(other.NewSelectedCommunityIds)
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
                // The seed is 41 and the multiplier is 59, and a null member adds nothing. If only
                // AppVariantIdentifier is set and its string hashes to 7, the result is 41 * 59 +
                // 7 = 2426. If every member is null, the result stays 41.
                int hash = 41;
                
                if (this.AppVariantIdentifier != null)
                    hash = hash * 59 + this.AppVariantIdentifier.GetHashCode();
                
                if (this.NewSelectedCommunityIds != null)
                    hash = hash * 59 + Enumerables.SequenceHashCode(this.NewSelectedCommunityIds);
                
                return hash;
            }
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
        {
            // No checks are made here, so every instance passes validation, even one with all
            // members null.
            yield break;
        }
    }

}
