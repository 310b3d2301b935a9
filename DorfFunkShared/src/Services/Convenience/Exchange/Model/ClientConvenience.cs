using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using IO.Swagger.Model;
using de.bravavex.vellania.dd.BaseComponents;

namespace DorfFunkShared.Services.Convenience.Exchange.Model
{
    /// <summary>
    /// A convenience (a service offered in the region), as the server sends it.
    /// </summary>
    [DataContract]
    public class ClientConvenience : IEquatable<ClientConvenience>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientConvenience" /> class.
        /// </summary>
        [JsonConstructor]
        public ClientConvenience()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientConvenience" /> class.
        /// </summary>
        /// <param name="Id">Id.</param>
        /// <param name="Name">Name.</param>
        /// <param name="Description">Description.</param>
        /// <param name="OrganizationName">OrganizationName.</param>
        /// <param name="OrganizationLogo">OrganizationLogo.</param>
        /// <param name="OverviewImage">OverviewImage.</param>
        /// <param name="DetailImages">DetailImages.</param>
        /// <param name="Url">Url.</param>
        /// <param name="UrlLabel">UrlLabel.</param>
        public ClientConvenience(string Id = default, string Name = default, string Description = default, string OrganizationName = default, MediaItem OrganizationLogo = default, MediaItem OverviewImage = default, List<MediaItem> DetailImages = default, string Url = default, string UrlLabel = default)
        {
            this.Id = Id;
            this.Name = Name;
            this.Description = Description;
            this.OrganizationName = OrganizationName;
            this.OrganizationLogo = OrganizationLogo;
            this.OverviewImage = OverviewImage;
            this.DetailImages = DetailImages;
            this.Url = Url;
            this.UrlLabel = UrlLabel;
        }

        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        [DataMember(Name="id", EmitDefaultValue=false)]
        public string Id { get; set; }

        /// <summary>
        /// Gets or Sets Name
        /// </summary>
        [DataMember(Name="name", EmitDefaultValue=false)]
        public string Name { get; set; }

        /// <summary>
        /// Gets or Sets Description
        /// </summary>
        [DataMember(Name="description", EmitDefaultValue=false)]
        public string Description { get; set; }

        /// <summary>
        /// Gets or Sets OrganizationName
        /// </summary>
        [DataMember(Name="organizationName", EmitDefaultValue=false)]
        public string OrganizationName { get; set; }

        /// <summary>
        /// Gets or Sets OrganizationLogo
        /// </summary>
        [DataMember(Name="organizationLogo", EmitDefaultValue=false)]
        public MediaItem OrganizationLogo { get; set; }

        /// <summary>
        /// Gets or Sets OverviewImage
        /// </summary>
        [DataMember(Name="overviewImage", EmitDefaultValue=false)]
        public MediaItem OverviewImage { get; set; }

        /// <summary>
        /// Gets or Sets DetailImages
        /// </summary>
        [DataMember(Name="detailImages", EmitDefaultValue=false)]
        public List<MediaItem> DetailImages { get; set; }

        /// <summary>
        /// Gets or Sets Url
        /// </summary>
        [DataMember(Name="url", EmitDefaultValue=false)]
        public string Url { get; set; }

        /// <summary>
        /// Gets or Sets UrlLabel
        /// </summary>
        [DataMember(Name="urlLabel", EmitDefaultValue=false)]
        public string UrlLabel { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class ClientConvenience {\n");
            sb.Append("  Id: ").Append(Id).Append("\n");
            sb.Append("  Name: ").Append(Name).Append("\n");
            sb.Append("  Description: ").Append(Description).Append("\n");
            sb.Append("  OrganizationName: ").Append(OrganizationName).Append("\n");
            sb.Append("  OrganizationLogo: ").Append(OrganizationLogo).Append("\n");
            sb.Append("  OverviewImage: ").Append(OverviewImage).Append("\n");
            sb.Append("  DetailImages: ").Append(DetailImages).Append("\n");
            sb.Append("  Url: ").Append(Url).Append("\n");
            sb.Append("  UrlLabel: ").Append(UrlLabel).Append("\n");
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
            return this.Equals(input as ClientConvenience);
        }

        /// <summary>
        /// Returns true if ClientConvenience instances are equal
        /// </summary>
        /// <param name="input">Instance of ClientConvenience to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientConvenience input)
        {
            if (input == null)
                return false;

            return 
                (
                    Equals(this.Id, input.Id)
                ) && 
                (
                    Equals(this.Name, input.Name)
                ) && 
                (
                    Equals(this.Description, input.Description)
                ) && 
                (
                    Equals(this.OrganizationName, input.OrganizationName)
                ) && 
                (
                    Equals(this.OrganizationLogo, input.OrganizationLogo)
                ) && 
                (
                    Equals(this.OverviewImage, input.OverviewImage)
                ) && 
                (
                    this.DetailImages == input.DetailImages ||
                    (this.DetailImages != null && input.DetailImages != null &&
                    this.DetailImages.SequenceEqual(input.DetailImages))
                ) && 
                (
                    Equals(this.Url, input.Url)
                ) && 
                (
                    Equals(this.UrlLabel, input.UrlLabel)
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
                if (this.Name != null)
                    hashCode = hashCode * 59 + this.Name.GetHashCode();
                if (this.Description != null)
                    hashCode = hashCode * 59 + this.Description.GetHashCode();
                if (this.OrganizationName != null)
                    hashCode = hashCode * 59 + this.OrganizationName.GetHashCode();
                if (this.OrganizationLogo != null)
                    hashCode = hashCode * 59 + this.OrganizationLogo.GetHashCode();
                if (this.OverviewImage != null)
                    hashCode = hashCode * 59 + this.OverviewImage.GetHashCode();
                if (this.DetailImages != null)
                    hashCode = hashCode * 59 + Enumerables.SequenceHashCode(this.DetailImages);
                if (this.Url != null)
                    hashCode = hashCode * 59 + this.Url.GetHashCode();
                if (this.UrlLabel != null)
                    hashCode = hashCode * 59 + this.UrlLabel.GetHashCode();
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
