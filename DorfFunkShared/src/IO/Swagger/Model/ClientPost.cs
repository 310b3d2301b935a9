/*
 * Models one post as a Realm object that carries a type string, up to seven optional inner post
 * objects (one per kind), a chat id and a deletion flag. Each stored property uses a private
 * backing field while the object is unmanaged and realm storage once it is managed. When the post
 * is added, the nested RealmHelper copies those backing fields into storage, adding and linking
 * the inner objects first. PrepareForRealm must run before that add, because it fills the ID
 * primary key from the inner post matching the type. The [Ignored] properties switch on the type
 * and forward to that one inner object, and Equals and GetHashCode compare only ID.
 */
using de.bravavex.vellania.dd.BaseComponents;
using RENLAVO.PlatformComponents.Settings;
using DorfFunkShared.Services;
using DorfFunkShared.Services.Documents.Model;
using Realms;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Realms.Schema;
using RestSharp;
using System;
using System.Runtime.Serialization;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.ComponentModel.DataAnnotations;

namespace IO.Swagger.Model {
    /// <summary>
    /// 
    /// </summary>
    [Realms.Preserve(AllMembers = true)]
    [DataContract]
    [Realms.Woven(typeof(RealmHelper))]
    public class ClientPost : RealmObject, IEquatable<ClientPost>, IValidatableObject
    {

        /// <summary>
        /// Gets or Sets Type
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum PostTypeEnum {
            
            /// <summary>
            /// Enum GOSSIP for "GOSSIP"
            /// </summary>
            [EnumMember(Value = "GOSSIP")]
            GOSSIP = 0,
            
            /// <summary>
            /// Enum NEWS_ITEM for "NEWS_ITEM"
            /// </summary>
            [EnumMember(Value = "NEWS_ITEM")]
            NEWS_ITEM = 1,
            
            /// <summary>
            /// Enum HAPPENING for "HAPPENING"
            /// </summary>
            [EnumMember(Value = "HAPPENING")]
            HAPPENING = 2,
            
            /// <summary>
            /// Enum OFFER for "OFFER"
            /// </summary>
            [EnumMember(Value = "OFFER")]
            OFFER = 3,
            
            /// <summary>
            /// Enum SEEKING for "SEEKING"
            /// </summary>
            [EnumMember(Value = "SEEKING")]
            SEEKING = 4,
            
            /// <summary>
            /// Enum SUGGESTION for "SUGGESTION"
            /// </summary>
            [EnumMember(Value = "SUGGESTION")]
            SUGGESTION =5,
            
            /// <summary>
            /// Enum SPECIAL_POST for "SPECIAL_POST"
            /// </summary>
            [EnumMember(Value = "SPECIAL_POST")]
            SPECIAL_POST = 6
        }

        /// <summary>
        /// Backing fields for the unmanaged state only. Once IsManaged is true, the getters read
        /// realm storage and ignore these fields. RealmHelper.CopyToRealm reads them directly to
        /// move their values into storage when the post is added.
        /// </summary>
        private string _Type;
        private string _ID;
        private ClientGossip _Gossip;
        private ClientNewsItem _NewsItem;
        private string _ChatId;
        private ClientOffer _Offer;
        private ClientSeeking _Seeking;
        private ClientSuggestion _Suggestion;
        private ClientHappening _Happening;
        private ClientSpecialPost _SpecialPost;
        private bool _ToBeDeleted;
        
        /// <summary>
        /// Display labels per post type. PostTypeEnumToName reads the *Name fields and
        /// PostTypeEnumToItemName reads the *ItemName fields. They are static and not readonly, so
        /// reassigning one changes the text both methods return from the next call on.
        /// </summary>
        public static string GossipName = "Plausch";
        public static string GossipItemName = "Plausch";
        public static string NewsName = "News";
        public static string NewsItemName = "News-Beitrag";
        public static string HappeningName = "Events";
        public static string HappeningItemName = "Veranstaltung";
        public static string SeekingName = "Suche";
        public static string SeekingItemName = "Gesuch";
        public static string OfferName = "Biete";
        public static string OfferItemName = "Angebot";
        public static string SuggestionName = "Sag's uns";
        public static string SuggestionItemName = "\"Sag's uns\"-Beitrag";
        public static string SpecialPostName = "Hilf mit";
        public static string SpecialPostItemName = "Hilf mit";
        public static string SpecialPostType = "dorfhelfer";

        /// <summary>
        /// Not persisted. It turns the stored type into a label in two steps, TypeEnumValue and
        /// then PostTypeEnumToName, so a post whose Type is "OFFER" shows OfferName.
        /// </summary>
        [Ignored]
        public string PostTypeToHumanString => PostTypeEnumToName(TypeEnumValue);

        /// <summary>
        /// Maps a type to its *Name label with one case per named member. It returns the current
        /// value of the static field, not a copy taken when the class was loaded.
        /// </summary>
        public static string PostTypeEnumToName(PostTypeEnum postTypeEnum)
        {
            switch (postTypeEnum)
            {
                case PostTypeEnum.GOSSIP:
                    return GossipName;
                case PostTypeEnum.NEWS_ITEM:
                    return NewsName;
                case PostTypeEnum.HAPPENING:
                    return HappeningName;
                case PostTypeEnum.OFFER:
                    return OfferName;
                case PostTypeEnum.SEEKING:
                    return SeekingName;
                case PostTypeEnum.SUGGESTION:
                    return SuggestionName;
                case PostTypeEnum.SPECIAL_POST:
                    return SpecialPostName;
                // Reached only for numeric values outside the seven named members, such as
                // (PostTypeEnum)9, which get the gossip label.
                default:
                    return GossipName;
            }
        }

