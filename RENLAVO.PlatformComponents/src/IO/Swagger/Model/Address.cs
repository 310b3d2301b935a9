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
    /// A postal address, optionally with its point on the map. It is stored with the object that
    /// links it (a person, a happening, a suggestion) and has no key of its own.
    /// </summary>
    [DataContract]
    [Preserve(AllMembers = true)]
    [Woven(typeof(Address.RealmHelper))]
    public class Address : RealmObject, IEquatable<Address>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Address" /> class.
        /// </summary>
        /// <param name="City">City.</param>
        /// <param name="GpsLocation">GpsLocation.</param>
        /// <param name="Name">Name.</param>
        /// <param name="Street">Street.</param>
        /// <param name="Zip">Zip.</param>
        public Address(string City = null, GPSLocation GpsLocation = null, string Name = null, string Street = null, string Zip = null)
        {
            this.City = City;
            this.GpsLocation = GpsLocation;
            this.Name = Name;
            this.Street = Street;
            this.Zip = Zip;
        }

        /// <summary>
        /// Realm builds stored objects through this constructor, and callers fill the address
        /// with an object initializer. [Preserve] keeps the linker from removing it.
        /// </summary>
        [Preserve]
        public Address()
        {
        }

        [Preserve]
        private string city;
        /// <summary>
        /// Gets or Sets City
        /// </summary>
        [Preserve(AllMembers = true)]
        [WovenProperty]
        [DataMember(Name="city", EmitDefaultValue=false)]
        public string City
        {
            get
            {
                if (this.IsManaged) return this.GetStringValue("City");
                else return this.city;
            }

            set
            {
                if (!this.IsManaged) { this.city = value; this.RaisePropertyChanged("City"); }
                else this.SetStringValue("City", value);
            }
        }

        [Preserve]
        private GPSLocation gpsLocation;
        /// <summary>
        /// The point of the address, when it is known.
        /// </summary>
        [Preserve(AllMembers = true)]
        [WovenProperty]
        [DataMember(Name="gpsLocation", EmitDefaultValue=false)]
        public GPSLocation GpsLocation
        {
            get
            {
                if (this.IsManaged) return this.GetObjectValue<GPSLocation>("GpsLocation");
                else return this.gpsLocation;
            }

            set
            {
                if (!this.IsManaged) { this.gpsLocation = value; this.RaisePropertyChanged("GpsLocation"); }
                else this.SetObjectValue("GpsLocation", value);
            }
        }

        [Preserve]
        private string name;
        /// <summary>
        /// Gets or Sets Name
        /// </summary>
        [Preserve(AllMembers = true)]
        [WovenProperty]
        [DataMember(Name="name", EmitDefaultValue=false)]
        public string Name
        {
            get
            {
                if (this.IsManaged) return this.GetStringValue("Name");
                else return this.name;
            }

            set
            {
                if (!this.IsManaged) { this.name = value; this.RaisePropertyChanged("Name"); }
                else this.SetStringValue("Name", value);
            }
        }

        [Preserve]
        private string street;
        /// <summary>
        /// Gets or Sets Street
        /// </summary>
        [Preserve(AllMembers = true)]
        [WovenProperty]
        [DataMember(Name="street", EmitDefaultValue=false)]
        public string Street
        {
            get
            {
                if (this.IsManaged) return this.GetStringValue("Street");
                else return this.street;
            }

            set
            {
                if (!this.IsManaged) { this.street = value; this.RaisePropertyChanged("Street"); }
                else this.SetStringValue("Street", value);
            }
        }

        [Preserve]
        private string zip;
        /// <summary>
        /// Gets or Sets Zip
        /// </summary>
        [Preserve(AllMembers = true)]
        [WovenProperty]
        [DataMember(Name="zip", EmitDefaultValue=false)]
        public string Zip
        {
            get
            {
                if (this.IsManaged) return this.GetStringValue("Zip");
                else return this.zip;
            }

            set
            {
                if (!this.IsManaged) { this.zip = value; this.RaisePropertyChanged("Zip"); }
                else this.SetStringValue("Zip", value);
            }
        }

        /// <summary>
        /// "Street, City". Unset parts are empty, so an address without both reads ", ".
        /// </summary>
        [Ignored]
        [JsonIgnore]
        public string StreetCityString
        {
            get { return this.Street + ", " + this.City; }
        }

        /// <summary>
        /// "Street, Zip City", or null when street, zip and city are all unset.
        /// </summary>
        [Ignored]
        [JsonIgnore]
        public string StreetZipCityString
        {
            get
            {
                if (string.IsNullOrEmpty(this.Street) && string.IsNullOrEmpty(this.Zip) && string.IsNullOrEmpty(this.City))
                {
                    return null;
                }
                return this.Street + ", " + this.Zip + " " + this.City;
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
                return new Address();
            }

            [Preserve]
            public void CopyToRealm(RealmObject instance, bool update, bool skipDefaults)
            {
                // The object is managed here, so each setter writes the database. The point is
                // added before it is linked; a null point clears the stored link.
                var obj = (Address)instance;
                if (!skipDefaults || obj.city != null)
                {
                    obj.City = obj.city;
                }
                if (obj.gpsLocation != null)
                {
                    obj.Realm.Add(obj.gpsLocation, update);
                }
                obj.GpsLocation = obj.gpsLocation;
                if (!skipDefaults || obj.name != null)
                {
                    obj.Name = obj.name;
                }
                if (!skipDefaults || obj.street != null)
                {
                    obj.Street = obj.street;
                }
                if (!skipDefaults || obj.zip != null)
                {
                    obj.Zip = obj.zip;
                }
            }

            [Preserve]
            public bool TryGetPrimaryKeyValue(RealmObject instance, out object value)
            {
                // An address has no primary key.
                value = null;
                return false;
            }
        }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class Address {\n");
            sb.Append("  City: ").Append(City).Append("\n");
            sb.Append("  GpsLocation: ").Append(GpsLocation).Append("\n");
            sb.Append("  Name: ").Append(Name).Append("\n");
            sb.Append("  Street: ").Append(Street).Append("\n");
            sb.Append("  Zip: ").Append(Zip).Append("\n");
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
            return this.Equals(input as Address);
        }

        /// <summary>
        /// Returns true if Address instances are equal
        /// </summary>
        /// <param name="input">Instance of Address to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(Address input)
        {
            if (input == null)
                return false;

            return 
                (
                    this.City == input.City ||
                    (this.City != null &&
                    this.City.Equals(input.City))
                ) && 
                (
                    this.GpsLocation == input.GpsLocation ||
                    (this.GpsLocation != null &&
                    this.GpsLocation.Equals(input.GpsLocation))
                ) && 
                (
                    this.Name == input.Name ||
                    (this.Name != null &&
                    this.Name.Equals(input.Name))
                ) && 
                (
                    this.Street == input.Street ||
                    (this.Street != null &&
                    this.Street.Equals(input.Street))
                ) && 
                (
                    this.Zip == input.Zip ||
                    (this.Zip != null &&
                    this.Zip.Equals(input.Zip))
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
                if (this.City != null)
                    hashCode = hashCode * 59 + this.City.GetHashCode();
                if (this.GpsLocation != null)
                    hashCode = hashCode * 59 + this.GpsLocation.GetHashCode();
                if (this.Name != null)
                    hashCode = hashCode * 59 + this.Name.GetHashCode();
                if (this.Street != null)
                    hashCode = hashCode * 59 + this.Street.GetHashCode();
                if (this.Zip != null)
                    hashCode = hashCode * 59 + this.Zip.GetHashCode();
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
