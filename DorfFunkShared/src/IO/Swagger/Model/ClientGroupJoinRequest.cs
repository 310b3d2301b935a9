using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Threading.Tasks;
using RENLAVO.PlatformComponents.RestEventQueueing;
using RENLAVO.PlatformComponents.Service.Common.Exchange.Model;
using DorfFunkShared.Services;
using de.bravavex.vellania.dd.BaseComponents;

namespace IO.Swagger.Model
{
    /// <summary>
    /// A request to join a group, with a text introducing the person to the group admins.
    /// </summary>
    [DataContract]
    public class ClientGroupJoinRequest : IQueueableEvent, IEquatable<ClientGroupJoinRequest>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientGroupJoinRequest" /> class.
        /// </summary>
        [JsonConstructor]
        public ClientGroupJoinRequest()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientGroupJoinRequest" /> class.
        /// </summary>
        /// <param name="GroupId">GroupId.</param>
        /// <param name="MemberIntroductionText">MemberIntroductionText.</param>
        public ClientGroupJoinRequest(string GroupId = default, string MemberIntroductionText = default)
        {
            this.GroupId = GroupId;
            this.MemberIntroductionText = MemberIntroductionText;
        }

        /// <summary>
        /// Gets or Sets GroupId
        /// </summary>
        [DataMember(Name="groupId", EmitDefaultValue=false)]
        public string GroupId { get; set; }

        /// <summary>
        /// Gets or Sets MemberIntroductionText
        /// </summary>
        [DataMember(Name="memberIntroductionText", EmitDefaultValue=false)]
        public string MemberIntroductionText { get; set; }

        #region IQueueableEvent

        /// <summary>
        /// Null: nothing waits for this request by an identifier.
        /// </summary>
        public string Identifier => null;

        /// <summary>
        /// How often the queue has tried to send the request; not sent.
        /// </summary>
        [IgnoreDataMember]
        public int Retries { get; set; }

        /// <summary>
        /// Sends the request: POST through GrapevineGroupEventsApi.OnGroupJoinRequestUsingPOSTAsync; the answer is the
        /// ClientGroupJoinConfirmation.
        /// </summary>
        public async Task<object> ProcessAsync()
        {
            var eventApi = new Api.GrapevineGroupEventsApi();
            return await eventApi.OnGroupJoinRequestUsingPOSTAsync(this).ConfigureAwait(false);
        }

        /// <summary>
        /// Nothing is kept locally before the server answers; the exchange learns the result from
        /// the queue.
        /// </summary>
        public Task<object> CreateOfflineDataAsync()
        {
            return Task.FromResult((object)null);
        }

        /// <summary>
        /// No-op matching CreateOfflineDataAsync.
        /// </summary>
        public Task RemoveOfflineDataAsync()
        {
            return Task.CompletedTask;
        }

        public Type GetReturnType()
        {
            return typeof(ClientGroupJoinConfirmation);
        }

        /// <summary>
        /// Every failure is retried.
        /// </summary>
        public bool ShouldRetry()
        {
            return true;
        }

        /// <summary>
        /// The person is told that der Beitritt zur Gruppe failed (one message per second at most).
        /// </summary>
        public Task HandleErrorAsync(ErrorResponse error)
        {
            Debouncer.Debounce("HandleError" + GetType().Name, () =>
            {
                ErrorService.Instance.SendErrorEvent(this, new ErrorService.ErrorEventArgs
                {
                    ErrorResponse = error,
                    Title = "Fehler",
                    Message = "Der Beitritt zur Gruppe hat leider nicht geklappt, versuche es bitte später noch einmal",
                    CancelText = "OK",
                    ShowMessage = true
                });
            }, TimeSpan.FromSeconds(1));
            return Task.CompletedTask;
        }

        public void UpdateIdsForDependingEntities(IRealIdResolver realIdResolver)
        {
            // The ids of this request are real ids already.
        }

        #endregion

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class ClientGroupJoinRequest {\n");
            sb.Append("  GroupId: ").Append(GroupId).Append("\n");
            sb.Append("  MemberIntroductionText: ").Append(MemberIntroductionText).Append("\n");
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
            return this.Equals(input as ClientGroupJoinRequest);
        }

        /// <summary>
        /// Returns true if ClientGroupJoinRequest instances are equal
        /// </summary>
        /// <param name="input">Instance of ClientGroupJoinRequest to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientGroupJoinRequest input)
        {
            if (input == null)
                return false;

            return 
                (
                    Equals(this.GroupId, input.GroupId)
                ) && 
                (
                    Equals(this.MemberIntroductionText, input.MemberIntroductionText)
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
                if (this.GroupId != null)
                    hashCode = hashCode * 59 + this.GroupId.GetHashCode();
                if (this.MemberIntroductionText != null)
                    hashCode = hashCode * 59 + this.MemberIntroductionText.GetHashCode();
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
