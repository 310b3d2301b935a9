/*
 * Realm-persisted admin list for one group, keyed by Id and holding ordered person references.
 * Properties go to the database when managed and to backing fields otherwise.
 * StoredGroupAdminsComparer compares these records by value.
 */
using Realms;

using System.Collections.Generic;

using RENLAVO.PlatformComponents.Service.Base.Util;
using RENLAVO.PlatformComponents.Service.Person.Storage.Model;

using de.bravavex.vellania.dd.BaseComponents;

namespace DorfFunkShared.Services.Group.Storage.Model
{
    [Preserve(AllMembers = true)]
    public sealed class StoredGroupAdmins : RealmObject, IIdentifiable
    {
        private string _id;
        private IList<StoredPersonReference> _admins;
        private string _groupId;

        /// <summary>
        /// Primary key. GroupId is a separate plain field, so nothing here requires the two to hold
        /// the same value.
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
        /// Get-only and cached on first read: a live Realm list when managed, a new empty list
        /// otherwise. Admins are added to or removed from this list, never replaced.
        /// </summary>
        public IList<StoredPersonReference> Admins
        {
            get
            {
                return _admins ?? (_admins = IsManaged ?
                                GetListValue<StoredPersonReference>(nameof(Admins)) :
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

    }
}
