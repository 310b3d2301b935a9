using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

using RestSharp;

using RENLAVO.PlatformComponents.Service;

namespace IO.Swagger.Model
{
    /// <summary>
    /// A confirmation about the withdrawal of a suggestion
    /// </summary>
    [DataContract]
    public class ClientSuggestionWithdrawConfirmation : IEquatable<ClientSuggestionWithdrawConfirmation>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientSuggestionWithdrawConfirmation" /> class.
        /// </summary>
        /// <param name="SuggestionId">The id of the suggestion of the request. It is equal to the id of the post containing it..</param>
        public ClientSuggestionWithdrawConfirmation(string SuggestionId = null)
        {
            // SuggestionId may be null. With EmitDefaultValue false, a null id is then omitted
            // from the JSON.
            this.SuggestionId = SuggestionId;
        }
        
        /// <summary>
        /// The id of the suggestion of the request. It is equal to the id of the post containing it.
        /// </summary>
        /// <value>The id of the suggestion of the request. It is equal to the id of the post containing it.</value>
        [DataMember(Name="suggestionId", EmitDefaultValue=false)]
        public string SuggestionId { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class ClientSuggestionWithdrawConfirmation {\n");
            sb.Append("  SuggestionId: ").Append(SuggestionId).Append("\n");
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
            return this.Equals(input as ClientSuggestionWithdrawConfirmation);
        }

        /// <summary>
        /// Returns true if ClientSuggestionWithdrawConfirmation instances are equal
        /// </summary>
        /// <param name="input">Instance of ClientSuggestionWithdrawConfirmation to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientSuggestionWithdrawConfirmation input)
        {
            if (input == null)
                return false;

            // Ids are compared by string value. Two null ids count as equal, and a null input is
            // never equal.
            return 
                (
                    this.SuggestionId == input.SuggestionId ||
                    (this.SuggestionId != null &&
                    this.SuggestionId.Equals(input.SuggestionId))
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
                // With a non-null id the hash is 41 * 59 + SuggestionId.GetHashCode(), which is
                // 2419 + that value, wrapping on overflow. A null id gives 41.
                int hashCode = 41;
                if (this.SuggestionId != null)
                    hashCode = hashCode * 59 + this.SuggestionId.GetHashCode();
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
            // Yields no results, so validation always passes for this type.
            yield break;
        }
    }
}
