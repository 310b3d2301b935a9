/*
 * Realm-persisted record of one group: name, short name, description, logo, geo-area ids, several
 * int-coded settings, a member count, membership and filter status, and a deleted flag. When the
 * object is managed, each property reads and writes the database through Realm's accessors.
 * Otherwise it uses a private backing field and raises PropertyChanged itself. Property names are
 * passed with nameof as the stored column names, so renaming a property changes the stored schema.
 */
using Realms;

using RENLAVO.PlatformComponents.Service.Common.Storage.Model;

using System.Collections.Generic;

using de.bravavex.vellania.dd.BaseComponents;

using RENLAVO.PlatformComponents.Service.Base.Util;

namespace DorfFunkShared.Services.Group.Storage.Model
{
    /// <summary>
    /// Keeps every member from being removed by the linker, even where no code references it
    /// directly.
    /// </summary>
    [Preserve(AllMembers = true)]
    public sealed class StoredGroup : RealmObject, IIdentifiable
    {
        /// <summary>
        /// Backing fields hold values only while the object is unmanaged. Once it is managed, the
        /// getters read the database and ignore these fields, except for the cached list in
        /// _geoAreaIds.
        /// </summary>
        private string _id;
        private StoredMediaItem _logo;
        private string _name;
        private string _shortName;
        private string _description;
        private IList<string> _geoAreaIds;
        private string _mainGeoAreaId;
        private int _accessibility;
        private int _visibility;
        private int _contentVisibility;
        private long _memberCount;
        private int _membershipStatus;
        private int _filterStatus;
        private bool _deleted;

        /// <summary>
        /// Id is the primary key, so it is written through the unique-value setter and must not
        /// repeat across stored groups.
        /// </summary>
        [PrimaryKey]
        public string Id
        {
            get { return IsManaged ? GetStringValue(nameof(Id)) : _id; }
            set
            {
                if (IsManaged)
                {
                    // Managed writes must happen inside a Realm write transaction, as with every
                    // managed setter here.
                    SetStringValueUnique(nameof(Id), value);
                }
                else
                {
                    _id = value;
                    RaisePropertyChanged(nameof(Id));
                }
            }
        }

        /// <summary>
        /// Logo is a link to another stored object rather than an inline value.
        /// </summary>
        public StoredMediaItem Logo
        {
            get { return IsManaged ? GetObjectValue<StoredMediaItem>(nameof(Logo)) : _logo; }
            set
            {
                if (IsManaged)
                {
                    SetObjectValue(nameof(Logo), value);
                }
                else
                {
                    _logo = value;
                    RaisePropertyChanged(nameof(Logo));
                }
            }
        }

        /// <summary>
        /// Realm treats [Required] strings as non-nullable, so a managed group cannot hold a null
        /// Name, though the unmanaged backing field accepts one.
        /// </summary>
        [Required]
        public string Name
        {
            get { return IsManaged ? GetStringValue(nameof(Name)) : _name; }
            set
            {
                if (IsManaged)
                {
                    SetStringValue(nameof(Name), value);
                }
                else
                {
                    _name = value;
                    RaisePropertyChanged(nameof(Name));
                }
            }
        }

        /// <summary>
        /// The same non-null rule as Name applies.
        /// </summary>
        [Required]
        public string ShortName
        {
            get { return IsManaged ? GetStringValue(nameof(ShortName)) : _shortName; }
            set
            {
                if (IsManaged)
                {
                    SetStringValue(nameof(ShortName), value);
                }
                else
                {
                    _shortName = value;
                    RaisePropertyChanged(nameof(ShortName));
                }
            }
        }

        /// <summary>
        /// Description has no [Required], so null is allowed in both states.
        /// </summary>
        public string Description
        {
            get { return IsManaged ? GetStringValue(nameof(Description)) : _description; }
            set
            {
                if (IsManaged)
                {
                    SetStringValue(nameof(Description), value);
                }
                else
                {
                    _description = value;
                    RaisePropertyChanged(nameof(Description));
                }
            }
        }

