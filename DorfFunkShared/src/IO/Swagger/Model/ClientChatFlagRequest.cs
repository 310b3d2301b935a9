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
    /// Reports the other participant of a chat, with a short comment.
    /// </summary>
    [DataContract]
    public class ClientChatFlagRequest : IQueueableEvent, IEquatable<ClientChatFlagRequest>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientChatFlagRequest" /> class.
        /// </summary>
        [JsonConstructor]
        public ClientChatFlagRequest()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientChatFlagRequest" /> class.
        /// </summary>
        /// <param name="ChatId">ChatId.</param>
        /// <param name="Comment">Comment.</param>
        public ClientChatFlagRequest(string ChatId = default, string Comment = default)
        {
            this.ChatId = ChatId;
            this.Comment = Comment;
        }

        /// <summary>
        /// Gets or Sets ChatId
        /// </summary>
        [DataMember(Name="chatId", EmitDefaultValue=false)]
        public string ChatId { get; set; }

        /// <summary>
        /// Gets or Sets Comment
        /// </summary>
        [DataMember(Name="comment", EmitDefaultValue=false)]
        public string Comment { get; set; }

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
        /// Sends the request: POST through CommunicationchateventsApi.OnChatFlagRequestUsingPOSTAsync; the answer is the
        /// ClientChatFlagConfirmation.
        /// </summary>
        public async Task<object> ProcessAsync()
        {
            var eventApi = new Api.CommunicationchateventsApi();
            return await eventApi.OnChatFlagRequestUsingPOSTAsync(this).ConfigureAwait(false);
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
            return typeof(ClientChatFlagConfirmation);
        }

        /// <summary>
        /// Every failure is retried.
        /// </summary>
        public bool ShouldRetry()
        {
            return true;
        }

        /// <summary>
        /// The person is told that das Melden failed (one message per second at most).
        /// </summary>
        public Task HandleErrorAsync(ErrorResponse error)
        {
            Debouncer.Debounce("HandleError" + GetType().Name, () =>
            {
                ErrorService.Instance.SendErrorEvent(this, new ErrorService.ErrorEventArgs
                {
                    ErrorResponse = error,
                    Title = "Fehler",
                    Message = "Das Melden hat leider nicht geklappt, versuche es bitte später noch einmal",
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
            sb.Append("class ClientChatFlagRequest {\n");
            sb.Append("  ChatId: ").Append(ChatId).Append("\n");
            sb.Append("  Comment: ").Append(Comment).Append("\n");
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
            return this.Equals(input as ClientChatFlagRequest);
        }

        /// <summary>
        /// Returns true if ClientChatFlagRequest instances are equal
        /// </summary>
        /// <param name="input">Instance of ClientChatFlagRequest to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientChatFlagRequest input)
        {
            if (input == null)
                return false;

            return 
                (
                    Equals(this.ChatId, input.ChatId)
                ) && 
                (
                    Equals(this.Comment, input.Comment)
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
                if (this.ChatId != null)
                    hashCode = hashCode * 59 + this.ChatId.GetHashCode();
                if (this.Comment != null)
                    hashCode = hashCode * 59 + this.Comment.GetHashCode();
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
