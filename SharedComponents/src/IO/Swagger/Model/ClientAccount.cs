using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using Newtonsoft.Json;
using Realms;
using Realms.Weaving;
using de.bravavex.vellania.dd.BaseComponents;

namespace IO.Swagger.Model
{
    /// <summary>
    /// Account owned by a person (or group) containing all entries (transactions) as well as a resulting balance of all entries.
    /// </summary>
    [DataContract]
    [Preserve(AllMembers = true)]
    [Woven(typeof(RealmHelper))]
    public class ClientAccount : RealmObject, IEquatable<ClientAccount>, IValidatableObject
    {
        private int? _Balance;
        private string _Id;

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientAccount" /> class.
        /// ClientAccount.
        /// </summary>
        /// <param name="Balance">Resulting balance of all account entries..</param>
        /// <param name="Entries">Transactions that have occurred over time (plus and minus)..</param>
        /// <param name="Id">A server-side UUID for the entity..</param>
        public ClientAccount(int? Balance = default(int?), List<ClientAccountEntry> Entries = default(List<ClientAccountEntry>), string Id = default(string))
        {
            this.Balance = Balance;
            this.Entries = Entries;
            this.Id = Id;
        }


        [Preserve]
        public ClientAccount() { }
        
        /// <summary>
        /// Fills EntriesList from Entries, then sets each entry's stored type string. It must run
        /// before the account is added to Realm, because CopyToRealm reads _EntriesList and each
        /// entry's string field. Calling it twice appends every entry again.
        /// </summary>
        public void populateRealmCompatibleListsAndEnums()
        {
            populateEntriesList();

            foreach(ClientAccountEntry clientAccountEntry in EntriesList)
            {
                clientAccountEntry.populateRealmCompatibleListsAndEnums();
            }
        }
        
        /// <summary>
        /// Resulting balance of all account entries.
        /// </summary>
        /// <value>Resulting balance of all account entries.</value>
        [DataMember(Name = "balance", EmitDefaultValue = false)]
        [Preserve]
        public int? Balance { get => IsManaged ? (int?)GetNullableRealmIntegerValue<int>("Balance") : _Balance; set { if (!IsManaged) { _Balance = value; RaisePropertyChanged("Balance"); } else { SetNullableRealmIntegerValue<int>("Balance", value); } } }

        /// <summary>
        /// Transactions that have occurred over time (plus and minus).
        /// </summary>
        /// <value>Transactions that have occurred over time (plus and minus).</value>
        [DataMember(Name = "entries", EmitDefaultValue = false)]
        [Ignored]
        public List<ClientAccountEntry> Entries { get; set; }

        /// <summary>
        /// Created on first read and then cached: a Realm list when managed, otherwise a plain
        /// list. The cached list is not replaced when the object later becomes managed.
        /// </summary>
        [Preserve]
        public IList<ClientAccountEntry> EntriesList { get { if (_EntriesList == null) { _EntriesList = IsManaged ? GetListValue<ClientAccountEntry>("EntriesList") : new List<ClientAccountEntry>(); } return _EntriesList; } }
    
        private IList<ClientAccountEntry> _EntriesList;
        
        /// <summary>
        /// Appends without clearing. Null Entries adds nothing.
        /// </summary>
        public void populateEntriesList(){
            if (Entries != null)
                foreach(ClientAccountEntry clientAccountEntry in Entries){
                    EntriesList.Add(clientAccountEntry);
                }
        }
        
        /// <summary>
        /// Entries is the member JSON sees, since under DataContract only DataMember members are
        /// serialised. Rebuild it after reading from Realm and before ToJson. The new list holds
        /// the same entry objects.
        /// </summary>
        public void repopulateEntriesFromRealmList()
        {
            List <ClientAccountEntry> newList = new List<ClientAccountEntry>();

            if(EntriesList != null)
                foreach(ClientAccountEntry clientAccountEntry in EntriesList){
                    newList.Add(clientAccountEntry);
                }
            
            Entries = newList;
        }

        /// <summary>
        /// A server-side UUID for the entity.
        /// </summary>
        /// <value>A server-side UUID for the entity.</value>
        [PrimaryKey]
        [DataMember(Name = "id", EmitDefaultValue = false)]
        [Preserve]
        public string Id { get => IsManaged ? GetStringValue("Id") : _Id; set { if (!IsManaged) { _Id = value; RaisePropertyChanged("Id"); } else { SetStringValueUnique("Id", value); } } }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class ClientAccount {\n");
            sb.Append("  Balance: ").Append(Balance).Append("\n");
            sb.Append("  Entries: ").Append(Entries).Append("\n");
            sb.Append("  Id: ").Append(Id).Append("\n");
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
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj)
        {
            return Equals(obj as ClientAccount);
        }

        /// <summary>
        /// Returns true if ClientAccount instances are equal
        /// </summary>
        /// <param name="other">Instance of ClientAccount to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientAccount other)
        {
            if (other == null)
                return false;

            // Entries is compared element by element, and the hash code uses its elements too.
            return
                (
                    Balance == other.Balance ||
                    Balance != null &&
                    Balance.Equals(other.Balance)
                ) &&
                (
                    Entries == other.Entries ||
                    Entries != null &&
                    other.Entries != null &&
                    Entries.SequenceEqual(other.Entries)
                ) &&
                (
                    Id == other.Id ||
                    Id != null &&
                    Id.Equals(other.Id)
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
                if (Balance != null)
                    hashCode = hashCode * 59 + Balance.GetHashCode();
                if (Entries != null)
                    hashCode = hashCode * 59 + Enumerables.SequenceHashCode(Entries);
                if (Id != null)
                    hashCode = hashCode * 59 + Id.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        public IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> Validate(ValidationContext validationContext)
        {
            yield break;
        }

        private class RealmHelper : IRealmObjectHelper
        {
            [Preserve]
            public RealmHelper()
            {
            }

            public RealmObject CreateInstance()
            {
                return new ClientAccount();
            }

            [Preserve]
            public void CopyToRealm(RealmObject instance, bool update, bool skipDefaults)
            {
                var obj = (ClientAccount)instance;

                // Always written, so a null Balance overwrites a stored one.
                obj.Balance = obj._Balance;

                if (!skipDefaults || obj._EntriesList != null)
                {
                    // We need to null the _EntriesList first because otherwise we will just clear the existing RealmList
                    var toCopy = obj._EntriesList;
                    // The object is managed by now, so the next EntriesList read fetches the Realm
                    // list.
                    obj._EntriesList = null;

                    // Without skipDefaults the stored list is replaced. With it, the copied
                    // entries are appended to the stored ones.
                    if (!skipDefaults)
                    {
                        obj.EntriesList.Clear();
                    }
                    if (toCopy != null)
                    {
                        for (var i = 0; i < toCopy.Count; i++)
                        {
                            // Each entry is added to Realm first, replacing a stored entry with
                            // the same Id when update is set, then linked in the original order.
                            obj.Realm.Add(toCopy[i], update);
                            obj.EntriesList.Add(toCopy[i]);
                        }
                    }
                }
            }

            [Preserve]
            public bool TryGetPrimaryKeyValue(RealmObject instance, out object value)
            {
                var obj = (ClientAccount)instance;
                // Always reports success, even when Id is null.
                value = obj.Id;
                return true;
            }
        }
    }
}
