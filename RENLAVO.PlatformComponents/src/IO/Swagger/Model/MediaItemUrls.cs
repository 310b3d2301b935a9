using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Realms;
using Realms.Weaving;

namespace IO.Swagger.Model
{
    /// <summary>
    /// The URLs of one media item, one for each size the platform renders.
    /// </summary>
    [DataContract]
    [Preserve(AllMembers = true)]
    [Woven(typeof(MediaItemUrls.RealmHelper))]
    public class MediaItemUrls : RealmObject, IEquatable<MediaItemUrls>, IValidatableObject
    {
        /// <summary>
        /// Realm builds stored objects through this constructor. [Preserve] keeps the linker from
        /// removing it.
        /// </summary>
        [Preserve]
        public MediaItemUrls()
        {
        }

        /// <summary>
        /// Takes the owning media item's id as this object's primary key, so the item keeps one
        /// set of URLs. Call it before the item is stored.
        /// </summary>
        public void PrepareForRealm(string mediaItemId)
        {
            this.Id = mediaItemId;
        }

        [Preserve]
        private string id;
        /// <summary>
        /// The owning media item's id. It has no DataMember: the JSON never carries it.
        /// </summary>
        [Preserve(AllMembers = true)]
        [WovenProperty]
        [PrimaryKey]
        public string Id
        {
            get
            {
                if (this.IsManaged) return this.GetStringValue("Id");
                else return this.id;
            }

            set
            {
                if (!this.IsManaged) { this.id = value; this.RaisePropertyChanged("Id"); }
                else this.SetStringValueUnique("Id", value);
            }
        }

        [Preserve]
        private string thumbnail;
        /// <summary>
        /// Gets or Sets Thumbnail
        /// </summary>
        [Preserve(AllMembers = true)]
        [WovenProperty]
        [DataMember(Name="thumbnail", EmitDefaultValue=false)]
        public string Thumbnail
        {
            get
            {
                if (this.IsManaged) return this.GetStringValue("Thumbnail");
                else return this.thumbnail;
            }

            set
            {
                if (!this.IsManaged) { this.thumbnail = value; this.RaisePropertyChanged("Thumbnail"); }
                else this.SetStringValue("Thumbnail", value);
            }
        }

        [Preserve]
        private string extraSmall;
        /// <summary>
        /// Gets or Sets ExtraSmall
        /// </summary>
        [Preserve(AllMembers = true)]
        [WovenProperty]
        [DataMember(Name="extraSmall", EmitDefaultValue=false)]
        public string ExtraSmall
        {
            get
            {
                if (this.IsManaged) return this.GetStringValue("ExtraSmall");
                else return this.extraSmall;
            }

            set
            {
                if (!this.IsManaged) { this.extraSmall = value; this.RaisePropertyChanged("ExtraSmall"); }
                else this.SetStringValue("ExtraSmall", value);
            }
        }

        [Preserve]
        private string small;
        /// <summary>
        /// Gets or Sets Small
        /// </summary>
        [Preserve(AllMembers = true)]
        [WovenProperty]
        [DataMember(Name="small", EmitDefaultValue=false)]
        public string Small
        {
            get
            {
                if (this.IsManaged) return this.GetStringValue("Small");
                else return this.small;
            }

            set
            {
                if (!this.IsManaged) { this.small = value; this.RaisePropertyChanged("Small"); }
                else this.SetStringValue("Small", value);
            }
        }

        [Preserve]
        private string medium;
        /// <summary>
        /// Gets or Sets Medium
        /// </summary>
        [Preserve(AllMembers = true)]
        [WovenProperty]
        [DataMember(Name="medium", EmitDefaultValue=false)]
        public string Medium
        {
            get
            {
                if (this.IsManaged) return this.GetStringValue("Medium");
                else return this.medium;
            }

            set
            {
                if (!this.IsManaged) { this.medium = value; this.RaisePropertyChanged("Medium"); }
                else this.SetStringValue("Medium", value);
            }
        }

        [Preserve]
        private string large;
        /// <summary>
        /// Gets or Sets Large
        /// </summary>
        [Preserve(AllMembers = true)]
        [WovenProperty]
        [DataMember(Name="large", EmitDefaultValue=false)]
        public string Large
        {
            get
            {
                if (this.IsManaged) return this.GetStringValue("Large");
                else return this.large;
            }

            set
            {
                if (!this.IsManaged) { this.large = value; this.RaisePropertyChanged("Large"); }
                else this.SetStringValue("Large", value);
            }
        }

