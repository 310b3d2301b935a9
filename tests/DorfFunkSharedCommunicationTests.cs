/*
 * Exercises DorfFunkShared's communication services as IoC resolves them. It covers chats on a
 * post with unread counts and blocking, public and approval-required groups with members and
 * admins, organisations and conveniences, and resending the verification mail. Each sign-up
 * through Server switches the acting user, so the order of sign-ups decides who sends, joins or
 * reads. Server.Eventually polls wherever the backend applies a change asynchronously.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using DorfFunkShared.Services;
using DorfFunkShared.Services.Chat;
using DorfFunkShared.Services.Convenience;
using DorfFunkShared.Services.Group;
using DorfFunkShared.Services.Group.Model;
using DorfFunkShared.Services.Organization;
using DorfFunkShared.Shared;
using IO.Swagger.Api;
using IO.Swagger.Model;
using RENLAVO.PlatformComponents.Authentication;
using RENLAVO.PlatformComponents.Service.Person;
using RENLAVO.PlatformComponents.Settings;
using Xunit;

namespace Tests
{
    /// <summary>
    /// DorfFunkShared's chat, group, organisation, convenience and verification services, as the app's
    /// IoC sets them up and hands them out, against stubs/Backend.
    /// </summary>
    [Collection("Server")]
    public class DorfFunkSharedCommunicationTests
    {
        /// <summary>
        /// Geo area id used as both the included and the main area of created groups.
        /// </summary>
        private const string Eppenbrunn = "c0a80001-0000-4000-8000-000000000011";

        /// <summary>
        /// Runs once before any test of the class: IoC.Setup then IoC.Startup, so Resolve and
        /// AllServices find the services.
        /// </summary>
        static DorfFunkSharedCommunicationTests()
        {
            IoC.Setup();
            IoC.Startup();
        }

        /// <summary>
        /// Signs up a new person, who then acts as the signed-in user, and returns their id from
        /// the settings together with the e-mail needed to sign in again later.
        /// </summary>
        private static async Task<(string Id, string Email)> SignUpAsync(string firstName = "Anna")
        {
            var email = await Server.SignUpAsync(firstName: firstName);
            return (PlatformComponentsSettings.PersonId, email);
        }

        [Fact]
        public async Task ServicesComeUpThroughIoCAndCarryAChatOnAPostUntilItIsRead()
        {
            Assert.Contains(IoC.AllServices, service => service is ChatService);
            Assert.Contains(IoC.AllServices, service => service is ConvenienceService);
            var chats = IoC.Resolve<IChatService>();
            var author = await SignUpAsync("Autorin");
            var post = await new GrapevineposteventsApi().OnGossipCreateRequestUsingPOSTAsync(new ClientGossipCreateRequest { Text = "Wer leiht mir eine Leiter?" });
            // Signing up the asker switches the acting user, so the chat calls below come from the
            // asker.
            var asker = await SignUpAsync("Fragende");

            // The first message about a post creates the chat between the asker and the post's
            // author.
            await chats.AddMessageRegardingPostAsync(post.PostId, "Ich habe eine.");
            var chat = await chats.GetChatForPostAsync(post.PostId);
            // Participants are listed asker first, then author.
            Assert.Equal(new[] { asker.Id, author.Id }, chat.Participants.Select(p => p.PersonReference.PersonId));
            await chats.AddMessageAsync(chat.Id, "Wann brauchst du sie?");
            // The two and, before them, the server's message naming the post.
            await Server.Eventually(async () => (await chats.GetMessagesAsync(chat.Id)).Count(m => !m.IsSending) == 3);

            // The author's chats come in at sign-in, with both messages unread until the chat is read.
            Assert.True(AuthManager.Instance.LoginEmailPassword(author.Email, Server.Password, null));
            // The author's own person data is fetched after the password sign-in, before the chats
            // are refreshed.
            await PersonService.Instance.FetchOwnPersonDataAsync();
            // The count of two leaves out the server's message naming the post.
            await Server.Eventually(async () => { await chats.RefreshChatsAsync(); return chats.GetUnreadMessageCount() == 2; });
            Assert.Equal("Wann brauchst du sie?", (await chats.GetChatsAsync()).Single(c => c.Id == chat.Id).LastMessage.Text);
            await chats.RefreshMessagesAsync(chat.Id);
            // The earliest message is the server's, and it carries the post id as its referenced
            // entity.
            Assert.Equal(post.PostId, (await chats.GetMessagesAsync(chat.Id)).First().ReferencedEntityId);
            await chats.SetChatReadAsync(chat.Id);
            // Reading the chat clears the local count at once; the server's count is then awaited
            // separately.
            Assert.Equal(0, chats.GetUnreadMessageCount());
            await Server.Eventually(async () => { await chats.RefreshChatAsync(chat.Id); return (await chats.GetChatAsync(chat.Id)).UnreadMessageCount == 0; });
            // Once the author blocks the asker, the chat reads as blocked.
            await PersonService.Instance.BlockPersonAsync(asker.Id);
            // Blocking goes through PersonService, and the chat's blocked state shows only after a
            // refresh from the server, hence the polling.
            await Server.Eventually(async () => { await chats.RefreshChatAsync(chat.Id); return (await chats.GetChatAsync(chat.Id)).IsBlocked; });
        }

        /// <summary>
        /// Creates a group as the signed-in person and polls the group list until it appears under
        /// its unique name, then checks that the creator is approved straight away.
        /// </summary>
        private static async Task<string> CreateGroupAsync(IGroupService groups, string name, Accessibility accessibility)
        {
            // The given name serves as both name and short name, and one area is both included and
            // main area.
            await groups.CreateGroupAsync("Eine Gruppe", accessibility: accessibility, contentVisibility: ContentVisibility.Anyone,
                visibility: Visibility.Anyone, includedGeoAreaIds: new() { Eppenbrunn }, mainGeoAreaId: Eppenbrunn, name: name, shortName: name);
            GroupModel created = null;
            // Assigning inside the lambda keeps the found group for the checks after polling ends.
            await Server.Eventually(async () => (created = (await groups.GetGroupsAsync(GroupType.ALL)).FirstOrDefault(g => g.Name == name)) != null);
            Assert.Equal(MembershipStatus.Approved, created.MembershipStatus);
            return created.Id;
        }

        [Fact]
        public async Task GroupsAreCreatedJoinedOpenlyOrByRequestLeftAndListTheirMembersAndAdmins()
        {
            var groups = IoC.Resolve<IGroupService>();
            var admin = await SignUpAsync("Admina");
            // Guid suffixes keep the names unique, so the lookup by name cannot match a group made
            // by another test.
            string open = await CreateGroupAsync(groups, "Wanderfreunde " + Guid.NewGuid(), Accessibility.Public),
                closed = await CreateGroupAsync(groups, "Chor " + Guid.NewGuid(), Accessibility.ApprovalRequired);

            var member = await SignUpAsync("Mitglied");
            await groups.RefreshGroupsAsync();
            Assert.Contains(await groups.GetGroupsAsync(GroupType.ALL), g => g.Id == open && g.MembershipStatus == MembershipStatus.NotMember);
            // The public group admits the member at once without a message; the approval-required
            // one takes a request text and stays pending.
            await groups.JoinGroupAsync(open, null);
            await groups.JoinGroupAsync(closed, "Ich singe Alt.");
            await Server.Eventually(async () => (await groups.GetGroupAsync(open)).MembershipStatus == MembershipStatus.Approved
                && (await groups.GetGroupAsync(closed)).MembershipStatus == MembershipStatus.Pending);
            Assert.Equal(new[] { admin.Id, member.Id }, (await groups.FetchGroupMembersPageAsync(open, 0)).Members.Select(m => m.Id));
            // A pending request does not make the person a member, so only the admin is listed.
            Assert.Equal(new[] { admin.Id }, (await groups.FetchGroupMembersPageAsync(closed, 0)).Members.Select(m => m.Id));
            Assert.Equal(new[] { admin.Id }, (await groups.FetchGroupAdminsAsync(open)).Admins.Select(a => a.Id));

            await groups.LeaveGroupAsync(open);
            // The status is polled until leaving shows, then the member list is read again.
            await Server.Eventually(async () => (await groups.GetGroupAsync(open)).MembershipStatus == MembershipStatus.NotMember);
            Assert.Equal(new[] { admin.Id }, (await groups.FetchGroupMembersPageAsync(open, 0)).Members.Select(m => m.Id));
        }

        [Fact]
        public async Task OrganizationsAndConveniencesAreListedAndDetailed()
        {
            await SignUpAsync();
            var organizations = IoC.Resolve<IOrganizationService>();
            await organizations.RefreshOrganizationsAsync();
            var all = await organizations.GetOrganizationsAsync();
            // The backend holds exactly two organisations.
            Assert.Equal(2, all.Count);
            var fire = all.Single(o => o.Name == "Freiwillige Feuerwehr Eppenbrunn");
            // Phone, persons and tags are read after refreshing that one organisation.
            await organizations.RefreshOrganizationAsync(fire.Id);
            var detail = await organizations.GetOrganizationAsync(fire.Id);
            Assert.Equal("06335 112", detail.Phone);
            Assert.Equal("Jonas Weber", detail.OrganizationPersons.Single().Name);
            Assert.Contains(DorfFunkShared.Services.Organization.Exchange.Model.ClientOrganization.OrganizationTagsEnum.VOLUNTEERING, detail.Tags);

            var conveniences = IoC.Resolve<IConvenienceService>();
            await conveniences.RefreshConveniencesAsync();
            var bus = (await conveniences.GetConveniencesAsync()).Single(c => c.Name == "Bürgerbus");
            // Conveniences follow the same order: refresh the list, pick an entry by name, refresh
            // that entry, then read its details.
            await conveniences.RefreshConvenienceAsync(bus.Id);
            Assert.Equal("Fahrplan", (await conveniences.GetConvenienceAsync(bus.Id)).UrlLabel);
        }

        [Fact]
        public async Task VerificationMailIsResentOnlyForASignedInPerson()
        {
            await SignUpAsync();
            // True while someone is signed in, false once Logout has ended the session.
            Assert.True(await VerificationHelper.ResendVerificationMailAsync());
            AuthManager.Instance.Logout();
            Assert.False(await VerificationHelper.ResendVerificationMailAsync());
        }
    }
}
