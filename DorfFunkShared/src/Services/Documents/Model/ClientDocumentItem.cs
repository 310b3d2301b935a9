/*
 * Realm-persisted document entry with string id, title and url. The parameterless constructor
 * creates an empty instance that is then filled through the setters.
 */
using RENLAVO.PlatformComponents.Service.Common.Model;
using RENLAVO.PlatformComponents.Service.Common.Storage.Model;
using IO.Swagger.Model;
using Realms;
using Realms.Schema;

namespace DorfFunkShared.Services.Documents.Model
{
    public class ClientDocumentItem : RealmObject
    {
        
        public string Id { get; set; }

        public string Title { get; set; }

        public string Url { get; set; }

        public ClientDocumentItem() {}
    }
}
