using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using de.bravavex.vellania.dd.BaseComponents;
using RENLAVO.PlatformComponents.RestEventQueueing;
using RENLAVO.PlatformComponents.RestEventQueueing.Events;
using RENLAVO.PlatformComponents.Service;
using DorfFunkShared.Services;
using IO.Swagger.Model;
using Newtonsoft.Json;
using Realms;
using static DorfFunkShared.Services.ErrorService;

namespace IO.Swagger.Model {
    
    /// <summary>
    /// A request to delete a client comment
    /// </summary>
    [DataContract]
    public class ClientCommentDeleteRequest : IEquatable<ClientCommentDeleteRequest>,
        System.ComponentModel.DataAnnotations.IValidatableObject, IQueueableEvent {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientCommentDeleteRequest" /> class.
        /// </summary>
        /// <param name="CommentId">id of the comment to delete (required).</param>
        public ClientCommentDeleteRequest(string CommentId = null) {
            this.CommentId = CommentId;
        }

        /// <summary>
        /// id of the comment to delete
        /// </summary>
        /// <value>id of the comment to delete</value>
        [DataMember(Name = "commentId", EmitDefaultValue = false)]
        public string CommentId { get; set; }

        /// <summary>
        /// Left out of the JSON form of the request.
        /// </summary>
        [JsonIgnore]
        public int Retries { get; set; }
        public string Identifier => null;

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString() {
            var sb = new System.Text.StringBuilder();
            sb.Append("class ClientCommentDeleteRequest {\n");
            sb.Append("  CommentId: ").Append(CommentId).Append("\n");

            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj) {
            return Equals(obj as ClientCommentDeleteRequest);
        }

        /// <summary>
        /// Returns true if ClientCommentDeleteRequest instances are equal
        /// </summary>
        /// <param name="other">Instance of ClientCommentDeleteRequest to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientCommentDeleteRequest other) {
            if (other == null)
                return false;

            return
                (
                    CommentId == other.CommentId ||
                    CommentId != null &&
                    CommentId.Equals(other.CommentId)
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode() {
            unchecked /* Overflow is fine, just wrap */ {
                int hashCode = 41;

                if (CommentId != null)
                    hashCode = hashCode * 59 + CommentId.GetHashCode();

                return hashCode;
            }
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> System.ComponentModel.DataAnnotations.IValidatableObject.Validate(
            System.ComponentModel.DataAnnotations.ValidationContext validationContext) {
            yield break;
        }
        
        [DataMember(Name = "temporaryId", EmitDefaultValue = false)]
        public string TemporaryId { get; set; }
        
        /// <summary>
        /// CommentId must be non-null. The temporary id is recorded before the swap so
        /// RemoveOfflineDataAsync can use it. On a second call, an already swapped id fails the
        /// prefix test and the recorded value is kept.
        /// </summary>
        private void PrepareForProcessing()
        {
            if(CommentId.StartsWith(TemporaryIdManager.Instance.GetPrefixForTemporaryIdType(TemporaryIdType.Comment))){
                TemporaryId = CommentId;
                var realIdForTemporaryId = TemporaryIdManager.Instance.GetRealIdForTemporaryId(CommentId);
                if (realIdForTemporaryId != null) {
                    CommentId = realIdForTemporaryId;
                }
        
            }
        }

        /// <summary>
        /// Ids are resolved just before sending, so a real id issued after queueing is used.
        /// </summary>
        public async Task<object> ProcessAsync() {
            PrepareForProcessing();
            return await CommentService.Instance.SendClientCommentDeleteRequestAsync(this);
        }

        /// <summary>
        /// A soft delete: the comment is only flagged as Deleted, so a refetch can bring it back.
        /// The comment must exist locally.
        /// </summary>
        public async Task<object> CreateOfflineDataAsync() {
            PrepareForProcessing();

            var realm = BaseDBInstance.RealmInstance;
            var comment = realm.Find<ClientComment>(CommentId);
            realm.Write(() =>
            {
                comment.Deleted = true;
                comment.LastModified = DateTimeUtils.toUtcMillis(DateTime.Now);
                // With update set to true, the object is written over the stored one with the same
                // primary key.
                realm.Add(comment, true);   
                    
            });
            // Moves the realm to the latest version before listeners of the event read the
            // comment.
            realm.Refresh();

            CommentService.Instance.TriggerCommentsRetrievedEvent(comment.PostId);

            return new ClientCommentDeleteConfirmation() {CommentId = CommentId};
        }

        /// <summary>
        /// Rolls back the delete. A comment with a recorded temporary id is deleted locally, and
        /// one with a real id is fetched again so the server's copy replaces the flagged one.
        /// Errors are logged and not rethrown.
        /// </summary>
        public async Task RemoveOfflineDataAsync() {
            try {
                if (TemporaryId != null)
                    CommentService.Instance.DeleteClientComment(CommentId);
                if(!CommentId.StartsWith(TemporaryIdManager.Instance.GetPrefixForTemporaryIdType(TemporaryIdType.Comment)))
                    await CommentService.Instance.FetchClientCommentAsync(CommentId);
            }
            catch (Exception ex) {
                Logger.Error("[ClientCommentDeleteRequest.RemoveOfflineData] " + ex.Message, ex);
            }
            
        }

        public Type GetReturnType() {
            return typeof(ClientCommentDeleteConfirmation);
        }

        /// <summary>
        /// Always retried. HandleErrorAsync shows nothing, so a final failure is silent.
        /// </summary>
        public bool ShouldRetry() {
            return true;
        }

        public async Task HandleErrorAsync(RENLAVO.PlatformComponents.Service.Common.Exchange.Model.ErrorResponse error) {
            
            // Nothing to do here. Once a comment is deleted it shouldn't be added again, 
            // because the user already decided to delete it.
        }

        public void UpdateIdsForDependingEntities(IRealIdResolver realIdResolver) {
        }
    }
}
