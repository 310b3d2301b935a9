/*
 * Models a geographic area that is both a JSON data contract and a Realm object. Before a realm
 * manages it, each woven property reads and writes a private backing field; afterwards it reads
 * and writes the realm's storage by property name. The JSON-bound BoundaryPoints and ChildGeoAreas
 * lists are ignored by Realm, so PrepareForRealm copies them into the realm-compatible IList
 * properties, recursing into children. RealmHelper.CopyToRealm then moves backing-field values
 * into the managed object, adding related objects to the realm first. IsSelected reads global
 * settings, and GeoAreaTypeEnumValue maps the stored string to GeoAreaTypeEnum.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;
using Realms;
using Realms.Weaving;
using RENLAVO.PlatformComponents.Settings;
using de.bravavex.vellania.dd.BaseComponents;

namespace IO.Swagger.Model
{ 
    /// <summary>
    /// ClientGeoArea
    /// </summary>
    [DataContract]
    [Preserve(AllMembers = true)]
    [Woven(typeof(ClientGeoArea.RealmHelper))]
    public class ClientGeoArea : RealmObject, IEquatable<ClientGeoArea>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientGeoArea" /> class.
        /// </summary>
        /// <param name="BoundaryPoints">BoundaryPoints.</param>
        /// <param name="Center">Center.</param>
        /// <param name="ChildGeoAreas">ChildGeoAreas.</param>
        /// <param name="Id">Id.</param>
        /// <param name="Logo">Logo.</param>
        /// <param name="Name">Name.</param>
        public ClientGeoArea(List<GPSLocation> BoundaryPoints = null, GPSLocation Center = null, List<ClientGeoArea> ChildGeoAreas = null, string Id = null, MediaItem Logo = null, string Name = null)
        {
            // These setters run on an unmanaged instance, so each value goes to its backing field
            // and raises PropertyChanged; BoundaryPoints and ChildGeoAreas are plain
            // auto-properties and only reach Realm through PrepareForRealm.
            this.BoundaryPoints = BoundaryPoints;
            this.Center = Center;
            this.ChildGeoAreas = ChildGeoAreas;
            this.Id = Id;
            this.Logo = Logo;
            this.Name = Name;
        }

        /// <summary>
        /// RealmHelper.CreateInstance uses this constructor to get an empty unmanaged instance.
        /// </summary>
        [Preserve]
        public ClientGeoArea()
        {
        }
        
        /// <summary>
        /// Gets or Sets BoundaryPoints
        /// </summary>
        [IgnoredAttribute]
        [DataMember(Name="boundaryPoints", EmitDefaultValue=false)]
        protected List<GPSLocation> BoundaryPoints { get; set; }

        /// <summary>
        /// Caches the list returned by BoundaryPointsList; it stays null until the first read.
        /// </summary>
        [Preserve]
        private IList<GPSLocation> boundaryPointsList;
        [Preserve(AllMembers = true)]
        [WovenProperty]
        public IList<GPSLocation> BoundaryPointsList
        {
            get
            {
                if (this.boundaryPointsList == null)
                {
                    // A managed object gets the realm-backed list named after the property, and an
                    // unmanaged one gets a plain List that holds points until CopyToRealm. Because
                    // the result is cached, a list read before the object became managed would
                    // keep being returned; CopyToRealm resets this field to avoid that.
                    this.boundaryPointsList = this.IsManaged
                        ? this.GetListValue<GPSLocation>("BoundaryPointsList")
                        : new List<GPSLocation>();
                }
                return this.boundaryPointsList;
            }
        }

        /// <summary>
        /// Holds Center only while the object is unmanaged; CopyToRealm reads it from here.
        /// </summary>
        [Preserve]
        private GPSLocation center;
        /// <summary>
        /// Gets or Sets Center
        /// </summary>
        [Preserve(AllMembers = true)]
        [WovenProperty]
        [DataMember(Name="center", EmitDefaultValue=false)]
        public GPSLocation Center
        {
            get
            {
                // The string passed to the realm accessors must match the property name, here and
                // in every other woven property.
                if (this.IsManaged) return this.GetObjectValue<GPSLocation>("Center");
                else return this.center;
            }

            set
            {
                // PropertyChanged is raised by hand only on the unmanaged path; managed writes go
                // straight to realm storage.
                if (!this.IsManaged) { this.center = value; this.RaisePropertyChanged("Center"); }
                else this.SetObjectValue("Center", value);
            }
        }
                
        /// <summary>
        /// Gets or Sets ChildGeoAreas
        /// </summary>
        [IgnoredAttribute]
        [DataMember(Name="childGeoAreas", EmitDefaultValue=false)]
        internal List<ClientGeoArea> ChildGeoAreas { get; set; }

        [Preserve]
        private IList<ClientGeoArea> childGeoAreasList;
        [Preserve(AllMembers = true)]
        [WovenProperty]
        public IList<ClientGeoArea> ChildGeoAreasList
        {
            get
            {
                if (this.childGeoAreasList == null)
                {
                    // Same lazy, cached choice as BoundaryPointsList: realm-backed list when
                    // managed, otherwise a plain List that CopyToRealm later drains.
                    this.childGeoAreasList = this.IsManaged
                        ? this.GetListValue<ClientGeoArea>("ChildGeoAreasList")
                        : new List<ClientGeoArea>();
                }
                return this.childGeoAreasList;
            }
        }

        [Preserve]
        private string id;
        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        [Preserve(AllMembers = true)]
        [WovenProperty]
        [DataMember(Name="id", EmitDefaultValue=false)]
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
                // Id is the primary key, so managed writes use the unique-string setter instead of
                // SetStringValue.
                if (!this.IsManaged) { this.id = value; this.RaisePropertyChanged("Id"); }
                else this.SetStringValueUnique("Id", value);
            }
        }

        [Preserve]
        private MediaItem logo;
        /// <summary>
        /// Gets or Sets Logo
        /// </summary>
        [Preserve(AllMembers = true)]
        [WovenProperty]
        [DataMember(Name="logo", EmitDefaultValue=false)]
        public MediaItem Logo
        {
            get
            {
                if (this.IsManaged) return this.GetObjectValue<MediaItem>("Logo");
                else return this.logo;
            }

            set
            {
                if (!this.IsManaged) { this.logo = value; this.RaisePropertyChanged("Logo"); }
                else this.SetObjectValue("Logo", value);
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

        /// <summary>
        /// IsRoot is excluded from JSON and is kept only locally, in the backing field or the
        /// realm.
        /// </summary>
        [Preserve]
        private bool isRoot;
        [Newtonsoft.Json.JsonIgnoreAttribute]
        [Preserve(AllMembers = true)]
        [WovenProperty]
        public bool IsRoot
        {
            get
            {
                if (this.IsManaged) return this.GetBooleanValue("IsRoot");
                else return this.isRoot;
            }
            set
            {
                if (!this.IsManaged) { this.isRoot = value; this.RaisePropertyChanged("IsRoot"); }
                else this.SetBooleanValue("IsRoot", value);
            }
        }

        /// <summary>
        /// DistanceToHome is local-only like IsRoot; nothing in this class computes it.
        /// </summary>
        [Preserve]
        private double distanceToHome;
        [Newtonsoft.Json.JsonIgnoreAttribute]
        [Preserve(AllMembers = true)]
        [WovenProperty]
        public double DistanceToHome
        {
            get
            {
                if (this.IsManaged) return this.GetDoubleValue("DistanceToHome");
                else return this.distanceToHome;
            }
            set
            {
                if (!this.IsManaged) { this.distanceToHome = value; this.RaisePropertyChanged("DistanceToHome"); }
                else this.SetDoubleValue("DistanceToHome", value);
            }
        }

        /// <summary>
        /// Registered through the Woven attribute on the class; it creates instances, copies
        /// unmanaged state into the realm and supplies the primary key.
        /// </summary>
        private class RealmHelper : IRealmObjectHelper
        {
            [Preserve]
            public RealmHelper()
            {
            }

            public RealmObject CreateInstance()
            {
                return new ClientGeoArea();
            }

            [Preserve]
            public void CopyToRealm(RealmObject instance, bool update, bool skipDefaults)
            {
                // Each step reads a private field and writes it through the public property, so
                // values set before the object was managed reach realm-backed storage.
                var obj = (ClientGeoArea)instance;
                // With skipDefaults a list that was never read (cache still null) is skipped;
                // without it the managed list is cleared and refilled. Example: three cached
                // points, skipDefaults false: the field is nulled, the managed list is fetched and
                // cleared, then each point is added to the realm and appended, leaving exactly
                // three.
                if (!skipDefaults || obj.boundaryPointsList != null)
                {
                    var original = obj.boundaryPointsList;
                    // Nulling the cache makes the BoundaryPointsList getter fetch the managed list
                    // instead of returning the old plain List.
                    obj.boundaryPointsList = null;
                    if (!skipDefaults)
                    {
                        obj.BoundaryPointsList.Clear();
                    }
                    if (original != null)
                    {
                        for (int i = 0; i < original.Count; i++)
                        {
                            // Each element is added to the realm, honouring the update flag,
                            // before it is linked into the list.
                            obj.Realm.Add(original[i], update);
                            obj.BoundaryPointsList.Add(original[i]);
                        }
                    }
                }
                // A non-null Center is added to the realm first; the property is then assigned
                // even when null, regardless of skipDefaults.
                if (obj.center != null)
                {
                    obj.Realm.Add(obj.center, update);
                }
                obj.Center = obj.center;
                if (!skipDefaults || obj.childGeoAreasList != null)
                {
                    // Same drain-and-refill as the boundary points; each child area is added to
                    // the realm with the same update flag before being linked.
                    var original = obj.childGeoAreasList;
                    obj.childGeoAreasList = null;
                    if (!skipDefaults)
                    {
                        obj.ChildGeoAreasList.Clear();
                    }
                    if (original != null)
                    {
                        for (int i = 0; i < original.Count; i++)
                        {
                            obj.Realm.Add(original[i], update);
                            obj.ChildGeoAreasList.Add(original[i]);
                        }
                    }
                }
                if (obj.logo != null)
                {
                    obj.Realm.Add(obj.logo, update);
                }
                obj.Logo = obj.logo;
                // With skipDefaults, scalars still at their default (null, false, 0.0) are not
                // written. Example: DistanceToHome 0.0 is skipped, so the realm keeps its existing
                // value. Id is not written here; it comes from TryGetPrimaryKeyValue.
                if (!skipDefaults || obj.name != null)
                {
                    obj.Name = obj.name;
                }
                if (!skipDefaults || obj.isRoot != false)
                {
                    obj.IsRoot = obj.isRoot;
                }
                if (!skipDefaults || obj.distanceToHome != 0.0)
                {
                    obj.DistanceToHome = obj.distanceToHome;
                }
                if (!skipDefaults || obj.geoAreaType != null)
                {
                    obj.GeoAreaType = obj.geoAreaType;
                }
            }

            [Preserve]
            public bool TryGetPrimaryKeyValue(RealmObject instance, out object value)
            {
                var obj = (ClientGeoArea)instance;
                // Returns true with whatever Id holds, null included.
                value = obj.Id;
                return true;
            }
        }
        
        
        [Newtonsoft.Json.JsonIgnoreAttribute]
        [IgnoredAttribute]
        public bool IsLeaf
        {
            get
            {
                // Uses ChildGeoAreasList, not the JSON ChildGeoAreas, so a freshly deserialized
                // area reports itself as a leaf until PrepareForRealm has copied its children.
                return this.ChildGeoAreasList == null || this.ChildGeoAreasList.Count == 0;
            }
        }

        [Newtonsoft.Json.JsonIgnoreAttribute]
        [IgnoredAttribute]
        public bool IsSelected
        {
            get
            {
                // A null SelectedGeoAreaIds list makes the comparison null == true, so the area
                // counts as unselected; the value is worked out on every read and stored nowhere.
                return PlatformComponentsSettings.SelectedGeoAreaIds?.Contains(this.Id) == true;
            }
        }

        /// <summary>
        /// Must run before the area is added to a realm, so the JSON lists reach the
        /// realm-compatible lists. It recurses through children, passing homeGeoArea on unchanged,
        /// and returns this for chaining. The lists are never cleared, so a second call appends the
        /// same items again.
        /// </summary>
        public ClientGeoArea PrepareForRealm(Lazy<ClientGeoArea> homeGeoArea)
        {
            this.BoundaryPoints?.ForEach(p => this.BoundaryPointsList?.Add(p));
            this.ChildGeoAreas?.ForEach(ga => this.ChildGeoAreasList?.Add(ga.PrepareForRealm(homeGeoArea)));
            this.Logo?.populateRealmCompatibleListsAndEnums();

            return this;
        }
        
        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Prints the JSON-bound lists, whose List ToString gives the type name rather than the
            // items; realm-only properties are left out.
            var sb = new StringBuilder();
            sb.Append("class ClientGeoArea {\n");
            sb.Append("  BoundaryPoints: ").Append(BoundaryPoints).Append("\n");
            sb.Append("  Center: ").Append(Center).Append("\n");
            sb.Append("  ChildGeoAreas: ").Append(ChildGeoAreas).Append("\n");
            sb.Append("  Id: ").Append(Id).Append("\n");
            sb.Append("  Logo: ").Append(Logo).Append("\n");
            sb.Append("  Name: ").Append(Name).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // IsRoot, DistanceToHome, IsLeaf and IsSelected are marked JsonIgnore, so they never
            // appear in the output.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as ClientGeoArea);
        }

        /// <summary>
        /// Returns true if ClientGeoArea instances are equal
        /// </summary>
        /// <param name="input">Instance of ClientGeoArea to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientGeoArea input)
        {
            if (input == null)
                return false;

            // Compares only the JSON-bound lists and the Center, Id, Logo and Name properties;
            // GeoAreaType, IsRoot, DistanceToHome and the realm lists are not part of equality.
            // Center and Logo equality is left to their own Equals.
            return 
                (
                    this.BoundaryPoints == input.BoundaryPoints ||
                    this.BoundaryPoints != null && input.BoundaryPoints != null &&
                    this.BoundaryPoints.SequenceEqual(input.BoundaryPoints)
                ) && 
                (
                    this.Center == input.Center ||
                    (this.Center != null &&
                    this.Center.Equals(input.Center))
                ) && 
                (
                    this.ChildGeoAreas == input.ChildGeoAreas ||
                    this.ChildGeoAreas != null && input.ChildGeoAreas != null &&
                    this.ChildGeoAreas.SequenceEqual(input.ChildGeoAreas)
                ) && 
                (
                    this.Id == input.Id ||
                    (this.Id != null &&
                    this.Id.Equals(input.Id))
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
                // Hashes the same members Equals compares, skipping nulls, so equal objects get
                // equal codes. Example: with only Id set, the result is 41 * 59 +
                // Id.GetHashCode(), that is 2419 plus the Id's hash.
                int hashCode = 41;
                if (this.BoundaryPoints != null)
                    hashCode = hashCode * 59 + Enumerables.SequenceHashCode(this.BoundaryPoints);
                if (this.Center != null)
                    hashCode = hashCode * 59 + this.Center.GetHashCode();
                if (this.ChildGeoAreas != null)
                    hashCode = hashCode * 59 + Enumerables.SequenceHashCode(this.ChildGeoAreas);
                if (this.Id != null)
                    hashCode = hashCode * 59 + this.Id.GetHashCode();
                if (this.Logo != null)
                    hashCode = hashCode * 59 + this.Logo.GetHashCode();
                if (this.Name != null)
                    hashCode = hashCode * 59 + this.Name.GetHashCode();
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
            // No validation rules; always yields an empty sequence.
            yield break;
        }

#region Additional
        /// <summary>
        /// Backing field for GeoAreaType while unmanaged; the type is stored as a string, not as
        /// the enum.
        /// </summary>
        [Preserve]
        private string geoAreaType;
        /// <summary>
        /// Corresponds to ClientGeoArea.GeoAreaTypeEnum.
        /// </summary>
        /// <value>Corresponds to ClientGeoArea.GeoAreaTypeEnum.</value>
        [DataMember(Name="geoAreaType", EmitDefaultValue=false)]
        [Preserve(AllMembers = true)]
        [WovenProperty]
        public string GeoAreaType
        {
            get
            {
                if (this.IsManaged) return this.GetStringValue("GeoAreaType");
                else return this.geoAreaType;
            }

            set
            {
                if (!this.IsManaged) { this.geoAreaType = value; this.RaisePropertyChanged("GeoAreaType"); }
                else this.SetStringValue("GeoAreaType", value);
            }
        }
        
        [IgnoredAttribute]
        public GeoAreaTypeEnum? GeoAreaTypeEnumValue
        {
            // A null stored string gives null; any other string is parsed through ToNullableEnum.
            get { var type = this.GeoAreaType; return type == null ? null : type.ToNullableEnum<GeoAreaTypeEnum>(); }
            // Stores the enum member's name, e.g. CITY_DISTRICT becomes "CITY_DISTRICT"; assigning
            // null clears the stored type.
            set { this.GeoAreaType = value?.ToString(); }
        }

        /// <summary>
        /// Values are stored and serialized by member name, not by number, so renaming a member
        /// changes the strings it is matched against.
        /// </summary>
        public enum GeoAreaTypeEnum
        {
            NATION = 0,
            FEDERAL_STATE = 1,
            COUNTY = 2,
            ASSOCIATION_OF_MUNICIPALITIES = 3,
            MUNICIPALITY = 4,
            CITY = 5,
            CITY_DISTRICT = 6,
            UNKNOWN = 7
        }
#endregion
    }

}
