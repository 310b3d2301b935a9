/*
 * Defines an achievement record that is both stored in a Realm database and serialized to and from
 * JSON through its DataMember names. Levels live in two places: AchievementLevels is the
 * JSON-facing list that Realm ignores, and AchievementLevelsList is the stored one.
 * populateRealmCompatibleListsAndEnums copies the JSON list into the stored list and must run
 * before the object is added to Realm; repopulateAchievementLevelsFromRealmList copies stored
 * levels back into AchievementLevels. Each stored property reads and writes its private backing
 * field while the object is unmanaged, and Realm once it is managed. RealmHelper's CopyToRealm
 * moves those backing-field values into Realm at the moment the object becomes managed, adding
 * linked levels and the icon first.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Realms;
using Realms.Weaving;
using System.ComponentModel.DataAnnotations;
using de.bravavex.vellania.dd.BaseComponents;

namespace IO.Swagger.Model
{ 
    /// <summary>
    /// Client-expected information about a particular achievement.
    /// </summary>
    [Preserve (AllMembers = true)]
    [DataContract]
    [Woven(typeof(ClientAchievement.RealmHelper))]
    public class ClientAchievement : RealmObject, IEquatable<ClientAchievement>, IValidatableObject
    { 
        /// <summary>
        /// Cache for the stored list, filled on the first read of AchievementLevelsList.
        /// CopyToRealm sets it back to null so that the next read fetches the Realm-backed list.
        /// </summary>
        private IList<ClientAchievementLevel> _AchievementLevelsList = null;

        private string _AppId;

        private string _Category;

        private string _DescriptionText;

        private MediaItem _Icon;

        private string _Id;

        private string _Name;

        /// <summary>
        /// Information about the achievement's progress levels.
        /// </summary>
        /// <value>Information about the achievement's progress levels.</value>
        [Ignored]
        [DataMember(Name="achievementLevels", EmitDefaultValue=false)]
        public List<ClientAchievementLevel> AchievementLevels { get; set; }

        /// <summary>
        /// Has no setter, so callers change the stored levels only through the list's own methods,
        /// such as Add and Clear. The first read picks the list once: a managed object gets its
        /// Realm list, and an unmanaged one gets a new empty List that CopyToRealm later takes
        /// over.
        /// </summary>
        [Preserve]
        [WovenProperty]
        public IList<ClientAchievementLevel> AchievementLevelsList {
            get {
                if (_AchievementLevelsList == null)
                {
                    if (IsManaged)
                        _AchievementLevelsList = GetListValue<ClientAchievementLevel>("AchievementLevelsList");
                    else
                        _AchievementLevelsList = new List<ClientAchievementLevel>();
                }
                return _AchievementLevelsList;
            }
        }

        /// <summary>
        /// Appends without clearing first. If AchievementLevels is [a, b], one call gives [a, b]
        /// and a second call gives [a, b, a, b]. A null AchievementLevels leaves the stored list
        /// unchanged.
        /// </summary>
        public void populateAchievementLevelsList()
        { 
            if (AchievementLevels != null) {
                foreach (ClientAchievementLevel AchievementLevels_item in AchievementLevels) {
                    AchievementLevelsList.Add(AchievementLevels_item);
                }
            }
        }

        /// <summary>
        /// Works in the reverse direction from populateAchievementLevelsList. It builds a new List
        /// from the stored levels and assigns it to AchievementLevels. ToJson, Equals and
        /// GetHashCode read only AchievementLevels, so this is how stored levels reach them.
        /// </summary>
        private void repopulateAchievementLevelsFromRealmList()
        {
            var _AchievementLevelsList_List_Value_clone = new List<ClientAchievementLevel>();
            if (AchievementLevelsList != null) {
                foreach (ClientAchievementLevel AchievementLevelsList_list_item in AchievementLevelsList) {
                    _AchievementLevelsList_List_Value_clone.Add((ClientAchievementLevel) AchievementLevelsList_list_item);
                }                
            }
            // Replaces AchievementLevels instead of appending, so a repeated call does not
            // duplicate entries.
            this.AchievementLevels = _AchievementLevelsList_List_Value_clone;
        }    
        /// <summary>
        /// The application&#39;s unique identifier.
        /// </summary>
        /// <value>The application&#39;s unique identifier.</value>
        [DataMember(Name="appId", EmitDefaultValue=false)]
        [Preserve]
        [WovenProperty]
        public string AppId {
            get
            {
                // Reads from Realm by property name, so the string must match the property name
                // exactly. The same pattern holds for every stored property below.
                if (IsManaged) return GetStringValue("AppId");
                return _AppId; }
            set
            {
                // Only the unmanaged branch raises PropertyChanged here. A managed write goes
                // straight to Realm through SetStringValue.
                if (IsManaged) {
                    SetStringValue("AppId", value);
                }
                else {
                    _AppId = value;
                    RaisePropertyChanged("AppId");
                }
            }
        }

        /// <summary>
        /// The achievements category.
        /// </summary>
        /// <value>The achievements category.</value>
        [DataMember(Name="category", EmitDefaultValue=false)]
        [Preserve]
        [WovenProperty]
        public string Category {
            get
            {
                if (IsManaged) return GetStringValue("Category");
                return _Category; }
            set
            {
                if (IsManaged) {
                    SetStringValue("Category", value);
                }
                else {
                    _Category = value;
                    RaisePropertyChanged("Category");
                }
            }
        }

        /// <summary>
        /// Brief description of the achievement.
        /// </summary>
        /// <value>Brief description of the achievement.</value>
        [DataMember(Name="descriptionText", EmitDefaultValue=false)]
        [Preserve]
        [WovenProperty]
        public string DescriptionText {
            get
            {
                if (IsManaged) return GetStringValue("DescriptionText");
                return _DescriptionText; }
            set
            {
                if (IsManaged) {
                    SetStringValue("DescriptionText", value);
                }
                else {
                    _DescriptionText = value;
                    RaisePropertyChanged("DescriptionText");
                }
            }
        }

        /// <summary>
        /// Gets or Sets Icon
        /// </summary>
        [DataMember(Name="icon", EmitDefaultValue=false)]
        [Preserve]
        [WovenProperty]
        public MediaItem Icon {
            get
            {
                // Once managed, this returns the linked Realm object, not the instance held in
                // _Icon.
                if (IsManaged) return GetObjectValue<MediaItem>("Icon");
                return _Icon; }
            set
            {
                if (IsManaged) {
                    SetObjectValue("Icon", value);
                }
                else {
                    _Icon = value;
                    RaisePropertyChanged("Icon");
                }
            }
        }

        /// <summary>
        /// Application-defined ID for the achievement.
        /// </summary>
        /// <value>Application-defined ID for the achievement.</value>
        [PrimaryKey]
        [DataMember(Name="id", EmitDefaultValue=false)]
        [Preserve]
        [WovenProperty]
        public string Id {
            get
            {
                if (IsManaged) return GetStringValue("Id");
                return _Id; }
            set
            {
                if (IsManaged) {
                    // Id is the primary key, so its setter uses the unique variant of the string
                    // setter instead of SetStringValue.
                    SetStringValueUnique("Id", value);
                }
                else {
                    _Id = value;
                    RaisePropertyChanged("Id");
                }
            }
        }

        /// <summary>
        /// The achievement&#39;s friendly name.
        /// </summary>
        /// <value>The achievement&#39;s friendly name.</value>
        [DataMember(Name="name", EmitDefaultValue=false)]
        [Preserve]
        [WovenProperty]
        public string Name {
            get
            {
                if (IsManaged) return GetStringValue("Name");
                return _Name; }
            set
            {
                if (IsManaged) {
                    SetStringValue("Name", value);
                }
                else {
                    _Name = value;
                    RaisePropertyChanged("Name");
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientAchievement" /> class.
        /// </summary>
        /// <param name="AchievementLevels">Information about the achievement&#39;s progress levels..</param>
        /// <param name="AppId">The application&#39;s unique identifier.</param>
        /// <param name="Category">The achievements category.</param>
        /// <param name="DescriptionText">Brief description of the achievement.</param>
        /// <param name="Icon">Icon</param>
        /// <param name="Id">Application-defined ID for the achievement.</param>
        /// <param name="Name">The achievement&#39;s friendly name.</param>
        public ClientAchievement(List<ClientAchievementLevel> AchievementLevels = default(List<ClientAchievementLevel>), string AppId = default(string), string Category = default(string), string DescriptionText = default(string), MediaItem Icon = default(MediaItem), string Id = default(string), string Name = default(string))
        {
            // Runs on an unmanaged instance, so each assignment lands in a backing field and
            // raises PropertyChanged. Levels go only to the JSON list here; the stored list stays
            // empty until populateRealmCompatibleListsAndEnums copies them over.
            this.AchievementLevels = AchievementLevels;
            this.AppId = AppId;
            this.Category = Category;
            this.DescriptionText = DescriptionText;
            this.Icon = Icon;
            this.Id = Id;
            this.Name = Name;
        }
        
        /// <summary>
        /// Public default constructor for Realm.
        /// </summary>
        [Preserve]
        public ClientAchievement()
        {
        }

        /// <summary>
        /// Call before adding to Realm so that levels from JSON reach the stored list, and the
        /// achievement's icon and its levels' icons are prepared. Because the populate step
        /// appends, a second call duplicates the levels.
        /// </summary>
        public void populateRealmCompatibleListsAndEnums() {
            // Must come before the loop below, which walks the stored list. Without this step,
            // levels that arrived through JSON would be skipped.
            populateAchievementLevelsList();
            // The null-conditional call skips the icon when it is absent. The same applies to each
            // level's icon in the loop.
            this.Icon?.populateRealmCompatibleListsAndEnums();
            foreach (ClientAchievementLevel level in this.AchievementLevelsList) {
                level.Icon?.populateRealmCompatibleListsAndEnums();
            }
        }
        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class ClientAchievement {\n");
            // Passes the list object itself to Append, which prints what List.ToString returns,
            // the type name, not the individual levels.
            sb.Append("  AchievementLevels: ").Append(AchievementLevels).Append("\n");
            sb.Append("  AppId: ").Append(AppId).Append("\n");
            sb.Append("  Category: ").Append(Category).Append("\n");
            sb.Append("  DescriptionText: ").Append(DescriptionText).Append("\n");
            sb.Append("  Icon: ").Append(Icon).Append("\n");
            sb.Append("  Id: ").Append(Id).Append("\n");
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
            // The class is a DataContract, so Newtonsoft emits only DataMember properties.
            // AchievementLevelsList carries no DataMember, so it is left out and levels appear
            // only if AchievementLevels is set.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as ClientAchievement);
        }

        /// <summary>
        /// Returns true if ClientAchievement instances are equal
        /// </summary>
        /// <param name="other">Instance of ClientAchievement to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientAchievement other)
        {
            if (other == null)
                return false;

            // Levels are compared through AchievementLevels, element by element with
            // SequenceEqual, and AchievementLevelsList is not compared at all. Two objects whose
            // AchievementLevels are both null match on that term even if their stored levels
            // differ. Every other field matches when both values are null or Equals holds.
            return 
                (
                    AchievementLevels == other.AchievementLevels ||
                    AchievementLevels != null &&
                    other.AchievementLevels != null &&
                    AchievementLevels.SequenceEqual(other.AchievementLevels)
                ) && 
                (
                    AppId == other.AppId ||
                    AppId != null &&
                    AppId.Equals(other.AppId)
                ) && 
                (
                    Category == other.Category ||
                    Category != null &&
                    Category.Equals(other.Category)
                ) && 
                (
                    DescriptionText == other.DescriptionText ||
                    DescriptionText != null &&
                    DescriptionText.Equals(other.DescriptionText)
                ) && 
                (
                    Icon == other.Icon ||
                    Icon != null &&
                    Icon.Equals(other.Icon)
                ) && 
                (
                    Id == other.Id ||
                    Id != null &&
                    Id.Equals(other.Id)
                ) && 
                (
                    Name == other.Name ||
                    Name != null &&
                    Name.Equals(other.Name)
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // Starts at 41 and, for each non-null field, multiplies by 59 and adds that field's
            // hash; null fields are skipped. With only Id set to a hash h, the result is 41 * 59 +
            // h = 2419 + h.
            unchecked // Overflow is fine, just wrap
            {
                int hashCode = 41;
                    if (AchievementLevels != null)
                    hashCode = hashCode * 59 + Enumerables.SequenceHashCode(AchievementLevels);
                    if (AppId != null)
                    hashCode = hashCode * 59 + AppId.GetHashCode();
                    if (Category != null)
                    hashCode = hashCode * 59 + Category.GetHashCode();
                    if (DescriptionText != null)
                    hashCode = hashCode * 59 + DescriptionText.GetHashCode();
                    if (Icon != null)
                    hashCode = hashCode * 59 + Icon.GetHashCode();
                    if (Id != null)
                    hashCode = hashCode * 59 + Id.GetHashCode();
                    if (Name != null)
                    hashCode = hashCode * 59 + Name.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            // Declares no rules, so validation yields no results for any instance.
            yield break;
        }

        /// <summary>
        /// Tied to the class by the Woven attribute. Realm calls it to create instances, to copy an
        /// unmanaged object's values in, and to read the primary key.
        /// </summary>
        private class RealmHelper : IRealmObjectHelper
        {
            [Preserve]
            public RealmHelper()
            {
            }

            public RealmObject CreateInstance()
            {
                return new ClientAchievement();
            }

            [Preserve]
            public void CopyToRealm(RealmObject instance, bool update, bool skipDefaults)
            {
                // By this point the property setters write to Realm, while the backing fields
                // still hold the values set when the object was unmanaged. Each step reads a field
                // and writes it back through its property.
                var typedInstance = (ClientAchievement)instance;
                // When skipDefaults is true, a null field is left out instead of written as null.
                // For the list, this means it is left alone when it was never read or set while
                // unmanaged.
                if (!skipDefaults || typedInstance._AchievementLevelsList != null)
                {
                    var propertyValue0 = typedInstance._AchievementLevelsList;
                    // Clearing the cache forces the AchievementLevelsList getter to fetch the
                    // Realm list instead of returning the plain List captured in propertyValue0.
                    typedInstance._AchievementLevelsList = null;
                    if (!skipDefaults)
                    {
                        // Without skipDefaults, the stored levels are emptied first, so the copied
                        // levels replace them instead of being appended.
                        typedInstance.AchievementLevelsList.Clear();
                    }
                    if (propertyValue0 !=  null)
                    {
                        for (int j = 0; j < propertyValue0.Count; j++) {
                            // Each level is added to Realm, with the same update flag, before it
                            // is linked into the stored list.
                            typedInstance.Realm.Add(propertyValue0[j], update);
                            typedInstance.AchievementLevelsList.Add(propertyValue0[j]);
                        }
                    }
                }
                // The string fields follow one rule: copy the value unless skipDefaults is set and
                // the value is null.
                var propertyValue1 = typedInstance._AppId;
                if (!skipDefaults || propertyValue1 != null)
                {
                    typedInstance.AppId = propertyValue1;
                }
                var propertyValue2 = typedInstance._Category;
                if (!skipDefaults || propertyValue2 != null)
                {
                    typedInstance.Category = propertyValue2;
                }
                var propertyValue3 = typedInstance._DescriptionText;
                if (!skipDefaults || propertyValue3 != null)
                {
                    typedInstance.DescriptionText = propertyValue3;
                }
                var propertyValue4 = typedInstance._Icon;
                // The icon is added to Realm before it is linked, just as the levels are. Unlike
                // the string fields, it is assigned even when it is null and skipDefaults is set.
                if (propertyValue4 != null) {
                    typedInstance.Realm.Add(propertyValue4, update);
                }
                 typedInstance.Icon = propertyValue4;
                var propertyValue5 = typedInstance._Name;
                if (!skipDefaults || propertyValue5 != null)
                {
                    typedInstance.Name = propertyValue5;
                }
            }

            [Preserve]
            public bool TryGetPrimaryKeyValue(RealmObject instance, out object value)
            {
                var managedInstance = (ClientAchievement)instance;
                // Id is the primary key value, and the method returns true for every instance,
                // even when Id is null.
                value = managedInstance.Id;
                return true;
            }
        }
    }
}
