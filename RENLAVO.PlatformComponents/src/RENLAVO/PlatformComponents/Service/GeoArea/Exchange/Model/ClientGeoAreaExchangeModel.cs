using System;
using System.Linq;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using IO.Swagger.Model;
using de.bravavex.vellania.dd.BaseComponents;

namespace RENLAVO.PlatformComponents.Service.GeoArea.Exchange.Model
{
    /// <summary>
    /// A geo area as the app variant's geo area queries return it: with its place in the tree and,
    /// where asked for, its child areas. Not stored; ClientGeoArea is the stored form.
    /// </summary>
    [DataContract]
    public class ClientGeoAreaExchangeModel : IEquatable<ClientGeoAreaExchangeModel>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientGeoAreaExchangeModel" /> class.
        /// </summary>
        /// <param name="Center">Center.</param>
        /// <param name="ChildGeoAreas">ChildGeoAreas.</param>
        /// <param name="CustomAttributes">CustomAttributes.</param>
        /// <param name="Depth">Depth.</param>
        /// <param name="GeoAreaType">GeoAreaType.</param>
        /// <param name="HomeArea">HomeArea.</param>
        /// <param name="Id">Id.</param>
        /// <param name="Leaf">Leaf.</param>
        /// <param name="Logo">Logo.</param>
        /// <param name="Name">Name.</param>
        /// <param name="ParentGeoAreaId">ParentGeoAreaId.</param>
        public ClientGeoAreaExchangeModel(GPSLocation Center = null, List<ClientGeoAreaExchangeModel> ChildGeoAreas = null, Dictionary<string, object> CustomAttributes = null, int? Depth = null, ClientGeoArea.GeoAreaTypeEnum? GeoAreaType = null, bool? HomeArea = null, string Id = null, bool? Leaf = null, MediaItem Logo = null, string Name = null, string ParentGeoAreaId = null)
        {
            this.Center = Center;
            this.ChildGeoAreas = ChildGeoAreas;
            this.CustomAttributes = CustomAttributes;
            this.Depth = Depth;
            this.GeoAreaType = GeoAreaType;
            this.HomeArea = HomeArea;
            this.Id = Id;
            this.Leaf = Leaf;
            this.Logo = Logo;
            this.Name = Name;
            this.ParentGeoAreaId = ParentGeoAreaId;
        }

        /// <summary>
        /// Gets or Sets Center
        /// </summary>
        [DataMember(Name="center", EmitDefaultValue=false)]
        public GPSLocation Center { get; set; }

        /// <summary>
        /// The child areas down to the depth that was asked for; null or empty below it and for
        /// leaves.
        /// </summary>
        [DataMember(Name="childGeoAreas", EmitDefaultValue=false)]
        public List<ClientGeoAreaExchangeModel> ChildGeoAreas { get; set; }

        /// <summary>
        /// Further attributes the platform keeps for the area, by name.
        /// </summary>
        [DataMember(Name="customAttributes", EmitDefaultValue=false)]
        public Dictionary<string, object> CustomAttributes { get; set; }

        /// <summary>
        /// The level of the area in its tree; 0 for a root.
        /// </summary>
        [DataMember(Name="depth", EmitDefaultValue=false)]
        public int? Depth { get; set; }

        /// <summary>
        /// Gets or Sets GeoAreaType
        /// </summary>
        [DataMember(Name="geoAreaType", EmitDefaultValue=false)]
        [JsonConverter(typeof(StringEnumConverter))]
        public ClientGeoArea.GeoAreaTypeEnum? GeoAreaType { get; set; }

        /// <summary>
        /// Whether the area is the own user's home area.
        /// </summary>
        [DataMember(Name="homeArea", EmitDefaultValue=false)]
        public bool? HomeArea { get; set; }

        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        [DataMember(Name="id", EmitDefaultValue=false)]
        public string Id { get; set; }

        /// <summary>
        /// Whether the area has no child areas at all (also those not sent).
        /// </summary>
        [DataMember(Name="leaf", EmitDefaultValue=false)]
        public bool? Leaf { get; set; }

        /// <summary>
        /// Gets or Sets Logo
        /// </summary>
        [DataMember(Name="logo", EmitDefaultValue=false)]
        public MediaItem Logo { get; set; }

        /// <summary>
        /// Gets or Sets Name
        /// </summary>
        [DataMember(Name="name", EmitDefaultValue=false)]
        public string Name { get; set; }

