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

namespace DorfFunkShared.Services.Organization.Exchange.Model
{
    /// <summary>
    /// A contact person of an organization.
    /// </summary>
    [DataContract]
    public class ClientOrganizationPerson : IEquatable<ClientOrganizationPerson>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientOrganizationPerson" /> class.
        /// </summary>
        [JsonConstructor]
        public ClientOrganizationPerson()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientOrganizationPerson" /> class.
        /// </summary>
        /// <param name="Id">Id.</param>
        /// <param name="Category">Category.</param>
        /// <param name="Name">Name.</param>
        /// <param name="Position">Position.</param>
        /// <param name="ProfilePicture">ProfilePicture.</param>
        public ClientOrganizationPerson(string Id = default, string Category = default, string Name = default, string Position = default, MediaItem ProfilePicture = default)
        {
            this.Id = Id;
            this.Category = Category;
            this.Name = Name;
            this.Position = Position;
            this.ProfilePicture = ProfilePicture;
        }

        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        [DataMember(Name="id", EmitDefaultValue=false)]
        public string Id { get; set; }

        /// <summary>
        /// Gets or Sets Category
        /// </summary>
        [DataMember(Name="category", EmitDefaultValue=false)]
        public string Category { get; set; }

        /// <summary>
        /// Gets or Sets Name
        /// </summary>
        [DataMember(Name="name", EmitDefaultValue=false)]
        public string Name { get; set; }

        /// <summary>
        /// Gets or Sets Position
        /// </summary>
        [DataMember(Name="position", EmitDefaultValue=false)]
        public string Position { get; set; }

        /// <summary>
        /// Gets or Sets ProfilePicture
        /// </summary>
        [DataMember(Name="profilePicture", EmitDefaultValue=false)]
        public MediaItem ProfilePicture { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class ClientOrganizationPerson {\n");
            sb.Append("  Id: ").Append(Id).Append("\n");
            sb.Append("  Category: ").Append(Category).Append("\n");
            sb.Append("  Name: ").Append(Name).Append("\n");
            sb.Append("  Position: ").Append(Position).Append("\n");
            sb.Append("  ProfilePicture: ").Append(ProfilePicture).Append("\n");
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
            return this.Equals(input as ClientOrganizationPerson);
        }

        /// <summary>
        /// Returns true if ClientOrganizationPerson instances are equal
        /// </summary>
        /// <param name="input">Instance of ClientOrganizationPerson to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientOrganizationPerson input)
        {
            if (input == null)
                return false;

            return 
                (
                    Equals(this.Id, input.Id)
                ) && 
                (
                    Equals(this.Category, input.Category)
                ) && 
                (
                    Equals(this.Name, input.Name)
                ) && 
                (
                    Equals(this.Position, input.Position)
                ) && 
                (
                    Equals(this.ProfilePicture, input.ProfilePicture)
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
                if (this.Category != null)
                    hashCode = hashCode * 59 + this.Category.GetHashCode();
                if (this.Name != null)
                    hashCode = hashCode * 59 + this.Name.GetHashCode();
                if (this.Position != null)
                    hashCode = hashCode * 59 + this.Position.GetHashCode();
                if (this.ProfilePicture != null)
                    hashCode = hashCode * 59 + this.ProfilePicture.GetHashCode();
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
