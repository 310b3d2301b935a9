using System;
using System.Linq;
using System.Threading.Tasks;
using DorfFunkShared.Services;
using DorfFunkShared.Services.Chat.Exchange;
using DorfFunkShared.Services.Convenience.Exchange.API;
using DorfFunkShared.Services.Group;
using DorfFunkShared.Services.Group.Exchange;
using DorfFunkShared.Services.Group.Mapper;
using DorfFunkShared.Services.Group.Model;
using DorfFunkShared.Services.Group.Storage;
using DorfFunkShared.Services.Organization;
using DorfFunkShared.Services.Organization.Exchange;
using DorfFunkShared.Services.Organization.Exchange.API;
using DorfFunkShared.Services.Organization.Mapper;
using DorfFunkShared.Services.Organization.Storage;
using IO.Swagger.Api;
using IO.Swagger.Model;
using RENLAVO.PlatformComponents.Authentication;
using RENLAVO.PlatformComponents.RestEventQueueing;
using RENLAVO.PlatformComponents.Service.Base;
using RENLAVO.PlatformComponents.Service.Base.Exchange;
using RENLAVO.PlatformComponents.Service.Common;
using RENLAVO.PlatformComponents.Service.Person;
using RENLAVO.PlatformComponents.Service.Person.Mapper;
using RENLAVO.PlatformComponents.Settings;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Part 008's chat, group, organisation, convenience and verification paths through its
    /// exchanges and services, wired as the app's IoC wires them, against stubs/Backend.
    /// </summary>
    [Collection("Server")]
    public class DorfFunkSharedCommunicationTests
    {
        private const string Eppenbrunn = "c0a80001-0000-4000-8000-000000000011";

        private static async Task<(string Id, string Email)> SignUpAsync(string firstName = "Anna")
        {
            var email = await Server.SignUpAsync(firstName: firstName);
            return (PlatformComponentsSettings.PersonId, email);
        }

        private sealed class Context : IRestExchangeContext, IServiceContext, IUserContext
        {
            public bool IsAuthorized => AuthManager.Instance.IsLoggedIn;
            public IExceptionDetailsExtractor ExceptionDetailsExtractor { get; } = new SpringExceptionDetailsExtractor();
            public string CurrentUserId => PlatformComponentsSettings.PersonId;
        }

        private static readonly Context Ctx = new Context();

        private static async Task Eventually(Func<Task<bool>> condition)
        {
            for (var i = 0; i < 100 && !await condition(); i++) await Task.Delay(100);
            Assert.True(await condition());
        }

        [Fact]
        public async Task ChatOnAPostIsListedOpenedAndCountsUnreadForTheOtherPerson()
        {
            var chats = new ChatExchange(Ctx, EventQueue.Instance, new GrapevinechatApi(), new GrapevinechateventsApi(), new CommunicationchatApi());
            var author = await SignUpAsync("Autorin");
            var post = await new GrapevineposteventsApi().OnGossipCreateRequestUsingPOSTAsync(new ClientGossipCreateRequest { Text = "Wer leiht mir eine Leiter?" });
            var asker = await SignUpAsync("Fragende");

            var chat = await chats.SendChatStartOnPostAsync(post.PostId, "Ich habe eine.");
            Assert.Equal(new[] { asker.Id, author.Id }, chat.ChatParticipants.Select(p => p.Person.Id));
            await chats.SendMessageAsync(Guid.NewGuid().ToString(), chat.Id, "Wann brauchst du sie?");
            await Eventually(async () => (await chats.GetMessagesAsync(chat.Id)).Count() == 2);
            Assert.Equal(0, (await chats.GetChatAsync(chat.Id)).UnreadMessageCount ?? 0);

            // The author finds the chat with both messages unread, until it is read.
            Assert.True(AuthManager.Instance.LoginEmailPassword(author.Email, Server.Password, null));
            var own = (await chats.GetChatsAsync()).Single(c => c.Id == chat.Id);
            Assert.Equal(2, own.UnreadMessageCount);
            Assert.Equal("Wann brauchst du sie?", own.LastMessage.Message);
            Assert.Equal(post.PostId, (await chats.GetMessagesAsync(chat.Id)).First().ReferencedEntityId);
            await chats.SendChatReadAsync(chat.Id, DateTime.UtcNow.AddSeconds(1));
            await Eventually(async () => ((await chats.GetChatAsync(chat.Id)).UnreadMessageCount ?? 0) == 0);
        }

        private static GroupService NewGroupService()
        {
            var people = new PersonReferenceModelMapper(Ctx);
            var pages = new GroupMembersPageModelMapper(people);
            return new GroupService(new GroupStorage(new GroupModelMapper(), pages, new GroupAdminModelMapper(people)),
                new GroupExchange(Ctx, EventQueue.Instance, new GrapevineGroupApi()), pages, people);
        }

        private static async Task<string> CreateGroupAsync(GroupService groups, string name, Accessibility accessibility)
        {
            await groups.CreateGroupAsync("Eine Gruppe", accessibility: accessibility, contentVisibility: ContentVisibility.Anyone,
                visibility: Visibility.Anyone, includedGeoAreaIds: new() { Eppenbrunn }, mainGeoAreaId: Eppenbrunn, name: name, shortName: name);
            GroupModel created = null;
            await Eventually(async () => (created = (await groups.GetGroupsAsync(GroupType.ALL)).FirstOrDefault(g => g.Name == name)) != null);
            Assert.Equal(MembershipStatus.Approved, created.MembershipStatus);
            return created.Id;
        }

        [Fact]
        public async Task GroupsAreCreatedJoinedOpenlyOrByRequestLeftAndListTheirMembersAndAdmins()
        {
            var groups = NewGroupService();
            var admin = await SignUpAsync("Admina");
            string open = await CreateGroupAsync(groups, "Wanderfreunde " + Guid.NewGuid(), Accessibility.Public),
                closed = await CreateGroupAsync(groups, "Chor " + Guid.NewGuid(), Accessibility.ApprovalRequired);

            var member = await SignUpAsync("Mitglied");
            await groups.RefreshGroupsAsync();
            Assert.Contains(await groups.GetGroupsAsync(GroupType.ALL), g => g.Id == open && g.MembershipStatus == MembershipStatus.NotMember);
            await groups.JoinGroupAsync(open, null);
            await groups.JoinGroupAsync(closed, "Ich singe Alt.");
            await Eventually(async () => (await groups.GetGroupAsync(open)).MembershipStatus == MembershipStatus.Approved
                && (await groups.GetGroupAsync(closed)).MembershipStatus == MembershipStatus.Pending);
            Assert.Equal(new[] { admin.Id, member.Id }, (await groups.FetchGroupMembersPageAsync(open, 0)).Members.Select(m => m.Id));
            Assert.Equal(new[] { admin.Id }, (await groups.FetchGroupMembersPageAsync(closed, 0)).Members.Select(m => m.Id));
            Assert.Equal(new[] { admin.Id }, (await groups.FetchGroupAdminsAsync(open)).Admins.Select(a => a.Id));

            await groups.LeaveGroupAsync(open);
            await Eventually(async () => (await groups.GetGroupAsync(open)).MembershipStatus == MembershipStatus.NotMember);
            Assert.Equal(new[] { admin.Id }, (await groups.FetchGroupMembersPageAsync(open, 0)).Members.Select(m => m.Id));
        }

        [Fact]
        public async Task OrganizationsAndConveniencesAreListedAndDetailed()
        {
            await SignUpAsync();
            var organizations = new OrganizationService(new OrganizationStorage(new OrganizationModelMapper()),
                new OrganizationExchange(Ctx, new GrapevineOrganizationApi()), new OrganizationModelMapper(), Ctx);
            await organizations.RefreshOrganizationsAsync();
            var all = await organizations.GetOrganizationsAsync();
            Assert.Equal(2, all.Count);
            var fire = all.Single(o => o.Name == "Freiwillige Feuerwehr Eppenbrunn");
            await organizations.RefreshOrganizationAsync(fire.Id);
            var detail = await organizations.GetOrganizationAsync(fire.Id);
            Assert.Equal("06335 112", detail.Phone);
            Assert.Equal("Jonas Weber", detail.OrganizationPersons.Single().Name);
            Assert.Contains(DorfFunkShared.Services.Organization.Exchange.Model.ClientOrganization.OrganizationTagsEnum.VOLUNTEERING, detail.Tags);

            // No ConvenienceExchange is in parts 007/008: the app's would call this API.
            var conveniences = new GrapevineConvenienceApi();
            var bus = (await conveniences.GetAllAvailableConveniencesUsingGETAsync()).Single(c => c.Name == "Bürgerbus");
            Assert.Equal("Fahrplan", (await conveniences.GetConvenienceByIdUsingGETAsync(bus.Id)).UrlLabel);
        }

        [Fact]
        public async Task VerificationMailIsResentOnlyForASignedInPerson()
        {
            await SignUpAsync();
            Assert.True(await VerificationHelper.ResendVerificationMailAsync());
            AuthManager.Instance.Logout();
            Assert.False(await VerificationHelper.ResendVerificationMailAsync());
        }
    }
}
