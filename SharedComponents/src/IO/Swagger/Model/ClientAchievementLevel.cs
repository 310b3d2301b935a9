/*
 * Defines a record for one level of an achievement that can be stored in Realm and serialized to
 * JSON. Once the instance is managed, each property reads and writes the Realm object's storage;
 * before that it uses a private backing field and raises PropertyChanged. The nested RealmHelper
 * creates instances. When an instance is added to a realm, RealmHelper copies the backing fields
 * into storage and reports Id as the primary key. ToString, ToJson, Equals and GetHashCode all
 * read through the properties, so they see stored values once the object is managed.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Realms;

namespace IO.Swagger.Model {
    /// <summary>
    /// Information about a single level of an achievement.
    /// </summary>
    [DataContract]
    [Preserve(AllMembers = true)]
    [global::Realms.Woven(typeof(RealmHelper))]
    public class ClientAchievementLevel : RealmObject, IEquatable<ClientAchievementLevel>, IValidatableObject {
        /// <summary>
        /// These fields hold values only while the object is unmanaged. Once IsManaged is true the
        /// getters ignore them, and CopyToRealm reads them to fill the realm's storage.
        /// </summary>
        private bool? achieved;
        private long? achievedTimestamp;
        private string descriptionText;
        private MediaItem icon;
        private string id;
        private string name;
        private string challengeDescriptionText;
        private int? orderValue;

        /// <summary>
        /// Assigns through the property setters. On a fresh, unmanaged instance each value lands in
        /// its backing field and raises PropertyChanged. ChallengeDescriptionText has no parameter
        /// and stays null until set.
        /// </summary>
        public ClientAchievementLevel(bool? Achieved = default(bool?), long? AchievedTimestamp = default(long?), string DescriptionText = default(string), MediaItem Icon = default(MediaItem), string Id = default(string), string Name = default(string), int? OrderValue = default(int?)) {
            this.Achieved = Achieved;
            this.AchievedTimestamp = AchievedTimestamp;
            this.DescriptionText = DescriptionText;
            this.Icon = Icon;
            this.Id = Id;
            this.Name = Name;
            this.OrderValue = OrderValue;
        }

        /// <summary>
        /// Parameterless constructor that RealmHelper.CreateInstance uses; [Preserve] keeps the
        /// linker from removing it.
        /// </summary>
        [Preserve]
        public ClientAchievementLevel() {
        }
        /// <summary>
        /// Indicates whether this level is unlocked by the current user.
        /// </summary>
        /// <value>Indicates whether this level is unlocked by the current user.</value>
        [DataMember(Name="achieved", EmitDefaultValue=false)]
        [Preserve]
        [global::Realms.WovenProperty]
        public bool? Achieved {
            get { 
                // A managed instance reads the nullable boolean column named Achieved. An
                // unmanaged one returns the field, so null means no value was given.
                if (IsManaged) {
                    return GetNullableBooleanValue("Achieved");
                }
                return achieved;
            }
            set { 
                // Managed writes go straight to the realm and need an open write transaction. Only
                // the unmanaged branch raises PropertyChanged here.
                if (IsManaged) {
                    SetNullableBooleanValue("Achieved", value);
                }
                else {
                    this .achieved = value;
                    RaisePropertyChanged("Achieved");
                }
             }
        }

        /// <summary>
        /// If the level is unlocked, this is the timestamp in milliseconds since epoch at which it was unlocked.
        /// </summary>
        /// <value>If the level is unlocked, this is the timestamp in milliseconds since epoch at which it was unlocked.</value>
        [DataMember(Name="achievedTimestamp", EmitDefaultValue=false)]
        [Preserve]
        [global::Realms.WovenProperty]
        public long? AchievedTimestamp {
            get { 
                if (IsManaged) {
                    // Realm stores this column as RealmInteger<long>. The cast back to long? keeps
                    // null as null and unwraps a stored value, so 1500000000000 round-trips
                    // unchanged.
                    return (long?)GetNullableRealmIntegerValue<long>("AchievedTimestamp");
                }
                return achievedTimestamp;
            }
            set { 
                if (IsManaged) {
                    // Converts long? to RealmInteger<long>? by hand: null stays null, and
                    // otherwise value.Value is wrapped by the implicit conversion.
                    SetNullableRealmIntegerValue("AchievedTimestamp", value == null ? (RealmInteger<long>?)null : value.Value);
                }
                else {
                    this .achievedTimestamp = value;
                    RaisePropertyChanged("AchievedTimestamp");
                }
             }
        }

        /// <summary>
        /// Gets or Sets DescriptionText
        /// </summary>
        [DataMember(Name="descriptionText", EmitDefaultValue=false)]
        [Preserve]
        [global::Realms.WovenProperty]
        public string DescriptionText {
            get { 
                if (IsManaged) {
                    return GetStringValue("DescriptionText");
                }
                return descriptionText;
            }
            set { 
                if (IsManaged) {
                    SetStringValue("DescriptionText", value);
                }
                else {
                    this .descriptionText = value;
                    RaisePropertyChanged("DescriptionText");
                }
             }
        }

        /// <summary>
        /// Gets or Sets Icon
        /// </summary>
        [DataMember(Name="icon", EmitDefaultValue=false)]
        [Preserve]
        [global::Realms.WovenProperty]
        public MediaItem Icon {
            get { 
                if (IsManaged) {
                    // A managed read returns the linked MediaItem from the realm, or null when no
                    // link is stored.
                    return GetObjectValue<MediaItem>("Icon");
                }
                return icon;
            }
            set { 
                if (IsManaged) {
                    SetObjectValue("Icon", value);
                }
                else {
                    this .icon = value;
                    RaisePropertyChanged("Icon");
                }
             }
        }

        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        [PrimaryKey]
        [DataMember(Name="id", EmitDefaultValue=false)]
        [Preserve]
        [global::Realms.WovenProperty]
        public string Id {
            get { 
                if (IsManaged) {
                    return GetStringValue("Id");
                }
                return id;
            }
            set { 
                if (IsManaged) {
                    // [PrimaryKey] makes Id the object's key in the realm, and managed writes use
                    // SetStringValueUnique, the primary-key variant of the string setter.
                    SetStringValueUnique("Id", value);
                }
                else {
                    this .id = value;
                    RaisePropertyChanged("Id");
                }
             }
        }

        /// <summary>
        /// The name of the level.
        /// </summary>
        /// <value>The name of the level.</value>
        [DataMember(Name="name", EmitDefaultValue=false)]
        [Preserve]
        [global::Realms.WovenProperty]
        public string Name {
            get { 
                if (IsManaged) {
                    return GetStringValue("Name");
                }
                return name;
            }
            set { 
                if (IsManaged) {
                    SetStringValue("Name", value);
                }
                else {
                    this .name = value;
                    RaisePropertyChanged("Name");
                }
             }
        }

        /// <summary>
        /// Gets or Sets ChallengeDescriptionText
        /// </summary>
        [DataMember(Name="challengeDescriptionText", EmitDefaultValue=false)]
        [Preserve]
        [global::Realms.WovenProperty]
        public string ChallengeDescriptionText {
            get { 
                if (IsManaged) {
                    // Works like Name but is not set by the parameterized constructor.
                    return GetStringValue("ChallengeDescriptionText");
                }
                return challengeDescriptionText;
            }
            set { 
                if (IsManaged) {
                    SetStringValue("ChallengeDescriptionText", value);
                }
                else {
                    this .challengeDescriptionText = value;
                    RaisePropertyChanged("ChallengeDescriptionText");
                }
             }
        }

        /// <summary>
        /// Gets or Sets OrderValue
        /// </summary>
        [DataMember(Name="orderValue", EmitDefaultValue=false)]
        [Preserve]
        [global::Realms.WovenProperty]
        public int? OrderValue {
            get { 
                if (IsManaged) {
                    // Uses the same nullable RealmInteger unwrapping as AchievedTimestamp, with
                    // int in place of long.
                    return (int?)GetNullableRealmIntegerValue<int>("OrderValue");
                }
                return orderValue;
            }
            set { 
                if (IsManaged) {
                    // Null stays null; otherwise the int is wrapped into RealmInteger<int> before
                    // storage.
                    SetNullableRealmIntegerValue("OrderValue", value == null ? (RealmInteger<int>?)null : value.Value);
                }
                else {
                    this .orderValue = value;
                    RaisePropertyChanged("OrderValue");
                }
             }
        }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()  {
            // Builds one line per listed property. A null value appends nothing, so a missing
            // Achieved prints as "  Achieved: " followed by the newline. Icon is rendered by its
            // own ToString.
            var sb = new StringBuilder();
            sb.Append("class ClientAchievementLevel {\n");
            sb.Append("  Achieved: ").Append(Achieved).Append("\n");
            sb.Append("  AchievedTimestamp: ").Append(AchievedTimestamp).Append("\n");
            sb.Append("  DescriptionText: ").Append(DescriptionText).Append("\n");
            sb.Append("  Icon: ").Append(Icon).Append("\n");
            sb.Append("  Id: ").Append(Id).Append("\n");
            sb.Append("  Name: ").Append(Name).Append("\n");
            sb.Append("  OrderValue: ").Append(OrderValue).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson() {
            // Because the class is marked [DataContract], Newtonsoft writes only the [DataMember]
            // properties, under their camelCase names. EmitDefaultValue=false drops those that are
            // null, and the output is indented.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj) {
            // The as-cast turns null or any object of another type into null, which the typed
            // overload answers with false.
            return this.Equals(obj as ClientAchievementLevel);
        }

        /// <summary>
        /// Returns true if ClientAchievementLevel instances are equal
        /// </summary>
        /// <param name="other">Instance of ClientAchievementLevel to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientAchievementLevel other) {
            // A null argument counts as unequal, so this overload never dereferences it.
            if (other == null)
                return false;

            // Each clause holds when both sides are equal by ==, which also covers both being
            // null, or when this side is non-null and Equals the other. Strings compare by value;
            // Icon compares by reference or by MediaItem.Equals. For example, two instances with
            // Id "a" and every other compared property null are equal.
            return 
                (
                    this .Achieved == other.Achieved ||
                    this.Achieved != null &&
                    this.Achieved.Equals(other.Achieved)
                ) && 
                (
                    this .AchievedTimestamp == other.AchievedTimestamp ||
                    this.AchievedTimestamp != null &&
                    this.AchievedTimestamp.Equals(other.AchievedTimestamp)
                ) && 
                (
                    this .DescriptionText == other.DescriptionText ||
                    this.DescriptionText != null &&
                    this.DescriptionText.Equals(other.DescriptionText)
                ) && 
                (
                    this .Icon == other.Icon ||
                    this.Icon != null &&
                    this.Icon.Equals(other.Icon)
                ) && 
                (
                    this .Id == other.Id ||
                    this.Id != null &&
                    this.Id.Equals(other.Id)
                ) && 
                (
                    this .Name == other.Name ||
                    this.Name != null &&
                    this.Name.Equals(other.Name)
                ) && 
                (
                    this .OrderValue == other.OrderValue ||
                    this.OrderValue != null &&
                    this.OrderValue.Equals(other.OrderValue)
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode() {
            unchecked // Overflow is fine, just wrap
            {
                // Starts at 41 and folds in each non-null property as hash * 59 plus its hash,
                // wrapping on overflow. For example, with only Achieved set to true the result is
                // 41 * 59 + 1 = 2420. Null properties are skipped, not mixed in.
                int hash = 41;
                if (this.Achieved != null)
                    hash = hash * 59 + this.Achieved.GetHashCode();
                    if (this.AchievedTimestamp != null)
                    hash = hash * 59 + this.AchievedTimestamp.GetHashCode();
                    if (this.DescriptionText != null)
                    hash = hash * 59 + this.DescriptionText.GetHashCode();
                    if (this.Icon != null)
                    hash = hash * 59 + this.Icon.GetHashCode();
                    if (this.Id != null)
                    hash = hash * 59 + this.Id.GetHashCode();
                    if (this.Name != null)
                    hash = hash * 59 + this.Name.GetHashCode();
                    if (this.OrderValue != null)
                    hash = hash * 59 + this.OrderValue.GetHashCode();
                return hash;
            }
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        public IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> Validate(ValidationContext validationContext) {
            yield break;
        }

        /// <summary>
        /// Helper the Woven attribute points Realm at for creating instances, copying unmanaged
        /// values into storage and reading the primary key.
        /// </summary>
        private class RealmHelper : global::Realms.Weaving.IRealmObjectHelper {
            [global::Realms.Preserve]
            public RealmHelper() {
            }

            /// <summary>
            /// Returns a new, empty instance through the parameterless constructor.
            /// </summary>
            public Realms.RealmObject CreateInstance() => new ClientAchievementLevel();

            [global::Realms.Preserve]
            public void CopyToRealm(Realms.RealmObject instance, bool update, bool skipDefaults) {
                // Runs while the instance is being added, when IsManaged is already true. Each
                // property assignment below therefore copies its backing field into the realm.
                var typedInstance = (ClientAchievementLevel)instance;
                // Achieved, AchievedTimestamp and OrderValue are written regardless of
                // skipDefaults, including when they are null.
                typedInstance.Achieved = typedInstance.achieved;
                typedInstance.AchievedTimestamp = typedInstance.achievedTimestamp;
                // With skipDefaults, a null string is not written, which leaves the stored value
                // as it is. Without skipDefaults, null is written over it.
                if (!skipDefaults || typedInstance.descriptionText != null) {
                    typedInstance.DescriptionText = typedInstance.descriptionText;
                }

                if (typedInstance.icon != null) {
                    // The icon is added first, with the same update flag, so the link assigned
                    // next refers to a managed MediaItem.
                    typedInstance.Realm.Add(typedInstance.icon, update: update);
                }

                // Assigned even when null, which clears any stored link whatever skipDefaults is.
                typedInstance.Icon = typedInstance.icon;
                if (!skipDefaults || typedInstance.name != null) {
                    typedInstance.Name = typedInstance.name;
                }

                if (!skipDefaults || typedInstance.challengeDescriptionText != null) {
                    typedInstance.ChallengeDescriptionText = typedInstance.challengeDescriptionText;
                }

                typedInstance.OrderValue = typedInstance.orderValue;
            }

            [global::Realms.Preserve]
            public bool TryGetPrimaryKeyValue(Realms.RealmObject instance, out object value) {
                // CopyToRealm never assigns Id; the key value comes from here. This method returns
                // true every time, even when Id is null.
                var typedInstance = (ClientAchievementLevel)instance;
                value = typedInstance.Id;
                return true;
            }
        }
    }
}