        /// <summary>
        /// Counterpart of PostTypeEnumToName that returns the *ItemName label. It has the same
        /// gossip fallback for undefined values. For gossip and special posts the two labels
        /// currently hold the same text, so both methods give the same result for those kinds.
        /// </summary>
        public static string PostTypeEnumToItemName(PostTypeEnum postTypeEnum)
        {
            switch (postTypeEnum)
            {
                case PostTypeEnum.GOSSIP:
                    return GossipItemName;
                case PostTypeEnum.NEWS_ITEM:
                    return NewsItemName;
                case PostTypeEnum.HAPPENING:
                    return HappeningItemName;
                case PostTypeEnum.OFFER:
                    return OfferItemName;
                case PostTypeEnum.SEEKING:
                    return SeekingItemName;
                case PostTypeEnum.SUGGESTION:
                    return SuggestionItemName;
                case PostTypeEnum.SPECIAL_POST:
                    return SpecialPostItemName;
                default:
                    return GossipItemName;
            }
        }

        /// <summary>
        /// Typed, non-persisted view of Type. Reading parses the stored string with ToEnum and
        /// passes GOSSIP as the fallback. Writing stores value.ToString(), the member name such as
        /// "NEWS_ITEM", which matches the EnumMember names. Every switch-based property below reads
        /// this getter, so each access parses Type again.
        /// </summary>
        [Ignored]
        public PostTypeEnum TypeEnumValue { get => Type.ToEnum<PostTypeEnum>(PostTypeEnum.GOSSIP); set => Type = value.ToString(); }

        /// <summary>
        /// Gets or Sets Type
        /// </summary>

        [DataMember(Name = "type", EmitDefaultValue = false)]
        [Preserve]
        [WovenProperty]
        public string Type
        {
            // A managed post reads the "Type" column from realm storage, and an unmanaged one
            // reads _Type. Every stored property in this class splits the same way.
            get { return (IsManaged) ? GetStringValue("Type") : _Type; }
            set
            {
                // Only the unmanaged path raises PropertyChanged here. On a managed post the write
                // goes to Realm's SetStringValue instead.
                if (!IsManaged)
                {
                    _Type = value;
                    RaisePropertyChanged("Type");
                }
                else
                {
                    SetStringValue("Type", value);
                }
            }
        }

        /// <summary>
        /// Prevents obfuscating and stripping of the default constructor used by realm to build standalone objects
        /// </summary>
        [Preserve]
        public ClientPost() { }



        /// <summary>
        /// Gets or Sets ID
        /// </summary>
        [DataMember(Name = "id", EmitDefaultValue = false)]
        [PrimaryKey]
        [Preserve]
        [WovenProperty]
        public string ID
        {
            // ID is the [PrimaryKey], and it is the only member that Equals and GetHashCode look
            // at.
            get { return (IsManaged) ? GetStringValue("ID") : _ID; }
            set {
                if (!IsManaged)
                {
                    _ID = value;
                    RaisePropertyChanged("ID");
                }
                else
                {
                    // Uses the primary-key variant of the string setter instead of SetStringValue,
                    // matching the [PrimaryKey] attribute on ID.
                    SetStringValueUnique("ID", value);
                }
            }
        }

        /// <summary>
        /// Must run before the post is added to Realm, because it fills ID, the primary key, from
        /// the inner post of the current type. The inner object for that type must be non-null,
        /// since its Id is read without a null check; gossip (also the fallback for an unreadable
        /// type) without its Gossip object counts as unsupported. Returns false when the type
        /// matches no case or is gossip without a Gossip object.
        /// </summary>
        public bool PrepareForRealm()
        {
            // Fill in a special "fake ID" if the post is invalid
            Gossip?.PrepareForRealm();
            NewsItem?.PrepareForRealm();
            Offer?.PrepareForRealm();
            Seeking?.PrepareForRealm();
            Suggestion?.PrepareForRealm();
            Happening?.PrepareForRealm();
            SpecialPost?.PrepareForRealm();

            // At this point each non-null inner post has already run its own PrepareForRealm. The
            // Id values read in the switch below are therefore the ones those calls leave behind.
            // Moving the switch above those calls would read the earlier values.
            const string postIdPrefix = InvalidPostIdPrefix;
            switch (TypeEnumValue)
            {
                // The when guard is what sends gossip without a Gossip object to the default
                // branch instead of reading Gossip.Id.
                case PostTypeEnum.GOSSIP when Gossip != null:
                    ID = Gossip.Id;
                    break;
                case PostTypeEnum.NEWS_ITEM:
                    ID = NewsItem.Id;
                    break;
                case PostTypeEnum.OFFER:
                    ID = Offer.Id; 
                    break;
                case PostTypeEnum.SEEKING:
                    ID = Seeking.Id;
                    break;
                case PostTypeEnum.SUGGESTION:
                    ID = Suggestion.Id;
                    break;
                case PostTypeEnum.HAPPENING:
                    ID = Happening.Id;
                    break;
                case PostTypeEnum.SPECIAL_POST:
                    ID = SpecialPost.Id;
                    break;
                default:
                    // Builds a placeholder key from the prefix followed by a fresh 36-character
                    // GUID string. Each unsupported post therefore gets its own primary key, and
                    // two such posts do not clash when stored.
                    ID = postIdPrefix + Guid.NewGuid().ToString();
                    return false;
            }

            // Returned only for the seven matched cases, after ID has been copied from the
            // matching inner post.
            return true;
        }

