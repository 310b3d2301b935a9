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

namespace DorfFunkShared.Services.Organization.Exchange.Model
{
    /// <summary>
    /// An organization of the region (emergency aid, police, volunteering, ...), as the server sends it.
    /// </summary>
    [DataContract]
    public class ClientOrganization : IEquatable<ClientOrganization>, IValidatableObject
    {
        /// <summary>
        /// Defines OrganizationTagsEnum
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum OrganizationTagsEnum
        {
            /// <summary>
            /// Enum EMERGENCY_AID for value: EMERGENCY_AID
            /// </summary>
            [EnumMember(Value = "EMERGENCY_AID")]
            EMERGENCY_AID = 1,
            /// <summary>
            /// Enum VOLUNTEERING for value: VOLUNTEERING
            /// </summary>
            [EnumMember(Value = "VOLUNTEERING")]
            VOLUNTEERING = 2,
            /// <summary>
            /// Enum EMERGENCY for value: EMERGENCY
            /// </summary>
            [EnumMember(Value = "EMERGENCY")]
            EMERGENCY = 3,
            /// <summary>
            /// Enum POLICE for value: POLICE
            /// </summary>
            [EnumMember(Value = "POLICE")]
            POLICE = 4,
            /// <summary>
            /// Enum PUBLIC_EMERGENCY_AID for value: PUBLIC_EMERGENCY_AID
            /// </summary>
            [EnumMember(Value = "PUBLIC_EMERGENCY_AID")]
            PUBLIC_EMERGENCY_AID = 5
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientOrganization" /> class.
        /// </summary>
        [JsonConstructor]
        public ClientOrganization()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientOrganization" /> class.
        /// </summary>
        /// <param name="Id">Id.</param>
        /// <param name="Name">Name.</param>
        /// <param name="Description">Description.</param>
        /// <param name="LocationDescription">LocationDescription.</param>
        /// <param name="Address">Address.</param>
        /// <param name="EmailAddress">EmailAddress.</param>
        /// <param name="Phone">Phone.</param>
        /// <param name="Url">Url.</param>
        /// <param name="LogoImage">LogoImage.</param>
        /// <param name="OverviewImage">OverviewImage.</param>
        /// <param name="DetailImages">DetailImages.</param>
        /// <param name="Facts">Facts.</param>
        /// <param name="Persons">Persons.</param>
        /// <param name="Tags">Tags.</param>
        public ClientOrganization(string Id = default, string Name = default, string Description = default, string LocationDescription = default, ClientAddress Address = default, string EmailAddress = default, string Phone = default, string Url = default, MediaItem LogoImage = default, MediaItem OverviewImage = default, List<MediaItem> DetailImages = default, List<ClientOrganizationFact> Facts = default, List<ClientOrganizationPerson> Persons = default, List<OrganizationTagsEnum> Tags = default)
        {
            this.Id = Id;
            this.Name = Name;
            this.Description = Description;
            this.LocationDescription = LocationDescription;
            this.Address = Address;
            this.EmailAddress = EmailAddress;
            this.Phone = Phone;
            this.Url = Url;
            this.LogoImage = LogoImage;
            this.OverviewImage = OverviewImage;
            this.DetailImages = DetailImages;
            this.Facts = Facts;
            this.Persons = Persons;
            this.Tags = Tags;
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
        /// Gets or Sets LocationDescription
        /// </summary>
        [DataMember(Name="locationDescription", EmitDefaultValue=false)]
        public string LocationDescription { get; set; }

        /// <summary>
        /// Gets or Sets Address
        /// </summary>
        [DataMember(Name="address", EmitDefaultValue=false)]
        public ClientAddress Address { get; set; }

        /// <summary>
        /// Gets or Sets EmailAddress
        /// </summary>
        [DataMember(Name="emailAddress", EmitDefaultValue=false)]
        public string EmailAddress { get; set; }

        /// <summary>
        /// Gets or Sets Phone
        /// </summary>
        [DataMember(Name="phone", EmitDefaultValue=false)]
        public string Phone { get; set; }

        /// <summary>
        /// Gets or Sets Url
        /// </summary>
        [DataMember(Name="url", EmitDefaultValue=false)]
        public string Url { get; set; }

        /// <summary>
        /// Gets or Sets LogoImage
        /// </summary>
        [DataMember(Name="logoImage", EmitDefaultValue=false)]
        public MediaItem LogoImage { get; set; }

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
        /// Gets or Sets Facts
        /// </summary>
        [DataMember(Name="facts", EmitDefaultValue=false)]
        public List<ClientOrganizationFact> Facts { get; set; }

        /// <summary>
        /// Gets or Sets Persons
        /// </summary>
        [DataMember(Name="persons", EmitDefaultValue=false)]
        public List<ClientOrganizationPerson> Persons { get; set; }

        /// <summary>
        /// Gets or Sets Tags
        /// </summary>
        [DataMember(Name="tags", EmitDefaultValue=false)]
        public List<OrganizationTagsEnum> Tags { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class ClientOrganization {\n");
            sb.Append("  Id: ").Append(Id).Append("\n");
            sb.Append("  Name: ").Append(Name).Append("\n");
            sb.Append("  Description: ").Append(Description).Append("\n");
            sb.Append("  LocationDescription: ").Append(LocationDescription).Append("\n");
            sb.Append("  Address: ").Append(Address).Append("\n");
            sb.Append("  EmailAddress: ").Append(EmailAddress).Append("\n");
            sb.Append("  Phone: ").Append(Phone).Append("\n");
            sb.Append("  Url: ").Append(Url).Append("\n");
            sb.Append("  LogoImage: ").Append(LogoImage).Append("\n");
            sb.Append("  OverviewImage: ").Append(OverviewImage).Append("\n");
            sb.Append("  DetailImages: ").Append(DetailImages).Append("\n");
            sb.Append("  Facts: ").Append(Facts).Append("\n");
            sb.Append("  Persons: ").Append(Persons).Append("\n");
            sb.Append("  Tags: ").Append(Tags).Append("\n");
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
            return this.Equals(input as ClientOrganization);
        }

        /// <summary>
        /// Returns true if ClientOrganization instances are equal
        /// </summary>
        /// <param name="input">Instance of ClientOrganization to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientOrganization input)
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
                    Equals(this.LocationDescription, input.LocationDescription)
                ) && 
                (
                    Equals(this.Address, input.Address)
                ) && 
                (
                    Equals(this.EmailAddress, input.EmailAddress)
                ) && 
                (
                    Equals(this.Phone, input.Phone)
                ) && 
                (
                    Equals(this.Url, input.Url)
                ) && 
                (
                    Equals(this.LogoImage, input.LogoImage)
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
                    this.Facts == input.Facts ||
                    (this.Facts != null && input.Facts != null &&
                    this.Facts.SequenceEqual(input.Facts))
                ) && 
                (
                    this.Persons == input.Persons ||
                    (this.Persons != null && input.Persons != null &&
                    this.Persons.SequenceEqual(input.Persons))
                ) && 
                (
                    this.Tags == input.Tags ||
                    (this.Tags != null && input.Tags != null &&
                    this.Tags.SequenceEqual(input.Tags))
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
                if (this.LocationDescription != null)
                    hashCode = hashCode * 59 + this.LocationDescription.GetHashCode();
                if (this.Address != null)
                    hashCode = hashCode * 59 + this.Address.GetHashCode();
                if (this.EmailAddress != null)
                    hashCode = hashCode * 59 + this.EmailAddress.GetHashCode();
                if (this.Phone != null)
                    hashCode = hashCode * 59 + this.Phone.GetHashCode();
                if (this.Url != null)
                    hashCode = hashCode * 59 + this.Url.GetHashCode();
                if (this.LogoImage != null)
                    hashCode = hashCode * 59 + this.LogoImage.GetHashCode();
                if (this.OverviewImage != null)
                    hashCode = hashCode * 59 + this.OverviewImage.GetHashCode();
                if (this.DetailImages != null)
                    hashCode = hashCode * 59 + Enumerables.SequenceHashCode(this.DetailImages);
                if (this.Facts != null)
                    hashCode = hashCode * 59 + Enumerables.SequenceHashCode(this.Facts);
                if (this.Persons != null)
                    hashCode = hashCode * 59 + Enumerables.SequenceHashCode(this.Persons);
                if (this.Tags != null)
                    hashCode = hashCode * 59 + Enumerables.SequenceHashCode(this.Tags);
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
