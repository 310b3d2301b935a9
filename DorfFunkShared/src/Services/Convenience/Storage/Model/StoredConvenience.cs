/*
 * Defines the Realm-persisted form of a convenience: a RealmObject keyed by Id that holds texts,
 * media items, links, contact details, and lists of addresses and opening lines. Scalar properties
 * have setters. The list properties are get-only and set up once with the object, so callers fill
 * those lists in place instead of assigning new ones.
 */
using System.Collections.Generic;

using RENLAVO.PlatformComponents.Service.Base.Util;

using Realms;
using RENLAVO.PlatformComponents.Service.Common;
using RENLAVO.PlatformComponents.Service.Common.Exchange.Model;
using RENLAVO.PlatformComponents.Service.Common.Storage.Model;

namespace DorfFunkShared.Services.Convenience.Storage.Model
{
    [Preserve(true, false)]
    public sealed class StoredConvenience : RealmObject, IIdentifiable
    {
        [Preserve]
        public StoredConvenience()
        {
        }

        /// <summary>
        /// Id is the Realm primary key, so there is at most one stored convenience per Id, and
        /// ConvenienceStorage.ReadConvenienceAsync looks objects up by it.
        /// </summary>
        [PrimaryKey]
        [Preserve]
        [WovenProperty]
        public string Id { get; set; }
        [Preserve]
        [WovenProperty]
        public string Name { get; set; }
        [Preserve]
        [WovenProperty]
        public string Description { get; set; }
        [Preserve]
        [WovenProperty]
        public string OrganizationName { get; set; }
        /// <summary>
        /// Media items are kept as related StoredMediaItem objects, not as plain strings.
        /// </summary>
        [Preserve]
        [WovenProperty]
        public StoredMediaItem OrganizationLogo { get; set; }
        [Preserve]
        [WovenProperty]
        public StoredMediaItem OverviewImage { get; set; }
        /// <summary>
        /// Get-only and created along with the object, so add items to this list or clear it
        /// instead of replacing it.
        /// </summary>
        [Preserve]
        [WovenProperty]
        public IList<StoredMediaItem> DetailImages { get; } = new List<StoredMediaItem>();
        [Preserve]
        [WovenProperty]
        public string Url { get; set; }
        [Preserve]
        [WovenProperty]
        public string UrlLabel { get; set; }

        // Merged from StoredConvenience.SecondCopy.cs (the other copy of this class, left out of the
        // build): the members only that copy has (its URL is this copy's Url).
        [Preserve]
        [WovenProperty]
        public string IconName { get; set; }
        [Preserve]
        [WovenProperty]
        public string Category { get; set; }
        [Preserve]
        [WovenProperty]
        public IList<IO.Swagger.Model.Address> Addresses { get; } = new List<IO.Swagger.Model.Address>();
        [Preserve]
        [WovenProperty]
        public string Phone { get; set; }
        [Preserve]
        [WovenProperty]
        public string email { get; set; }
        [Preserve]
        [WovenProperty]
        public IList<string> OpeningLines { get; } = new List<string>();
    }
}