        /// <summary>
        /// Public prefix of the placeholder IDs built in PrepareForRealm's default branch. An ID
        /// starting with it marks a post that matched none of the supported cases.
        /// </summary>
        public const string InvalidPostIdPrefix = "UNSUPPORTED_";

        /// <summary>
        /// Gets or Sets Gossip
        /// </summary>
        [DataMember(Name = "gossip", EmitDefaultValue = false)]
        [Preserve]
        [WovenProperty]
        public ClientGossip Gossip
        {
            // A managed read returns the linked realm object through GetObjectValue, and an
            // unmanaged read returns the plain _Gossip reference. The other six inner-post
            // properties follow the same pattern with their own column names.
            get => IsManaged ? GetObjectValue<ClientGossip>("Gossip") : _Gossip;
            set
            {
                if (!IsManaged)
                {
                    _Gossip = value;
                    RaisePropertyChanged("Gossip");
                }
                else
                {
                    // On a managed post the value is stored as a realm link. RealmHelper adds each
                    // inner object to the realm before it assigns the link here.
                    SetObjectValue<ClientGossip>("Gossip", value);
                }
            }
        }

        /// <summary>
        /// Gets or Sets NewsItem
        /// </summary>
        [DataMember(Name = "newsItem", EmitDefaultValue = false)]
        [Preserve]
        [WovenProperty]
        public ClientNewsItem NewsItem
        {
            get => IsManaged ? GetObjectValue<ClientNewsItem>("NewsItem") : _NewsItem;
            set
            {
                if (!IsManaged)
                {
                    _NewsItem = value;
                    RaisePropertyChanged("NewsItem");
                }
                else
                {
                    SetObjectValue<ClientNewsItem>("NewsItem", value);
                }
            }
        }

        /// <summary>
        /// Gets or Sets ChatId
        /// </summary>
        [DataMember(Name = "chatId", EmitDefaultValue = false)]
        [Preserve]
        [WovenProperty]
        public string ChatId
        {
            // Stored and serialized like Type, but none of the computed properties in this class
            // read it.
            get { return (IsManaged) ? GetStringValue("ChatId") : _ChatId; }
            set {
                if (!IsManaged)
                {
                    _ChatId = value;
                    RaisePropertyChanged("ChatId");
                }
                else
                {
                    SetStringValue("ChatId", value);
                }
            }
        }

        /// <summary>
        /// Gets or Sets Offer
        /// </summary>
        [DataMember(Name = "offer", EmitDefaultValue = false)]
        [Preserve]
        [WovenProperty]
        public ClientOffer Offer
        {
            get => IsManaged ? GetObjectValue<ClientOffer>("Offer") : _Offer;
            set
            {
                if (!IsManaged)
                {
                    _Offer = value;
                    RaisePropertyChanged("Offer");
                }
                else
                {
                    SetObjectValue<ClientOffer>("Offer", value);
                }
            }
        }

        /// <summary>
        /// Gets or Sets Seeking
        /// </summary>
        [DataMember(Name = "seeking", EmitDefaultValue = false)]
        [Preserve]
        [WovenProperty]
        public ClientSeeking Seeking
        {
            get => IsManaged ? GetObjectValue<ClientSeeking>("Seeking") : _Seeking;
            set
            {
                if (!IsManaged)
                {
                    _Seeking = value;
                    RaisePropertyChanged("Seeking");
                }
                else
                {
                    SetObjectValue<ClientSeeking>("Seeking", value);
                }
            }
        }

        /// <summary>
        /// Gets or Sets Suggestion
        /// </summary>
        [DataMember(Name = "suggestion", EmitDefaultValue = false)]
        [Preserve]
        [WovenProperty]
        public ClientSuggestion Suggestion
        {
            get => IsManaged ? GetObjectValue<ClientSuggestion>("Suggestion") : _Suggestion;
            set
            {
                if (!IsManaged)
                {
                    _Suggestion = value;
                    RaisePropertyChanged("Suggestion");
                }
                else
                {
                    SetObjectValue<ClientSuggestion>("Suggestion", value);
                }
            }
        }

        /// <summary>
        /// Gets or Sets Happening
        /// </summary>
        [DataMember(Name = "happening", EmitDefaultValue = false)]
        [Preserve]
        [WovenProperty]
        public ClientHappening Happening
        {
            get => IsManaged ? GetObjectValue<ClientHappening>("Happening") : _Happening;
            set
            {
                if (!IsManaged)
                {
                    _Happening = value;
                    RaisePropertyChanged("Happening");
                }
                else
                {
                    SetObjectValue<ClientHappening>("Happening", value);
                }
            }
        }