        /// <summary>
        /// The id of the parent area. The server does not send it: FlattenAndAnnotateGeoAreaTree sets
        /// it when it flattens a tree.
        /// </summary>
        [DataMember(Name="parentGeoAreaId", EmitDefaultValue=false)]
        public string ParentGeoAreaId { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class ClientGeoAreaExchangeModel {\n");
            sb.Append("  Center: ").Append(Center).Append("\n");
            sb.Append("  ChildGeoAreas: ").Append(ChildGeoAreas).Append("\n");
            sb.Append("  CustomAttributes: ").Append(CustomAttributes).Append("\n");
            sb.Append("  Depth: ").Append(Depth).Append("\n");
            sb.Append("  GeoAreaType: ").Append(GeoAreaType).Append("\n");
            sb.Append("  HomeArea: ").Append(HomeArea).Append("\n");
            sb.Append("  Id: ").Append(Id).Append("\n");
            sb.Append("  Leaf: ").Append(Leaf).Append("\n");
            sb.Append("  Logo: ").Append(Logo).Append("\n");
            sb.Append("  Name: ").Append(Name).Append("\n");
            sb.Append("  ParentGeoAreaId: ").Append(ParentGeoAreaId).Append("\n");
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
            return this.Equals(input as ClientGeoAreaExchangeModel);
        }

        /// <summary>
        /// Returns true if ClientGeoAreaExchangeModel instances are equal
        /// </summary>
        /// <param name="input">Instance of ClientGeoAreaExchangeModel to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientGeoAreaExchangeModel input)
        {
            if (input == null)
                return false;

            return 
                (
                    this.Center == input.Center ||
                    (this.Center != null &&
                    this.Center.Equals(input.Center))
                ) && 
                (
                    this.ChildGeoAreas == input.ChildGeoAreas ||
                    this.ChildGeoAreas != null &&
                    input.ChildGeoAreas != null &&
                    this.ChildGeoAreas.SequenceEqual(input.ChildGeoAreas)
                ) && 
                (
                    this.CustomAttributes == input.CustomAttributes ||
                    this.CustomAttributes != null &&
                    input.CustomAttributes != null &&
                    this.CustomAttributes.Count == input.CustomAttributes.Count &&
                    !this.CustomAttributes.Except(input.CustomAttributes).Any()
                ) && 
                (
                    this.Depth == input.Depth ||
                    (this.Depth != null &&
                    this.Depth.Equals(input.Depth))
                ) && 
                (
                    this.GeoAreaType == input.GeoAreaType ||
                    (this.GeoAreaType != null &&
                    this.GeoAreaType.Equals(input.GeoAreaType))
                ) && 
                (
                    this.HomeArea == input.HomeArea ||
                    (this.HomeArea != null &&
                    this.HomeArea.Equals(input.HomeArea))
                ) && 
                (
                    this.Id == input.Id ||
                    (this.Id != null &&
                    this.Id.Equals(input.Id))
                ) && 
                (
                    this.Leaf == input.Leaf ||
                    (this.Leaf != null &&
                    this.Leaf.Equals(input.Leaf))
                ) && 
                (
                    this.Logo == input.Logo ||
                    (this.Logo != null &&
                    this.Logo.Equals(input.Logo))
                ) && 
                (
                    this.Name == input.Name ||
                    (this.Name != null &&
                    this.Name.Equals(input.Name))
                ) && 
                (
                    this.ParentGeoAreaId == input.ParentGeoAreaId ||
                    (this.ParentGeoAreaId != null &&
                    this.ParentGeoAreaId.Equals(input.ParentGeoAreaId))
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
                if (this.Center != null)
                    hashCode = hashCode * 59 + this.Center.GetHashCode();
                if (this.ChildGeoAreas != null)
                    hashCode = hashCode * 59 + Enumerables.SequenceHashCode(this.ChildGeoAreas);
                if (this.CustomAttributes != null)
                    hashCode = hashCode * 59 + this.CustomAttributes.GetHashCode();
                if (this.Depth != null)
                    hashCode = hashCode * 59 + this.Depth.GetHashCode();
                if (this.GeoAreaType != null)
                    hashCode = hashCode * 59 + this.GeoAreaType.GetHashCode();
                if (this.HomeArea != null)
                    hashCode = hashCode * 59 + this.HomeArea.GetHashCode();
                if (this.Id != null)
                    hashCode = hashCode * 59 + this.Id.GetHashCode();
                if (this.Leaf != null)
                    hashCode = hashCode * 59 + this.Leaf.GetHashCode();
                if (this.Logo != null)
                    hashCode = hashCode * 59 + this.Logo.GetHashCode();
                if (this.Name != null)
                    hashCode = hashCode * 59 + this.Name.GetHashCode();
                if (this.ParentGeoAreaId != null)
                    hashCode = hashCode * 59 + this.ParentGeoAreaId.GetHashCode();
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
    }
}
