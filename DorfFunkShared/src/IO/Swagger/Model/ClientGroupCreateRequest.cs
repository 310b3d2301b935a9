/*
 * Describes a new group to be created, which is serialized to JSON under its DataMember names and
 * queued as a REST event. The public constructor throws on a null included-area list, main area id
 * or name. The protected parameterless constructor, marked for Json.NET, runs no checks.
 * ProcessAsync swaps a temporary logo media id for its real one when one is known, then posts the
 * request through GrapevineGroupEventsApi. A failed send leads to a debounced German error message
 * through ErrorService under one fixed key.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using RENLAVO.PlatformComponents.RestEventQueueing;
using RENLAVO.PlatformComponents.RestEventQueueing.Events;
using RENLAVO.PlatformComponents.Service.Common.Exchange.Model;
using DorfFunkShared.Services;
using de.bravavex.vellania.dd.BaseComponents;

namespace IO.Swagger.Model {
    /// <summary>
    /// 
    /// </summary>
    [DataContract]
    public partial class ClientGroupCreateRequest : IEquatable<ClientGroupCreateRequest>, IValidatableObject, IQueueableEvent { /// <summary>
                                                                                                                                 /// Gets or Sets GroupAccessibility
                                                                                                                                 /// </summary>
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public enum GroupAccessibilityEnum { /// <summary>
                                                                                                                      /// Enum PUBLICEnum for PUBLIC
                                                                                                                      /// </summary>
            
        [EnumMember(Value = "PUBLIC")]
            PUBLIC = 1, /// <summary>
                        /// Enum APPROVALREQUIREDEnum for APPROVAL_REQUIRED
                        /// </summary>
            [EnumMember(Value = "APPROVAL_REQUIRED")]
            APPROVAL_REQUIRED = 2
        }

        /// <summary>
        /// Gets or Sets GroupAccessibility
        /// </summary>
        [DataMember(Name = "groupAccessibility", EmitDefaultValue = false)]
        public GroupAccessibilityEnum GroupAccessibility { get; set; }/// <summary>
                                                                       /// Gets or Sets GroupContentVisibility
                                                                       /// </summary>
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public enum GroupContentVisibilityEnum { /// <summary>
                                                                                       /// Enum ANYONEEnum for ANYONE
                                                                                       /// </summary>
            
        [EnumMember(Value = "ANYONE")]
            ANYONE = 1, /// <summary>
                        /// Enum SAMEHOMEAREAEnum for SAME_HOME_AREA
                        /// </summary>
            [EnumMember(Value = "SAME_HOME_AREA")]
            SAME_HOME_AREA = 2, /// <summary>
                                /// Enum MEMBERSEnum for MEMBERS
                                /// </summary>
            [EnumMember(Value = "MEMBERS")]
            MEMBERS = 3
        }

        /// <summary>
        /// Gets or Sets GroupContentVisibility
        /// </summary>
        [DataMember(Name = "groupContentVisibility", EmitDefaultValue = false)]
        public GroupContentVisibilityEnum GroupContentVisibility { get; set; }/// <summary>
                                                                              /// Gets or Sets GroupVisibility
                                                                              /// </summary>
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public enum GroupVisibilityEnum { /// <summary>
                                                                               /// Enum ANYONEEnum for ANYONE
                                                                               /// </summary>
            
        [EnumMember(Value = "ANYONE")]
            ANYONE = 1, /// <summary>
                        /// Enum SAMEHOMEAREAEnum for SAME_HOME_AREA
                        /// </summary>
            [EnumMember(Value = "SAME_HOME_AREA")]
            SAME_HOME_AREA = 2, /// <summary>
                                /// Enum MEMBERSEnum for MEMBERS
                                /// </summary>
            [EnumMember(Value = "MEMBERS")]
            MEMBERS = 3
        }

        /// <summary>
        /// Gets or Sets GroupVisibility
        /// </summary>
        [DataMember(Name = "groupVisibility", EmitDefaultValue = false)]
        public GroupVisibilityEnum GroupVisibility { get; set; }/// <summary>
                                                                 /// Initializes a new instance of the <see cref="ClientGroupCreateRequest" /> class.
                                                                 /// </summary>
        /// <param name="description">description.</param>
        /// <param name="excludedGeoAreaIds">excludedGeoAreaIds.</param>
        /// <param name="groupAccessibility">groupAccessibility.</param>
        /// <param name="groupContentVisibility">groupContentVisibility.</param>
        /// <param name="groupVisibility">groupVisibility.</param>
        /// <param name="includedGeoAreaIds">includedGeoAreaIds (required).</param>
        /// <param name="logoTemporaryMediaItemId">logoTemporaryMediaItemId.</param>
        /// <param name="mainGeoAreaId">mainGeoAreaId (required).</param>
        /// <param name="name">name (required).</param>
        /// <param name="shortName">shortName.</param>
        [Newtonsoft.Json.JsonConstructorAttribute]
        protected ClientGroupCreateRequest() { }
        /// <summary>
        /// Unlike the change request, there is no group id, and the logo is a plain id string
        /// rather than a media object. Only null is rejected for the three required values, so an
        /// empty list or an empty name passes. Checks run in the order IncludedGeoAreaIds,
        /// MainGeoAreaId, Name, and the first null one decides the message. Enum parameters not
        /// passed stay at 0, which names no member, and are left out of the JSON because
        /// EmitDefaultValue = false.
        /// </summary>
        public ClientGroupCreateRequest(string Description = default(string), List<string> ExcludedGeoAreaIds = default(List<string>), GroupAccessibilityEnum GroupAccessibility = default(GroupAccessibilityEnum), GroupContentVisibilityEnum GroupContentVisibility = default(GroupContentVisibilityEnum), GroupVisibilityEnum GroupVisibility = default(GroupVisibilityEnum), List<string> IncludedGeoAreaIds = default(List<string>), string LogoTemporaryMediaItemId = default(string), string MainGeoAreaId = default(string), string Name = default(string), string ShortName = default(string)) {
            this.GroupAccessibility = GroupAccessibility;
            this.GroupContentVisibility = GroupContentVisibility;
            // The enums are set before the required checks; when a check throws, no object is
            // returned, so this order has no outside effect.
            this.GroupVisibility = GroupVisibility;
            // to ensure "includedGeoAreaIds" is required (not null)
            if (IncludedGeoAreaIds == null) {
                // System.IO.InvalidDataException is thrown here, not an argument exception.
                throw new InvalidDataException("IncludedGeoAreaIds is a required property for ClientGroupCreateRequest and cannot be null");
            }
            else {
                // The caller's list is kept by reference, so changing it afterwards changes this
                // request, including its Equals and hash results.
                this.IncludedGeoAreaIds = IncludedGeoAreaIds;
            }
            // to ensure "mainGeoAreaId" is required (not null)
            if (MainGeoAreaId == null) {
                throw new InvalidDataException("MainGeoAreaId is a required property for ClientGroupCreateRequest and cannot be null");
            }
            else {
                this.MainGeoAreaId = MainGeoAreaId;
            }
            // to ensure "name" is required (not null)
            if (Name == null) {
                throw new InvalidDataException("Name is a required property for ClientGroupCreateRequest and cannot be null");
            }
            else {
                this.Name = Name;
            }
            // The optional values are stored unchecked; any that are null are simply omitted when
            // serialized.
            this.Description = Description;
            this.ExcludedGeoAreaIds = ExcludedGeoAreaIds;
            // This may hold a temporary id; ProcessAsync replaces it with the real one before
            // posting, when a real one is known.
            this.LogoTemporaryMediaItemId = LogoTemporaryMediaItemId;
            this.ShortName = ShortName;
        }

        /// <summary>
        /// Gets or Sets Description
        /// </summary>
        [DataMember(Name = "description", EmitDefaultValue = false)]
        public string Description { get; set; }

        /// <summary>
        /// Gets or Sets ExcludedGeoAreaIds
        /// </summary>
        [DataMember(Name = "excludedGeoAreaIds", EmitDefaultValue = false)]
        public List<string> ExcludedGeoAreaIds { get; set; }

        /// <summary>
        /// Gets or Sets IncludedGeoAreaIds
        /// </summary>
        [DataMember(Name = "includedGeoAreaIds", EmitDefaultValue = false)]
        public List<string> IncludedGeoAreaIds { get; set; }

        /// <summary>
        /// Gets or Sets LogoTemporaryMediaItemId
        /// </summary>
        [DataMember(Name = "logoTemporaryMediaItemId", EmitDefaultValue = false)]
        public string LogoTemporaryMediaItemId { get; set; }

        /// <summary>
        /// Gets or Sets MainGeoAreaId
        /// </summary>
        [DataMember(Name = "mainGeoAreaId", EmitDefaultValue = false)]
        public string MainGeoAreaId { get; set; }

        /// <summary>
        /// Gets or Sets Name
        /// </summary>
        [DataMember(Name = "name", EmitDefaultValue = false)]
        public string Name { get; set; }

        /// <summary>
        /// Gets or Sets ShortName
        /// </summary>
        [DataMember(Name = "shortName", EmitDefaultValue = false)]
        public string ShortName { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString() {
            var sb = new StringBuilder();
            // Produces a text dump with one "Name: value" line per property, inside "class
            // ClientGroupCreateRequest { ... }".
            sb.Append("class ClientGroupCreateRequest {\n");
            sb.Append("  Description: ").Append(Description).Append("\n");
            // A List<string> appends as its type name rather than its elements, and a null list
            // appends nothing after the label.
            sb.Append("  ExcludedGeoAreaIds: ").Append(ExcludedGeoAreaIds).Append("\n");
            // Enum values print by member name, such as MEMBERS; an unset 0 prints as 0.
            sb.Append("  GroupAccessibility: ").Append(GroupAccessibility).Append("\n");
            sb.Append("  GroupContentVisibility: ").Append(GroupContentVisibility).Append("\n");
            sb.Append("  GroupVisibility: ").Append(GroupVisibility).Append("\n");
            sb.Append("  IncludedGeoAreaIds: ").Append(IncludedGeoAreaIds).Append("\n");
            sb.Append("  LogoTemporaryMediaItemId: ").Append(LogoTemporaryMediaItemId).Append("\n");
            sb.Append("  MainGeoAreaId: ").Append(MainGeoAreaId).Append("\n");
            sb.Append("  Name: ").Append(Name).Append("\n");
            sb.Append("  ShortName: ").Append(ShortName).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson() {
            // Only DataMember properties are written, under their declared names, so Identifier
            // and Retries stay out. The StringEnumConverter writes enums as their EnumMember
            // strings, such as SAME_HOME_AREA.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input) {
            // A null argument or one of another type becomes null through as, which the typed
            // Equals answers with false.
            return this.Equals(input as ClientGroupCreateRequest);
        }

        /// <summary>
        /// Returns true if ClientGroupCreateRequest instances are equal
        /// </summary>
        /// <param name="input">Instance of ClientGroupCreateRequest to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientGroupCreateRequest input) {
            if (input == null)
                return false;
            // Each property matches if both sides are == (both null counts) or if this side is
            // non-null and Equals the other. The lists match only element by element in the same
            // order, so a null list and an empty list are unequal, and ["x","y"] differs from
            // ["y","x"].
            return
                (
                    this.Description == input.Description ||
                    (this.Description != null &&
                    this.Description.Equals(input.Description))
                    ) &&
                (
                    this.ExcludedGeoAreaIds == input.ExcludedGeoAreaIds ||
                    this.ExcludedGeoAreaIds != null &&
                    input.ExcludedGeoAreaIds != null &&
                    this.ExcludedGeoAreaIds.SequenceEqual(input.ExcludedGeoAreaIds)
                ) &&
                (
                    this.GroupAccessibility == input.GroupAccessibility ||
                    (this.GroupAccessibility != null &&
                    this.GroupAccessibility.Equals(input.GroupAccessibility))
                    ) &&
                (
                    this.GroupContentVisibility == input.GroupContentVisibility ||
                    (this.GroupContentVisibility != null &&
                    this.GroupContentVisibility.Equals(input.GroupContentVisibility))
                    ) &&
                (
                    this.GroupVisibility == input.GroupVisibility ||
                    (this.GroupVisibility != null &&
                    this.GroupVisibility.Equals(input.GroupVisibility))
                    ) &&
                (
                    this.IncludedGeoAreaIds == input.IncludedGeoAreaIds ||
                    this.IncludedGeoAreaIds != null &&
                    input.IncludedGeoAreaIds != null &&
                    this.IncludedGeoAreaIds.SequenceEqual(input.IncludedGeoAreaIds)
                ) &&
                (
                    this.LogoTemporaryMediaItemId == input.LogoTemporaryMediaItemId ||
                    (this.LogoTemporaryMediaItemId != null &&
                    this.LogoTemporaryMediaItemId.Equals(input.LogoTemporaryMediaItemId))
                    ) &&
                (
                    this.MainGeoAreaId == input.MainGeoAreaId ||
                    (this.MainGeoAreaId != null &&
                    this.MainGeoAreaId.Equals(input.MainGeoAreaId))
                    ) &&
                (
                    this.Name == input.Name ||
                    (this.Name != null &&
                    this.Name.Equals(input.Name))
                    ) &&
                (
                    this.ShortName == input.ShortName ||
                    (this.ShortName != null &&
                    this.ShortName.Equals(input.ShortName))
                    );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode() {
            unchecked // Overflow is fine, just wrap
            {
                // Starts at 41 and folds in each non-null part as hashCode * 59 + part. For
                // example, if Description and ExcludedGeoAreaIds are null, the first step is 41 *
                // 59 = 2419 plus GroupAccessibility's hash.
                int hashCode = 41;
                if (this.Description != null)
                    hashCode = hashCode * 59 + this.Description.GetHashCode();
                // SequenceHashCode is used because List.GetHashCode reflects the list instance,
                // while Equals compares the elements.
                if (this.ExcludedGeoAreaIds != null)
                    hashCode = hashCode * 59 + Enumerables.SequenceHashCode(this.ExcludedGeoAreaIds);
                // Enums are value types, so this test never fails and every enum adds to the hash,
                // even at 0.
                if (this.GroupAccessibility != null)
                    hashCode = hashCode * 59 + this.GroupAccessibility.GetHashCode();
                if (this.GroupContentVisibility != null)
                    hashCode = hashCode * 59 + this.GroupContentVisibility.GetHashCode();
                if (this.GroupVisibility != null)
                    hashCode = hashCode * 59 + this.GroupVisibility.GetHashCode();
                if (this.IncludedGeoAreaIds != null)
                    hashCode = hashCode * 59 + Enumerables.SequenceHashCode(this.IncludedGeoAreaIds);
                if (this.LogoTemporaryMediaItemId != null)
                    hashCode = hashCode * 59 + this.LogoTemporaryMediaItemId.GetHashCode();
                if (this.MainGeoAreaId != null)
                    hashCode = hashCode * 59 + this.MainGeoAreaId.GetHashCode();
                if (this.Name != null)
                    hashCode = hashCode * 59 + this.Name.GetHashCode();
                if (this.ShortName != null)
                    hashCode = hashCode * 59 + this.ShortName.GetHashCode();
                // All inputs are settable properties; mutating one while the object sits in a
                // hash-based collection leaves it under its old hash.
                return hashCode;
            }
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> IValidatableObject.Validate(ValidationContext validationContext) {
            // Yields nothing, so DataAnnotations validation finds no errors; only the public
            // constructor enforces required fields.
            yield break;
        }

        #region IQueueableEvent Implmentation (generated by EventObjectModification)

        /// <summary>
        /// The event exposes no identifier.
        /// </summary>
        public string Identifier => null;
        /// <summary>
        /// A counter held on the event; without a DataMember it is not serialized.
        /// </summary>
        public int Retries { get; set; }

        /// <summary>
        /// First swaps a temporary logo id for its real id where possible, then posts this request
        /// and returns the reply as object.
        /// </summary>
        public async Task<object> ProcessAsync() {
            // The lookup happens only for ids that begin, under invariant-culture comparison, with
            // the temporary prefix for ClientMediaItemId. A null id short-circuits through ?. and
            // ?? false, and the lookup is skipped.
            if (LogoTemporaryMediaItemId?.StartsWith(TemporaryIdManager.Instance.GetPrefixForTemporaryIdType(TemporaryIdType.ClientMediaItemId), StringComparison.InvariantCulture) ?? false) {
                string realId = TemporaryIdManager.Instance.GetRealIdForTemporaryId(LogoTemporaryMediaItemId);
                // If no real id is available yet, the temporary id is posted unchanged.
                if (realId != null) {
                    // The property itself is overwritten, so the posted JSON carries the real id
                    // under logoTemporaryMediaItemId, and later runs start from it.
                    LogoTemporaryMediaItemId = realId;
                }
            }
            // A fresh API client is built on each call.
            var event_api = new Api.GrapevineGroupEventsApi();
            // Failures of the POST are not caught here and reach the awaiting caller; the
            // continuation does not return to the captured context.
            return await event_api.OnGroupCreateRequestUsingPOSTAsync(this).ConfigureAwait(false);
        }

        /// <summary>
        /// A virtual no-op that completes with null, so no offline data is created unless a
        /// subclass overrides it.
        /// </summary>
        public virtual Task<object> CreateOfflineDataAsync() {
            return Task.FromResult((object)null);
        }

        /// <summary>
        /// Nothing to remove, matching CreateOfflineDataAsync.
        /// </summary>
        public virtual Task RemoveOfflineDataAsync() {
            return Task.CompletedTask;
        }

        #endregion

        #region IRetryableEvent Implementation (generated by EventObjectModifier)

        /// <summary>
        /// Names ClientGroupCreateConfirmation, whose public constructor requires a non-null
        /// CreatedGroup, as the expected result type.
        /// </summary>
        public Type GetReturnType() {
            return typeof(ClientGroupCreateConfirmation);
        }

        /// <summary>
        /// Returns true regardless of the error or of Retries.
        /// </summary>
        public bool ShouldRetry() {
            return true;
        }

        /// <summary>
        /// Passes the error report to Debouncer.Debounce with a one-second window under the fixed
        /// key "HandleError". There is no group id yet, so every create request shares that one
        /// key. No await runs, so the returned task is complete when the method returns.
        /// </summary>
        public async Task HandleErrorAsync(ErrorResponse errorResponse) {
            Debouncer.Debounce("HandleError", () => {
                // Sends the server's ErrorResponse with a German title, message and "OK" button
                // through ErrorService, with ShowMessage set to true and "HandleErrorAsync" as the
                // last argument.
                ErrorService.Instance.SendErrorEvent(this, new ErrorService.ErrorEventArgs {
                    ErrorResponse = errorResponse,
                    Title = "Fehler",
                    Message = "Die Gruppe konnte leider nicht ersellt werden, versuche es bitte später noch einmal",
                    CancelText = "OK",
                    ShowMessage = true
                }, "HandleErrorAsync");
            }, TimeSpan.FromSeconds(1));
        }

        #endregion

        #region ITemporaryIdResolving implmenentation (implementation)

        /// <summary>
        /// Empty: no ids on other entities are updated from the resolver.
        /// </summary>
        public void UpdateIdsForDependingEntities(IRealIdResolver realIdResolver) {
        }
        #endregion
    }
}
