using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

using RestSharp;

using RENLAVO.PlatformComponents.RestEventQueueing;
using RENLAVO.PlatformComponents.RestEventQueueing.Events;
using RENLAVO.PlatformComponents.RestEventQueueing.Events.Runnables;
using RENLAVO.PlatformComponents.Service;
using RENLAVO.PlatformComponents.Service.Common.Exchange.Model;
using DorfFunkShared.Services;
using de.bravavex.vellania.dd.BaseComponents;

namespace IO.Swagger.Model
{
    /// <summary>
    /// ClientSuggestionWithdrawRequest
    /// </summary>
    [DataContract]
    public class ClientSuggestionWithdrawRequest : IEquatable<ClientSuggestionWithdrawRequest>, IValidatableObject, IQueueableEvent
    {
        /// <summary>
        /// The getter returns null for every instance, and without a DataMember attribute it is
        /// left out of the JSON.
        /// </summary>
        public string Identifier { get { return null; } }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientSuggestionWithdrawRequest" /> class.
        /// </summary>
        /// <param name="Reason">The reason why the suggestion has been withdrawn.</param>
        /// <param name="SuggestionId">The id of the suggestion that should be withdrawn.</param>
        public ClientSuggestionWithdrawRequest(
            string Reason = null,
            string SuggestionId = null)
        {
            // Both arguments are optional and unchecked. PrepareForProcessing still calls
            // StartsWith on SuggestionId, so the id has to be set before the event is processed.
            this.Reason = Reason;
            this.SuggestionId = SuggestionId;
        }
        
        /// <summary>
        /// The reason why the suggestion has been withdrawn
        /// </summary>
        /// <value>The reason why the suggestion has been withdrawn</value>
        [DataMember(Name="reason", EmitDefaultValue=false)]
        public string Reason { get; set; }
        
        /// <summary>
        /// The id of the suggestion that should be withdrawn
        /// </summary>
        /// <value>The id of the suggestion that should be withdrawn</value>
        [DataMember(Name="suggestionId", EmitDefaultValue=false)]
        public string SuggestionId { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class ClientSuggestionWithdrawRequest {\n");
            sb.Append("  Reason: ").Append(Reason).Append("\n");
            sb.Append("  SuggestionId: ").Append(SuggestionId).Append("\n");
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
            return this.Equals(input as ClientSuggestionWithdrawRequest);
        }

        /// <summary>
        /// Returns true if ClientSuggestionWithdrawRequest instances are equal
        /// </summary>
        /// <param name="input">Instance of ClientSuggestionWithdrawRequest to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientSuggestionWithdrawRequest input)
        {
            if (input == null)
                return false;

            // Reason and SuggestionId are compared by string value. Two nulls count as equal.
            return 
                (
                    this.Reason == input.Reason ||
                    (this.Reason != null &&
                    this.Reason.Equals(input.Reason))
                ) && 
                (
                    this.SuggestionId == input.SuggestionId ||
                    (this.SuggestionId != null &&
                    this.SuggestionId.Equals(input.SuggestionId))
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
                // With both fields set the hash is (41 * 59 + Reason hash) * 59 + SuggestionId
                // hash, wrapping on overflow.
                int hashCode = 41;
                if (this.Reason != null)
                    hashCode = hashCode * 59 + this.Reason.GetHashCode();
                if (this.SuggestionId != null)
                    hashCode = hashCode * 59 + this.SuggestionId.GetHashCode();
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

        /// <summary>
        /// Retry counter for the queued event. It is not a DataMember, so it is not in the JSON.
        /// </summary>
        public int Retries { get; set; }

        /// <summary>
        /// When a queued create request already got its real id, point this request at the real
        /// post and drop the local placeholder that still has the temporary id. If no real id is
        /// known yet, SuggestionId stays temporary.
        /// </summary>
        private void PrepareForProcessing()
        {
            //Replace temporary id of suggestion by the real id received from the backend for a previously executed create request
            if (SuggestionId.StartsWith(TemporaryIdManager.Instance.GetPrefixForTemporaryIdType(RENLAVO.PlatformComponents.RestEventQueueing.TemporaryIdType.Post)))
            {
                string tempId = SuggestionId;
                string realId = TemporaryIdManager.Instance.GetRealIdForTemporaryId(SuggestionId);
                if (realId != null)
                {
                    SuggestionId = realId;

                    //Delete local temporary post
                    try
                    {
                        // A failed delete is only logged, so the id swap above still takes effect.
                        PostService.Instance.DeleteClientPost(tempId, true);
                    }
                    catch (Exception e)
                    {
                        Logger.Error("[ClientPostDeleteRequest.PrepareForProcessing] Delete temporary post failed: " + e.Message, e);
                    }
                }
            }
        }

        public async Task<object> ProcessAsync()
        {
            // Must run before the send so the backend receives a real id rather than a temporary
            // one.
            PrepareForProcessing();
            return await SuggestionService.Instance.SendClientSuggestionWithdrawRequestAsync(this);
        }

        public async Task<object> CreateOfflineDataAsync()
        {
            // Running this first makes the local delete below target the real-id post whenever the
            // create request has already completed.
            PrepareForProcessing();

            try
            {
                PostService.Instance.DeleteClientPost(SuggestionId, true);
            }
            catch (Exception e)
            {
                Logger.Error("[ClientSuggestionWithdrawRequest.CreateOfflineData] Delete post failed: " + e.Message, e);
            }
            // Failures of the local delete are logged and do not stop this confirmation from being
            // returned.
            return new ClientPostDeleteConfirmation(SuggestionId);
        }

        public async Task RemoveOfflineDataAsync()
        {
            try
            {
                // The backend is fetched only for ids without the Default temporary prefix. Local
                // state for such ids is left as it is.
                if (!SuggestionId.StartsWith(TemporaryIdManager.Instance.GetPrefixForTemporaryIdType(RENLAVO.PlatformComponents.RestEventQueueing.TemporaryIdType.Default)))
                {
                    //fetch the post from the backend, which revokes the withdrawal
                    await PostService.Instance.FetchClientPostAsync(SuggestionId);
                }
            }
            catch (Exception e)
            {
                Logger.Error("[ClientSuggestionWithdrawRequest.RemoveOfflineData] " + e.Message, e);
            }
        }

        public Type GetReturnType()
        {
            // The type a successful send produces; CreateOfflineDataAsync returns a
            // ClientPostDeleteConfirmation instead.
            return typeof(ClientSuggestionWithdrawConfirmation);
        }

        public bool ShouldRetry()
        {
            return true;
        }

        public async Task HandleErrorAsync(ErrorResponse error)
        {
            // The debounce key includes SuggestionId, so each suggestion is debounced on its own
            // within a one-second window. The user is told the withdrawal failed.
            Debouncer.Debounce("HandleError" + SuggestionId, () =>
            {
                ErrorService.Instance.SendErrorEvent(this, new ErrorService.ErrorEventArgs()
                {
                    ErrorResponse = error,
                    Title = "Fehler",
                    Message = "Dein " + ClientPost.PostTypeEnumToItemName(ClientPost.PostTypeEnum.SUGGESTION) + " konnte leider nicht zurückgezogen werden, versuche es bitte später noch einmal",
                    CancelText = "OK",
                    ShowMessage = true
                });
            },
            TimeSpan.FromSeconds(1));
        }

        public void UpdateIdsForDependingEntities(IRealIdResolver realIdResolver)
        {
            //do nothing specific for this event
        }
    }
}
