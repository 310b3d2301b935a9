/*
 * Realm-persisted address record: seven string fields plus a long LastUsedTime. ToString returns
 * only the runtime type name, so printing an instance shows none of its field values.
 */
using Realms;
using Realms.Schema;
using AttributeAttribute = Realms.PrimaryKeyAttribute;

namespace DorfFunkShared.Services.Common.Storage.Model
{
    /// <summary>
    /// A savable address.
    /// </summary>
    public class StoredAddress : RealmObject
    {
        public string Id { get; set; }
        public string Street { get; set; }
        public string HouseNumber { get; set; }
        public string AdditionalInfo { get; set; }
        public string ZipCode { get; set; }
        public string City { get; set; }
        public string Country { get; set; }
        public long LastUsedTime { get; set; }

        public override string ToString()
        {
            return GetType().ToString();
        }
    }
}
