using System.Linq;
using System.Text;
using System.Collections.Generic;
using System;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using System.Runtime.Serialization;
using Realms;
using Realms.Weaving;

namespace IO.Swagger.Model
{
    [DataContract]
    public partial class ClientRelativeImageCropDefinition : RealmObject, IEquatable<ClientRelativeImageCropDefinition>, IValidatableObject
    {



        /// <summary>
        /// Values are stored as given, with no range check. Any left null are omitted from the
        /// JSON.
        /// </summary>
        public ClientRelativeImageCropDefinition(double? RelativeHeight = default(double?), double? RelativeOffsetX = default(double?), double? RelativeOffsetY = default(double?), double? RelativeWidth = default(double?))
        {
            this.RelativeHeight = RelativeHeight;
            this.RelativeOffsetX = RelativeOffsetX;
            this.RelativeOffsetY = RelativeOffsetY;
            this.RelativeWidth = RelativeWidth;
        }

        /// <summary>
        /// Realm builds stored objects through a public parameterless constructor. [Preserve] keeps
        /// the linker from stripping it.
        /// </summary>
        [Preserve]
        public ClientRelativeImageCropDefinition()
        {
        }

        /// <summary>
        /// Id has no DataMember, so under DataContract serialization it is never written to or read
        /// from JSON. MediaItem fills it with the owning item's Id before storage.
        /// </summary>
        [PrimaryKey]
        [Preserve]
        [Realms.WovenProperty]
        public string Id { get; set; }

        /// <summary>
        /// Gets or Sets RelativeHeight
        /// </summary>
        [DataMember(Name="relativeHeight", EmitDefaultValue=false)]
        [Preserve]
        [Realms.WovenProperty]
        public double? RelativeHeight { get; set; }

        /// <summary>
        /// Gets or Sets RelativeOffsetX
        /// </summary>
        [DataMember(Name="relativeOffsetX", EmitDefaultValue=false)]
        [Preserve]
        [Realms.WovenProperty]
        public double? RelativeOffsetX { get; set; }

        /// <summary>
        /// Gets or Sets RelativeOffsetY
        /// </summary>
        [DataMember(Name="relativeOffsetY", EmitDefaultValue=false)]
        [Preserve]
        [Realms.WovenProperty]
        public double? RelativeOffsetY { get; set; }

        /// <summary>
        /// Gets or Sets RelativeWidth
        /// </summary>
        [DataMember(Name="relativeWidth", EmitDefaultValue=false)]
        [Preserve]
        [Realms.WovenProperty]
        public double? RelativeWidth { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Id is not printed.
            var sb = new StringBuilder();
            sb.Append("class ClientRelativeImageCropDefinition {\n");
            sb.Append("  RelativeHeight: ").Append(RelativeHeight).Append("\n");
            sb.Append("  RelativeOffsetX: ").Append(RelativeOffsetX).Append("\n");
            sb.Append("  RelativeOffsetY: ").Append(RelativeOffsetY).Append("\n");
            sb.Append("  RelativeWidth: ").Append(RelativeWidth).Append("\n");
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
            return this.Equals(input as ClientRelativeImageCropDefinition);
        }

        /// <summary>
        /// Returns true if ClientRelativeImageCropDefinition instances are equal
        /// </summary>
        /// <param name="input">Instance of ClientRelativeImageCropDefinition to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientRelativeImageCropDefinition input)
        {
            if (input == null)
                return false;

            // Id is not compared, so crops of different items with the same four values are equal.
            // A NaN value fails the == test but passes Equals, so two NaNs in the same field
            // compare equal.
            return 
                (
                    this.RelativeHeight == input.RelativeHeight ||
                    (this.RelativeHeight != null &&
                    this.RelativeHeight.Equals(input.RelativeHeight))
                ) && 
                (
                    this.RelativeOffsetX == input.RelativeOffsetX ||
                    (this.RelativeOffsetX != null &&
                    this.RelativeOffsetX.Equals(input.RelativeOffsetX))
                ) && 
                (
                    this.RelativeOffsetY == input.RelativeOffsetY ||
                    (this.RelativeOffsetY != null &&
                    this.RelativeOffsetY.Equals(input.RelativeOffsetY))
                ) && 
                (
                    this.RelativeWidth == input.RelativeWidth ||
                    (this.RelativeWidth != null &&
                    this.RelativeWidth.Equals(input.RelativeWidth))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // Id is left out here as well, which keeps the hash in step with Equals.
            unchecked // Overflow is fine, just wrap
            {
                int hashCode = 41;
                // Null fields are skipped. So Height = 0.5 with the rest null and OffsetX = 0.5
                // with the rest null give the same hash.
                if (this.RelativeHeight != null)
                    hashCode = hashCode * 59 + this.RelativeHeight.GetHashCode();
                if (this.RelativeOffsetX != null)
                    hashCode = hashCode * 59 + this.RelativeOffsetX.GetHashCode();
                if (this.RelativeOffsetY != null)
                    hashCode = hashCode * 59 + this.RelativeOffsetY.GetHashCode();
                if (this.RelativeWidth != null)
                    hashCode = hashCode * 59 + this.RelativeWidth.GetHashCode();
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
            // Offsets and sizes are not range-checked. Any double, including negative or NaN,
            // passes validation.
            yield break;
        }
    }
}