        /// <summary>
        /// Gets or Sets SpecialPost
        /// </summary>
        [DataMember(Name = "specialPost", EmitDefaultValue = false)]
        [Preserve]
        [WovenProperty]
        public ClientSpecialPost SpecialPost
        {
            get => IsManaged ? GetObjectValue<ClientSpecialPost>("SpecialPost") : _SpecialPost;
            set
            {
                if (!IsManaged)
                {
                    _SpecialPost = value;
                    RaisePropertyChanged("SpecialPost");
                }
                else
                {
                    SetObjectValue<ClientSpecialPost>("SpecialPost", value);
                }
            }
        }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Prints only the listed members, each through its own ToString. StringBuilder.Append
            // with a null inner object appends nothing, so only the label and line break remain.
            StringBuilder sb = new StringBuilder();
            sb.Append("class ClientPost {\n");
            sb.Append("  Gossip: ").Append(Gossip).Append("\n");
            sb.Append("  NewsItem: ").Append(NewsItem).Append("\n");
            sb.Append("  Offer: ").Append(Offer).Append("\n");
            sb.Append("  Seeking: ").Append(Seeking).Append("\n");
            sb.Append("  Happening: ").Append(Happening).Append("\n");
            sb.Append("  SpecialPost: ").Append(SpecialPost).Append("\n");
            sb.Append("  Type: ").Append(Type).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // Because the class has [DataContract], Newtonsoft serializes only [DataMember]
            // properties (type, id, the inner posts, chatId, toBeDeleted) under their DataMember
            // names. EmitDefaultValue = false leaves out nulls and a false toBeDeleted. The
            // computed views and Text have no DataMember and are not written.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj)
        {
            // The as cast yields null for any object that is not a ClientPost, and the typed
            // Equals returns false for null.
            return this.Equals(obj as ClientPost);
        }

        /// <summary>
        /// Returns true if ClientPost instances are equal
        /// </summary>
        /// <param name="other">Instance of ClientPost to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientPost other)
        {
            if (other == null)
                return false;

            // Compares only ID. Two posts with the same ID but different content are equal. The ==
            // check also makes two posts that both have a null ID equal.
            return 
                (
                    this.ID == other.ID ||
                    this.ID != null &&
                    this.ID.Equals(other.ID)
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
                // Starts at 41 and folds in ID, the key used by Equals, as hash * 59 + ID hash,
                // wrapping on overflow. With ID set, and its hash h, the result is 41 * 59 + h =
                // 2419 + h.
                int hash = 41;
                // With a null ID the hash stays 41. All posts without an ID therefore share one
                // hash, which fits Equals treating them as equal.
                if (ID != null)
                    hash = hash * 59 + ID.GetHashCode();
                return hash;
            }
        }

        #region Helper functions

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
        {
            // Yields no results, so IValidatableObject validation always passes for this type.
            yield break;
        }

        #endregion Helper functions

#region Properties

        /// <summary>
        /// Not persisted. Like the views after it, this reads the inner post selected by
        /// TypeEnumValue and gives null when that inner object is missing.
        /// </summary>
        [Ignored]
        public long? CommentCount
        {
            get
            {
                switch (TypeEnumValue)
                {
                    case PostTypeEnum.GOSSIP:
                        return Gossip?.CommentCount;
                    case PostTypeEnum.NEWS_ITEM:
                        return NewsItem?.CommentCount;
                    case PostTypeEnum.OFFER:
                        return Offer?.CommentCount;
                    case PostTypeEnum.SEEKING:
                        return Seeking?.CommentCount;
                    case PostTypeEnum.SUGGESTION:
                        return Suggestion?.CommentCount;
                    case PostTypeEnum.HAPPENING:
                        return Happening?.CommentCount;
                    case PostTypeEnum.SPECIAL_POST:
                        return SpecialPost?.CommentCount;
                    default:
                        // Only reached for a type value outside the seven named members. It then
                        // counts the comments for this ID through CommentService, and returns null
                        // if that lookup returns null. Gossip with a null Gossip object takes the
                        // GOSSIP case and yields null, not this lookup.
                        return CommentService.Instance.GetClientCommentsForPost(ID)?.Count;
                }
            }
        }

