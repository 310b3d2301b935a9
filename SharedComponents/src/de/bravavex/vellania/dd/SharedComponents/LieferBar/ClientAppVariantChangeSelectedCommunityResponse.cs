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
    /// ClientAppVariantChangeSelectedCommunityResponse
    /// </summary>
    [DataContract]
        public class ClientAppVariantChangeSelectedCommunityResponse : IEquatable<ClientAppVariantChangeSelectedCommunityResponse>, IValidatableObject
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientAppVariantChangeSelectedCommunityResponse" /> class.
        /// </summary>
        /// <param name="AppVariantIdentifier">identifier of the app variant for which the communities should be changed.</param>
        /// <param name="NewSelectedCommunityIds">the new communities of the app variant.</param>
        /// <param name="PersonId">the id of the Person who authenticated the calling ClientAppVariant, or null, if there is no Person authenticated for the ClientAppVariant.</param>
        public ClientAppVariantChangeSelectedCommunityResponse(string AppVariantIdentifier = null, List<string> NewSelectedCommunityIds = null, string PersonId = null)
        {
            // Every argument is optional and may be null. A null member is left out of the JSON
            // because EmitDefaultValue is false.
            this.AppVariantIdentifier = AppVariantIdentifier;
            this.NewSelectedCommunityIds = NewSelectedCommunityIds;
            // Per the parameter description, this is null when no Person is authenticated for the
            // calling ClientAppVariant.
            this.PersonId = PersonId;
        }
        
        /// <summary>
        /// identifier of the app variant for which the communities should be changed
        /// </summary>
        /// <value>identifier of the app variant for which the communities should be changed</value>
        [DataMember(Name="appVariantIdentifier", EmitDefaultValue=false)]
        public string AppVariantIdentifier { get; set; }

        /// <summary>
        /// the new communities of the app variant
        /// </summary>
        /// <value>the new communities of the app variant</value>
        [DataMember(Name="newSelectedCommunityIds", EmitDefaultValue=false)]
        public List<string> NewSelectedCommunityIds { get; set; }

        /// <summary>
        /// the id of the Person who authenticated the calling ClientAppVariant, or null, if there is no Person authenticated for the ClientAppVariant
        /// </summary>
        /// <value>the id of the Person who authenticated the calling ClientAppVariant, or null, if there is no Person authenticated for the ClientAppVariant</value>
        [DataMember(Name="personId", EmitDefaultValue=false)]
        public string PersonId { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class ClientAppVariantChangeSelectedCommunityResponse {\n");
            sb.Append("  AppVariantIdentifier: ").Append(AppVariantIdentifier).Append("\n");
            sb.Append("  NewSelectedCommunityIds: ").Append(NewSelectedCommunityIds).Append("\n");
            sb.Append("  PersonId: ").Append(PersonId).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // The output is indented. A null PersonId, or any other null member, is omitted rather
            // than written as null.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj)
        {
            // Null or a value of another type is turned into null by the 'as' cast, and the typed
            // overload then returns false.
            return this.Equals(obj as ClientAppVariantChangeSelectedCommunityResponse);
        }

        /// <summary>
        /// Returns true if ClientAppVariantChangeSelectedCommunityResponse instances are equal
        /// </summary>
        /// <param name="other">Instance of ClientAppVariantChangeSelectedCommunityResponse to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientAppVariantChangeSelectedCommunityResponse other)
        {
            if (other == null)
                return false;

            // All three members must match. Two nulls count as equal. NewSelectedCommunityIds is
            // compared element by element in order, so a reordered list of the same ids is not
            // equal.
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
                ) && 
                (
                    this.PersonId == other.PersonId ||
                    this.PersonId != null &&
                    this.PersonId.Equals(other.PersonId)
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
                // The hash starts at 41 and, for each non-null member in declaration order, is
                // multiplied by 59 before adding that member's hash. With only PersonId set and
                // hashing to 3, the result is 41 * 59 + 3 = 2422. Overflow wraps because of
                // unchecked.
                int hash = 41;
                
                if (this.AppVariantIdentifier != null)
                    hash = hash * 59 + this.AppVariantIdentifier.GetHashCode();
                
                if (this.NewSelectedCommunityIds != null)
                    hash = hash * 59 + Enumerables.SequenceHashCode(this.NewSelectedCommunityIds);
                
                if (this.PersonId != null)
                    hash = hash * 59 + this.PersonId.GetHashCode();
                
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
            // This yields no results, so validation always succeeds, including when PersonId is
            // null.
            yield break;
        }
    }

}
