/*
 * Runs WebRSSBuilder.Web's services without a web server and prints what each call returns. Host
 * gives each service what its host would: AppDomain data that makes the process look like a hosted
 * ASP.NET application, a database rebuilt from the schema, and a principal placed in both a fresh
 * service context and HttpContext.Current. Start has to run first, because it sets the application
 * path and DataDirectory and creates the database. After that, Main registers users, logs in and
 * out, and submits role and file changes one entry at a time. It then reads and saves a feed file
 * as different users.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.ServiceModel.DomainServices.Server;
using System.Web;
using System.Web.Security;
using Mono.Data.Sqlite;
using WebRSSBuilder.Core;

namespace WebRSSBuilder.Web.Example
{
    /// <summary>
    /// Does the part of the host (ASP.NET and the rich client's calls) for WebRSSBuilder.Web's services: the
    /// application in WebRSSBuilder.Web's folder, whose Web.config configures it, a fresh database from the
    /// project's schema in its data directory, and a service context and an HttpContext carrying
    /// the user of each call.
    /// </summary>
    public static class Host
    {
        /// <summary>
        /// Each run starts from a freshly created database. The old ASPNETDB.sqlite is deleted, and
        /// the whole schema script is then run again through a single ExecuteNonQuery.
        /// </summary>
        public static void Start(string appPath, string appData, string schemaFile)
        {
            AppDomain.CurrentDomain.SetData(".appPath", appPath);
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".:!MonoAspNetHostedApp!:.", "yes");
            AppDomain.CurrentDomain.SetData("DataDirectory", appData);
            // The directory is created first because File.Delete throws when the directory is
            // missing. It does not throw when only the file is missing, so the first run works
            // too.
            Directory.CreateDirectory(appData);
            System.IO.File.Delete(Path.Combine(appData, "ASPNETDB.sqlite"));
            using (var connection = new SqliteConnection("Data Source=" + Path.Combine(appData, "ASPNETDB.sqlite")))
            using (var command = new SqliteCommand(System.IO.File.ReadAllText(schemaFile), connection))
            {
                connection.Open();
                command.ExecuteNonQuery();
            }
        }

        /// <summary>The signed-in user, with roles from the role provider; null is the anonymous user.</summary>
        public static IPrincipal Principal(string userName)
        {
            // A GenericIdentity with an empty name reports IsAuthenticated as false. That is why
            // the authentication service treats this principal as anonymous.
            if (userName == null)
                return new GenericPrincipal(new GenericIdentity(""), new string[0]);
            // A RolePrincipal asks the configured role provider for the user's roles when they are
            // checked. No roles are passed in here.
            return new RolePrincipal(new GenericIdentity(userName));
        }

        /// <summary>Initializes a service for one call by the user, as its host would.</summary>
        public static T Service<T>(T service, IPrincipal user) where T : DomainService
        {
            // The principal is stored under typeof(IPrincipal), which is the key
            // DomainServiceContext.User looks up. Request then puts the same user on
            // HttpContext.Current, so code reading either place sees one user.
            var services = new ServiceContainer();
            services.AddService(typeof(IPrincipal), user);
            service.Initialize(new DomainServiceContext(services));
            Request(user);
            return service;
        }

        /// <summary>Submits one change, as the client does; its objects are new, as deserialized from the client.</summary>
        public static bool Submit(DomainService service, object entity, object original, DomainOperation operation)
        {
            // The change set holds one entry. Submit picks the service method whose name starts
            // with the operation and whose single parameter has the entity's type. It then
            // persists the change.
            return service.Submit(new ChangeSet(new[] { new ChangeSetEntry(entity, original, operation) }));
        }

        /// <summary>The HttpContext of a call by the user, as ASP.NET hands it to the WCF service.</summary>
        public static void Request(IPrincipal user)
        {
            // This replaces HttpContext.Current, so every later call sees this user until the next
            // Request or Service call. The response writes to TextWriter.Null, which discards all
            // output.
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://127.0.0.1/", ""), new HttpResponse(TextWriter.Null)) { User = user };
        }

        /// <summary>Validates the arguments by their attributes, as the host does before it invokes.</summary>
        public static CreateUserStatus CreateUser(RegistrationData user, string password)
        {
            // Any error from either check stops the call before the service runs.
            var results = new List<ValidationResult>();
            // The password's rules are the validation attributes on CreateUser's second parameter,
            // read by reflection. Changing that parameter's position would check the wrong
            // argument.
            var parameter = typeof(UserRegistrationService).GetMethod("CreateUser").GetParameters()[1];
            // Passing true validates every attribute on each property, not only Required.
            Validator.TryValidateObject(user, new ValidationContext(user, null, null), results, true);
            Validator.TryValidateValue(password, new ValidationContext(password, null, null) { MemberName = "password" }, results,
                parameter.GetCustomAttributes(typeof(ValidationAttribute), true).Cast<ValidationAttribute>());
            // All messages are joined with spaces into a single ValidationException, so no user is
            // created.
            if (results.Count > 0)
                throw new ValidationException(string.Join(" ", results.Select(r => r.ErrorMessage)));
            return Service(new UserRegistrationService(), Principal(null)).CreateUser(user, password);
        }
    }

    class Program
    {
        static void Main()
        {
            // The source root is taken to be five directories above the output directory. Every
            // project path below is built from it.
            string source = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));
            string appData = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Data");
            Host.Start(Path.Combine(source, "WebRSSBuilder.Web/src"), appData, Path.Combine(source, "WebRSSBuilder.ASP/src/App_Data/ASPNETDB.sql"));
            string feedFile = Path.Combine(appData, "news.xml");
            // The sample feed is copied over any copy from a previous run, so an earlier run's
            // saved title does not carry over.
            System.IO.File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "news.xml"), feedFile, true);

            Console.WriteLine("== UserRegistrationService");
            var alice = new RegistrationData { UserName = "alice", Email = "alice@example.org", FriendlyName = "Alice A.", Question = "Pet?", Answer = "Cat" };
            Console.WriteLine("CreateUser alice: " + Host.CreateUser(alice, "secret!1"));
            // The same registration is repeated to show the status returned for a user name that
            // is already taken.
            Console.WriteLine("CreateUser alice again: " + Host.CreateUser(alice, "secret!1"));
            try
            {
                // This registration fails validation inside Host.CreateUser, so the service is
                // never invoked and only the joined messages are printed.
                Host.CreateUser(new RegistrationData { UserName = "b", Email = "bob", Question = "q", Answer = "a" }, "short");
            }
            catch (ValidationException e)
            {
                Console.WriteLine("CreateUser b: " + e.Message);
            }
            // The second user is created directly through Membership and Roles, bypassing the
            // service, and is then placed in the Admin role.
            Membership.CreateUser("bob", "secret!2");
            Roles.AddUserToRole("bob", "Admin");

            Console.WriteLine("== AuthenticationService");
            // Login runs under the anonymous principal. Because Service has set
            // HttpContext.Current, Login also sets the Forms cookie.
            User user = Host.Service(new AuthenticationService(), Host.Principal(null)).Login("alice", "secret!1", false, null);
            Console.WriteLine("Login: " + user.Name + " (" + user.DisplayName + ") in " + string.Join(", ", user.Roles));
            // A wrong password makes Login return null, which is printed as refused.
            Console.WriteLine("Login with a wrong password: " + (Host.Service(new AuthenticationService(), Host.Principal(null)).Login("alice", "wrong", false, null) == null ? "refused" : "signed in"));
            // GetUser takes the name from the service context's principal, not from the cookie. A
            // fresh service with the user's principal therefore stands in for a signed-in request.
            user = Host.Service(new AuthenticationService(), Host.Principal("alice")).GetUser();
            Console.WriteLine("GetUser: " + user.Name + " (" + user.DisplayName + ")");
            // Logout returns the anonymous user, whose name is empty. The quotes make that empty
            // name visible.
            user = Host.Service(new AuthenticationService(), Host.Principal("alice")).Logout();
            Console.WriteLine("Logout: '" + user.Name + "'");

            Console.WriteLine("== DomainServiceDB (changes and the list of all files by bob, an Admin)");
            // Every call to db builds a new service as the Admin user, so nothing held by one
            // service instance carries over to the next call.
            Func<DomainServiceDB> db = () => Host.Service(new DomainServiceDB(), Host.Principal("bob"));
            Action<object, object, DomainOperation> submit = (entity, original, operation) => Host.Submit(db(), entity, original, operation);
            Func<string> files = () => string.Join(", ", db().GetFiles().AsEnumerable().Select(f => f.FileID + " " + f.FileName));
            Console.WriteLine("Roles: " + string.Join(", ", db().GetAspnet_Roles().Select(r => r.RoleName)));
            // The role is a new object with a fresh Guid, and its lowered name is set by hand, as
            // a client would send it.
            submit(new aspnet_Roles { RoleId = Guid.NewGuid(), RoleName = "Editors", LoweredRoleName = "editors" }, null, DomainOperation.Insert);
            Console.WriteLine("Roles after adding Editors: " + string.Join(", ", db().GetAspnet_Roles().Select(r => r.RoleName)));

            // Single throws unless exactly one role has the name.
            Guid registered = db().GetAspnet_Roles().Single(r => r.RoleName == UserRegistrationService.DefaultRole).RoleId;
            Guid admin = db().GetAspnet_Roles().Single(r => r.RoleName == "Admin").RoleId;
            var news = new File { FileName = "News", FileURL = feedFile, RoleID = registered };
            var adminOnly = new File { FileName = "Admin notes", FileURL = feedFile, RoleID = admin };
            // The update and delete below use adminOnly.FileID. They therefore rely on this insert
            // writing the generated id back into that object.
            submit(news, null, DomainOperation.Insert);
            submit(adminOnly, null, DomainOperation.Insert);
            Console.WriteLine("Files after adding two: " + files());

            // An update sends two objects, as the client does: a new object carrying the changes,
            // with the inserted object as the original.
            var changed = new File { FileID = adminOnly.FileID, FileName = "Admin news", FileURL = feedFile, RoleID = admin };
            submit(changed, adminOnly, DomainOperation.Update);
            File byId = db().GetFileByID(adminOnly.FileID);
            // The role name is read through the file's navigation property, so GetFileByID has to
            // return the file with its role loaded.
            Console.WriteLine("GetFileByID " + byId.FileID + ": " + byId.FileName + " in role " + byId.aspnet_Roles.RoleName);
            // The list comes from the same service run under the first user's principal, so it
            // reflects that user's roles rather than the Admin's.
            Console.WriteLine("Files in alice's roles: " + string.Join(", ", Host.Service(new DomainServiceDB(), Host.Principal("alice")).GetFilesInRole().Select(f => f.FileName)));
            // The delete is sent as a new object carrying only the key and RoleID.
            submit(new File { FileID = changed.FileID, RoleID = admin }, null, DomainOperation.Delete);
            Console.WriteLine("Files after deleting " + changed.FileID + ": " + files());

            Console.WriteLine("== WCFRSSDataSource");
            // WCFRSSDataSource gets no service context here. Its only user is the one Request puts
            // on HttpContext.Current, so Request comes before each of its calls.
            var wcf = new WCFRSSDataSource();
            Host.Request(Host.Principal("alice"));
            RSSFeed feed = wcf.GetRssFeed(news.FileID);
            Console.WriteLine("GetRssFeed for alice: " + feed.Title + ", " + feed.Items.Count + " item(s)");
            feed.Title = "WebRSSBuilder news, updated";
            // The feed is reloaded from the file with a separate controller, which shows whether
            // the save reached disk.
            Console.WriteLine("UpdateRssFeed for alice: " + wcf.UpdateRssFeed(feed, news.FileID) + "; the file's title is now: " + new RSSFeedXLinqController().LoadRss(feedFile).Title);
            Host.Request(Host.Principal("bob"));
            // Any exception raised for the Admin user here, and in the save below, is caught and
            // only its message is printed.
            try
            {
                wcf.GetRssFeed(news.FileID);
            }
            catch (Exception e)
            {
                Console.WriteLine("GetRssFeed for bob: " + e.Message);
            }
            try
            {
                wcf.UpdateRssFeed(feed, news.FileID);
            }
            catch (Exception e)
            {
                Console.WriteLine("UpdateRssFeed for bob: " + e.Message);
            }
            Host.Request(Host.Principal(null));
            // For the anonymous user, a null result is printed as null rather than dereferenced.
            Console.WriteLine("GetRssFeed for an anonymous user: " + (wcf.GetRssFeed(news.FileID) == null ? "null" : "a feed"));
        }
    }
}
