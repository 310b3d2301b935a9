using System;
using System.Linq;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using IO.Swagger.Client;

namespace RENLAVO.PlatformComponents.Service.Push.Exchange.Model
{ 
    /// <summary>
    /// Json.NET honours these attributes. Only [DataMember] properties are serialized, under the
    /// given camelCase names, and EmitDefaultValue=false leaves null values out of the output.
    /// </summary>
    [DataContract]
    public class ClientPushCategoryUserSetting : IEquatable<ClientPushCategoryUserSetting>, IValidatableObject
    {
        
        /// <summary>
        /// Default constructor, used for JSON deserialization
        /// </summary>
        [JsonConstructorAttribute]
        protected ClientPushCategoryUserSetting() { }
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientPushCategoryUserSetting" /> class.
        /// </summary>
        /// <param name="Description">Description.</param>
        /// <param name="Id">Id (required).</param>
        /// <param name="LoudPushEnabled">LoudPushEnabled.</param>
        /// <param name="Name">Name.</param>
        /// <param name="OrderValue">OrderValue.</param>
        /// <param name="ParentPushCategoryId">ParentPushCategoryId.</param>
        public ClientPushCategoryUserSetting(string Description = null, string Id = null, bool? LoudPushEnabled = null, string Name = null, int? OrderValue = null, string ParentPushCategoryId = null)
        {
            // to ensure "Id" is required (not null)
            if (Id == null)
            {
                // Only this constructor enforces Id. Objects built through the protected
                // parameterless constructor during deserialization can still hold a null Id, so
                // readers must check for it.
                throw new System.IO.InvalidDataException("Id is a required property for ClientPushCategoryUserSetting and cannot be null");
            }
            else
            {
                this.Id = Id;
            }
            this.Description = Description;
            // All fields except Id are optional and stay null when not passed.
            this.LoudPushEnabled = LoudPushEnabled;
            this.Name = Name;
            this.OrderValue = OrderValue;
            this.ParentPushCategoryId = ParentPushCategoryId;
        }
        
        /// <summary>
        /// Gets or Sets Description
        /// </summary>
        [DataMember(Name="description", EmitDefaultValue=false)]
        public string Description { get; set; }

        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        [DataMember(Name="id", EmitDefaultValue=false)]
        public string Id { get; set; }

        /// <summary>
        /// Gets or Sets LoudPushEnabled
        /// </summary>
        [DataMember(Name="loudPushEnabled", EmitDefaultValue=false)]
        public bool? LoudPushEnabled { get; set; }

        /// <summary>
        /// Gets or Sets Name
        /// </summary>
        [DataMember(Name="name", EmitDefaultValue=false)]
        public string Name { get; set; }

        /// <summary>
        /// Gets or Sets OrderValue
        /// </summary>
        [DataMember(Name="orderValue", EmitDefaultValue=false)]
        public int? OrderValue { get; set; }

        /// <summary>
        /// Gets or Sets ParentPushCategoryId
        /// </summary>
        [DataMember(Name="parentPushCategoryId", EmitDefaultValue=false)]
        public string ParentPushCategoryId { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class ClientPushCategoryUserSetting {\n");
            sb.Append("  Description: ").Append(Description).Append("\n");
            sb.Append("  Id: ").Append(Id).Append("\n");
            // A null nullable value appends nothing, so a missing value prints as an empty field.
            sb.Append("  LoudPushEnabled: ").Append(LoudPushEnabled).Append("\n");
            sb.Append("  Name: ").Append(Name).Append("\n");
            sb.Append("  OrderValue: ").Append(OrderValue).Append("\n");
            sb.Append("  ParentPushCategoryId: ").Append(ParentPushCategoryId).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // Output is indented, with null values omitted as set by the DataMember attributes.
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
            return this.Equals(input as ClientPushCategoryUserSetting);
        }

        /// <summary>
        /// Returns true if ClientPushCategoryUserSetting instances are equal
        /// </summary>
        /// <param name="input">Instance of ClientPushCategoryUserSetting to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientPushCategoryUserSetting input)
        {
            if (input == null)
                return false;

            // Field-by-field value equality. Strings compare ordinally and case-sensitively, and
            // two nulls count as equal.
            return 
                (
                    this.Description == input.Description ||
                    (this.Description != null &&
                    this.Description.Equals(input.Description))
                ) && 
                (
                    this.Id == input.Id ||
                    (this.Id != null &&
                    this.Id.Equals(input.Id))
                ) && 
                (
                    this.LoudPushEnabled == input.LoudPushEnabled ||
                    (this.LoudPushEnabled != null &&
                    this.LoudPushEnabled.Equals(input.LoudPushEnabled))
                ) && 
                (
                    this.Name == input.Name ||
                    (this.Name != null &&
                    this.Name.Equals(input.Name))
                ) && 
                (
                    this.OrderValue == input.OrderValue ||
                    (this.OrderValue != null &&
                    this.OrderValue.Equals(input.OrderValue))
                ) && 
                (
                    this.ParentPushCategoryId == input.ParentPushCategoryId ||
                    (this.ParentPushCategoryId != null &&
                    this.ParentPushCategoryId.Equals(input.ParentPushCategoryId))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // Seed 41 and factor 59, with int overflow wrapping. Null fields are skipped, so with
            // only Id set the result is 41*59 + Id.GetHashCode() = 2419 plus the hash of Id. Every
            // property is mutable, so changing one after adding the object to a hash-based
            // collection leaves it unfindable there.
            int hashCode = 41;
            if (this.Description != null)
                hashCode = hashCode * 59 + this.Description.GetHashCode();
            if (this.Id != null)
                hashCode = hashCode * 59 + this.Id.GetHashCode();
            if (this.LoudPushEnabled != null)
                hashCode = hashCode * 59 + this.LoudPushEnabled.GetHashCode();
            if (this.Name != null)
                hashCode = hashCode * 59 + this.Name.GetHashCode();
            if (this.OrderValue != null)
                hashCode = hashCode * 59 + this.OrderValue.GetHashCode();
            if (this.ParentPushCategoryId != null)
                hashCode = hashCode * 59 + this.ParentPushCategoryId.GetHashCode();
            return hashCode;        
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
        {
            // Yields no results; Id is checked only in the public constructor.
            yield break;
        }
    }

}
