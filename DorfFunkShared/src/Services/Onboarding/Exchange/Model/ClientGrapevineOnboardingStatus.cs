using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using System.Runtime.Serialization;
using IO.Swagger.Client;
using IO.Swagger.Model;
using DorfFunkShared.Services.Convenience.Exchange.Model;
using de.bravavex.vellania.dd.BaseComponents;

namespace DorfFunkShared.Services.Onboarding.Exchange.Model
{ 
    
    [DataContract]
    public class ClientGrapevineOnboardingStatus : IEquatable<ClientGrapevineOnboardingStatus>, IValidatableObject
    {
        /// <summary>
        /// Newtonsoft.Json builds instances through this constructor, which skips the Id null
        /// check, so a deserialized instance can hold a null Id.
        /// </summary>
        [JsonConstructorAttribute]
        protected ClientGrapevineOnboardingStatus() { }
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientGrapevineOnboardingStatus" /> class.
        /// </summary>
        /// <param name="Conveniences">Conveniences.</param>
        /// <param name="Id">Id.</param>
        /// <param name="OwnChats">OwnChats.</param>
        /// <param name="SuggestionCategories">SuggestionCategories.</param>
        public ClientGrapevineOnboardingStatus(List<ClientConvenience> Conveniences = default(List<ClientConvenience>), string Id = default(string), List<ClientChat> OwnChats = default(List<ClientChat>), List<ClientSuggestionCategory> SuggestionCategories = default(List<ClientSuggestionCategory>))
        {
            // Id is the only required value and throws InvalidDataException when null. The three
            // lists may be null.
            this.Id = Id ?? throw new InvalidDataException("Id is a required property for ClientGrapevineOnboardingStatus and cannot be null");
            this.Conveniences = Conveniences;
            this.OwnChats = OwnChats;
            this.SuggestionCategories = SuggestionCategories;
        }

        /// <summary>
        /// Gets or Sets Conveniences
        /// </summary>
        [DataMember(Name = "conveniences", EmitDefaultValue = false)]
        public List<ClientConvenience> Conveniences { get; set; }

        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public string Id { get; set; }

        /// <summary>
        /// Gets or Sets OwnChats
        /// </summary>
        [DataMember(Name = "ownChats", EmitDefaultValue = false)]
        public List<ClientChat> OwnChats { get; set; }




        /// <summary>
        /// Gets or Sets SuggestionCategories
        /// </summary>
        [DataMember(Name = "suggestionCategories", EmitDefaultValue = false)]
        public List<ClientSuggestionCategory> SuggestionCategories { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class ClientGrapevineOnboardingStatus {\n");
            // Append on a list writes the list's type name, not its items.
            sb.Append("  Conveniences: ").Append(Conveniences).Append("\n");
            sb.Append("  Id: ").Append(Id).Append("\n");
            sb.Append("  OwnChats: ").Append(OwnChats).Append("\n");
            sb.Append("  SuggestionCategories: ").Append(SuggestionCategories).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // Newtonsoft.Json takes the key names from the DataMember attributes, such as
            // "ownChats". With EmitDefaultValue = false, null members are left out of the output.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // An argument of any other type becomes null here and compares unequal.
            return this.Equals(input as ClientGrapevineOnboardingStatus);
        }

        /// <summary>
        /// Returns true if ClientGrapevineOnboardingStatus instances are equal
        /// </summary>
        /// <param name="input">Instance of ClientGrapevineOnboardingStatus to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientGrapevineOnboardingStatus input)
        {
            if (input == null)
                return false;

            // Each list counts as equal when it is the same reference as the other or holds equal
            // elements in the same order. A null list matches only another null list.
            return 
                (
                    this.Conveniences == input.Conveniences ||
                    this.Conveniences != null && input.Conveniences != null &&
                    this.Conveniences.SequenceEqual(input.Conveniences)
                ) && 
                (
                    this.Id == input.Id ||
                    (this.Id != null &&
                    this.Id.Equals(input.Id))
                ) && 
                (
                    this.OwnChats == input.OwnChats ||
                    this.OwnChats != null && input.OwnChats != null &&
                    this.OwnChats.SequenceEqual(input.OwnChats)
                ) && 
                (
                    this.SuggestionCategories == input.SuggestionCategories ||
                    this.SuggestionCategories != null && input.SuggestionCategories != null &&
                    this.SuggestionCategories.SequenceEqual(input.SuggestionCategories)
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            unchecked
            {
                // Starts at 41 and mixes each non-null member as hash * 59 + memberHash, while
                // null members are skipped. With only Id set and an Id hash of 7 the result is 41
                // * 59 + 7 = 2426. Unchecked lets large values wrap instead of throwing.
                int hashCode = 41;
                if (this.Conveniences != null)
                    hashCode = hashCode * 59 + Enumerables.SequenceHashCode(this.Conveniences);
                if (this.Id != null)
                    hashCode = hashCode * 59 + this.Id.GetHashCode();
                if (this.OwnChats != null)
                    hashCode = hashCode * 59 + Enumerables.SequenceHashCode(this.OwnChats);
                if (this.SuggestionCategories != null)
                    hashCode = hashCode * 59 + Enumerables.SequenceHashCode(this.SuggestionCategories);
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
            // No validation rules exist, so validation always succeeds with no results.
            yield break;
        }
    }
}
