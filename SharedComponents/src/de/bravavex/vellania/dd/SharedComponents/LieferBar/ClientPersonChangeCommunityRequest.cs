namespace de.bravavex.vellania.dd.SharedComponents.LieferBar
{
    using System;
    using System.Linq;
    using System.IO;
    using System.Runtime.Serialization;
    using System.Text;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using OpenAPIDateConverter = IO.Swagger.Client.OpenAPIDateConverter;

    /// <summary>
    /// ClientPersonChangeCommunityRequest
    /// </summary>
    [DataContract]
        public class ClientPersonChangeCommunityRequest :  IEquatable<ClientPersonChangeCommunityRequest>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientPersonChangeCommunityRequest" /> class.
        /// </summary>
        [Newtonsoft.Json.JsonConstructorAttribute]
        protected ClientPersonChangeCommunityRequest() { }
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientPersonChangeCommunityRequest" /> class.
        /// </summary>
        /// <param name="NewHomeCommunityId">the id of the new Community (required).</param>
        public ClientPersonChangeCommunityRequest(string NewHomeCommunityId = null)
        {
            // to ensure "NewHomeCommunityId" is required (not null)
            if (NewHomeCommunityId == null) {
                // Only null is rejected here; an empty string passes. Instances created through
                // the protected JSON constructor skip this check, so a deserialized request can
                // still hold a null id.
                throw new InvalidDataException("NewHomeCommunityId is a required property for ClientPersonChangeCommunityRequest and cannot be null");
            } else {
                this.NewHomeCommunityId = NewHomeCommunityId;
            }
        }
        
        /// <summary>
        /// the id of the new Community
        /// </summary>
        /// <value>the id of the new Community</value>
        [DataMember(Name="newHomeCommunityId", EmitDefaultValue=false)]
        public string NewHomeCommunityId { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class ClientPersonChangeCommunityRequest {\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // The output is indented. A null NewHomeCommunityId is omitted from the JSON because
            // EmitDefaultValue is false.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj)
        {
            // Null or another type becomes null through 'as', so the typed Equals returns false.
            return this.Equals(obj as ClientPersonChangeCommunityRequest);
        }

        /// <summary>
        /// Returns true if ClientPersonChangeCommunityRequest instances are equal
        /// </summary>
        /// <param name="other">Instance of ClientPersonChangeCommunityRequest to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientPersonChangeCommunityRequest other)
        {
            if (other == null)
                return false;

            // Two requests match when both ids are null or when the ids are equal as strings,
            // which is ordinal and case-sensitive.
            return 
                (
                    this.NewHomeCommunityId == other.NewHomeCommunityId ||
                    this.NewHomeCommunityId != null &&
                    this.NewHomeCommunityId.Equals(other.NewHomeCommunityId)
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
                // With a non-null id hashing to 5, the result is 41 * 59 + 5 = 2424. With a null
                // id, the result stays 41.
                int hash = 41;
                
                if (this.NewHomeCommunityId != null)
                    hash = hash * 59 + this.NewHomeCommunityId.GetHashCode();
                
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
            // Nothing is checked, so validation always succeeds.
            yield break;
        }
    }

}
