using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text;
using IO.Swagger.Client;
using Newtonsoft.Json;
using Realms;
using Realms.Weaving;

namespace IO.Swagger.Model
{
    /// <summary>
    /// ClientTemporaryMediaItem
    /// </summary>
    [DataContract]
    [Preserve(AllMembers = true)]
    [Woven(typeof(ClientTemporaryMediaItem.RealmHelper))]
    public class ClientTemporaryMediaItem : RealmObject, IEquatable<ClientTemporaryMediaItem>, IValidatableObject
    {
        /// <summary>
        /// While unmanaged, the properties use these fields. CopyToRealm transfers them once the
        /// object is attached to a Realm.
        /// </summary>
        private long? expirationtimeBacking;
        private string idBacking;
        private string relatedobjectidBacking;
        private MediaItem mediaitemBacking;

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientTemporaryMediaItem" /> class.
        /// </summary>
        /// <param name="expirationTime">expirationTime.</param>
        /// <param name="id">id.</param>
        /// <param name="mediaItem">mediaItem.</param>
        public ClientTemporaryMediaItem(long? ExpirationTime = default(long?), string Id = default(string), MediaItem MediaItem = default(MediaItem))
        {
            // RelatedObjectId is not a parameter and starts as null.
            this.ExpirationTime = ExpirationTime;
            this.Id = Id;
            this.MediaItem = MediaItem;
        }

        /// <summary>
        /// Initializes a new, empty instance of the <see cref="ClientTemporaryMediaItem" /> class.
        /// </summary>
        [Preserve]
        public ClientTemporaryMediaItem()
        {
        }

        /// <summary>
        /// Gets or Sets ExpirationTime
        /// </summary>
        [DataMember(Name = "expirationTime", EmitDefaultValue = false)]
        [Preserve]
        [WovenProperty]
        public long? ExpirationTime
        {
            get
            {
                if (IsManaged)
                {
                    // Realm stores this as a nullable RealmInteger<long>. Null stays null, and any
                    // other value is converted to a plain long.
                    var val = GetNullableRealmIntegerValue<long>("ExpirationTime");
                    return val == null ? null : (long) val;
                }

                return expirationtimeBacking;
            }

            set
            {
                if (!IsManaged)
                {
                    expirationtimeBacking = value;
                    RaisePropertyChanged("ExpirationTime");
                    return;
                }

                // The value is converted only when present, so assigning null clears the stored
                // value.
                SetNullableRealmIntegerValue<long>("ExpirationTime", value == null ? null : (RealmInteger<long>) value);
            }
        }

        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        [DataMember(Name = "id", EmitDefaultValue = false)]
        [Preserve]
        [PrimaryKey]
        [WovenProperty]
        public string Id
        {
            get
            {
                if (IsManaged)
                {
                    return GetStringValue("Id");
                }

                return idBacking;
            }

            set
            {
                if (!IsManaged)
                {
                    idBacking = value;
                    RaisePropertyChanged("Id");
                    return;
                }

                // Id is the primary key, so the managed path uses the unique setter.
                SetStringValueUnique("Id", value);
            }
        }

        /// <summary>
        /// Gets or Sets RelatedObjectId
        /// </summary>
        [Preserve]
        [WovenProperty]
        public string RelatedObjectId
        {
            // RelatedObjectId has no DataMember. Under DataContract serialization it is left out
            // of JSON and lives only in the local database. It is also excluded from Equals and
            // GetHashCode.
            get
            {
                if (IsManaged)
                {
                    return GetStringValue("RelatedObjectId");
                }

                return relatedobjectidBacking;
            }

            set
            {
                if (!IsManaged)
                {
                    relatedobjectidBacking = value;
                    RaisePropertyChanged("RelatedObjectId");
                    return;
                }

                SetStringValue("RelatedObjectId", value);
            }
        }

