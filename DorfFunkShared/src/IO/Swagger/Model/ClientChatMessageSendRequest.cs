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
    /// A chat message to send. MessageId stays null: the server gives the id.
    /// </summary>
    [DataContract]
    public class ClientChatMessageSendRequest : IQueueableEvent, IEquatable<ClientChatMessageSendRequest>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientChatMessageSendRequest" /> class.
        /// </summary>
        [JsonConstructor]
        public ClientChatMessageSendRequest()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientChatMessageSendRequest" /> class.
        /// </summary>
        /// <param name="MessageId">MessageId.</param>
        /// <param name="ChatId">ChatId.</param>
        /// <param name="Message">Message.</param>
        /// <param name="SentTime">SentTime.</param>
        /// <param name="TemporaryMediaItemId">TemporaryMediaItemId.</param>
        public ClientChatMessageSendRequest(string MessageId = default, string ChatId = default, string Message = default, long? SentTime = default, string TemporaryMediaItemId = default)
        {
            this.MessageId = MessageId;
            this.ChatId = ChatId;
            this.Message = Message;
            this.SentTime = SentTime;
            this.TemporaryMediaItemId = TemporaryMediaItemId;
        }

        /// <summary>
        /// Gets or Sets MessageId
        /// </summary>
        [DataMember(Name="messageId", EmitDefaultValue=false)]
        public string MessageId { get; set; }

        /// <summary>
        /// Gets or Sets ChatId
        /// </summary>
        [DataMember(Name="chatId", EmitDefaultValue=false)]
        public string ChatId { get; set; }

        /// <summary>
        /// Gets or Sets Message
        /// </summary>
        [DataMember(Name="message", EmitDefaultValue=false)]
        public string Message { get; set; }

        /// <summary>
        /// Gets or Sets SentTime
        /// </summary>
        [DataMember(Name="sentTime", EmitDefaultValue=false)]
        public long? SentTime { get; set; }

        /// <summary>
        /// Gets or Sets TemporaryMediaItemId
        /// </summary>
        [DataMember(Name="temporaryMediaItemId", EmitDefaultValue=false)]
        public string TemporaryMediaItemId { get; set; }

        #region IQueueableEvent

        /// <summary>
        /// Set by the exchange that queues the request, so the queue's result can be tied back to it; not sent.
        /// </summary>
        [IgnoreDataMember]
        public string Identifier { get; set; }

        /// <summary>
        /// How often the queue has tried to send the request; not sent.
        /// </summary>
        [IgnoreDataMember]
        public int Retries { get; set; }

        /// <summary>
        /// Sends the request: POST through CommunicationchateventsApi.OnChatMessageSendRequestUsingPOSTAsync; the answer is the
        /// ClientChatMessageSentConfirmation.
        /// </summary>
        public async Task<object> ProcessAsync()
        {
            var eventApi = new Api.CommunicationchateventsApi();
            return await eventApi.OnChatMessageSendRequestUsingPOSTAsync(this).ConfigureAwait(false);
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
            return typeof(ClientChatMessageSentConfirmation);
        }

        /// <summary>
        /// Every failure is retried.
        /// </summary>
        public bool ShouldRetry()
        {
            return true;
        }

        /// <summary>
        /// The person is told that das Senden der Nachricht failed (one message per second at most).
        /// </summary>
        public Task HandleErrorAsync(ErrorResponse error)
        {
            Debouncer.Debounce("HandleError" + GetType().Name, () =>
            {
                ErrorService.Instance.SendErrorEvent(this, new ErrorService.ErrorEventArgs
                {
                    ErrorResponse = error,
                    Title = "Fehler",
                    Message = "Das Senden der Nachricht hat leider nicht geklappt, versuche es bitte später noch einmal",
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
            sb.Append("class ClientChatMessageSendRequest {\n");
            sb.Append("  MessageId: ").Append(MessageId).Append("\n");
            sb.Append("  ChatId: ").Append(ChatId).Append("\n");
            sb.Append("  Message: ").Append(Message).Append("\n");
            sb.Append("  SentTime: ").Append(SentTime).Append("\n");
            sb.Append("  TemporaryMediaItemId: ").Append(TemporaryMediaItemId).Append("\n");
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
            return this.Equals(input as ClientChatMessageSendRequest);
        }

        /// <summary>
        /// Returns true if ClientChatMessageSendRequest instances are equal
        /// </summary>
        /// <param name="input">Instance of ClientChatMessageSendRequest to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientChatMessageSendRequest input)
        {
            if (input == null)
                return false;

            return 
                (
                    Equals(this.MessageId, input.MessageId)
                ) && 
                (
                    Equals(this.ChatId, input.ChatId)
                ) && 
                (
                    Equals(this.Message, input.Message)
                ) && 
                (
                    Equals(this.SentTime, input.SentTime)
                ) && 
                (
                    Equals(this.TemporaryMediaItemId, input.TemporaryMediaItemId)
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
                if (this.MessageId != null)
                    hashCode = hashCode * 59 + this.MessageId.GetHashCode();
                if (this.ChatId != null)
                    hashCode = hashCode * 59 + this.ChatId.GetHashCode();
                if (this.Message != null)
                    hashCode = hashCode * 59 + this.Message.GetHashCode();
                if (this.SentTime != null)
                    hashCode = hashCode * 59 + this.SentTime.GetHashCode();
                if (this.TemporaryMediaItemId != null)
                    hashCode = hashCode * 59 + this.TemporaryMediaItemId.GetHashCode();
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
