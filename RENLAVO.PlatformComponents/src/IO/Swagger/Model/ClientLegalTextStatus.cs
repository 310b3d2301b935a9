using System;
using System.Linq;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.CompilerServices;
using Realms;
using de.bravavex.vellania.dd.BaseComponents;
using RENLAVO.PlatformComponents;
using RENLAVO.PlatformComponents.Service.Common.Exchange.Model;
using RENLAVO.PlatformComponents.RestEventQueueing;
using RENLAVO.PlatformComponents.RestEventQueueing.Events;
using RENLAVO.PlatformComponents.RestEventQueueing.Model;

namespace IO.Swagger.Model
{
    /// <summary>
    /// ClientLegalTextStatus
    /// </summary>
    [DataContract]
    public class ClientLegalTextStatus : IEquatable<ClientLegalTextStatus>, IValidatableObject
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientLegalTextStatus" /> class.
        /// </summary>
        /// <param name="AcceptedLegalTexts">AcceptedLegalTexts.</param>
        /// <param name="AllRequiredAccepted">AllRequiredAccepted.</param>
        /// <param name="Id">Id.</param>
        /// <param name="OpenLegalTexts">OpenLegalTexts.</param>
        public ClientLegalTextStatus(List<ClientLegalText> AcceptedLegalTexts = null, bool? AllRequiredAccepted = null, string Id = null, List<ClientLegalText> OpenLegalTexts = null)
        {
            // The accepted and open lists and the AllRequiredAccepted flag are stored as given.
            // This class does not derive the flag from the lists.
            this.AcceptedLegalTexts = AcceptedLegalTexts;
            this.AllRequiredAccepted = AllRequiredAccepted;
            this.Id = Id;
            this.OpenLegalTexts = OpenLegalTexts;
        }

        /// <summary>
        /// Gets or Sets AcceptedLegalTexts
        /// </summary>
        [DataMember(Name = "acceptedLegalTexts", EmitDefaultValue = false)]
        public List<ClientLegalText> AcceptedLegalTexts { get; set; }

        /// <summary>
        /// Gets or Sets AllRequiredAccepted
        /// </summary>
        [DataMember(Name = "allRequiredAccepted", EmitDefaultValue = false)]
        public bool? AllRequiredAccepted { get; set; }

        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public string Id { get; set; }

        /// <summary>
        /// Gets or Sets OpenLegalTexts
        /// </summary>
        [DataMember(Name = "openLegalTexts", EmitDefaultValue = false)]
        public List<ClientLegalText> OpenLegalTexts { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class ClientLegalTextStatus {\n");
            // Lists print their type name here, not their contents.
            sb.Append("  AcceptedLegalTexts: ").Append(AcceptedLegalTexts).Append("\n");
            sb.Append("  AllRequiredAccepted: ").Append(AllRequiredAccepted).Append("\n");
            sb.Append("  Id: ").Append(Id).Append("\n");
            sb.Append("  OpenLegalTexts: ").Append(OpenLegalTexts).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // Null members, including a null AllRequiredAccepted, are left out of the JSON because
            // of EmitDefaultValue = false.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as ClientLegalTextStatus);
        }

        /// <summary>
        /// Returns true if ClientLegalTextStatus instances are equal
        /// </summary>
        /// <param name="input">Instance of ClientLegalTextStatus to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientLegalTextStatus input)
        {
            if (input == null)
                return false;

            // Both lists are compared in order using ClientLegalText.Equals, so reordered but
            // otherwise identical lists are not equal. A null list equals only another null list.
            return
                (
                    this.AcceptedLegalTexts == input.AcceptedLegalTexts ||
                    this.AcceptedLegalTexts != null &&
                    input.AcceptedLegalTexts != null &&
                    this.AcceptedLegalTexts.SequenceEqual(input.AcceptedLegalTexts)
                ) &&
                (
                    this.AllRequiredAccepted == input.AllRequiredAccepted ||
                    (this.AllRequiredAccepted != null &&
                    this.AllRequiredAccepted.Equals(input.AllRequiredAccepted))
                ) &&
                (
                    this.Id == input.Id ||
                    (this.Id != null &&
                    this.Id.Equals(input.Id))
                ) &&
                (
                    this.OpenLegalTexts == input.OpenLegalTexts ||
                    this.OpenLegalTexts != null &&
                    input.OpenLegalTexts != null &&
                    this.OpenLegalTexts.SequenceEqual(input.OpenLegalTexts)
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
                // Null members are skipped. Example with only Id set: 41 * 59 + Id hash = 2419 +
                // Id hash.
                int hashCode = 41;
                if (this.AcceptedLegalTexts != null)
                    hashCode = hashCode * 59 + Enumerables.SequenceHashCode(this.AcceptedLegalTexts);
                if (this.AllRequiredAccepted != null)
                    hashCode = hashCode * 59 + this.AllRequiredAccepted.GetHashCode();
                if (this.Id != null)
                    hashCode = hashCode * 59 + this.Id.GetHashCode();
                if (this.OpenLegalTexts != null)
                    hashCode = hashCode * 59 + Enumerables.SequenceHashCode(this.OpenLegalTexts);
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
            // No rules are checked, so validation always succeeds.
            yield break;
        }
    }
}
