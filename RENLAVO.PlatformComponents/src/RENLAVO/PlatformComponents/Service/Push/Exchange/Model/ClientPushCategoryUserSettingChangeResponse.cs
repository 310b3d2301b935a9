using System;
using System.Linq;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using IO.Swagger.Client;
using de.bravavex.vellania.dd.BaseComponents;

namespace RENLAVO.PlatformComponents.Service.Push.Exchange.Model
{ 
    /// <summary>
    /// Server reply to a single category change. It holds the setting that was changed plus the
    /// dependent settings changed with it, and both may be absent.
    /// </summary>
    [DataContract]
    public class ClientPushCategoryUserSettingChangeResponse : IEquatable<ClientPushCategoryUserSettingChangeResponse>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientPushCategoryUserSettingChangeResponse" /> class.
        /// </summary>
        /// <param name="ChangedDependentPushCategoryUserSettings">ChangedDependentPushCategoryUserSettings.</param>
        /// <param name="ChangedPushCategoryUserSetting">ChangedPushCategoryUserSetting.</param>
        public ClientPushCategoryUserSettingChangeResponse(List<ClientPushCategoryUserSetting> ChangedDependentPushCategoryUserSettings = null, ClientPushCategoryUserSetting ChangedPushCategoryUserSetting = null)
        {
            // Keeps the caller's list reference as is, so later changes to that list show through
            // here.
            this.ChangedDependentPushCategoryUserSettings = ChangedDependentPushCategoryUserSettings;
            this.ChangedPushCategoryUserSetting = ChangedPushCategoryUserSetting;
        }
        
        /// <summary>
        /// Gets or Sets ChangedDependentPushCategoryUserSettings
        /// </summary>
        [DataMember(Name="changedDependentPushCategoryUserSettings", EmitDefaultValue=false)]
        public List<ClientPushCategoryUserSetting> ChangedDependentPushCategoryUserSettings { get; set; }

        /// <summary>
        /// Gets or Sets ChangedPushCategoryUserSetting
        /// </summary>
        [DataMember(Name="changedPushCategoryUserSetting", EmitDefaultValue=false)]
        public ClientPushCategoryUserSetting ChangedPushCategoryUserSetting { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class ClientPushCategoryUserSettingChangeResponse {\n");
            // List has no ToString override, so this prints the type name rather than the
            // elements.
            sb.Append("  ChangedDependentPushCategoryUserSettings: ").Append(ChangedDependentPushCategoryUserSettings).Append("\n");
            // The nested setting prints its own multi-line block.
            sb.Append("  ChangedPushCategoryUserSetting: ").Append(ChangedPushCategoryUserSetting).Append("\n");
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
            // An argument of any other type becomes null here and compares unequal.
            return this.Equals(input as ClientPushCategoryUserSettingChangeResponse);
        }

        /// <summary>
        /// Returns true if ClientPushCategoryUserSettingChangeResponse instances are equal
        /// </summary>
        /// <param name="input">Instance of ClientPushCategoryUserSettingChangeResponse to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientPushCategoryUserSettingChangeResponse input)
        {
            if (input == null)
                return false;

            // The list matches element by element, in order, using
            // ClientPushCategoryUserSetting.Equals. The same reference, including both being null,
            // also counts as equal.
            return 
                (
                    this.ChangedDependentPushCategoryUserSettings == input.ChangedDependentPushCategoryUserSettings ||
                    this.ChangedDependentPushCategoryUserSettings != null &&
                    input.ChangedDependentPushCategoryUserSettings != null &&
                    this.ChangedDependentPushCategoryUserSettings.SequenceEqual(input.ChangedDependentPushCategoryUserSettings)
                ) && 
                (
                    this.ChangedPushCategoryUserSetting == input.ChangedPushCategoryUserSetting ||
                    (this.ChangedPushCategoryUserSetting != null &&
                    this.ChangedPushCategoryUserSetting.Equals(input.ChangedPushCategoryUserSetting))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            int hashCode = 41;
            // The list contributes the hashes of its elements, as Equals compares them.
            if (this.ChangedDependentPushCategoryUserSettings != null)
                hashCode = hashCode * 59 + Enumerables.SequenceHashCode(this.ChangedDependentPushCategoryUserSettings);
            if (this.ChangedPushCategoryUserSetting != null)
                hashCode = hashCode * 59 + this.ChangedPushCategoryUserSetting.GetHashCode();
            return hashCode;        
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
        {
            // No rules are checked, so every instance passes validation.
            yield break;
        }
    }

}
