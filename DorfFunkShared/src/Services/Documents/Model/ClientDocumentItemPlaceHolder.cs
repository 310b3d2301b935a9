using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace DorfFunkShared.Services.Documents.Model
{
    /// <summary>
    /// A document attached to a post or comment in a change request: an existing document item (DocumentItemId) or a newly uploaded temporary one (TemporaryDocumentItemId).
    /// </summary>
    [DataContract]
    public class ClientDocumentItemPlaceHolder : IEquatable<ClientDocumentItemPlaceHolder>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientDocumentItemPlaceHolder" /> class.
        /// </summary>
        [JsonConstructor]
        public ClientDocumentItemPlaceHolder()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientDocumentItemPlaceHolder" /> class.
        /// </summary>
        /// <param name="documentItemId">DocumentItemId.</param>
        /// <param name="temporaryDocumentItemId">TemporaryDocumentItemId.</param>
        /// <param name="subject">Subject.</param>
        public ClientDocumentItemPlaceHolder(string documentItemId = default, string temporaryDocumentItemId = default, string subject = default)
        {
            this.DocumentItemId = documentItemId;
            this.TemporaryDocumentItemId = temporaryDocumentItemId;
            this.Subject = subject;
        }

        /// <summary>
        /// Gets or Sets DocumentItemId
        /// </summary>
        [DataMember(Name="documentItemId", EmitDefaultValue=false)]
        public string DocumentItemId { get; set; }

        /// <summary>
        /// Gets or Sets TemporaryDocumentItemId
        /// </summary>
        [DataMember(Name="temporaryDocumentItemId", EmitDefaultValue=false)]
        public string TemporaryDocumentItemId { get; set; }

        /// <summary>
        /// Gets or Sets Subject
        /// </summary>
        [DataMember(Name="subject", EmitDefaultValue=false)]
        public string Subject { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class ClientDocumentItemPlaceHolder {\n");
            sb.Append("  DocumentItemId: ").Append(DocumentItemId).Append("\n");
            sb.Append("  TemporaryDocumentItemId: ").Append(TemporaryDocumentItemId).Append("\n");
            sb.Append("  Subject: ").Append(Subject).Append("\n");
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
            return this.Equals(input as ClientDocumentItemPlaceHolder);
        }

        /// <summary>
        /// Returns true if ClientDocumentItemPlaceHolder instances are equal
        /// </summary>
        /// <param name="input">Instance of ClientDocumentItemPlaceHolder to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientDocumentItemPlaceHolder input)
        {
            if (input == null)
                return false;

            return 
                (
                    Equals(this.DocumentItemId, input.DocumentItemId)
                ) && 
                (
                    Equals(this.TemporaryDocumentItemId, input.TemporaryDocumentItemId)
                ) && 
                (
                    Equals(this.Subject, input.Subject)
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
                if (this.DocumentItemId != null)
                    hashCode = hashCode * 59 + this.DocumentItemId.GetHashCode();
                if (this.TemporaryDocumentItemId != null)
                    hashCode = hashCode * 59 + this.TemporaryDocumentItemId.GetHashCode();
                if (this.Subject != null)
                    hashCode = hashCode * 59 + this.Subject.GetHashCode();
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
