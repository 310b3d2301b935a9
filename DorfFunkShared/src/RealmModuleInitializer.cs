/*
 * Registers a fixed set of model types with Realm's default schema through
 * RealmSchema.AddDefaultTypes, so Realms opened with the default configuration include them. The
 * list mixes generated API models, Stored* storage models, document and paging types, and the
 * QueuedEvent and TemporaryIdPair types from the event queueing library. Initialize is one static
 * call with no guard against being called more than once.
 */
using System;
using System.Collections.Generic;
using IO.Swagger.Model;
using RENLAVO.PlatformComponents.RestEventQueueing;
using RENLAVO.PlatformComponents.RestEventQueueing.Events;
using Realms.Schema;
using DorfFunkShared.Services.Convenience.Storage.Model;
using DorfFunkShared.Services.Chat.Storage.Model;
using Realms;
using RENLAVO.PlatformComponents.Service.Common.Storage.Model;
using RENLAVO.PlatformComponents.Service.Person.Storage.Model;
using RENLAVO.PlatformComponents.Service.Features.Storage;
using DorfFunkShared.Services.Group.Storage.Model;
using DorfFunkShared.Services.Organization.Storage;
using DorfFunkShared.Services.HappeningParticipation.Storage;
using DorfFunkShared.Services.Common.Storage.Model;
using DorfFunkShared.Shared.Service.Model;
using DorfFunkShared.Services.Documents.Model;

/// <summary>
/// Internal and stateless; its only member is the static Initialize.
/// </summary>
internal class RealmModuleInitializer
{
    /// <summary>
    /// Should run before the first default Realm is opened, because that Realm's schema is built
    /// from the registered default types.
    /// </summary>
    public static void Initialize()
    {
        // A type missing from this list and from every registered service storage is not part of
        // the default schema. The library types sit in the same list as the app models, so all of
        // them share one schema.
        RealmSchema.AddDefaultTypes(new List<Type>()
        {
            //Only add types here that are not added via registered service storages
            typeof(ClientComment),
            typeof(ClientGossip),
            typeof(ClientGossipCreateInGroupRequest),
            typeof(ClientGroup),
            typeof(ClientGroupJoinConfirmation),
            typeof(ClientGroupLeaveConfirmation),
            typeof(ClientGroupPendingJoinAcceptRequest),
            typeof(ClientGroupPendingJoinDenyRequest),
            typeof(ClientHappening),
            typeof(ClientNewsItem),
            typeof(ClientOffer),
            typeof(ClientPost),
            typeof(ClientSeeking),
            typeof(ClientSpecialPost),
            typeof(ClientSuggestion),
            typeof(ClientSuggestionCategory),
            typeof(NewClientPostPage),

            typeof(PostPagingInformation),
            typeof(StoredOrganization),
            typeof(StoredOrganizationPerson),
            typeof(StoredHappeningParticipantsPage),
            typeof(StoredGroup),
            typeof(StoredGroupAdmins),
            typeof(StoredGroupMembersPage),
            typeof(ClientDocumentItem),
            typeof(ClientTemporaryDocumentItem),
            typeof(StoredConvenience),
            typeof(StoredAddress),
            typeof(StoredChat),
            typeof(StoredMessage),
            typeof(StoredParticipant),

            typeof(ClientRelativeImageCropDefinition),
            typeof(MediaItem),
            typeof(MediaItemUrls),
            typeof(ClientGeoArea),
            typeof(ClientLegalText),
            typeof(ClientLegalTextAcceptance),

            typeof(Address),
            typeof(ClientPerson),
            typeof(ClientPersonReference),
            typeof(GPSLocation),
            typeof(ClientUserDataKeyValueEntry),

            typeof(StoredPersonReference),
            typeof(StoredFeature),
            typeof(StoredMediaItem),

            typeof(TemporaryIdPair),
            typeof(QueuedEvent)
        });
    }
}
