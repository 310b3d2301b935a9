using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Realms;

namespace IO.Swagger.Model
{
    /// <summary>
    /// The answer to a group join request: the group, with the membership status of the person.
    /// </summary>
    [DataContract]
    [Preserve(AllMembers = true)]
    [Woven(typeof(RealmHelper))]
    public class ClientGroupJoinConfirmation : RealmObject, IEquatable<ClientGroupJoinConfirmation>, IValidatableObject
    {
        /// <summary>
        /// Realm glue for this type (as in ClientGossip): creates instances and copies the
        /// unmanaged instance's field into the stored object when it is added to a Realm.
        /// </summary>
        private class RealmHelper : global::Realms.Weaving.IRealmObjectHelper
        {
            [Preserve]
            public RealmHelper()
            {
            }

            public RealmObject CreateInstance()
            {
                return new ClientGroupJoinConfirmation();
            }

            [Preserve]
            public void CopyToRealm(RealmObject instance, bool update, bool skipDefaults)
            {
                var typedInstance = (ClientGroupJoinConfirmation)instance;
                // The linked group is added to the same Realm first, then linked.
                if (typedInstance.group != null)
                    instance.Realm.Add(typedInstance.group, update);
                typedInstance.Group = typedInstance.group;
            }

            /// <summary>
            /// The type has no primary key.
            /// </summary>
            [Preserve]
            public bool TryGetPrimaryKeyValue(RealmObject instance, out object value)
            {
                value = null;
                return false;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientGroupJoinConfirmation" /> class.
        /// </summary>
        [Preserve]
        public ClientGroupJoinConfirmation()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientGroupJoinConfirmation" /> class.
        /// </summary>
        /// <param name="Group">Group.</param>
        public ClientGroupJoinConfirmation(ClientGroup Group = default)
        {
            this.Group = Group;
        }

        /// <summary>
        /// Gets or Sets Group
        /// </summary>
        [DataMember(Name="group", EmitDefaultValue=false)]
        [Preserve]
        [WovenProperty]
        public ClientGroup Group
        {
            get
            {
                if (IsManaged)
                    return GetObjectValue<ClientGroup>(propertyName: "Group");
                return group;
            }
            set
            {
                if (!IsManaged)
                {
                    group = value;
                    RaisePropertyChanged("Group");
                }
                else
                {
                    SetObjectValue<ClientGroup>(propertyName: "Group", value);
                }
            }
        }
        private ClientGroup group;

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class ClientGroupJoinConfirmation {\n");
            sb.Append("  Group: ").Append(Group).Append("\n");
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
            return this.Equals(input as ClientGroupJoinConfirmation);
        }

        /// <summary>
        /// Returns true if ClientGroupJoinConfirmation instances are equal
        /// </summary>
        /// <param name="input">Instance of ClientGroupJoinConfirmation to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientGroupJoinConfirmation input)
        {
            if (input == null)
                return false;

            return 
                (
                    Equals(this.Group, input.Group)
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
                if (this.Group != null)
                    hashCode = hashCode * 59 + this.Group.GetHashCode();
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
