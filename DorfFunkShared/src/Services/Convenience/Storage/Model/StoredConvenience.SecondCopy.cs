/*
 * Realm-persisted copy of a convenience entity. It has string fields for name, icon, category, URL
 * and contact data, plus two get-only lists: Addresses and OpeningLines. Because the lists have no
 * setters, callers change them by adding or removing items, not by replacing them.
 */
using IO.Swagger.Model;
using Realms;
using Realms.Schema;
using System.Collections.Generic;
using AttributeAttribute = Realms.PrimaryKeyAttribute;

namespace DorfFunkShared.Services.Convenience.Storage.Model
{
    /// <summary>
    /// A savable copy of a convenience entity.
    /// </summary>
    public class StoredConvenience : RealmObject
    {
        #region Properties

        public string Id { get; set; }
        public string Name { get; set; }
        public string IconName { get; set; }
        public string Category { get; set; }
        public IList<IO.Swagger.Model.Address> Addresses { get; }
        public string URL { get; set; }
        public string Phone { get; set; }
        public string email { get; set; }
        public IList<string> OpeningLines { get; }

        #endregion Properties
    }
}
