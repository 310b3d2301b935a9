/*
 * Realm-persisted page of a group's members, keyed by Id. It holds ordered person references along
 * with the group id, a page number, a count and an optional last-page flag. Each property uses
 * Realm's accessors when managed and backing fields otherwise, and StoredGroupMembersPageComparer
 * compares pages by all of these values.
 */
using Realms;

using System.Collections.Generic;

using RENLAVO.PlatformComponents.Service.Base.Util;
using RENLAVO.PlatformComponents.Service.Person.Storage.Model;

using de.bravavex.vellania.dd.BaseComponents;

namespace DorfFunkShared.Services.Group.Storage.Model
{
    [Preserve(AllMembers = true)]
    public sealed class StoredGroupMembersPage : RealmObject, IIdentifiable
    {
        private string _id;
        private IList<StoredPersonReference> _members;
        private string _groupId;
        /// <summary>
        /// bool? lets a page record that it is unknown whether it is the last one, apart from true
        /// and false.
        /// </summary>
        private bool? _isLast;
        private int _pageNumber;
        private int _count;

        /// <summary>
        /// Id is the primary key and is written with the unique-value setter. GroupId and
        /// PageNumber are plain fields, so nothing here ties Id to them.
        /// </summary>
        [PrimaryKey]
        public string Id
        {
            get { return IsManaged ? GetStringValue(nameof(Id)) : _id; }
            set
            {
                if (IsManaged)
                {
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
        /// Fetched once and cached in _members: a live Realm list when managed, a new empty list
        /// when unmanaged. The managed state is checked only on that first read.
        /// </summary>
        public IList<StoredPersonReference> Members
        {
            get
            {
                return _members ?? (_members = IsManaged ?
                                GetListValue<StoredPersonReference>(nameof(Members)) :
                                new List<StoredPersonReference>());
            }
        }

        public string GroupId
        {
            get { return IsManaged ? GetStringValue(nameof(GroupId)) : _groupId; }
            set
            {
                if (IsManaged)
                {
                    SetStringValue(nameof(GroupId), value);
                }
                else
                {
                    _groupId = value;
                    RaisePropertyChanged(nameof(GroupId));
                }
            }
        }

        public bool? IsLast
        {
            // Uses Realm's nullable-boolean accessors, so null survives storage instead of turning
            // into false.
            get { return IsManaged ? GetNullableBooleanValue(nameof(IsLast)) : _isLast; }
            set
            {
                if (IsManaged)
                {
                    SetNullableBooleanValue(nameof(IsLast), value);
                }
                else
                {
                    _isLast = value;
                    RaisePropertyChanged(nameof(IsLast));
                }
            }
        }

        public int PageNumber
        {
            get { return IsManaged ? (int)GetRealmIntegerValue<int>(nameof(PageNumber)) : _pageNumber; }
            set
            {
                if (IsManaged)
                {
                    SetRealmIntegerValue<int>(nameof(PageNumber), value);
                }
                else
                {
                    _pageNumber = value;
                    RaisePropertyChanged(nameof(PageNumber));
                }
            }
        }

        /// <summary>
        /// Count is stored on its own; nothing here keeps it in step with Members.Count.
        /// </summary>
        public int Count
        {
            get { return IsManaged ? (int)GetRealmIntegerValue<int>(nameof(Count)) : _count; }
            set
            {
                if (IsManaged)
                {
                    SetRealmIntegerValue<int>(nameof(Count), value);
                }
                else
                {
                    _count = value;
                    RaisePropertyChanged(nameof(Count));
                }
            }
        }

    }
}
