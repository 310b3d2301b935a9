/*
 * Defines the data-contract messages for starting a chat from a post and for confirming a comment
 * change, plus a comment model that Realm can persist. Every class has null-safe value equality, a
 * hash code built from the same fields with seed 41 and multiplier 59, and a Validate that reports
 * nothing. ClientComment keeps its values in private backing fields while unmanaged and in Realm
 * storage once managed, and every woven property switches on IsManaged. Images and Attachments are
 * serialized but ignored by Realm, so PrepareForRealm has to copy them into ImagesList and
 * AttachmentsList before the comment is added. RealmHelper.CopyToRealm then pushes each backing
 * field through its setter into the Realm.
 */
using de.bravavex.vellania.dd.BaseComponents;
using IO.Swagger.Model;
using Realms;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.Serialization;

namespace IO.Swagger.Model
{
    //
    // ClientChat start on post
    //
    [DataContract]
    public class ClientChatStartOnPostRequest : System.IEquatable<ClientChatStartOnPostRequest>, IValidatableObject
    {
        /// <summary>
        /// Every parameter defaults to null, so `new ClientChatStartOnPostRequest()` builds an
        /// empty request. TemporaryMediaItemId has no parameter and must be set through its
        /// property.
        /// </summary>
        public ClientChatStartOnPostRequest(string PostId = null, string Message = null, long? SentTime = null)
        {
            this.PostId = PostId;
            this.Message = Message;
            this.SentTime = SentTime;
        }

        /// <summary>
        /// With EmitDefaultValue = false, a property left null is left out of the serialized output
        /// instead of being written as null.
        /// </summary>
        [DataMember(Name = "postId", EmitDefaultValue = false)]
        public string PostId { get; set; }

        [DataMember(Name = "message", EmitDefaultValue = false)]
        public string Message { get; set; }

        [DataMember(Name = "temporaryMediaItemId", EmitDefaultValue = false)]
        public string TemporaryMediaItemId { get; set; }

        [DataMember(Name = "sentTime", EmitDefaultValue = false)]
        public long? SentTime { get; set; }
        
        /// <summary>
        /// Builds a multi-line, human-readable dump with one "  Name: value" line per listed
        /// property. A null value appends nothing, so it shows as an empty value after the colon.
        /// </summary>
        public override string ToString()
        {
            var sb = new System.Text.StringBuilder();
            sb.Append("class ClientChatStartOnPostRequest {\n");
            sb.Append("  PostId: ").Append(PostId).Append("\n");
            sb.Append("  Message: ").Append(Message).Append("\n");
            sb.Append("  SentTime: ").Append(SentTime).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj)
        {
            // The `as` cast turns any object of another type into null, and the typed Equals
            // returns false for null.
            return this.Equals(obj as ClientChatStartOnPostRequest);
        }

