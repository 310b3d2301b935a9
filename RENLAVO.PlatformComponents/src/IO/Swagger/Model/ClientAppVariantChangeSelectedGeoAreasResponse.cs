using System;
using System.Linq;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;
using de.bravavex.vellania.dd.BaseComponents;

namespace IO.Swagger.Model
{ 
    /// <summary>
    /// ClientAppVariantChangeSelectedGeoAreasResponse
    /// </summary>
    [DataContract]
    public class ClientAppVariantChangeSelectedGeoAreasResponse : IEquatable<ClientAppVariantChangeSelectedGeoAreasResponse>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientAppVariantChangeSelectedGeoAreasResponse" /> class.
        /// </summary>
        /// <param name="AppVariantIdentifier">AppVariantIdentifier.</param>
        /// <param name="NewSelectedGeoAreaIds">NewSelectedGeoAreaIds.</param>
        /// <param name="PersonId">PersonId.</param>
        public ClientAppVariantChangeSelectedGeoAreasResponse(string AppVariantIdentifier = null, List<string> NewSelectedGeoAreaIds = null, string PersonId = null)
        {
            // All arguments default to null. Null properties are left out of the JSON because
            // every member has EmitDefaultValue=false.
            this.AppVariantIdentifier = AppVariantIdentifier;
            this.NewSelectedGeoAreaIds = NewSelectedGeoAreaIds;
            this.PersonId = PersonId;
        }
        
        /// <summary>
        /// Gets or Sets AppVariantIdentifier
        /// </summary>
        [DataMember(Name="appVariantIdentifier", EmitDefaultValue=false)]
        public string AppVariantIdentifier { get; set; }
        /// <summary>
        /// Gets or Sets NewSelectedGeoAreaIds
        /// </summary>
        [DataMember(Name="newSelectedGeoAreaIds", EmitDefaultValue=false)]
        public List<string> NewSelectedGeoAreaIds { get; set; }
        /// <summary>
        /// Gets or Sets PersonId
        /// </summary>
        [DataMember(Name="personId", EmitDefaultValue=false)]
        public string PersonId { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class ClientAppVariantChangeSelectedGeoAreasResponse {\n");
            sb.Append("  AppVariantIdentifier: ").Append(AppVariantIdentifier).Append("\n");
            // The list goes through its own ToString, so this line shows the list's type name, not
            // the ids.
            sb.Append("  NewSelectedGeoAreaIds: ").Append(NewSelectedGeoAreaIds).Append("\n");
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
            // Because of [DataContract], Json.NET uses the DataMember names
            // ("appVariantIdentifier", "newSelectedGeoAreaIds", "personId") and skips null
            // members.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // A null or a different type turns into null through "as", so the typed overload
            // returns false.
            return this.Equals(input as ClientAppVariantChangeSelectedGeoAreasResponse);
        }

        /// <summary>
        /// Returns true if ClientAppVariantChangeSelectedGeoAreasResponse instances are equal
        /// </summary>
        /// <param name="input">Instance of ClientAppVariantChangeSelectedGeoAreasResponse to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientAppVariantChangeSelectedGeoAreasResponse input)
        {
            if (input == null)
                return false;

            // Every field must match. Null equals null. The id lists are compared in order, so the
            // same ids in another order make the responses unequal.
            return 
                (
                    this.AppVariantIdentifier == input.AppVariantIdentifier ||
                    (this.AppVariantIdentifier != null &&
                    this.AppVariantIdentifier.Equals(input.AppVariantIdentifier))
                ) && 
                (
                    this.NewSelectedGeoAreaIds == input.NewSelectedGeoAreaIds ||
                    this.NewSelectedGeoAreaIds != null && input.NewSelectedGeoAreaIds != null &&
                    this.NewSelectedGeoAreaIds.SequenceEqual(input.NewSelectedGeoAreaIds)
                ) && 
                (
                    this.PersonId == input.PersonId ||
                    (this.PersonId != null &&
                    this.PersonId.Equals(input.PersonId))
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
                // Start at 41 and fold in each non-null field as hash * 59 + fieldHash, in
                // declaration order. A null field adds nothing, so all three null gives 41.
                int hashCode = 41;
                if (this.AppVariantIdentifier != null)
                    hashCode = hashCode * 59 + this.AppVariantIdentifier.GetHashCode();
                if (this.NewSelectedGeoAreaIds != null)
                    hashCode = hashCode * 59 + Enumerables.SequenceHashCode(this.NewSelectedGeoAreaIds);
                if (this.PersonId != null)
                    hashCode = hashCode * 59 + this.PersonId.GetHashCode();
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
            // No rules are declared, so validation always succeeds.
            yield break;
        }
    }

}