        [Preserve]
        private string extraLarge;
        /// <summary>
        /// Gets or Sets ExtraLarge
        /// </summary>
        [Preserve(AllMembers = true)]
        [WovenProperty]
        [DataMember(Name="extraLarge", EmitDefaultValue=false)]
        public string ExtraLarge
        {
            get
            {
                if (this.IsManaged) return this.GetStringValue("ExtraLarge");
                else return this.extraLarge;
            }

            set
            {
                if (!this.IsManaged) { this.extraLarge = value; this.RaisePropertyChanged("ExtraLarge"); }
                else this.SetStringValue("ExtraLarge", value);
            }
        }

        [Preserve]
        private string original;
        /// <summary>
        /// Gets or Sets Original
        /// </summary>
        [Preserve(AllMembers = true)]
        [WovenProperty]
        [DataMember(Name="original", EmitDefaultValue=false)]
        public string Original
        {
            get
            {
                if (this.IsManaged) return this.GetStringValue("Original");
                else return this.original;
            }

            set
            {
                if (!this.IsManaged) { this.original = value; this.RaisePropertyChanged("Original"); }
                else this.SetStringValue("Original", value);
            }
        }

        /// <summary>
        /// Linked through the [Woven] attribute: creates instances and copies the fields of an
        /// object that has just been added into the database.
        /// </summary>
        private class RealmHelper : IRealmObjectHelper
        {
            [Preserve]
            public RealmHelper()
            {
            }

            public RealmObject CreateInstance()
            {
                return new MediaItemUrls();
            }

            [Preserve]
            public void CopyToRealm(RealmObject instance, bool update, bool skipDefaults)
            {
                // The object is managed here, so each setter writes the database. With
                // skipDefaults, a URL still null is not written.
                var obj = (MediaItemUrls)instance;
                if (!skipDefaults || obj.thumbnail != null)
                {
                    obj.Thumbnail = obj.thumbnail;
                }
                if (!skipDefaults || obj.extraSmall != null)
                {
                    obj.ExtraSmall = obj.extraSmall;
                }
                if (!skipDefaults || obj.small != null)
                {
                    obj.Small = obj.small;
                }
                if (!skipDefaults || obj.medium != null)
                {
                    obj.Medium = obj.medium;
                }
                if (!skipDefaults || obj.large != null)
                {
                    obj.Large = obj.large;
                }
                if (!skipDefaults || obj.extraLarge != null)
                {
                    obj.ExtraLarge = obj.extraLarge;
                }
                if (!skipDefaults || obj.original != null)
                {
                    obj.Original = obj.original;
                }
            }

            [Preserve]
            public bool TryGetPrimaryKeyValue(RealmObject instance, out object value)
            {
                var obj = (MediaItemUrls)instance;
                value = obj.Id;
                return true;
            }
        }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class MediaItemUrls {\n");
            sb.Append("  Thumbnail: ").Append(Thumbnail).Append("\n");
            sb.Append("  ExtraSmall: ").Append(ExtraSmall).Append("\n");
            sb.Append("  Small: ").Append(Small).Append("\n");
            sb.Append("  Medium: ").Append(Medium).Append("\n");
            sb.Append("  Large: ").Append(Large).Append("\n");
            sb.Append("  ExtraLarge: ").Append(ExtraLarge).Append("\n");
            sb.Append("  Original: ").Append(Original).Append("\n");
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
            return this.Equals(input as MediaItemUrls);
        }

        /// <summary>
        /// Returns true if MediaItemUrls instances are equal
        /// </summary>
        /// <param name="input">Instance of MediaItemUrls to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(MediaItemUrls input)
        {
            if (input == null)
                return false;

            // Compares the URLs only; Id is the owner's and not part of the value.
            return
                string.Equals(this.Thumbnail, input.Thumbnail) &&
                string.Equals(this.ExtraSmall, input.ExtraSmall) &&
                string.Equals(this.Small, input.Small) &&
                string.Equals(this.Medium, input.Medium) &&
                string.Equals(this.Large, input.Large) &&
                string.Equals(this.ExtraLarge, input.ExtraLarge) &&
                string.Equals(this.Original, input.Original);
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
                if (this.Thumbnail != null)
                    hashCode = hashCode * 59 + this.Thumbnail.GetHashCode();
                if (this.ExtraSmall != null)
                    hashCode = hashCode * 59 + this.ExtraSmall.GetHashCode();
                if (this.Small != null)
                    hashCode = hashCode * 59 + this.Small.GetHashCode();
                if (this.Medium != null)
                    hashCode = hashCode * 59 + this.Medium.GetHashCode();
                if (this.Large != null)
                    hashCode = hashCode * 59 + this.Large.GetHashCode();
                if (this.ExtraLarge != null)
                    hashCode = hashCode * 59 + this.ExtraLarge.GetHashCode();
                if (this.Original != null)
                    hashCode = hashCode * 59 + this.Original.GetHashCode();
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