        /// <summary>
        /// Returns true if ClientChatStartOnPostRequest instances are equal
        /// </summary>
        /// <param name="other">Instance of ClientChatStartOnPostRequest to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientChatStartOnPostRequest other)
        {
            // Each group below treats two nulls as equal and otherwise defers to the value's own
            // Equals. For example, PostId null on both sides matches, but null against "x" does
            // not.
            if (other == null)
                return false;

            return
                (
                    this.PostId == other.PostId ||
                    this.PostId != null &&
                    this.PostId.Equals(other.PostId)
                ) &&
                (
                    this.Message == other.Message ||
                    this.Message != null &&
                    this.Message.Equals(other.Message)
                ) &&
                (
                    this.SentTime == other.SentTime ||
                    this.SentTime != null &&
                    this.SentTime.Equals(other.SentTime)
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // Starts at 41 and, for each non-null field in order, multiplies by 59 and adds that
            // field's hash. Example: with only SentTime = 5 set, the result is 41 * 59 + 5 = 2424.
            // With every field null, it stays 41.
            unchecked // Overflow is fine, just wrap
            {
                int hash = 41;
                // Suitable nullity checks etc, of course :)
                if (this.PostId != null)
                    hash = hash * 59 + this.PostId.GetHashCode();
                if (this.Message != null)
                    hash = hash * 59 + this.Message.GetHashCode();
                if (this.SentTime != null)
                    hash = hash * 59 + this.SentTime.GetHashCode();
                return hash;
            }
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> IValidatableObject.Validate(System.ComponentModel.DataAnnotations.ValidationContext validationContext)
        {
            // An empty iterator, so DataAnnotations validation finds no errors for any property
            // values.
            yield break;
        }
    }

    /// <summary>
    /// Reply to the start-on-post request, carrying the resulting ClientChat together with the
    /// PostId it belongs to.
    /// </summary>
    [DataContract]
    public class ClientChatStartOnPostConfirmation : System.IEquatable<ClientChatStartOnPostConfirmation>, IValidatableObject
    {
        public ClientChatStartOnPostConfirmation(ClientChat Chat = null, string PostId = null)
        {
            this.Chat = Chat;
            this.PostId = PostId;
        }

        [DataMember(Name = "chat", EmitDefaultValue = false)]
        public ClientChat Chat { get; set; }

        [DataMember(Name = "postId", EmitDefaultValue = false)]
        public string PostId { get; set; }

        public override string ToString()
        {
            var sb = new System.Text.StringBuilder();
            sb.Append("class ClientChatStartOnPostConfirmation {\n");
            sb.Append("  Chat: ").Append(Chat).Append("\n");
            sb.Append("  PostId: ").Append(PostId).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as ClientChatStartOnPostConfirmation);
        }

        /// <summary>
        /// Returns true if ClientChatStartOnPostConfirmation instances are equal
        /// </summary>
        /// <param name="other">Instance of ClientChatStartOnPostConfirmation to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientChatStartOnPostConfirmation other)
        {
            if (other == null)
                return false;

            // Chat is compared with ClientChat's own Equals, so whether two confirmations match
            // depends on how that type defines equality.
            return
                (
                this.Chat == other.Chat ||
                this.Chat != null &&
                this.Chat.Equals(other.Chat)
                ) &&
                (
                this.PostId == other.PostId ||
                this.PostId != null &&
                this.PostId.Equals(other.PostId)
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
                int hash = 41;
                // Suitable nullity checks etc, of course :)
                if (this.Chat != null)
                    hash = hash * 59 + this.Chat.GetHashCode();
                if (this.PostId != null)
                    hash = hash * 59 + this.PostId.GetHashCode();
                return hash;
            }
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> IValidatableObject.Validate(System.ComponentModel.DataAnnotations.ValidationContext validationContext)
        {
            // Yields no results, so this confirmation always passes DataAnnotations validation.
            yield break;
        }
    }

    //
    //  ClientComment comment
    //

    [DataContract]
    [Preserve(AllMembers = true)]
    [Woven(typeof(ClientComment.RealmHelper))]
    public class ClientComment : RealmObject, System.IEquatable<ClientComment>, IValidatableObject
    {
        /// <summary>
        /// Every woven property below follows one pattern. The getter reads Realm storage when
        /// IsManaged and the private field otherwise. The setter writes the field and raises
        /// PropertyChanged when unmanaged, and writes to Realm when managed.
        /// </summary>
        [DataMember(Name = "filterStatus", EmitDefaultValue = false)]
        [Preserve]
        [WovenProperty]
        public string FilterStatus
        {
            get { if (this.IsManaged) return this.GetStringValue("FilterStatus"); return this.filterStatus; }
            set { if (!this.IsManaged) { this.filterStatus = value; RaisePropertyChanged("FilterStatus"); } else { this.SetStringValue("FilterStatus", value); } }
        }
        /// <summary>
        /// Holds the value only while the object is unmanaged. RealmHelper.CopyToRealm reads it
        /// directly when the comment is first copied into a Realm.
        /// </summary>
        private string filterStatus;

        /// <summary>
        /// Marked Ignored so Realm does not store it. It is a typed view over the FilterStatus
        /// string, which holds the real value.
        /// </summary>
        [Ignored]
        public ClientPost.FilterStatusEnum? FilterStatusEnumValue
        {
            get
            {
                // The conversion is applied only when FilterStatus is non-null. A null string
                // yields a null enum without calling ToNullableEnum.
                return FilterStatus?.ToNullableEnum<ClientPost.FilterStatusEnum>();
            }
            set
            {
                // Stores the enum member name as text, and assigning null clears FilterStatus.
                // Because it goes through the FilterStatus setter, it works in both the managed
                // and the unmanaged case.
                this.FilterStatus = value?.ToString();
            }
        }

        /// <summary>
        /// Leaves Created unset, so TimeString can only use Created if it is set later.
        /// </summary>
        public ClientComment(ClientPersonReference Creator = null, bool? Deleted = null, string Id = null, List<MediaItem> Images = null, long? LastModified = null, string PostId = null, ClientPersonReference ReplyTo = null, string Text = null)
        {
            this.Creator = Creator;
            this.Deleted = Deleted;
            this.Id = Id;
            this.Images = Images;
            this.LastModified = LastModified;
            this.PostId = PostId;
            this.ReplyTo = ReplyTo;
            this.Text = Text;
        }

        /// <summary>
        /// Sets LastModified equal to Created so that TimeString sees the comment as unedited. For
        /// example, Created = LastModified = 1000 takes the plain branch with no prefix.
        /// </summary>
        public ClientComment(string Id, string PostId, ClientPersonReference Creator, bool Deleted, long Created, string Text)
        {
            this.Id = Id;
            this.PostId = PostId;
            this.Creator = Creator;
            this.Deleted = Deleted;
            this.Created = Created;
            this.LastModified = Created;
            this.Text = Text;
        }

        /// <summary>
        /// Same as the previous constructor but also fills the serialized Images list. The images
        /// reach Realm only after PrepareForRealm copies them into ImagesList.
        /// </summary>
        public ClientComment(string Id, string PostId, ClientPersonReference Creator, bool Deleted, long Created, string Text, List<MediaItem> Images)
        {
            this.Id = Id;
            this.PostId = PostId;
            this.Creator = Creator;
            this.Deleted = Deleted;
            this.Created = Created;
            this.LastModified = Created;
            this.Text = Text;
            this.Images = Images;
        }

        /// <summary>
        /// Parameterless constructor, which RealmHelper.CreateInstance calls. Preserve keeps it
        /// from being stripped by the linker, because it is only reached through Realm.
        /// </summary>
        [Preserve]
        public ClientComment()
        {
        }

        [DataMember(Name = "created", EmitDefaultValue = false)]
        [Preserve]
        [WovenProperty]
        public long? Created
        {
            // Realm stores the value as a nullable RealmInteger<long>. The casts convert between
            // that type and plain long? in both directions.
            get { if (this.IsManaged) return (long?)this.GetNullableRealmIntegerValue<long>("Created"); return this.created; }
            set { if (!this.IsManaged) { this.created = value; RaisePropertyChanged("Created"); } else { this.SetNullableRealmIntegerValue<long>("Created", (RealmInteger<long>?)value); } }
        }
        private long? created;

        [DataMember(Name = "creator", EmitDefaultValue = false)]
        [Preserve]
        [WovenProperty]
        public ClientPersonReference Creator
        {
            get { if (this.IsManaged) return this.GetObjectValue<ClientPersonReference>("Creator"); return this.creator; }
            set { if (!this.IsManaged) { this.creator = value; RaisePropertyChanged("Creator"); } else { this.SetObjectValue("Creator", value); } }
        }
        private ClientPersonReference creator;

        [DataMember(Name = "deleted", EmitDefaultValue = false)]
        [Preserve]
        [WovenProperty]
        public bool? Deleted
        {
            get { if (this.IsManaged) return this.GetNullableBooleanValue("Deleted"); return this.deleted; }
            set { if (!this.IsManaged) { this.deleted = value; RaisePropertyChanged("Deleted"); } else { this.SetNullableBooleanValue("Deleted", value); } }
        }
        private bool? deleted;

        /// <summary>
        /// Id is the Realm primary key, and RealmHelper.TryGetPrimaryKeyValue reports it.
        /// </summary>
        [PrimaryKey]
        [DataMember(Name = "id", EmitDefaultValue = false)]
        [Preserve]
        [WovenProperty]
        public string Id
        {
            get { if (this.IsManaged) return this.GetStringValue("Id"); return this.id; }
            // A managed Id is written with the unique-value setter rather than SetStringValue,
            // because the column is the primary key.
            set { if (!this.IsManaged) { this.id = value; RaisePropertyChanged("Id"); } else { this.SetStringValueUnique("Id", value); } }
        }
        private string id;

        /// <summary>
        /// Exists only for JSON exchange and is ignored by Realm. Its contents must be moved into
        /// ImagesList by PrepareForRealm to be persisted.
        /// </summary>
        [Ignored] //Realm
        [DataMember(Name = "images", EmitDefaultValue = false)]
        protected List<MediaItem> Images { get; set; }

        /// <summary>
        /// Call this on an unmanaged comment before adding it to a Realm. It prepares each image,
        /// appends it to whatever ImagesList already holds, and then does the same for attachments.
        /// Does nothing when Images or Attachments is null.
        /// </summary>
        public void PrepareForRealm()
        {
            Images?.ForEach(i =>
            {
                i.PrepareForRealm();
                ImagesList.Add(i);
            });

            PrepareAttachmentsForRealm();
        }

        [Preserve]
        [WovenProperty]
        public IList<MediaItem> ImagesList
        {
            // Creates the list lazily and caches it. A managed comment gets the Realm-backed list,
            // while an unmanaged one gets an in-memory List. CopyToRealm clears this cache so that
            // the next access fetches the managed list.
            get
            {
                if (imagesList == null)
                {
                    if (this.IsManaged)
                        this.imagesList = this.GetListValue<MediaItem>("ImagesList");
                    else
                        this.imagesList = new List<MediaItem>();
                }

                return imagesList;
            }
        }
        private IList<MediaItem> imagesList = null;


        [DataMember(Name = "lastModified", EmitDefaultValue = false)]
        [Preserve]
        [WovenProperty]
        public long? LastModified
        {
            get { if (this.IsManaged) return (long?)this.GetNullableRealmIntegerValue<long>("LastModified"); return this.lastModified; }
            set { if (!this.IsManaged) { this.lastModified = value; RaisePropertyChanged("LastModified"); } else { this.SetNullableRealmIntegerValue<long>("LastModified", (RealmInteger<long>?)value); } }
        }
        private long? lastModified;

        [DataMember(Name = "postId", EmitDefaultValue = false)]
        [Preserve]
        [WovenProperty]
        public string PostId
        {
            get { if (this.IsManaged) return this.GetStringValue("PostId"); return this.postId; }
            set { if (!this.IsManaged) { this.postId = value; RaisePropertyChanged("PostId"); } else { this.SetStringValue("PostId", value); } }
        }
        private string postId;

        [DataMember(Name = "replyTo", EmitDefaultValue = false)]
        [Preserve]
        [WovenProperty]
        public ClientPersonReference ReplyTo
        {
            get { if (this.IsManaged) return this.GetObjectValue<ClientPersonReference>("ReplyTo"); return this.replyTo; }
            set { if (!this.IsManaged) { this.replyTo = value; RaisePropertyChanged("ReplyTo"); } else { this.SetObjectValue("ReplyTo", value); } }
        }
        private ClientPersonReference replyTo;

        [DataMember(Name = "text", EmitDefaultValue = false)]
        [Preserve]
        [WovenProperty]
        public string Text
        {
            get { if (this.IsManaged) return this.GetStringValue("Text"); return this.text; }
            set { if (!this.IsManaged) { this.text = value; RaisePropertyChanged("Text"); } else { this.SetStringValue("Text", value); } }
        }
        private string text;

        /// <summary>
        /// Get the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new System.Text.StringBuilder();
            sb.Append("class ClientComment {\n");
            sb.Append("  Creator: ").Append(Creator).Append("\n");
            sb.Append("  Deleted: ").Append(Deleted).Append("\n");
            sb.Append("  Id: ").Append(Id).Append("\n");
            sb.Append("  Images: ").Append(Images).Append("\n");
            sb.Append("  LastModified: ").Append(LastModified).Append("\n");
            sb.Append("  PostId: ").Append(PostId).Append("\n");
            sb.Append("  ReplyTo: ").Append(ReplyTo).Append("\n");
            sb.Append("  Text: ").Append(Text).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Get the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // Newtonsoft.Json honours the DataContract/DataMember attributes, so the JSON uses the
            // lowercase member names. Properties without DataMember, such as ImagesList,
            // TimeString and FilterStatusEnumValue, are left out.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as ClientComment);
        }

        /// <summary>
        /// Returns true if ClientComment instances are equal
        /// </summary>
        /// <param name="other">Instance of ClientComment to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientComment other)
        {
            if (other == null)
                return false;

            // Compares eight fields. FilterStatus, Created, LikeCount, Liked and Attachments are
            // not part of equality. Images counts as equal when both are null, or when both are
            // non-null with the same elements in the same order (SequenceEqual).
            return
                (
                    this.Creator == other.Creator ||
                    this.Creator != null &&
                    this.Creator.Equals(other.Creator)
                ) &&
                (
                    this.Deleted == other.Deleted ||
                    this.Deleted != null &&
                    this.Deleted.Equals(other.Deleted)
                ) &&
                (
                    this.Id == other.Id ||
                    this.Id != null &&
                    this.Id.Equals(other.Id)
                ) &&
                (
                    this.Images == other.Images ||
                    this.Images != null &&
                    other.Images != null &&
                    this.Images.SequenceEqual(other.Images)
                ) &&
                (
                    this.LastModified == other.LastModified ||
                    this.LastModified != null &&
                    this.LastModified.Equals(other.LastModified)
                ) &&
                (
                    this.PostId == other.PostId ||
                    this.PostId != null &&
                    this.PostId.Equals(other.PostId)
                ) &&
                (
                    this.ReplyTo == other.ReplyTo ||
                    this.ReplyTo != null &&
                    this.ReplyTo.Equals(other.ReplyTo)
                ) &&
                (
                    this.Text == other.Text ||
                    this.Text != null &&
                    this.Text.Equals(other.Text)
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
                int hash = 41;
                // Suitable nullity checks etc, of course :)
                if (this.Creator != null)
                    hash = hash * 59 + this.Creator.GetHashCode();
                if (this.Deleted != null)
                    hash = hash * 59 + this.Deleted.GetHashCode();
                if (this.Id != null)
                    hash = hash * 59 + this.Id.GetHashCode();
                // Hashes Images by its elements with the same helper family that matches the
                // SequenceEqual check in Equals.
                if (this.Images != null)
                    hash = hash * 59 + Enumerables.SequenceHashCode(this.Images);
                if (this.LastModified != null)
                    hash = hash * 59 + this.LastModified.GetHashCode();
                if (this.PostId != null)
                    hash = hash * 59 + this.PostId.GetHashCode();
                if (this.ReplyTo != null)
                    hash = hash * 59 + this.ReplyTo.GetHashCode();
                if (this.Text != null)
                    hash = hash * 59 + this.Text.GetHashCode();
                return hash;
            }
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> IValidatableObject.Validate(System.ComponentModel.DataAnnotations.ValidationContext validationContext)
        {
            // Produces no validation errors, whatever the property values are.
            yield break;
        }

        /// <summary>
        /// Text for display: an elapsed-time string, prefixed when the comment was changed. It is
        /// Ignored, so Realm never stores it.
        /// </summary>
        [Ignored]
        public string TimeString
        {
            get
            {
                // If neither timestamp qualifies, time keeps the default DateTime and the elapsed
                // time is measured from that default.
                var time = new System.DateTime();
                var prefix = "";
                // Counts as changed only when LastModified is set, non-zero and different from
                // Created. Example: Created 1000 with LastModified 2000 takes this branch, while
                // 1000/1000 or LastModified 0 falls through to Created. A null Created with a set,
                // non-zero LastModified also counts as changed.
                if
                (
                    this.LastModified != null &&
                    this.LastModified != 0L &&
                    this.LastModified != this.Created
                )
                {
                    time = de.bravavex.vellania.dd.BaseComponents.DateTimeUtils.toDateTimeUtc((long)this.LastModified);
                    // A deleted comment gets the deleted prefix and any other changed comment gets
                    // the edited prefix. The trailing space separates it from the elapsed text.
                    prefix = this.Deleted == true ? "gelöscht " : "editiert ";
                }
                else if (this.Created != null)
                {
                    time = de.bravavex.vellania.dd.BaseComponents.DateTimeUtils.toDateTimeUtc((long)this.Created);
                }
                // Caps a future timestamp, for example from clock skew, at now, so the elapsed
                // text is never computed from a negative span.
                if (time > System.DateTime.UtcNow)
                {
                    time = System.DateTime.UtcNow;
                }
                return prefix + de.bravavex.vellania.dd.BaseComponents.DateTimeUtils.GetAsReadableElapsedTimeTo(time, System.DateTime.UtcNow);
            }
        }

        /// <summary>
        /// Like count and liked flag, which are stored and serialized but left out of Equals,
        /// GetHashCode and ToString.
        /// </summary>
        [DataMember(Name = "likeCount", EmitDefaultValue = false)]
        [Preserve]
        [WovenProperty]
        public long? LikeCount
        {
            get { if (this.IsManaged) return (long?)this.GetNullableRealmIntegerValue<long>("LikeCount"); return this.likeCount; }
            set { if (!this.IsManaged) { this.likeCount = value; RaisePropertyChanged("LikeCount"); } else { this.SetNullableRealmIntegerValue<long>("LikeCount", (RealmInteger<long>?)value); } }
        }
        private long? likeCount;

        [DataMember(Name = "liked", EmitDefaultValue = false)]
        [Preserve]
        [WovenProperty]
        public bool? Liked
        {
            get { if (this.IsManaged) return this.GetNullableBooleanValue("Liked"); return this.liked; }
            set { if (!this.IsManaged) { this.liked = value; RaisePropertyChanged("Liked"); } else { this.SetNullableBooleanValue("Liked", value); } }
        }
        private bool? liked;

        /// <summary>
        /// Serialized attachment list, ignored by Realm. PrepareAttachmentsForRealm copies it into
        /// AttachmentsList.
        /// </summary>
        [DataMember(Name = "attachments", EmitDefaultValue = false)]
        [Ignored] //Realm
        public List<DorfFunkShared.Services.Documents.Model.ClientDocumentItem> Attachments
        {
            get; set;
        }

        /// <summary>
        /// Same lazy, cached pattern as ImagesList: the Realm-backed list when managed, an
        /// in-memory List otherwise.
        /// </summary>
        [Preserve]
        [WovenProperty]
        public IList<DorfFunkShared.Services.Documents.Model.ClientDocumentItem> AttachmentsList
        {
            get
            {
                if (attachmentsList == null)
                {
                    if (this.IsManaged)
                        this.attachmentsList = this.GetListValue<DorfFunkShared.Services.Documents.Model.ClientDocumentItem>("AttachmentsList");
                    else
                        this.attachmentsList = new List<DorfFunkShared.Services.Documents.Model.ClientDocumentItem>();
                }

                return attachmentsList;
            }
        }
        private IList<DorfFunkShared.Services.Documents.Model.ClientDocumentItem> attachmentsList = null;

        public void PrepareAttachmentsForRealm()
        {
            // Appends each attachment to AttachmentsList. Does nothing when Attachments is null.
            Attachments?.ForEach(AttachmentsList.Add);
        }

        /// <summary>
        /// Woven helper that Realm uses to create ClientComment instances, copy an unmanaged
        /// comment's state into storage, and read its primary key.
        /// </summary>
        private class RealmHelper : Realms.Weaving.IRealmObjectHelper
        {
            [Preserve]
            public RealmHelper()
            {
            }

            /// <summary>
            /// Returns a fresh unmanaged comment built with the parameterless constructor.
            /// </summary>
            public RealmObject CreateInstance()
            {
                return new ClientComment();
            }

            /// <summary>
            /// Uses comment.Realm, so it runs on an instance already attached to a Realm. Each
            /// assignment reads a private backing field and writes it back through its setter,
            /// which then stores it in Realm.
            /// </summary>
            [Preserve]
            public void CopyToRealm(RealmObject instance, bool update, bool skipDefaults)
            {
                var comment = (ClientComment)instance;

                // With skipDefaults set, null reference values are not written, while nullable
                // value fields such as Created and Deleted are always written.
                if (!skipDefaults || comment.filterStatus != null)
                    comment.FilterStatus = comment.filterStatus;

                comment.Created = comment.created;

                // A related object is added to the Realm first, with the same update flag, and
                // only then assigned to the reference.
                if (comment.creator != null)
                    comment.Realm.Add(comment.creator, update);
                comment.Creator = comment.creator;

                comment.Deleted = comment.deleted;

                if (!skipDefaults || comment.imagesList != null)
                {
                    // Takes the locally built list and nulls the cache so that the ImagesList
                    // getter now returns the managed Realm list. Without this step, the items
                    // would be added back into the same in-memory list.
                    var images = comment.imagesList;
                    comment.imagesList = null;
                    // A full copy clears any existing managed items before adding, so the stored
                    // list ends up matching the local one.
                    if (!skipDefaults)
                        comment.ImagesList.Clear();
                    if (images != null)
                    {
                        foreach (var image in images)
                        {
                            // Each image is added to the Realm before it is appended to the
                            // managed list.
                            comment.Realm.Add(image, update);
                            comment.ImagesList.Add(image);
                        }
                    }
                }

                comment.LastModified = comment.lastModified;

                if (!skipDefaults || comment.postId != null)
                    comment.PostId = comment.postId;

                if (comment.replyTo != null)
                    comment.Realm.Add(comment.replyTo, update);
                comment.ReplyTo = comment.replyTo;

                if (!skipDefaults || comment.text != null)
                    comment.Text = comment.text;

                // Written unconditionally, like the other nullable value fields.
                comment.LikeCount = comment.likeCount;
                comment.Liked = comment.liked;

                // Same move as for images: take the local list, reset the cache, optionally clear
                // the managed list, then add each attachment to the Realm and append it.
                if (!skipDefaults || comment.attachmentsList != null)
                {
                    var attachments = comment.attachmentsList;
                    comment.attachmentsList = null;
                    if (!skipDefaults)
                        comment.AttachmentsList.Clear();
                    if (attachments != null)
                    {
                        foreach (var attachment in attachments)
                        {
                            comment.Realm.Add(attachment, update);
                            comment.AttachmentsList.Add(attachment);
                        }
                    }
                }
            }

            [Preserve]
            public bool TryGetPrimaryKeyValue(RealmObject instance, out object value)
            {
                // Always reports success, even if Id is null. The Id is returned as an object for
                // Realm to use as the key.
                value = ((ClientComment)instance).Id;
                return true;
            }
        }
    }

    //
    // Comment change confirmation (answer)
    //
    [DataContract]
    public class ClientCommentChangeConfirmation : System.IEquatable<ClientCommentChangeConfirmation>, IValidatableObject
    {
        /// <summary>
        /// Only CommentId can be set here. Comment is filled separately, typically by
        /// deserialization.
        /// </summary>
        public ClientCommentChangeConfirmation(string CommentId = null)
        {
            this.CommentId = CommentId;
        }

        [DataMember(Name = "commentId", EmitDefaultValue = false)]
        public string CommentId { get; set; }

        /// <summary>
        /// The changed comment, if the response includes one. It is serialized, but Equals and
        /// GetHashCode ignore it.
        /// </summary>
        [DataMember(Name = "comment", EmitDefaultValue = false)]
        public ClientComment Comment { get; set; }

        public override string ToString()
        {
            var sb = new System.Text.StringBuilder();
            sb.Append("class ClientCommentChangeConfirmation {\n");
            sb.Append("  CommentId: ").Append(CommentId).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Get the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // Serializes both members through Newtonsoft.Json using their DataMember names,
            // indented.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as ClientCommentChangeConfirmation);
        }

        /// <summary>
        /// Returns true if ClientCommentChangeConfirmation instances are equal
        /// </summary>
        /// <param name="other">Instance of ClientCommentChangeConfirmation to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientCommentChangeConfirmation other)
        {
            if (other == null)
                return false;

            // Equality rests on CommentId alone, so two confirmations with the same CommentId are
            // equal even when their Comment differs.
            return
                (
                    this.CommentId == other.CommentId ||
                    this.CommentId != null &&
                    this.CommentId.Equals(other.CommentId)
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
                // Seed 41, multiplied by 59 and added to the CommentId hash when CommentId is set.
                // A null CommentId gives 41.
                int hash = 41;
                // Suitable nullity checks etc, of course :)
                if (this.CommentId != null)
                    hash = hash * 59 + this.CommentId.GetHashCode();
                return hash;
            }
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> IValidatableObject.Validate(System.ComponentModel.DataAnnotations.ValidationContext validationContext)
        {
            // Nothing to check, so validation always succeeds.
            yield break;
        }
    }
}
