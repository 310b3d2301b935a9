/*
 * Holds one page of client posts from the API together with the feed query it answers (page type,
 * post type, sort type and organization tag filters), and stores that page as a Realm object. Each
 * stored property uses its private backing field while the object is detached, and uses the Realm
 * accessors once IsManaged is true. The caller sets the query values and Content, then calls
 * PrepareForRealm. That call copies Content into ContentList, derives the three page-type flags
 * and builds the Id primary key through BuildId. When the page is added to a realm, the nested
 * RealmHelper moves the detached backing fields into managed storage, while Content itself is
 * ignored by Realm and only travels through JSON.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.Text;
using de.bravavex.vellania.dd.BaseComponents;
using DorfFunkShared.Services;
using DorfFunkShared.Shared.Service.Model;
using Realms;

namespace IO.Swagger.Model
{
    /// <summary>
    /// Woven(typeof(RealmHelper)) ties the class to the nested helper that creates instances,
    /// copies detached values into a realm and reports the primary key.
    /// </summary>
    [DataContract]
    [Preserve(AllMembers = true)]
    [Woven(typeof(RealmHelper))]
    public class NewClientPostPage : RealmObject, IEquatable<NewClientPostPage>, IValidatableObject
    {

        /// <summary>
        /// Stays null until PrepareForRealm or a caller sets Id; it is read as the primary key when
        /// the page is added.
        /// </summary>
        private string _id;

        /// <summary>
        /// Query values are kept as enum names in strings, and the matching *EnumValue properties
        /// convert them both ways.
        /// </summary>
        private string _postType;
        private string _pageType;
        private string _sortType;

        /// <summary>
        /// PrepareForRealm sets these flags from PageTypeEnumValue, so at most one of them is true
        /// after that call.
        /// </summary>
        private bool _isOwn;
        private bool _isParticipated;
        private bool _isFeed;

        /// <summary>
        /// Holds the detached list, or after the first read on a managed object the cached Realm
        /// list; it stays null until its getter or CopyToRealm first touches it.
        /// </summary>
        private IList<ClientPost> _contentList;
        private IList<string> _requiredOrganizationTags;
        private IList<string> _forbiddenOrganizationTags;

        /* Standard Page attributes: */
        private bool? _first;
        /// <summary>
        /// A null value means the value is absent, and EmitDefaultValue = false leaves it out of
        /// serialized output.
        /// </summary>
        private bool? _last;
        private int? _number;
        private int? _numberOfElements;
        private int? _size;
        private long? _totalElements;
        private int? _totalPages;

        /// <summary>
        /// Sets only Content and the page attributes, so Id, the query strings, the flags and the
        /// lists keep their defaults until the caller and PrepareForRealm fill them.
        /// </summary>
        public NewClientPostPage(List<ClientPost> Content = default(List<ClientPost>), bool? First = default(bool?), bool? Last = default(bool?), int? Number = default(int?), int? NumberOfElements = default(int?), int? Size = default(int?), long? TotalElements = default(long?), int? TotalPages = default(int?))
        {
            this.Content = Content;
            this.First = First;
            this.Last = Last;
            this.Number = Number;
            this.NumberOfElements = NumberOfElements;
            this.Size = Size;
            this.TotalElements = TotalElements;
            this.TotalPages = TotalPages;
        }

        /// <summary>
        /// RealmHelper.CreateInstance calls this constructor, which leaves every field at its
        /// default.
        /// </summary>
        [Preserve]
        public NewClientPostPage()
        {
        }

        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        [DataMember(Name = "id", EmitDefaultValue = false)]
        [PrimaryKey]
        [Preserve]
        [WovenProperty]
        public string Id
        {
            // A detached object returns the backing field, and a managed one reads the stored
            // column under the property name.
            get => IsManaged ? GetStringValue(nameof(Id)) : _id;
            set
            {
                // Detached writes raise PropertyChanged themselves, while managed writes go
                // through SetStringValueUnique because Id is the primary key.
                if (!IsManaged)
                {
                    _id = value;
                    RaisePropertyChanged(nameof(Id));
                }
                else SetStringValueUnique(nameof(Id), value);
            }
        }
        
        [Ignored]
        public ClientPost.PostTypeEnum? PostTypeEnumValue
        {
            // The setter stores the enum member name, or null for a null value, and BuildId later
            // writes a null value as the literal text null.
            get => PostType.ToNullableEnum<ClientPost.PostTypeEnum>();
            set => PostType = value?.ToString();
        }

        /// <summary>
        /// Gets or Sets PostType
        /// </summary>
        [DataMember(Name = "postType", EmitDefaultValue = false)]
        [Preserve]
        [WovenProperty]
        public string PostType
        {
            get => IsManaged ? GetStringValue(nameof(PostType)) : _postType;
            set
            {
                if (!IsManaged)
                {
                    _postType = value;
                    RaisePropertyChanged(nameof(PostType));
                }
                else SetStringValue(nameof(PostType), value);
            }
        }

        [Ignored]
        public PostPageType PageTypeEnumValue
        {
            // FEED is passed as the default value, and both the page-type flags and the Id in
            // PrepareForRealm are computed from this result.
            get => PageType.ToEnum<PostPageType>(PostPageType.FEED);
            set => PageType = value.ToString();
        }

        /// <summary>
        /// Gets or Sets PageType
        /// </summary>
        [DataMember(Name = "pageType", EmitDefaultValue = false)]
        [Preserve]
        [WovenProperty]
        public string PageType
        {
            get => IsManaged ? GetStringValue(nameof(PageType)) : _pageType;
            set
            {
                if (!IsManaged)
                {
                    _pageType = value;
                    RaisePropertyChanged(nameof(PageType));
                }
                else SetStringValue(nameof(PageType), value);
            }
        }

        [Ignored]
        public PostSortType? SortTypeEnumValue
        {
            // Nullable like PostTypeEnumValue: a null sort type is stored as a null string.
            get => SortType.ToNullableEnum<PostSortType>();
            set => SortType = value?.ToString();
        }

        /// <summary>
        /// Gets or Sets SortType
        /// </summary>
        [DataMember(Name = "sortType", EmitDefaultValue = false)]
        [Preserve]
        [WovenProperty]
        public string SortType
        {
            get => IsManaged ? GetStringValue(nameof(SortType)) : _sortType;
            set
            {
                if (!IsManaged)
                {
                    _sortType = value;
                    RaisePropertyChanged(nameof(SortType));
                }
                else SetStringValue(nameof(SortType), value);
            }
        }
        
        
        /// <summary>
        /// Gets or Sets IsOwn
        /// </summary>
        [DataMember(Name = "isOwn", EmitDefaultValue = false)]
        [Preserve]
        [WovenProperty]
        public bool IsOwn
        {
            // The setter is internal, so code outside this assembly can only read the flag;
            // PrepareForRealm and CopyToRealm write it.
            get => IsManaged ? GetBooleanValue(nameof(IsOwn)) : _isOwn;
            internal set
            {
                if (!IsManaged)
                {
                    _isOwn = value;
                    RaisePropertyChanged(nameof(IsOwn));
                }
                else SetBooleanValue(nameof(IsOwn), value);
            }
        }

        /// <summary>
        /// Gets or Sets IsParticipated
        /// </summary>
        [DataMember(Name = "isParticipated", EmitDefaultValue = false)]
        [Preserve]
        [WovenProperty]
        public bool IsParticipated
        {
            get => IsManaged ? GetBooleanValue(nameof(IsParticipated)) : _isParticipated;
            internal set
            {
                if (!IsManaged)
                {
                    _isParticipated = value;
                    RaisePropertyChanged(nameof(IsParticipated));
                }
                else SetBooleanValue(nameof(IsParticipated), value);
            }
        }

        /// <summary>
        /// Gets or Sets IsFeed
        /// </summary>
        [DataMember(Name = "isFeed", EmitDefaultValue = false)]
        [Preserve]
        [WovenProperty]
        public bool IsFeed
        {
            get => IsManaged ? GetBooleanValue(nameof(IsFeed)) : _isFeed;
            internal set
            {
                if (!IsManaged)
                {
                    _isFeed = value;
                    RaisePropertyChanged(nameof(IsFeed));
                }
                else SetBooleanValue(nameof(IsFeed), value);
            }
        }

        /// <summary>
        /// Gets or Sets content
        /// </summary>
        [Ignored]
        [DataMember(Name = "content", EmitDefaultValue = false)]
        public List<ClientPost> Content { get; set; }

        /// <summary>
        /// Mend: PostService and HappeningService read the page of an API response under the name
        /// "Data" (newPostPage.Data); that is this page itself. Neither stored nor sent.
        /// </summary>
        [Ignored]
        [JsonIgnore]
        public NewClientPostPage Data => this;

        /// <summary>
        /// The first read caches the list in _contentList: for a detached object that is a new
        /// empty List, and for a managed object it is the Realm list named ContentList.
        /// </summary>
        [Preserve]
        [WovenProperty]
        public IList<ClientPost> ContentList => _contentList ?? (IsManaged
                    ? _contentList = GetListValue<ClientPost>(nameof(ContentList))
                    : _contentList = new List<ClientPost>());


        /// <summary>
        /// The tag filters use the same caching as ContentList, and PrepareForRealm copies them
        /// into the Id in their list order.
        /// </summary>
        [Preserve]
        [WovenProperty]
        public IList<string> RequiredOrganizationTags => _requiredOrganizationTags ?? (IsManaged
            ? _requiredOrganizationTags = GetListValue<string>(nameof(RequiredOrganizationTags))
            : _requiredOrganizationTags = new List<string>());

        [Preserve]
        [WovenProperty]
        public IList<string> ForbiddenOrganizationTags => _forbiddenOrganizationTags ?? (IsManaged
            ? _forbiddenOrganizationTags = GetListValue<string>(nameof(ForbiddenOrganizationTags))
            : _forbiddenOrganizationTags = new List<string>());


        /// <summary>
        /// Content must be non-null, because ForEach on a null Content throws before anything is
        /// copied.
        /// </summary>
        public void PrepareForRealm()
        {
            // Each post is prepared before it is appended, so ContentList only receives posts that
            // have gone through their own PrepareForRealm.
            Content.ForEach(c => c.PrepareForRealm());
            // Posts are appended without clearing first, so a second call adds the same posts
            // again.
            Content.ForEach(ContentList.Add);
            
            // The three flags are computed before Id, and if PageType is set to one of OWN,
            // PARTICIPATED or FEED exactly one flag becomes true.
            IsOwn = PageTypeEnumValue == PostPageType.OWN;
            IsParticipated = PageTypeEnumValue == PostPageType.PARTICIPATED;
            IsFeed = PageTypeEnumValue == PostPageType.FEED;

            // A null Number becomes page 0 in the key, and the tag lists are snapshotted with
            // ToList in their current order.
            Id = BuildId(PageTypeEnumValue, Number.GetValueOrDefault(), PostTypeEnumValue, SortTypeEnumValue, RequiredOrganizationTags.ToList(), ForbiddenOrganizationTags.ToList());
        }


        /// <summary>
        /// Builds the key from every query dimension plus the page number. For example, OWN, page
        /// 2, no post or sort type, required tags x and y and no forbidden tags give
        /// pageType:OWN;postType:null;sortType:null;page:2;reqOrgTags:x,y;forbOrgTags: as the key.
        /// </summary>
        public static string BuildId(PostPageType pageType, int number, ClientPost.PostTypeEnum? postType = default(ClientPost.PostTypeEnum?), PostSortType? sortType = default(PostSortType?),
            List<string> requiredOrganizationTags = null, List<string> forbiddenOrganizationTags = null)
        {
            // A null tag list joins like an empty one, so null and empty lists produce the same
            // key; tag order also matters, so the lists x,y and y,x give different keys.
            var reqOrgTagsJoined = string.Join(",", requiredOrganizationTags ?? new List<string>());
            var forbOrgTagsJoined = string.Join(",", forbiddenOrganizationTags ?? new List<string>());
            return $"pageType:{pageType.ToString()};postType:{postType?.ToString() ?? "null"};sortType:{sortType?.ToString() ?? "null"};page:{number};reqOrgTags:{reqOrgTagsJoined};forbOrgTags:{forbOrgTagsJoined}";
        }






        /// <summary>
        /// Gets or Sets first
        /// </summary>
        [DataMember(Name = "first", EmitDefaultValue = false)]
        [Preserve]
        [WovenProperty]
        public bool? First
        {
            // The nullable page attributes below follow the same pattern as Id, but managed writes
            // use the plain nullable setters.
            get => IsManaged ? GetNullableBooleanValue(nameof(First)) : _first;
            set
            {
                if (!IsManaged)
                {
                    _first = value;
                    RaisePropertyChanged(nameof(First));
                }
                else SetNullableBooleanValue(nameof(First), value);
            }
        }

        /// <summary>
        /// Gets or Sets last
        /// </summary>
        [DataMember(Name = "last", EmitDefaultValue = false)]
        [Preserve]
        [WovenProperty]
        public bool? Last
        {
            get => IsManaged ? GetNullableBooleanValue(nameof(Last)) : _last;
            set
            {
                if (!IsManaged)
                {
                    _last = value;
                    RaisePropertyChanged(nameof(Last));
                }
                else SetNullableBooleanValue(nameof(Last), value);
            }
        }

        /// <summary>
        /// Gets or Sets number
        /// </summary>
        [DataMember(Name = "number", EmitDefaultValue = false)]
        [Preserve]
        [WovenProperty]
        public int? Number
        {
            // The managed value is read as a nullable Realm integer and cast back to int?.
            get => IsManaged ? (int?) GetNullableRealmIntegerValue<int>(nameof(Number)) : _number;
            set
            {
                if (!IsManaged)
                {
                    _number = value;
                    RaisePropertyChanged(nameof(Number));
                }
                else SetNullableRealmIntegerValue<int>(nameof(Number), value);
            }
        }

        /// <summary>
        /// Gets or Sets numberOfElements
        /// </summary>
        [DataMember(Name = "numberOfElements", EmitDefaultValue = false)]
        [Preserve]
        [WovenProperty]
        public int? NumberOfElements
        {
            get => IsManaged ? (int?) GetNullableRealmIntegerValue<int>(nameof(NumberOfElements)) : _numberOfElements;
            set
            {
                if (!IsManaged)
                {
                    _numberOfElements = value;
                    RaisePropertyChanged(nameof(NumberOfElements));
                }
                else SetNullableRealmIntegerValue<int>(nameof(NumberOfElements), value);
            }
        }

        /// <summary>
        /// Gets or Sets size
        /// </summary>
        [DataMember(Name = "size", EmitDefaultValue = false)]
        [Preserve]
        [WovenProperty]
        public int? Size
        {
            get => IsManaged ? (int?) GetNullableRealmIntegerValue<int>(nameof(Size)) : _size;
            set
            {
                if (!IsManaged)
                {
                    _size = value;
                    RaisePropertyChanged(nameof(Size));
                }
                else SetNullableRealmIntegerValue<int>(nameof(Size), value);
            }
        }

        /// <summary>
        /// Gets or Sets totalElements
        /// </summary>
        [DataMember(Name = "totalElements", EmitDefaultValue = false)]
        [Preserve]
        [WovenProperty]
        public long? TotalElements
        {
            // TotalElements is the only page attribute stored as a 64-bit integer.
            get => IsManaged ? (long?)GetNullableRealmIntegerValue<long>(nameof(TotalElements)) : _totalElements;
            set
            {
                if (!IsManaged)
                {
                    _totalElements = value;
                    RaisePropertyChanged(nameof(TotalElements));
                }
                else SetNullableRealmIntegerValue<long>(nameof(TotalElements), value);
            }
        }

        /// <summary>
        /// Gets or Sets totalPages
        /// </summary>
        [DataMember(Name = "totalPages", EmitDefaultValue = false)]
        [Preserve]
        [WovenProperty]
        public int? TotalPages
        {
            get => IsManaged ?  (int?) GetNullableRealmIntegerValue<int>(nameof(TotalPages)) : _totalPages;
            set
            {
                if (!IsManaged)
                {
                    _totalPages = value;
                    RaisePropertyChanged(nameof(TotalPages));
                }
                else SetNullableRealmIntegerValue<int>(nameof(TotalPages), value);
            }
        }
        
        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public string ToString(bool includeContent = true)
        {
            // This overload takes a parameter, so it sits beside object.ToString instead of
            // replacing it; it prints the page attributes but not Id, the query strings or the
            // flags.
            var sb = new StringBuilder();
            sb.Append("class ClientPostPage {\n");
            if (includeContent)
            {
                // Append(Content) writes the list's own ToString result, not the individual posts.
                sb.Append("  Content: ").Append(Content).Append("\n");
            }

            sb.Append("  First: ").Append(First).Append("\n");
            sb.Append("  Last: ").Append(Last).Append("\n");
            sb.Append("  Number: ").Append(Number).Append("\n");
            sb.Append("  NumberOfElements: ").Append(NumberOfElements).Append("\n");
            sb.Append("  Size: ").Append(Size).Append("\n");
            sb.Append("  TotalElements: ").Append(TotalElements).Append("\n");
            sb.Append("  TotalPages: ").Append(TotalPages).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // Because the class has DataContract, Json.NET writes only the DataMember properties,
            // so ContentList, the tag lists and Data are left out.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj)
        {
            // A null value or an object of another type becomes null through the as cast and
            // compares unequal.
            return Equals(obj as NewClientPostPage);
        }

        /// <summary>
        /// Returns true if ClientPostPage instances are equal
        /// </summary>
        /// <param name="other">Instance of ClientPostPage to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(NewClientPostPage other)
        {
            if (other == null)
            {
                return false;
            }

            // Equality covers Content, compared post by post with SequenceEqual, and the seven
            // page attributes. Id, the query strings, the flags and the Realm lists are not
            // compared.
            return
                (
                    Content == other.Content ||
                    Content != null && other.Content != null &&
                    Content.SequenceEqual(other.Content)
                ) &&
                (
                    First == other.First ||
                    First != null &&
                    First.Equals(other.First)
                ) &&
                (
                    Last == other.Last ||
                    Last != null &&
                    Last.Equals(other.Last)
                ) &&
                (
                    Number == other.Number ||
                    Number != null &&
                    Number.Equals(other.Number)
                ) &&
                (
                    NumberOfElements == other.NumberOfElements ||
                    NumberOfElements != null &&
                    NumberOfElements.Equals(other.NumberOfElements)
                ) &&
                (
                    Size == other.Size ||
                    Size != null &&
                    Size.Equals(other.Size)
                ) &&
                (
                    TotalElements == other.TotalElements ||
                    TotalElements != null &&
                    TotalElements.Equals(other.TotalElements)
                ) &&
                (
                    TotalPages == other.TotalPages ||
                    TotalPages != null &&
                    TotalPages.Equals(other.TotalPages)
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // The hash covers the same members as Equals, so two pages that are equal always get
            // the same hash code.
            unchecked // Overflow is fine, just wrap
            {
                // Each non-null member multiplies the running value by 59 and adds its own hash.
                // For example, with only First = true the result is 41 * 59 + 1 = 2420, and null
                // members are skipped.
                var hash = 41;
                if (Content != null)
                    hash = hash * 59 + Enumerables.SequenceHashCode(Content);
                if (First != null)
                    hash = hash * 59 + First.GetHashCode();
                if (Last != null)
                    hash = hash * 59 + Last.GetHashCode();
                if (Number != null)
                    hash = hash * 59 + Number.GetHashCode();
                if (NumberOfElements != null)
                    hash = hash * 59 + NumberOfElements.GetHashCode();
                if (Size != null)
                    hash = hash * 59 + Size.GetHashCode();
                if (TotalElements != null)
                    hash = hash * 59 + TotalElements.GetHashCode();
                if (TotalPages != null)
                    hash = hash * 59 + TotalPages.GetHashCode();
                return hash;
            }
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
        {
            // No rules are checked, so validation always yields an empty result.
            yield break;
        }

        /// <summary>
        /// Realm calls this helper through the Woven attribute on the class.
        /// </summary>
        private class RealmHelper : Realms.Weaving.IRealmObjectHelper
        {
            [Preserve]
            public RealmHelper()
            {
            }

            /// <summary>
            /// Returns a detached page, which Realm then binds to stored data.
            /// </summary>
            public RealmObject CreateInstance() => new NewClientPostPage();

            [Preserve]
            public void CopyToRealm(RealmObject instance, bool update, bool skipDefaults)
            {
                // Realm has already marked the object managed when this method runs, so each
                // property setter below writes to the database, while the values are read from the
                // backing fields set while detached.
                var page = (NewClientPostPage)instance;

                // When skipDefaults is true, a null string is not written, so the existing stored
                // value is kept.
                if (!skipDefaults || page._postType != null)
                    page.PostType = page._postType;
                if (!skipDefaults || page._pageType != null)
                    page.PageType = page._pageType;
                if (!skipDefaults || page._sortType != null)
                    page.SortType = page._sortType;
                // The boolean flags are written only when true if skipDefaults is set, so a false
                // flag never overwrites a stored value in that mode.
                if (!skipDefaults || page._isOwn)
                    page.IsOwn = page._isOwn;
                if (!skipDefaults || page._isParticipated)
                    page.IsParticipated = page._isParticipated;
                if (!skipDefaults || page._isFeed)
                    page.IsFeed = page._isFeed;

                // The list is copied if it was ever touched while detached, or always when
                // skipDefaults is false.
                if (!skipDefaults || page._contentList != null)
                {
                    var contentList = page._contentList;
                    // Nulling the cache makes the ContentList getter fetch the managed Realm list
                    // instead of returning the detached list.
                    page._contentList = null;
                    if (!skipDefaults)
                        page.ContentList.Clear();
                    if (contentList != null)
                    {
                        for (var i = 0; i < contentList.Count; i++)
                        {
                            // Each post is added to the realm, as an update when update is true,
                            // before it is linked into the list.
                            page.Realm.Add(contentList[i], update);
                            page.ContentList.Add(contentList[i]);
                        }
                    }
                }

                // The tag lists are copied with the same three steps: take the detached list, drop
                // the cache, then refill the managed list. Plain strings need no Realm.Add.
                if (!skipDefaults || page._requiredOrganizationTags != null)
                {
                    var requiredTags = page._requiredOrganizationTags;
                    page._requiredOrganizationTags = null;
                    if (!skipDefaults)
                        page.RequiredOrganizationTags.Clear();
                    if (requiredTags != null)
                    {
                        for (var i = 0; i < requiredTags.Count; i++)
                            page.RequiredOrganizationTags.Add(requiredTags[i]);
                    }
                }

                if (!skipDefaults || page._forbiddenOrganizationTags != null)
                {
                    var forbiddenTags = page._forbiddenOrganizationTags;
                    page._forbiddenOrganizationTags = null;
                    if (!skipDefaults)
                        page.ForbiddenOrganizationTags.Clear();
                    if (forbiddenTags != null)
                    {
                        for (var i = 0; i < forbiddenTags.Count; i++)
                            page.ForbiddenOrganizationTags.Add(forbiddenTags[i]);
                    }
                }

                // The page attributes are written in every call, whatever skipDefaults is, so a
                // null value also overwrites a stored one.
                page.First = page._first;
                page.Last = page._last;
                page.Number = page._number;
                page.NumberOfElements = page._numberOfElements;
                page.Size = page._size;
                page.TotalElements = page._totalElements;
                page.TotalPages = page._totalPages;
            }

            [Preserve]
            public bool TryGetPrimaryKeyValue(RealmObject instance, out object value)
            {
                var page = (NewClientPostPage)instance;
                // The key is read through the Id getter, and the method always reports success,
                // even when Id is still null because PrepareForRealm has not run.
                value = page.Id;
                return true;
            }
        }
    }
}
