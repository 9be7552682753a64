/*
 * Tests the web services, each hosted through Host under a principal made for a user name, or for
 * no user when the name is null. The domain service must enforce who may list or change roles and
 * files, and its role inserts, renames and deletes must show up in the role provider. The
 * authentication and registration services log users in and out and create members. The WCF feed
 * source allows access only to members of the role on a file's record. TestDatabase starts before
 * each test, and User creates the membership users.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.ServiceModel.DomainServices.Server;
using System.Web.Security;
using WebRSSBuilder.Core;
using WebRSSBuilder.Web;
using WebRSSBuilder.Web.Example;
using Xunit;

namespace WebRSSBuilder.Tests
{
    public class ServicesTests
    {
        public ServicesTests()
        {
            TestDatabase.Start();
        }

        /// <summary>
        /// Creates the user and adds it to each role, creating a role only when it does not exist
        /// yet, so tests can share a role name. Returns the name, so a test creates and names a
        /// user in one step.
        /// </summary>
        static string User(string name, params string[] roles)
        {
            Membership.CreateUser(name, "secret!1");
            foreach (string role in roles)
            {
                if (!Roles.RoleExists(role)) Roles.CreateRole(role);
                Roles.AddUserToRole(name, role);
            }
            return name;
        }

        /// <summary>
        /// A new DomainServiceDB for each call, hosted under that user's principal. Null stands for
        /// no signed-in user.
        /// </summary>
        static DomainServiceDB Db(string user)
        {
            return Host.Service(new DomainServiceDB(), Host.Principal(user));
        }

        /// <summary>
        /// original is null for inserts and deletes. For an update it carries the values before the
        /// change.
        /// </summary>
        static void Submit(string user, object entity, object original, DomainOperation operation)
        {
            Host.Submit(Db(user), entity, original, operation);
        }

        static Guid RoleId(string role)
        {
            // Lists roles without a signed-in user.
            return Db(null).GetAspnet_Roles().Single(r => r.RoleName == role).RoleId;
        }

        [Fact]
        public void DomainServiceListsAndChangesRolesAndFiles()
        {
            string carol = User("carol", "Writers"), admin = User("ivan", "Admin");
            var reviewers = new aspnet_Roles { RoleId = Guid.NewGuid(), RoleName = "Reviewers", LoweredRoleName = "reviewers" };
            // An anonymous insert of a role and a Writers member's listing of files both throw.
            // The Admin member's insert below succeeds.
            Assert.Throws<UnauthorizedAccessException>(() => Submit(null, reviewers, null, DomainOperation.Insert));
            Assert.Throws<UnauthorizedAccessException>(() => Db(carol).GetFiles());
            Submit(admin, reviewers, null, DomainOperation.Insert);
            Assert.Contains("Reviewers", Db(carol).GetAspnet_Roles().Select(r => r.RoleName));
            // A role row inserted through the domain service is also a role to the role provider.
            Assert.True(Roles.RoleExists("Reviewers"));
            string frank = User("frank");
            Roles.AddUserToRole(frank, "Reviewers");
            // The update is keyed by RoleId and renames the role. The member added under the old
            // name ends up in Critics, and Reviewers disappears.
            reviewers = new aspnet_Roles { RoleId = reviewers.RoleId, RoleName = "Critics", LoweredRoleName = "critics", Description = "they review" };
            Submit(admin, reviewers, null, DomainOperation.Update);
            Assert.Equal("they review", Db(carol).GetAspnet_Roles().Single(r => r.RoleName == "Critics").Description);
            Assert.Equal(new[] { "Critics" }, Roles.GetRolesForUser(frank));
            Assert.DoesNotContain("Reviewers", Roles.GetAllRoles());

            var mine = new File { FileName = "mine", FileURL = "/tmp/mine.xml", RoleID = RoleId("Writers") };
            var theirs = new File { FileName = "theirs", FileURL = "/tmp/theirs.xml", RoleID = reviewers.RoleId };
            Submit(admin, mine, null, DomainOperation.Insert);
            Submit(admin, theirs, null, DomainOperation.Insert);
            // Insert fills in FileID, and the later insert gets the larger id.
            Assert.True(theirs.FileID > mine.FileID);

            var renamed = new File { FileID = mine.FileID, FileName = "renamed", FileURL = "/tmp/mine.xml", RoleID = mine.RoleID };
            // The update gets the file's former values as its original.
            Submit(admin, renamed, new File { FileID = mine.FileID, FileName = "mine", FileURL = "/tmp/mine.xml", RoleID = mine.RoleID }, DomainOperation.Update);
            File byId = Db(carol).GetFileByID(mine.FileID);
            Assert.Equal("renamed", byId.FileName);
            Assert.Equal("Writers", byId.aspnet_Roles.RoleName);
            // A Writers member's GetFilesInRole lists its role's file and not the Critics one. Ids
            // below mine are filtered out because other tests' files share the database.
            Assert.Equal(new[] { "renamed" }, Db(carol).GetFilesInRole().Where(f => f.FileID >= mine.FileID).Select(f => f.FileName));

            Func<aspnet_Roles> critics = () => new aspnet_Roles { RoleId = reviewers.RoleId, RoleName = "Critics", LoweredRoleName = "critics" };
            // While the file theirs still refers to Critics, deleting the role fails through the
            // domain service and through the provider. It fails even with the populated-role check
            // turned off.
            Assert.ThrowsAny<Exception>(() => Submit(admin, critics(), null, DomainOperation.Delete));
            Assert.ThrowsAny<Exception>(() => Roles.DeleteRole("Critics", false));
            Assert.True(Roles.RoleExists("Critics"));
            Assert.Contains("Critics", Db(carol).GetAspnet_Roles().Select(r => r.RoleName));
            // A file is deleted given only its id and RoleID.
            Submit(admin, new File { FileID = theirs.FileID, RoleID = theirs.RoleID }, null, DomainOperation.Delete);
            Assert.DoesNotContain(theirs.FileID, Db(admin).GetFiles().Select(f => f.FileID));
            // Once the file is gone, the role delete succeeds and also takes the role away from
            // its member.
            Submit(admin, critics(), null, DomainOperation.Delete);
            Assert.DoesNotContain("Critics", Db(carol).GetAspnet_Roles().Select(r => r.RoleName));
            Assert.False(Roles.RoleExists("Critics"));
            Assert.Empty(Roles.GetRolesForUser(frank));
        }

        [Fact]
        public void AuthenticationLogsInGetsTheUserAndLogsOut()
        {
            Assert.Equal(CreateUserStatus.Success, Host.CreateUser(new RegistrationData { UserName = "dave", Email = "dave@example.org", FriendlyName = "Dave D.", Question = "q", Answer = "a" }, "secret!1"));

            // A wrong password makes Login return null rather than throw.
            Assert.Null(Host.Service(new AuthenticationService(), Host.Principal(null)).Login("dave", "wrong!!1", false, null));
            User user = Host.Service(new AuthenticationService(), Host.Principal(null)).Login("dave", "secret!1", false, null);
            Assert.Equal("Dave D.", user.DisplayName);
            // A new registration is in DefaultRole alone.
            Assert.Equal(new[] { UserRegistrationService.DefaultRole }, user.Roles);

            user = Host.Service(new AuthenticationService(), Host.Principal("dave")).GetUser();
            Assert.Equal("dave", user.Name);
            Assert.Equal("Dave D.", user.DisplayName);
            // Without a user, GetUser still returns a user whose name is empty. Logout returns the
            // same kind of empty user with no roles.
            Assert.Equal("", Host.Service(new AuthenticationService(), Host.Principal(null)).GetUser().Name);
            user = Host.Service(new AuthenticationService(), Host.Principal("dave")).Logout();
            Assert.Equal("", user.Name);
            Assert.Empty(user.Roles);
        }

        [Fact]
        public void RegistrationCreatesTheMemberInTheDefaultRoleWithItsFriendlyName()
        {
            var erin = new RegistrationData { UserName = "erin", Email = "erin@example.org", FriendlyName = "Erin E.", Question = "q", Answer = "a" };

            Assert.Equal(CreateUserStatus.Success, Host.CreateUser(erin, "secret!1"));
            Assert.True(Membership.ValidateUser("erin", "secret!1"));
            Assert.True(Roles.IsUserInRole("erin", UserRegistrationService.DefaultRole));
            // The friendly name is stored in the member's profile.
            Assert.Equal("Erin E.", System.Web.Profile.ProfileBase.Create("erin", true).GetPropertyValue("FriendlyName"));
            Assert.Equal(CreateUserStatus.DuplicateUserName, Host.CreateUser(erin, "secret!1"));
            // A registration with no FriendlyName and a password without a symbol throws
            // ValidationException.
            Assert.Throws<ValidationException>(() => Host.CreateUser(new RegistrationData { UserName = "frank", Email = "frank@example.org", Question = "q", Answer = "a" }, "nosymbol1"));
            Assert.Throws<NotSupportedException>(() => new UserRegistrationService().GetUsers());
        }

        [Fact]
        public void WcfDataSourceReadsAndWritesFeedsForUsersInTheFilesRole()
        {
            // grace's role, Readers, becomes the file's role, and heidi's Others role has no
            // access.
            string grace = User("grace", "Readers"), heidi = User("heidi", "Others");
            string path = CoreTests.WriteFeed("<title>Shared</title>"), other = CoreTests.WriteFeed("<title>Another file</title>");
            var file = new File { FileName = "shared", FileURL = path, RoleID = RoleId("Readers") };
            Submit(User("judy", "Admin"), file, null, DomainOperation.Insert);
            var wcf = new WCFRSSDataSource();

            // Host.Request sets the principal of the current request, which is the one the WCF
            // data source checks.
            Host.Request(Host.Principal(grace));
            RSSFeed feed = wcf.GetRssFeed(file.FileID);
            Assert.Equal("Shared", feed.Title);
            feed.Title = "Changed";
            feed.FileName = other;
            // The update writes to the path on the file record and ignores feed.FileName, so the
            // other file keeps its title.
            Assert.True(wcf.UpdateRssFeed(feed, file.FileID));
            Assert.Equal("Changed", new RSSFeedXLinqController().LoadRss(path).Title);
            Assert.Equal("Another file", new RSSFeedXLinqController().LoadRss(other).Title);

            Host.Request(Host.Principal(heidi));
            // A user outside the file's role gets a plain Exception with the message "Access
            // Denied", for reads and writes alike.
            Assert.Equal("Access Denied", Assert.Throws<Exception>(() => wcf.GetRssFeed(file.FileID)).Message);
            feed.Title = "Refused";
            Assert.Equal("Access Denied", Assert.Throws<Exception>(() => wcf.UpdateRssFeed(feed, file.FileID)).Message);
            // The refused update left the file untouched.
            Assert.Equal("Changed", new RSSFeedXLinqController().LoadRss(path).Title);

            Host.Request(Host.Principal(null));
            // With no user signed in, GetRssFeed returns null instead of throwing.
            Assert.Null(wcf.GetRssFeed(file.FileID));
        }
    }
}
