using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using de.bravavex.vellania.dd.BaseComponents;

namespace IO.Swagger.Model
{
    /// <summary>
    /// One page of the participants of a happening.
    /// </summary>
    [DataContract]
    public class ClientHappeningParticipantsPage : IEquatable<ClientHappeningParticipantsPage>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientHappeningParticipantsPage" /> class.
        /// </summary>
        [JsonConstructor]
        public ClientHappeningParticipantsPage()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientHappeningParticipantsPage" /> class.
        /// </summary>
        /// <param name="Id">Id.</param>
        /// <param name="HappeningId">HappeningId.</param>
        /// <param name="Content">Content.</param>
        /// <param name="Number">Number.</param>
        /// <param name="Size">Size.</param>
        /// <param name="NumberOfElements">NumberOfElements.</param>
        /// <param name="TotalElements">TotalElements.</param>
        /// <param name="TotalPages">TotalPages.</param>
        /// <param name="First">First.</param>
        /// <param name="Last">Last.</param>
        public ClientHappeningParticipantsPage(string Id = default, string HappeningId = default, List<ClientPersonReference> Content = default, int? Number = default, int? Size = default, int? NumberOfElements = default, long? TotalElements = default, int? TotalPages = default, bool? First = default, bool? Last = default)
        {
            this.Id = Id;
            this.HappeningId = HappeningId;
            this.Content = Content;
            this.Number = Number;
            this.Size = Size;
            this.NumberOfElements = NumberOfElements;
            this.TotalElements = TotalElements;
            this.TotalPages = TotalPages;
            this.First = First;
            this.Last = Last;
        }

        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        [DataMember(Name="id", EmitDefaultValue=false)]
        public string Id { get; set; }

        /// <summary>
        /// Gets or Sets HappeningId
        /// </summary>
        [DataMember(Name="happeningId", EmitDefaultValue=false)]
        public string HappeningId { get; set; }

        /// <summary>
        /// Gets or Sets Content
        /// </summary>
        [DataMember(Name="content", EmitDefaultValue=false)]
        public List<ClientPersonReference> Content { get; set; }

        /// <summary>
        /// Gets or Sets Number
        /// </summary>
        [DataMember(Name="number", EmitDefaultValue=false)]
        public int? Number { get; set; }

        /// <summary>
        /// Gets or Sets Size
        /// </summary>
        [DataMember(Name="size", EmitDefaultValue=false)]
        public int? Size { get; set; }

        /// <summary>
        /// Gets or Sets NumberOfElements
        /// </summary>
        [DataMember(Name="numberOfElements", EmitDefaultValue=false)]
        public int? NumberOfElements { get; set; }

        /// <summary>
        /// Gets or Sets TotalElements
        /// </summary>
        [DataMember(Name="totalElements", EmitDefaultValue=false)]
        public long? TotalElements { get; set; }

        /// <summary>
        /// Gets or Sets TotalPages
        /// </summary>
        [DataMember(Name="totalPages", EmitDefaultValue=false)]
        public int? TotalPages { get; set; }

        /// <summary>
        /// Gets or Sets First
        /// </summary>
        [DataMember(Name="first", EmitDefaultValue=false)]
        public bool? First { get; set; }

        /// <summary>
        /// Gets or Sets Last
        /// </summary>
        [DataMember(Name="last", EmitDefaultValue=false)]
        public bool? Last { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class ClientHappeningParticipantsPage {\n");
            sb.Append("  Id: ").Append(Id).Append("\n");
            sb.Append("  HappeningId: ").Append(HappeningId).Append("\n");
            sb.Append("  Content: ").Append(Content).Append("\n");
            sb.Append("  Number: ").Append(Number).Append("\n");
            sb.Append("  Size: ").Append(Size).Append("\n");
            sb.Append("  NumberOfElements: ").Append(NumberOfElements).Append("\n");
            sb.Append("  TotalElements: ").Append(TotalElements).Append("\n");
            sb.Append("  TotalPages: ").Append(TotalPages).Append("\n");
            sb.Append("  First: ").Append(First).Append("\n");
            sb.Append("  Last: ").Append(Last).Append("\n");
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
            return this.Equals(input as ClientHappeningParticipantsPage);
        }

        /// <summary>
        /// Returns true if ClientHappeningParticipantsPage instances are equal
        /// </summary>
        /// <param name="input">Instance of ClientHappeningParticipantsPage to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientHappeningParticipantsPage input)
        {
            if (input == null)
                return false;

            return 
                (
                    Equals(this.Id, input.Id)
                ) && 
                (
                    Equals(this.HappeningId, input.HappeningId)
                ) && 
                (
                    this.Content == input.Content ||
                    (this.Content != null && input.Content != null &&
                    this.Content.SequenceEqual(input.Content))
                ) && 
                (
                    Equals(this.Number, input.Number)
                ) && 
                (
                    Equals(this.Size, input.Size)
                ) && 
                (
                    Equals(this.NumberOfElements, input.NumberOfElements)
                ) && 
                (
                    Equals(this.TotalElements, input.TotalElements)
                ) && 
                (
                    Equals(this.TotalPages, input.TotalPages)
                ) && 
                (
                    Equals(this.First, input.First)
                ) && 
                (
                    Equals(this.Last, input.Last)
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
                if (this.HappeningId != null)
                    hashCode = hashCode * 59 + this.HappeningId.GetHashCode();
                if (this.Content != null)
                    hashCode = hashCode * 59 + Enumerables.SequenceHashCode(this.Content);
                if (this.Number != null)
                    hashCode = hashCode * 59 + this.Number.GetHashCode();
                if (this.Size != null)
                    hashCode = hashCode * 59 + this.Size.GetHashCode();
                if (this.NumberOfElements != null)
                    hashCode = hashCode * 59 + this.NumberOfElements.GetHashCode();
                if (this.TotalElements != null)
                    hashCode = hashCode * 59 + this.TotalElements.GetHashCode();
                if (this.TotalPages != null)
                    hashCode = hashCode * 59 + this.TotalPages.GetHashCode();
                if (this.First != null)
                    hashCode = hashCode * 59 + this.First.GetHashCode();
                if (this.Last != null)
                    hashCode = hashCode * 59 + this.Last.GetHashCode();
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
