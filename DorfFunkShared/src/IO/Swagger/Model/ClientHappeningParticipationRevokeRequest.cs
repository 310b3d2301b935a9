using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.Net.Http;
using System.Threading.Tasks;
using RENLAVO.PlatformComponents.RestEventQueueing;
using RENLAVO.PlatformComponents.RestEventQueueing.Events;
using RENLAVO.PlatformComponents.Service.Common.Exchange.Model;
using RENLAVO.PlatformComponents.Settings;
using DorfFunkShared.Services;
using de.bravavex.vellania.dd.BaseComponents;

namespace IO.Swagger.Model
{
    /// <summary>
    /// ClientHappeningParticipationRevokeRequest
    /// </summary>
    [DataContract]
    public class ClientHappeningParticipationRevokeRequest : IEquatable<ClientHappeningParticipationRevokeRequest>, IValidatableObject, IQueueableEvent
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientHappeningParticipationRevokeRequest" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        public ClientHappeningParticipationRevokeRequest() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientHappeningParticipationRevokeRequest" /> class.
        /// </summary>
        /// <param name="HappeningId">HappeningId (required).</param>
        public ClientHappeningParticipationRevokeRequest(string HappeningId = null)
        {
            // to ensure "HappeningId" is required (not null)
            if (HappeningId == null)
            {
                // Only this constructor enforces the rule. The parameterless JSON constructor
                // leaves HappeningId null.
                throw new InvalidDataException("HappeningId is a required property for ClientHappeningParticipationRevokeRequest and cannot be null");
            }
            else
            {
                this.HappeningId = HappeningId;
            }
        }

        /// <summary>
        /// Gets or Sets HappeningId
        /// </summary>
        [DataMember(Name = "happeningId", EmitDefaultValue = false)]
        public string HappeningId { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class ClientHappeningParticipationRevokeRequest {\n");
            sb.Append("  HappeningId: ").Append(HappeningId).Append("\n");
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
            return this.Equals(input as ClientHappeningParticipationRevokeRequest);
        }

        /// <summary>
        /// Returns true if ClientHappeningParticipationRevokeRequest instances are equal
        /// </summary>
        /// <param name="input">Instance of ClientHappeningParticipationRevokeRequest to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientHappeningParticipationRevokeRequest input)
        {
            if (input == null)
                return false;

            return
                (
                    this.HappeningId == input.HappeningId ||
                    (this.HappeningId != null &&
                    this.HappeningId.Equals(input.HappeningId))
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
                if (this.HappeningId != null)
                    hashCode = hashCode * 59 + this.HappeningId.GetHashCode();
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

        #region Implementation of IQueueableEvent

        /// <summary>
        /// Always null.
        /// </summary>
        public string Identifier
        {
            get { return null; }
        }

        public int Retries { get; set; }

        /// <summary>
        /// Processes the current Event. 
        /// </summary>
        public async Task<object> ProcessAsync()
        {
            // ConfigureAwait(true) resumes on the captured context after the send.
            return await HappeningService.Instance.SendClientHappeningParticipationRevokeRequestAsync(this).ConfigureAwait(true);
        }

        /// <summary>
        /// Clears the participation locally at once, mirroring the confirm request with false.
        /// </summary>
        public async Task<object> CreateOfflineDataAsync()
        {
            try
            {
                // A failure here is only logged. A confirmation is still returned, holding the
                // locally stored post.
                await PostService.Instance.SetLocalClientHappeningParticipatedAsync(HappeningId, false).ConfigureAwait(true);
            }
            catch (Exception e)
            {
                Logger.Error("[CreateOfflineData] failed: " + e.Message, e);
            }
            return new ClientHappeningParticipationRevokeConfirmation(PostService.Instance.GetClientPost(HappeningId));
        }

        public async Task RemoveOfflineDataAsync()
        {
            try
            {
                // The rollback reloads the post from the server, so the server's participation
                // state replaces the local one.
                await PostService.Instance.FetchClientPostAsync(HappeningId).ConfigureAwait(true);
            }
            catch (Exception e)
            {
                // A failed reload is only logged, so the local flag can stay cleared until the
                // next fetch.
                Logger.Error("[RemoveOfflineData] failed: " + e.Message, e);
            }
        }

        /// <summary>
        /// Returns the type of the ReturnValue after processing
        /// </summary>
        /// <returns></returns>
        public Type GetReturnType()
        {
            return typeof (ClientHappeningParticipationRevokeConfirmation);
        }

        /// <summary>
        /// Always true, so a failed revoke stays eligible for another attempt.
        /// </summary>
        public bool ShouldRetry()
        {
            return true;
        }

        /// <summary>
        /// Empty, so no message reaches the user when a revoke fails.
        /// </summary>
        public async Task HandleErrorAsync(ErrorResponse error)
        {
        }

        public void UpdateIdsForDependingEntities(IRealIdResolver realIdResolver)
        {
        }
        #endregion
    }
}
