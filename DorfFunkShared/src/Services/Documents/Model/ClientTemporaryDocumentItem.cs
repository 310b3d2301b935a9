using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Realms;

namespace DorfFunkShared.Services.Documents.Model
{
    /// <summary>
    /// A document uploaded for a post or comment that is not yet sent: the server keeps it until ExpirationTime (UTC milliseconds). Stored in Realm until used or expired.
    /// </summary>
    [DataContract]
    [Preserve(AllMembers = true)]
    public class ClientTemporaryDocumentItem : RealmObject, IEquatable<ClientTemporaryDocumentItem>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientTemporaryDocumentItem" /> class.
        /// </summary>
        [Preserve]
        public ClientTemporaryDocumentItem()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientTemporaryDocumentItem" /> class.
        /// </summary>
        /// <param name="Id">Id.</param>
        /// <param name="DocumentItem">DocumentItem.</param>
        /// <param name="ExpirationTime">ExpirationTime.</param>
        public ClientTemporaryDocumentItem(string Id = default, ClientDocumentItem DocumentItem = default, long ExpirationTime = default)
        {
            this.Id = Id;
            this.DocumentItem = DocumentItem;
            this.ExpirationTime = ExpirationTime;
        }

        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        [PrimaryKey]
        [DataMember(Name="id", EmitDefaultValue=false)]
        public string Id { get; set; }

        /// <summary>
        /// Gets or Sets DocumentItem
        /// </summary>
        [DataMember(Name="documentItem", EmitDefaultValue=false)]
        public ClientDocumentItem DocumentItem { get; set; }

        /// <summary>
        /// Gets or Sets ExpirationTime
        /// </summary>
        [DataMember(Name="expirationTime", EmitDefaultValue=false)]
        public long ExpirationTime { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class ClientTemporaryDocumentItem {\n");
            sb.Append("  Id: ").Append(Id).Append("\n");
            sb.Append("  DocumentItem: ").Append(DocumentItem).Append("\n");
            sb.Append("  ExpirationTime: ").Append(ExpirationTime).Append("\n");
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
            return this.Equals(input as ClientTemporaryDocumentItem);
        }

        /// <summary>
        /// Returns true if ClientTemporaryDocumentItem instances are equal
        /// </summary>
        /// <param name="input">Instance of ClientTemporaryDocumentItem to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientTemporaryDocumentItem input)
        {
            if (input == null)
                return false;

            return 
                (
                    Equals(this.Id, input.Id)
                ) && 
                (
                    Equals(this.DocumentItem, input.DocumentItem)
                ) && 
                (
                    Equals(this.ExpirationTime, input.ExpirationTime)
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
                if (this.Id != null)
                    hashCode = hashCode * 59 + this.Id.GetHashCode();
                if (this.DocumentItem != null)
                    hashCode = hashCode * 59 + this.DocumentItem.GetHashCode();
                if (this.ExpirationTime != null)
                    hashCode = hashCode * 59 + this.ExpirationTime.GetHashCode();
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