        /// <summary>
        /// Creation time of the matching inner post. It is null for a missing inner object or an
        /// undefined type, and TimeString relies on that null.
        /// </summary>
        [Ignored]
        public long? Created
        {
            get
            {
                switch (TypeEnumValue)
                {
                    case PostTypeEnum.GOSSIP:
                        return Gossip?.Created;
                    case PostTypeEnum.NEWS_ITEM:
                        return NewsItem?.Created;
                    case PostTypeEnum.OFFER:
                        return Offer?.Created;
                    case PostTypeEnum.SEEKING:
                        return Seeking?.Created;
                    case PostTypeEnum.SUGGESTION:
                        return Suggestion?.Created;
                    case PostTypeEnum.HAPPENING:
                        return Happening?.Created;
                    case PostTypeEnum.SPECIAL_POST:
                        return SpecialPost?.Created;
                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// Last edit time of the matching inner post, with the same null rules as Created.
        /// LastModifiedString reads it.
        /// </summary>
        [Ignored]
        public long? LastModified
        {
            get
            {
                switch (TypeEnumValue)
                {
                    case PostTypeEnum.GOSSIP:
                        return Gossip?.LastModified;
                    case PostTypeEnum.NEWS_ITEM:
                        return NewsItem?.LastModified;
                    case PostTypeEnum.OFFER:
                        return Offer?.LastModified;
                    case PostTypeEnum.SEEKING:
                        return Seeking?.LastModified;
                    case PostTypeEnum.SUGGESTION:
                        return Suggestion?.LastModified;
                    case PostTypeEnum.HAPPENING:
                        return Happening?.LastModified;
                    case PostTypeEnum.SPECIAL_POST:
                        return SpecialPost?.LastModified;
                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// The later of creation time and last comment time. For example, Created 1000 and
        /// LastComment 5000 give 5000, and a post with no comments gives its Created value.
        /// </summary>
        [Ignored]
        public long? LastActivity
        {
            get
            {
                switch (TypeEnumValue)
                {
                    case PostTypeEnum.GOSSIP:
                        // The ?? 0 fallbacks make a missing inner object yield 0 rather than null.
                        // In this view only the default branch (an undefined type value) returns
                        // null.
                        return Math.Max(Gossip?.Created ?? 0, Gossip?.LastComment ?? 0);
                    case PostTypeEnum.NEWS_ITEM:
                        return Math.Max(NewsItem?.Created ?? 0, NewsItem?.LastComment ?? 0);
                    case PostTypeEnum.OFFER:
                        return Math.Max(Offer?.Created ?? 0, Offer?.LastComment ?? 0);
                    case PostTypeEnum.SEEKING:
                        return Math.Max(Seeking?.Created ?? 0, Seeking?.LastComment ?? 0);
                    case PostTypeEnum.SUGGESTION:
                        return Math.Max(Suggestion?.Created ?? 0, Suggestion?.LastComment ?? 0);
                    case PostTypeEnum.HAPPENING:
                        return Math.Max(Happening?.Created ?? 0, Happening?.LastComment ?? 0);
                    case PostTypeEnum.SPECIAL_POST:
                        return Math.Max(SpecialPost?.Created ?? 0, SpecialPost?.LastComment ?? 0);
                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// Location of the matching inner post, null when it is missing.
        /// </summary>
        [Ignored]
        public GPSLocation CreatedLocation
        {
            get
            {
                switch (TypeEnumValue)
                {
                    case PostTypeEnum.GOSSIP:
                        return Gossip?.CreatedLocation;
                    case PostTypeEnum.NEWS_ITEM:
                        return NewsItem?.CreatedLocation;
                    case PostTypeEnum.OFFER:
                        return Offer?.CreatedLocation;
                    case PostTypeEnum.SEEKING:
                        return Seeking?.CreatedLocation;
                    case PostTypeEnum.SUGGESTION:
                        return Suggestion?.CreatedLocation;
                    case PostTypeEnum.HAPPENING:
                        return Happening?.CreatedLocation;
                    // Special posts always report no location here, whatever SpecialPost holds.
                    case PostTypeEnum.SPECIAL_POST:
                        return null;
                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// Creator of the matching inner post. IsCreatedByCurrentUser depends on it.
        /// </summary>
        [Ignored]
        public ClientPersonReference Creator
        {
            get
            {
                switch (TypeEnumValue)
                {
                    case PostTypeEnum.GOSSIP:
                        return Gossip?.Creator;
                    // News items always report no creator here, so IsCreatedByCurrentUser is false
                    // for every news item.
                    case PostTypeEnum.NEWS_ITEM:
                        return null;
                    case PostTypeEnum.OFFER:
                        return Offer?.Creator;
                    case PostTypeEnum.SEEKING:
                        return Seeking?.Creator;
                    case PostTypeEnum.SUGGESTION:
                        return Suggestion?.Creator;
                    case PostTypeEnum.HAPPENING:
                        return Happening?.Creator;
                    case PostTypeEnum.SPECIAL_POST:
                        return SpecialPost?.Creator;
                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// Returns the image list that the matching inner post exposes, or null when there is no
        /// such inner post.
        /// </summary>
        [Ignored]
        public IList<MediaItem> ImagesList
        {
            get
            {
                switch (TypeEnumValue)
                {
                    case PostTypeEnum.GOSSIP:
                        return Gossip?.ImagesList;
                    case PostTypeEnum.NEWS_ITEM:
                        return NewsItem?.ImagesList;
                    case PostTypeEnum.OFFER:
                        return Offer?.ImagesList;
                    case PostTypeEnum.SEEKING:
                        return Seeking?.ImagesList;
                    case PostTypeEnum.SUGGESTION:
                        return Suggestion?.ImagesList;
                    case PostTypeEnum.HAPPENING:
                        return Happening?.ImagesList;
                    case PostTypeEnum.SPECIAL_POST:
                        return SpecialPost?.ImagesList;
                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// Same routing as ImagesList, for document attachments.
        /// </summary>
        [Ignored]
        public IList<ClientDocumentItem> AttachmentsList
        {
            get
            {
                switch (TypeEnumValue)
                {
                    case PostTypeEnum.GOSSIP:
                        return Gossip?.AttachmentsList;
                    case PostTypeEnum.NEWS_ITEM:
                        return NewsItem?.AttachmentsList;
                    case PostTypeEnum.OFFER:
                        return Offer?.AttachmentsList;
                    case PostTypeEnum.SEEKING:
                        return Seeking?.AttachmentsList;
                    case PostTypeEnum.SUGGESTION:
                        return Suggestion?.AttachmentsList;
                    case PostTypeEnum.HAPPENING:
                        return Happening?.AttachmentsList;
                    case PostTypeEnum.SPECIAL_POST:
                        return SpecialPost?.AttachmentsList;
                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// Like count of the matching inner post.
        /// </summary>
        [Ignored]
        public long? LikeCount
        {
            get
            {
                switch (TypeEnumValue)
                {
                    case PostTypeEnum.GOSSIP:
                        return Gossip?.LikeCount;
                    case PostTypeEnum.NEWS_ITEM:
                        return NewsItem?.LikeCount;
                    case PostTypeEnum.OFFER:
                        return Offer?.LikeCount;
                    case PostTypeEnum.SEEKING:
                        return Seeking?.LikeCount;
                    case PostTypeEnum.SUGGESTION:
                        return Suggestion?.LikeCount;
                    case PostTypeEnum.HAPPENING:
                        return Happening?.LikeCount;
                    case PostTypeEnum.SPECIAL_POST:
                        return SpecialPost?.LikeCount;
                    default:
                        return null;
                }
            }
            internal set // only internal because it has no representation in the backend
            {
                // Writes only to the inner post of the current type, and only when that object
                // exists. With a missing inner object or an undefined type, the value is dropped
                // without any error. The Liked and CommentsAllowed setters behave the same way.
                switch (TypeEnumValue)
                {
                    case PostTypeEnum.GOSSIP:
                        if (Gossip != null)
                        {
                            Gossip.LikeCount = value;
                        }
                        break;
                    case PostTypeEnum.NEWS_ITEM:
                        if (NewsItem != null)
                        {
                            NewsItem.LikeCount = value;
                        }
                        break;
                    case PostTypeEnum.OFFER:
                        if (Offer != null)
                        {
                            Offer.LikeCount = value;
                        }
                        break;
                    case PostTypeEnum.SEEKING:
                        if (Seeking != null)
                        {
                            Seeking.LikeCount = value;
                        }
                        break;
                    case PostTypeEnum.SUGGESTION:
                        if (Suggestion != null)
                        {
                            Suggestion.LikeCount = value;
                        }
                        break;
                    case PostTypeEnum.HAPPENING:
                        if (Happening != null)
                        {
                            Happening.LikeCount = value;
                        }
                        break;
                    case PostTypeEnum.SPECIAL_POST:
                        if (SpecialPost != null)
                        {
                            SpecialPost.LikeCount = value;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Whether the matching inner post is liked. Null means there is no inner object or the
        /// type is undefined, not that the post is not liked.
        /// </summary>
        [Ignored]
        public bool? Liked
        {
            get
            {
                switch (TypeEnumValue)
                {
                    case PostTypeEnum.GOSSIP:
                        return Gossip?.Liked;
                    case PostTypeEnum.NEWS_ITEM:
                        return NewsItem?.Liked;
                    case PostTypeEnum.OFFER:
                        return Offer?.Liked;
                    case PostTypeEnum.SEEKING:
                        return Seeking?.Liked;
                    case PostTypeEnum.SUGGESTION:
                        return Suggestion?.Liked;
                    case PostTypeEnum.HAPPENING:
                        return Happening?.Liked;
                    case PostTypeEnum.SPECIAL_POST:
                        return SpecialPost?.Liked;
                    default:
                        return null;
                }
            }
            internal set // only internal because it has no representation in the backend
            {
                switch (TypeEnumValue)
                {
                    case PostTypeEnum.GOSSIP:
                        if (Gossip != null)
                        {
                            Gossip.Liked = value;
                        }
                        break;
                    case PostTypeEnum.NEWS_ITEM:
                        if (NewsItem != null)
                        {
                            NewsItem.Liked = value;
                        }
                        break;
                    case PostTypeEnum.OFFER:
                        if (Offer != null)
                        {
                            Offer.Liked = value;
                        }
                        break;
                    case PostTypeEnum.SEEKING:
                        if (Seeking != null)
                        {
                            Seeking.Liked = value;
                        }
                        break;
                    case PostTypeEnum.SUGGESTION:
                        if (Suggestion != null)
                        {
                            Suggestion.Liked = value;
                        }
                        break;
                    case PostTypeEnum.HAPPENING:
                        if (Happening != null)
                        {
                            Happening.Liked = value;
                        }
                        break;
                    case PostTypeEnum.SPECIAL_POST:
                        if (SpecialPost != null)
                        {
                            SpecialPost.Liked = value;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// The members start at 1, so 0 (the enum's default value) is not a named status. The view
        /// below uses a nullable type, and null from it means no inner post or an undefined type.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum FilterStatusEnum {
            [EnumMember(Value = "BLOCKED")]
            BLOCKED = 1,
            [EnumMember(Value = "FLAGGED")]
            FLAGGED = 2
        }

        /// <summary>
        /// Filter status of the matching inner post, with the same null rules as the other views.
        /// </summary>
        [Ignored]
        public FilterStatusEnum? FilterStatusEnumValue
        {
            get
            {
                switch (TypeEnumValue)
                {
                    case PostTypeEnum.GOSSIP:
                        return Gossip?.FilterStatusEnumValue;
                    case PostTypeEnum.NEWS_ITEM:
                        return NewsItem?.FilterStatusEnumValue;
                    case PostTypeEnum.OFFER:
                        return Offer?.FilterStatusEnumValue;
                    case PostTypeEnum.SEEKING:
                        return Seeking?.FilterStatusEnumValue;
                    case PostTypeEnum.SUGGESTION:
                        return Suggestion?.FilterStatusEnumValue;
                    case PostTypeEnum.HAPPENING:
                        return Happening?.FilterStatusEnumValue;
                    case PostTypeEnum.SPECIAL_POST:
                        return SpecialPost?.FilterStatusEnumValue;
                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// Text of the matching inner post, null when it is missing. Unlike the other views it has
        /// neither [Ignored] nor DataMember.
        /// </summary>
        public string Text
        {
            get
            {
                switch (TypeEnumValue)
                {
                    case PostTypeEnum.GOSSIP:
                        return Gossip?.Text;
                    case PostTypeEnum.NEWS_ITEM:
                        return NewsItem?.Text;
                    case PostTypeEnum.OFFER:
                        return Offer?.Text;
                    case PostTypeEnum.SEEKING:
                        return Seeking?.Text;
                    case PostTypeEnum.SUGGESTION:
                        return Suggestion?.Text;
                    case PostTypeEnum.HAPPENING:
                        return Happening?.Text;
                    case PostTypeEnum.SPECIAL_POST:
                        return SpecialPost?.Text;
                    default:
                        return null;
                }
            }
        }


        [Ignored]
        public string TimeString
        {
            get
            {
                // A null Created falls back to the current UTC time, so the elapsed text describes
                // about zero time instead of failing. Created is read twice here, for the null
                // check and for the cast, and each read runs the type switch again.
                DateTime date = (Created != null) ? DateTimeUtils.toDateTimeUtc((long)Created) : DateTime.UtcNow;
                return date.GetAsReadableElapsedTimeTo(DateTime.UtcNow);
            }
        }

        [Ignored]
        public string LastModifiedString
        {
            get
            {
                // Same pattern for LastModified, with "editiert " put before the elapsed text.
                DateTime date = (LastModified != null) ? DateTimeUtils.toDateTimeUtc((long)LastModified) : DateTime.UtcNow;
                return "editiert " + date.GetAsReadableElapsedTimeTo(DateTime.UtcNow);
            }
        }

        /// <summary>
        /// A stored flag, unlike the computed views. A false value is left out of the JSON, and
        /// when skipDefaults is set RealmHelper does not copy it.
        /// </summary>
        [DataMember(Name = "toBeDeleted", EmitDefaultValue = false)]
        [Preserve]
        [WovenProperty]
        public bool ToBeDeleted
        {
            get { return (IsManaged)? GetBooleanValue("ToBeDeleted") : _ToBeDeleted; }
            set {
                if (!IsManaged)
                {
                    _ToBeDeleted = value;
                    RaisePropertyChanged("ToBeDeleted");
                }
                else
                {
                    SetBooleanValue("ToBeDeleted", value);
                }
            }
        }

        /// <summary>
        /// Geo area id of the matching inner post, null when it is missing.
        /// </summary>
        [Ignored]
        public string GeoAreaId
        {
            get
            {
                switch (TypeEnumValue)
                {
                    case PostTypeEnum.GOSSIP:
                        return Gossip?.GeoAreaId;
                    case PostTypeEnum.NEWS_ITEM:
                        return NewsItem?.GeoAreaId;
                    case PostTypeEnum.OFFER:
                        return Offer?.GeoAreaId;
                    case PostTypeEnum.SEEKING:
                        return Seeking?.GeoAreaId;
                    case PostTypeEnum.SUGGESTION:
                        return Suggestion?.GeoAreaId;
                    case PostTypeEnum.HAPPENING:
                        return Happening?.GeoAreaId;
                    case PostTypeEnum.SPECIAL_POST:
                        return SpecialPost?.GeoAreaId;
                    default:
                        return null;
                }
            }
        }

        [Ignored]
        public bool HiddenForOtherHomeAreas
        {
            get
            {
                // There is no NEWS_ITEM case, so news items fall to the default branch and always
                // report false. A missing inner object also gives false, so this property is never
                // null.
                switch (TypeEnumValue)
                {
                    case PostTypeEnum.GOSSIP:
                        return Gossip?.HiddenForOtherHomeAreas ?? false;
                    case PostTypeEnum.OFFER:
                        return Offer?.HiddenForOtherHomeAreas ?? false;
                    case PostTypeEnum.SEEKING:
                        return Seeking?.HiddenForOtherHomeAreas ?? false;
                    case PostTypeEnum.SUGGESTION:
                        return Suggestion?.HiddenForOtherHomeAreas ?? false;
                    case PostTypeEnum.HAPPENING:
                        return Happening?.HiddenForOtherHomeAreas ?? false;
                    case PostTypeEnum.SPECIAL_POST:
                        return SpecialPost?.HiddenForOtherHomeAreas ?? false;
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// Null means there is no inner object or the type is undefined; it does not mean that
        /// comments are forbidden.
        /// </summary>
        [Ignored]
        public bool? CommentsAllowed
        {
            get
            {
                switch (TypeEnumValue)
                {
                    case PostTypeEnum.GOSSIP:
                        return Gossip?.CommentsAllowed;
                    case PostTypeEnum.NEWS_ITEM:
                        return NewsItem?.CommentsAllowed;
                    case PostTypeEnum.OFFER:
                        return Offer?.CommentsAllowed;
                    case PostTypeEnum.SEEKING:
                        return Seeking?.CommentsAllowed;
                    case PostTypeEnum.SUGGESTION:
                        return Suggestion?.CommentsAllowed;
                    case PostTypeEnum.HAPPENING:
                        return Happening?.CommentsAllowed;
                    case PostTypeEnum.SPECIAL_POST:
                        return SpecialPost?.CommentsAllowed;
                    default:
                        return null;
                }
            }
            internal set // only internal because this is read-only on the client-side
            {
                // Same routing as the LikeCount setter. The value is dropped when the matching
                // inner post is null.
                switch (TypeEnumValue)
                {
                    case PostTypeEnum.GOSSIP:
                        if (Gossip != null)
                        {
                            Gossip.CommentsAllowed = value;
                        }
                        break;
                    case PostTypeEnum.NEWS_ITEM:
                        if (NewsItem != null)
                        {
                            NewsItem.CommentsAllowed = value;
                        }
                        break;
                    case PostTypeEnum.OFFER:
                        if (Offer != null)
                        {
                            Offer.CommentsAllowed = value;
                        }
                        break;
                    case PostTypeEnum.SEEKING:
                        if (Seeking != null)
                        {
                            Seeking.CommentsAllowed = value;
                        }
                        break;
                    case PostTypeEnum.SUGGESTION:
                        if (Suggestion != null)
                        {
                            Suggestion.CommentsAllowed = value;
                        }
                        break;
                    case PostTypeEnum.HAPPENING:
                        if (Happening != null)
                        {
                            Happening.CommentsAllowed = value;
                        }
                        break;
                    case PostTypeEnum.SPECIAL_POST:
                        if (SpecialPost != null)
                        {
                            SpecialPost.CommentsAllowed = value;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// True only when both the creator and its Id exist and equal
        /// PlatformComponentsSettings.PersonId. A null at any step gives false.
        /// </summary>
        [Ignored]
        public bool IsCreatedByCurrentUser => Creator?.Id?.Equals(PlatformComponentsSettings.PersonId) ?? false;

        /// <summary>
        /// Organization id of the matching inner post, null when it is missing.
        /// </summary>
        [Ignored]
        public string OrganizationId
        {
            get
            {
                switch (TypeEnumValue)
                {
                    case PostTypeEnum.GOSSIP:
                        return Gossip?.OrganizationId;
                    case PostTypeEnum.NEWS_ITEM:
                        return NewsItem?.OrganizationId;
                    case PostTypeEnum.OFFER:
                        return Offer?.OrganizationId;
                    case PostTypeEnum.SEEKING:
                        return Seeking?.OrganizationId;
                    case PostTypeEnum.SUGGESTION:
                        return Suggestion?.OrganizationId;
                    case PostTypeEnum.HAPPENING:
                        return Happening?.OrganizationId;
                    case PostTypeEnum.SPECIAL_POST:
                        return SpecialPost?.OrganizationId;
                    default:
                        return null;
                }
            }
        }

        #endregion

        /// <summary>
        /// The helper named in the class's [Realms.Woven] attribute. Through this Realm interface
        /// it creates instances, copies an unmanaged post's backing fields into storage and reads
        /// the post's primary key.
        /// </summary>
        private class RealmHelper : Realms.Weaving.IRealmObjectHelper
  {
    /// <summary>
    /// Returns a fresh, unmanaged post whose fields are all unset.
    /// </summary>
    public RealmObject CreateInstance()
    {
      return new ClientPost();
    }

    [Preserve]
    public void CopyToRealm(RealmObject instance, bool update, bool skipDefaults)
    {
      // The cast throws InvalidCastException if any other RealmObject type is passed in.
      var typedInstance = (ClientPost)instance;

      // The instance's Realm is used below, so the instance is attached here and these setters
      // take the managed branch, writing to storage. A string is copied unless skipDefaults is set
      // and the backing value is null. For example, skipDefaults true with _Type null leaves the
      // stored Type unchanged.
      if (!skipDefaults || (((object) typedInstance._Type) != null)) {
        typedInstance.Type = typedInstance._Type;
      }
			
      // Each non-null inner post is first added to the same realm with the same update flag. The
      // link assigned on the next line then refers to a managed object.
      if (((object) typedInstance._Gossip) != null)
      {
        typedInstance.Realm.Add(typedInstance._Gossip, update);
      }
      // The link is assigned even when the backing field is null and regardless of skipDefaults,
      // so a null inner post is written as a null link.
      typedInstance.Gossip = typedInstance._Gossip;
			
      if (((object) typedInstance._NewsItem) != null)
      {
        typedInstance.Realm.Add(typedInstance._NewsItem, update);
      }
      typedInstance.NewsItem = typedInstance._NewsItem;

      // Same rule as Type: skipped only when skipDefaults is set and _ChatId is null.
      if (!skipDefaults || (((object) typedInstance._ChatId) != null)) {
        typedInstance.ChatId = typedInstance._ChatId;
      }
			
      if (((object) typedInstance._Offer) != null)
      {
        typedInstance.Realm.Add(typedInstance._Offer, update);
      }
      typedInstance.Offer = typedInstance._Offer;
			
      if (((object) typedInstance._Seeking) != null)
      {
        typedInstance.Realm.Add(typedInstance._Seeking, update);
      }
      typedInstance.Seeking = typedInstance._Seeking;
			
      if (((object) typedInstance._Suggestion) != null)
      {
        typedInstance.Realm.Add(typedInstance._Suggestion, update);
      }
      typedInstance.Suggestion = typedInstance._Suggestion;
			
      if (((object) typedInstance._Happening) != null)
      {
        typedInstance.Realm.Add(typedInstance._Happening, update);
      }
      typedInstance.Happening = typedInstance._Happening;
			
      if (((object) typedInstance._SpecialPost) != null)
      {
        typedInstance.Realm.Add(typedInstance._SpecialPost, update);
      }
      typedInstance.SpecialPost = typedInstance._SpecialPost;

      // For this bool the default is false. With skipDefaults set, only a true value is written.
      if (!skipDefaults || typedInstance._ToBeDeleted == true) {
        typedInstance.ToBeDeleted = typedInstance._ToBeDeleted;
      }
			
    }

    /// <summary>
    /// The primary key reaches Realm through this method, because CopyToRealm never copies _ID. It
    /// always returns true and hands over whatever ID holds, including null when PrepareForRealm
    /// has not run.
    /// </summary>
    [Preserve]
    public bool TryGetPrimaryKeyValue(RealmObject instance, out object value)
    {
      var typedInstance = (ClientPost)instance;
      value = typedInstance.ID;
      return true;
    }

    /// <summary>
    /// Kept by [Preserve] like the other helper members, so the parameterless constructor is not
    /// stripped.
    /// </summary>
    [Preserve]
    public RealmHelper()
    {
    }
  }
	}
}
