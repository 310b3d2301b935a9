/*
 * Registers model types from the Swagger, storage, event-queue and local namespaces with Realm's
 * default schema, so that every listed class can be persisted by a Realm that relies on that
 * schema. Initialize must run before such a Realm is opened. A model class left out of this array
 * cannot be stored through that default schema.
 */
using IO.Swagger.Model;
using RENLAVO.PlatformComponents.Service.Features.Storage;
using RENLAVO.PlatformComponents.Service.Common.Storage.Model;
using RENLAVO.PlatformComponents.Service.Person.Storage.Model;
using Realms.Schema;
using RENLAVO.PlatformComponents.RestEventQueueing;
using RENLAVO.PlatformComponents.RestEventQueueing.Events;
using de.bravavex.vellania.dd.SharedComponents.LieferBar;

internal class RealmModuleInitializer
{
    public static void Initialize()
    {
        // A persisted class must be added to this array as well as being defined, otherwise Realm
        // will not know about it.
        RealmSchema.AddDefaultTypes(new[] { typeof(ClientContactPerson), typeof(ClientTemporaryMediaItem), typeof(BoundingBox), typeof(ClientAccount), typeof(ClientAccountEntry), typeof(ClientAccountInfo), typeof(ClientAchievement), typeof(ClientAchievementLevel), typeof(Community), typeof(MediaItem), typeof(MediaItemUrls), typeof(ClientGeoArea), typeof(ClientLegalText), typeof(ClientLegalTextAcceptance), typeof(Address), typeof(ClientPerson), typeof(ClientPersonReference), typeof(GPSLocation), typeof(ClientUserDataKeyValueEntry), typeof(StoredPersonReference), typeof(StoredFeature), typeof(StoredMediaItem), typeof(TemporaryIdPair), typeof(QueuedEvent) });
    }
}
