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
using System.Threading.Tasks;
using de.bravavex.vellania.dd.BaseComponents;
using RENLAVO.PlatformComponents;
using RENLAVO.PlatformComponents.Service.Legal;
using RENLAVO.PlatformComponents.Service.Common.Exchange.Model;
using RENLAVO.PlatformComponents.RestEventQueueing;
using RENLAVO.PlatformComponents.RestEventQueueing.Events;
using RENLAVO.PlatformComponents.RestEventQueueing.Model;

namespace IO.Swagger.Model
{
    /// <summary>
    /// ClientLegalTextAcceptRequest
    /// </summary>
    [DataContract]
    public class ClientLegalTextAcceptRequest : IEquatable<ClientLegalTextAcceptRequest>, IValidatableObject, IQueueableEvent
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientLegalTextAcceptRequest" /> class.
        /// </summary>
        /// <param name="LegalTextIdentifiersToAccept">LegalTextIdentifiersToAccept.</param>
        public ClientLegalTextAcceptRequest(List<string> LegalTextIdentifiersToAccept = null)
        {
            // The list is kept as given, not copied, so later changes by the caller show up in the
            // queued request.
            this.LegalTextIdentifiersToAccept = LegalTextIdentifiersToAccept;
        }

        /// <summary>
        /// Gets or Sets LegalTextIdentifiersToAccept
        /// </summary>
        [DataMember(Name = "legalTextIdentifiersToAccept", EmitDefaultValue = false)]
        public List<string> LegalTextIdentifiersToAccept { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class ClientLegalTextAcceptRequest {\n");
            // Appending a List prints its type name, not its identifiers.
            sb.Append("  LegalTextIdentifiersToAccept: ").Append(LegalTextIdentifiersToAccept).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Retries and Identifier are not DataMembers, so ToJson leaves them out. This class never
        /// changes Retries itself.
        /// </summary>
        public int Retries { get; set; }
        public string Identifier => null;

        /// <summary>
        /// Sends the request through the legal service. The result is returned as object, with its
        /// type reported by GetReturnType.
        /// </summary>
        public async Task<object> ProcessAsync()
        {
            return await LegalService.Instance.AcceptLegalTextsAsync(this);
        }

        /// <summary>
        /// Nothing is stored locally before sending, so there is no offline data to create or
        /// remove.
        /// </summary>
        public async Task<object> CreateOfflineDataAsync()
        {
            return null;
        }

        public async Task RemoveOfflineDataAsync()
        {
            return;
        }

        public Type GetReturnType()
        {
            return typeof(ClientLegalTextAcceptResponse);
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
        /// Always asks for a retry, whatever the error or the value of Retries.
        /// </summary>
        public bool ShouldRetry()
        {
            return true;
        }

        /// <summary>
        /// Errors are ignored here; no local state is rolled back.
        /// </summary>
        public async Task HandleErrorAsync(ErrorResponse error)
        {
            return;
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as ClientLegalTextAcceptRequest);
        }

        /// <summary>
        /// Returns true if ClientLegalTextAcceptRequest instances are equal
        /// </summary>
        /// <param name="input">Instance of ClientLegalTextAcceptRequest to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientLegalTextAcceptRequest input)
        {
            if (input == null)
                return false;

            // Order-sensitive: ["a","b"] and ["b","a"] are not equal. A null list equals only
            // another null list.
            return
                (
                    this.LegalTextIdentifiersToAccept == input.LegalTextIdentifiersToAccept ||
                    this.LegalTextIdentifiersToAccept != null &&
                    input.LegalTextIdentifiersToAccept != null &&
                    this.LegalTextIdentifiersToAccept.SequenceEqual(input.LegalTextIdentifiersToAccept)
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
                if (this.LegalTextIdentifiersToAccept != null)
                    hashCode = hashCode * 59 + Enumerables.SequenceHashCode(this.LegalTextIdentifiersToAccept);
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

        /// <summary>
        /// The identifiers are sent as given and are never rewritten to resolved ids.
        /// </summary>
        public void UpdateIdsForDependingEntities(IRealIdResolver realIdResolver)
        {
            return;
        }
    }
}
