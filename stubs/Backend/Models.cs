// Stand-in for the platform's REST API: wire shapes (camelCase JSON, nulls omitted) and the seed file.
using System.Collections.Generic;
using System.Text.Json;

namespace Backend
{
    public class GpsLocation { public double Latitude { get; set; } public double Longitude { get; set; } }

    public class Address
    {
        public string City { get; set; }
        public GpsLocation GpsLocation { get; set; }
        public string Name { get; set; }
        public string Street { get; set; }
        public string Zip { get; set; }
    }

    public class ClientAddressListEntry { public Address Address { get; set; } public string Id { get; set; } }

    public class ClientPerson
    {
        public string AccountType { get; set; }
        public Address Address { get; set; }
        public string Email { get; set; }
        public string FirstName { get; set; }
        public string Id { get; set; }
        public string LastName { get; set; }
        public string NickName { get; set; }
        public string PhoneNumber { get; set; }
        public object ProfilePicture { get; set; }
        public string SupervisedCommunity { get; set; }
        public string HomeAreaId { get; set; }
        public List<string> VerificationStatuses { get; set; }
    }

    public class PersonRequest
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string NickName { get; set; }
        public string PhoneNumber { get; set; }
        public Address Address { get; set; }
        public string HomeAreaId { get; set; }
        public string NewHomeAreaId { get; set; }
        public string PersonId { get; set; }
    }

    public class ClientLegalTextAcceptance { public string Id { get; set; } public long? Timestamp { get; set; } }

    public class ClientLegalText
    {
        public string Id { get; set; }
        public string LegalTextIdentifier { get; set; }
        public string LegalTextType { get; set; }
        public string Name { get; set; }
        public int? OrderValue { get; set; }
        public bool? Required { get; set; }
        public string UrlText { get; set; }
        public string TextContent { get; set; }
        public string Version { get; set; }
        public string Date { get; set; }
        public ClientLegalTextAcceptance Acceptance { get; set; }

        public ClientLegalText With(ClientLegalTextAcceptance acceptance)
        {
            var copy = (ClientLegalText)MemberwiseClone();
            copy.Acceptance = acceptance;
            return copy;
        }
    }

    public class ClientLegalTextStatus
    {
        public List<ClientLegalText> AcceptedLegalTexts { get; set; }
        public bool? AllRequiredAccepted { get; set; }
        public string Id { get; set; }
        public List<ClientLegalText> OpenLegalTexts { get; set; }
    }

    public class LegalAcceptRequest { public List<string> LegalTextIdentifiersToAccept { get; set; } }

    public class SelectRequest { public string AppVariantIdentifier { get; set; } public List<string> NewSelectedGeoAreaIds { get; set; } }

    public class ClientUserDataKeyValueEntry { public string Key { get; set; } public string Value { get; set; } }

    public class ClientFeature
    {
        public bool? Enabled { get; set; }
        public string FeatureIdentifier { get; set; }
        public Dictionary<string, JsonElement> FeatureValues { get; set; }
    }

    public class ClientPushCategoryUserSetting
    {
        public string Description { get; set; }
        public string Id { get; set; }
        public bool? LoudPushEnabled { get; set; }
        public string Name { get; set; }
        public int? OrderValue { get; set; }
        public string ParentPushCategoryId { get; set; }
        public ClientPushCategoryUserSetting Copy() => (ClientPushCategoryUserSetting)MemberwiseClone();
    }

    public class ClientAppVariantVersionCheckResult { public bool? Supported { get; set; } public string Text { get; set; } public string Url { get; set; } }

    public class ErrorResponse
    {
        public string Detail { get; set; }
        public string Error { get; set; }
        public string Exception { get; set; }
        public string Message { get; set; }
        public string Path { get; set; }
        public string Status { get; set; }
        public long Timestamp { get; set; }
        public string Type { get; set; }
    }

    /// <summary>A geo area of the seed tree; ParentId and Depth are filled on load.</summary>
    public class GeoAreaNode
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string GeoAreaType { get; set; }
        public GpsLocation Center { get; set; }
        public List<GpsLocation> BoundaryPoints { get; set; }
        public Dictionary<string, JsonElement> CustomAttributes { get; set; }
        public List<GeoAreaNode> ChildGeoAreas { get; set; } = new List<GeoAreaNode>();
        public string ParentId;
        public int Depth;
        public bool Leaf => ChildGeoAreas == null || ChildGeoAreas.Count == 0;
    }

    /// <summary>ClientGeoArea as the app reads it.</summary>
    public class ClientGeoArea
    {
        public List<GpsLocation> BoundaryPoints { get; set; }
        public GpsLocation Center { get; set; }
        public List<ClientGeoArea> ChildGeoAreas { get; set; }
        public string Id { get; set; }
        public object Logo { get; set; }
        public string Name { get; set; }
        public string GeoAreaType { get; set; }
    }

    /// <summary>ClientGeoAreaExchangeModel as the app reads it.</summary>
    public class ClientGeoAreaExchangeModel
    {
        public GpsLocation Center { get; set; }
        public List<ClientGeoAreaExchangeModel> ChildGeoAreas { get; set; }
        public Dictionary<string, JsonElement> CustomAttributes { get; set; }
        public int? Depth { get; set; }
        public string GeoAreaType { get; set; }
        public bool? HomeArea { get; set; }
        public string Id { get; set; }
        public bool? Leaf { get; set; }
        public object Logo { get; set; }
        public string Name { get; set; }
        public string ParentGeoAreaId { get; set; }
    }

    public class Seed
    {
        public string AppVariantIdentifier { get; set; }
        public string MinimumVersion { get; set; }
        public string VersionText { get; set; }
        public string VersionUrl { get; set; }
        public List<GeoAreaNode> GeoAreas { get; set; } = new List<GeoAreaNode>();
        public List<ClientLegalText> LegalTexts { get; set; } = new List<ClientLegalText>();
        public List<ClientFeature> Features { get; set; } = new List<ClientFeature>();
        public List<ClientPushCategoryUserSetting> PushCategories { get; set; } = new List<ClientPushCategoryUserSetting>();
        public Dictionary<string, ScoreRule> ScoreRules { get; set; } = new Dictionary<string, ScoreRule>();
        public List<AchievementSeed> Achievements { get; set; } = new List<AchievementSeed>();
        public List<ContactPersonSeed> SupportContacts { get; set; } = new List<ContactPersonSeed>();
        public List<CommunitySeed> Communities { get; set; } = new List<CommunitySeed>();
    }

    public class ScoreRule { public int Amount { get; set; } public string Text { get; set; } }

    public class AchievementSeed
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Category { get; set; }
        public string DescriptionText { get; set; }
        public List<AchievementLevelSeed> Levels { get; set; } = new List<AchievementLevelSeed>();
    }

    /// <summary>A level is reached at MinScore points and, when Action is given, after Count such ledger entries.</summary>
    public class AchievementLevelSeed
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string DescriptionText { get; set; }
        public string ChallengeDescriptionText { get; set; }
        public int OrderValue { get; set; }
        public int MinScore { get; set; }
        public string Action { get; set; }
        public int Count { get; set; }
    }

    public class ContactPersonSeed
    {
        public string Id { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string PhoneNumber { get; set; }
        public bool Default { get; set; }
    }

    public class CommunitySeed
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public long Created { get; set; }
        public GpsLocation Center { get; set; }
        public string ShopUrl { get; set; }
        public string WebappUrl { get; set; }
        public List<ClientPerson> Contacts { get; set; } = new List<ClientPerson>();
    }
}