        /// <summary>
        /// Get-only. The list is fetched once and cached in _geoAreaIds: it is a live Realm list
        /// when managed and a new empty List&lt;string&gt; when unmanaged. Callers change its
        /// contents through this list rather than replacing it.
        /// </summary>
        public IList<string> GeoAreaIds
        {
            get
            {
                // IsManaged is checked only on the first read; later reads return the cached list
                // whichever state the object is in.
                return _geoAreaIds ?? (_geoAreaIds = IsManaged ?
                                GetListValue<string>(nameof(GeoAreaIds)) :
                                new List<string>());
            }
        }

        public string MainGeoAreaId
        {
            get { return IsManaged ? GetStringValue(nameof(MainGeoAreaId)) : _mainGeoAreaId; }
            set
            {
                if (IsManaged)
                {
                    SetStringValue(nameof(MainGeoAreaId), value);
                }
                else
                {
                    _mainGeoAreaId = value;
                    RaisePropertyChanged(nameof(MainGeoAreaId));
                }
            }
        }

        public int Accessibility
        {
            // The int-coded settings are read as RealmInteger<int> and cast back to int.
            get { return IsManaged ? (int)GetRealmIntegerValue<int>(nameof(Accessibility)) : _accessibility; }
            set
            {
                if (IsManaged)
                {
                    SetRealmIntegerValue<int>(nameof(Accessibility), value);
                }
                else
                {
                    _accessibility = value;
                    RaisePropertyChanged(nameof(Accessibility));
                }
            }
        }

        public int Visibility
        {
            get { return IsManaged ? (int)GetRealmIntegerValue<int>(nameof(Visibility)) : _visibility; }
            set
            {
                if (IsManaged)
                {
                    SetRealmIntegerValue<int>(nameof(Visibility), value);
                }
                else
                {
                    _visibility = value;
                    RaisePropertyChanged(nameof(Visibility));
                }
            }
        }

        public int ContentVisibility
        {
            get { return IsManaged ? (int)GetRealmIntegerValue<int>(nameof(ContentVisibility)) : _contentVisibility; }
            set
            {
                if (IsManaged)
                {
                    SetRealmIntegerValue<int>(nameof(ContentVisibility), value);
                }
                else
                {
                    _contentVisibility = value;
                    RaisePropertyChanged(nameof(ContentVisibility));
                }
            }
        }

        /// <summary>
        /// MemberCount is a long, unlike the int-coded fields, and uses the long integer accessors.
        /// </summary>
        public long MemberCount
        {
            get { return IsManaged ? (long)GetRealmIntegerValue<long>(nameof(MemberCount)) : _memberCount; }
            set
            {
                if (IsManaged)
                {
                    SetRealmIntegerValue<long>(nameof(MemberCount), value);
                }
                else
                {
                    _memberCount = value;
                    RaisePropertyChanged(nameof(MemberCount));
                }
            }
        }

        /// <summary>
        /// Indexed, so Realm keeps an index on MembershipStatus for queries that filter by it.
        /// </summary>
        [Indexed]
        public int MembershipStatus
        {
            get { return IsManaged ? (int)GetRealmIntegerValue<int>(nameof(MembershipStatus)) : _membershipStatus; }
            set
            {
                if (IsManaged)
                {
                    SetRealmIntegerValue<int>(nameof(MembershipStatus), value);
                }
                else
                {
                    _membershipStatus = value;
                    RaisePropertyChanged(nameof(MembershipStatus));
                }
            }
        }

        public int FilterStatus
        {
            get { return IsManaged ? (int)GetRealmIntegerValue<int>(nameof(FilterStatus)) : _filterStatus; }
            set
            {
                if (IsManaged)
                {
                    SetRealmIntegerValue<int>(nameof(FilterStatus), value);
                }
                else
                {
                    _filterStatus = value;
                    RaisePropertyChanged(nameof(FilterStatus));
                }
            }
        }

        /// <summary>
        /// Deleted is a stored flag; setting it leaves the record in the database.
        /// </summary>
        public bool Deleted
        {
            get { return IsManaged ? GetBooleanValue(nameof(Deleted)) : _deleted; }
            set
            {
                if (IsManaged)
                {
                    SetBooleanValue(nameof(Deleted), value);
                }
                else
                {
                    _deleted = value;
                    RaisePropertyChanged(nameof(Deleted));
                }
            }
        }

    }
}
