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
    /// ClientPersonChangeCommunityResponse
    /// </summary>
    [DataContract]
        public class ClientPersonChangeCommunityResponse : IEquatable<ClientPersonChangeCommunityResponse>, IValidatableObject
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientPersonChangeCommunityResponse" /> class.
        /// </summary>
        /// <param name="NewCommunityIds">the new communities the Person currently authenticated for the ClientAppVariant is part of.</param>
        /// <param name="PersonId">the id of the Person who authenticated the calling ClientAppVariant, or null, if there is no Person authenticated for the ClientAppVariant.</param>
        public ClientPersonChangeCommunityResponse(List<string> NewCommunityIds = null, string PersonId = null)
        {
            // Both arguments are optional. A null value is stored as null and later left out of
            // the JSON because EmitDefaultValue is false.
            this.NewCommunityIds = NewCommunityIds;
            // Per the parameter description, this is null when no Person is authenticated for the
            // ClientAppVariant.
            this.PersonId = PersonId;
        }
        
        /// <summary>
        /// the new communities the Person currently authenticated for the ClientAppVariant is part of
        /// </summary>
        /// <value>the new communities the Person currently authenticated for the ClientAppVariant is part of</value>
        [DataMember(Name="newCommunityIds", EmitDefaultValue=false)]
        public List<string> NewCommunityIds { get; set; }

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
            sb.Append("class ClientPersonChangeCommunityResponse {\n");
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
            // The output is indented, and null members are omitted from the output.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj)
        {
            // Null or a value of another type becomes null through 'as', and the typed overload
            // then returns false.
            return this.Equals(obj as ClientPersonChangeCommunityResponse);
        }

        /// <summary>
        /// Returns true if ClientPersonChangeCommunityResponse instances are equal
        /// </summary>
        /// <param name="other">Instance of ClientPersonChangeCommunityResponse to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientPersonChangeCommunityResponse other)
        {
            if (other == null)
                return false;

            // Each member matches when both sides are null. Otherwise the lists are compared element
            // by element and the id by its own Equals, and a member that is null on only one side
            // does not match.
            return 
                (
                    this.NewCommunityIds == other.NewCommunityIds ||
                    this.NewCommunityIds != null &&
                    other.NewCommunityIds != null &&
                    this.NewCommunityIds.SequenceEqual(other.NewCommunityIds)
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
                // If NewCommunityIds hashes to 10 and PersonId hashes to 2, the result is (41 * 59
                // + 10) * 59 + 2 = 143333. A null member is skipped, so its multiplication step
                // does not happen.
                int hash = 41;
                
                if (this.NewCommunityIds != null)
                    hash = hash * 59 + Enumerables.SequenceHashCode(this.NewCommunityIds);
                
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
            // No validation rules exist here, so every instance passes.
            yield break;
        }
    }

}