        /// <summary>
        /// Gets or Sets MediaItem
        /// </summary>
        [DataMember(Name = "mediaItem", EmitDefaultValue = false)]
        [Preserve]
        [WovenProperty]
        public MediaItem MediaItem
        {
            get
            {
                if (IsManaged)
                {
                    return GetObjectValue<MediaItem>("MediaItem");
                }

                return mediaitemBacking;
            }

            set
            {
                if (!IsManaged)
                {
                    mediaitemBacking = value;
                    RaisePropertyChanged("MediaItem");
                    return;
                }

                SetObjectValue<MediaItem>("MediaItem", value);
            }
        }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class ClientTemporaryMediaItem {\n");
            sb.Append("  ExpirationTime: ").Append(ExpirationTime).Append("\n");
            sb.Append("  Id: ").Append(Id).Append("\n");
            sb.Append("  MediaItem: ").Append(MediaItem).Append("\n");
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
            return Equals(input as ClientTemporaryMediaItem);
        }

        /// <summary>
        /// Returns true if ClientTemporaryMediaItem instances are equal
        /// </summary>
        /// <param name="input">Instance of ClientTemporaryMediaItem to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientTemporaryMediaItem input)
        {
            if (input == null)
                return false;

            // ExpirationTime, Id and MediaItem are compared; RelatedObjectId is ignored. A pair
            // counts as equal when both sides are null.
            return
                (
                    ExpirationTime == input.ExpirationTime ||
                    ExpirationTime != null &&
                    ExpirationTime.Equals(input.ExpirationTime)
                ) &&
                (
                    Id == input.Id ||
                    Id != null &&
                    Id.Equals(input.Id)
                ) &&
                (
                    MediaItem == input.MediaItem ||
                    MediaItem != null &&
                    MediaItem.Equals(input.MediaItem)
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
                // The result is 41 when all three fields are null. Otherwise each non-null field
                // applies hash = hash * 59 + field hash, wrapping on overflow. For example, with
                // only Id set: 2419 + Id hash.
                int hash = 41;
                // suitable nullity checks etc, of course :)
                if (ExpirationTime != null)
                    // ReSharper disable once NonReadonlyMemberInGetHashCode
                    hash = hash * 59 + ExpirationTime.GetHashCode();
                if (Id != null)
                    hash = hash * 59 + Id.GetHashCode();
                if (MediaItem != null)
                    hash = hash * 59 + MediaItem.GetHashCode();
                return hash;
            }
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
        {
            // This is implemented explicitly, so it is reachable only through IValidatableObject.
            // It yields nothing, so no error is ever reported.
            yield break;
        }


        /// <summary>
        /// Internal class responsible creating ClientTemporaryMediaItem instances and copying values to a realm without generic type information.
        /// </summary>
        private class RealmHelper : IRealmObjectHelper
        {
            [Preserve]
            public RealmHelper()
            {
            }

            public RealmObject CreateInstance()
            {
                return new ClientTemporaryMediaItem();
            }

            [Preserve]
            public void CopyToRealm(RealmObject instance, bool update, bool skipDefaults)
            {
                var obj = (ClientTemporaryMediaItem) instance;
                // ExpirationTime is written unconditionally, so even with skipDefaults a null
                // expiry clears the stored value. Id is not copied; it is supplied through
                // TryGetPrimaryKeyValue.
                obj.ExpirationTime = obj.expirationtimeBacking;
                if (!skipDefaults || obj.relatedobjectidBacking != null)
                    obj.RelatedObjectId = obj.relatedobjectidBacking;
                // MediaItem is added to the same Realm with the same update flag before it is
                // linked. The link is assigned even when null.
                if (obj.mediaitemBacking != null)
                    obj.Realm.Add(obj.mediaitemBacking, update);
                obj.MediaItem = obj.mediaitemBacking;
            }

            [Preserve]
            public bool TryGetPrimaryKeyValue(RealmObject instance, out object value)
            {
                var obj = (ClientTemporaryMediaItem) instance;
                // This always reports a key, even when Id is null.
                value = obj.Id;
                return true;
            }
        }
    }
}
