/*
 * xUnit tests that drive the running site through Browser and check the results in the feed files
 * and the site's database. All tests in the class share one Site fixture and so one database. Each
 * test gets a fresh user name, which keeps its accounts, roles and files apart from the other
 * tests. The helpers Register, GiveRole and AddFile work on a Browser and leave it on the page
 * that results, so calls chain in the order the site needs: register, then give a role, then add
 * files. Feed files are reread from disk with RSSFeedXLinqController to prove what the site wrote.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;
using WebRSSBuilder.Core;
using Xunit;

namespace WebRSSBuilder.Tests
{
    /// <summary>
    /// xUnit builds one Site for the whole class, passes it to each test's constructor and disposes
    /// it after the last test.
    /// </summary>
    public class SiteTests : IClassFixture<Site>
    {
        readonly Site site;
        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets "u" followed by 8 new hex
        /// digits.
        /// </summary>
        readonly string user = "u" + Guid.NewGuid().ToString("N").Substring(0, 8);

        public SiteTests(Site site)
        {
            this.site = site;
        }

        /// <summary>
        /// Fills the registration wizard and clicks its next button. The Browser keeps the session
        /// cookie, so the new member stays signed in; pass "" for no return URL.
        /// </summary>
        Browser Register(string returnUrl)
        {
            return new Browser(site).Get("Account/Register.aspx" + returnUrl)
                .Post("UserName=" + user, "Password=secret1", "ConfirmPassword=secret1", "Email=" + user + "@example.org", "StepNextButtonButton");
        }

        /// <summary>
        /// The value of the option whose text is exactly text, or "" if there is none.
        /// </summary>
        static string Option(Browser browser, string text)
        {
            return Regex.Match(browser.Html, "<option[^>]*value=\"([^\"]*)\"[^>]*>" + Regex.Escape(text) + "</option>").Groups[1].Value;
        }

        /// <summary>
        /// Searches for the user, then finds the RoleList checkbox whose label is the role and
        /// posts it checked before saving. Boxes already checked on the page are posted as they
        /// are.
        /// </summary>
        static Browser GiveRole(Browser browser, string userName, string role)
        {
            browser.Get("ManageUsers.aspx").Post("TextBoxUserName=" + userName, "ButtonSearch");
            string box = Regex.Match(browser.Html, "name=\"([^\"]*RoleList\\$\\d+)\"[^>]*/><label[^>]*>" + role + "</label>").Groups[1].Value;
            return browser.Post(box + "=" + role, "LinkButtonSave");
        }

        /// <summary>
        /// Posts Button2, fills the name, URL and role on the page that comes back, and saves. The
        /// role's visible text is turned into its option value.
        /// </summary>
        static Browser AddFile(Browser browser, string name, string url, string role)
        {
            browser.Get("ManageFiles.aspx").Post("Button2");
            return browser.Post("TextBoxFileName=" + name, "TextBoxFileURL=" + url, "DropDownListRole=" + Option(browser, role), "btnSave");
        }

        [Fact]
        public void FeedEditorSavesTheChannelAndEachItemChangeToTheFile()
        {
            // The Admin role is needed to add files and to see them in the list.
            Browser browser = GiveRole(Register(""), user, "Admin");
            string path = CoreTests.WriteFeed("<title>Old</title><pubDate>2020-01-02T00:00:00</pubDate><item><title>First</title></item>");
            AddFile(browser, user, path, "Admin");
            // Opens the file listed in the row whose cell shows its name.
            browser.Get("Default.aspx").Click("Open", user);
            Assert.Contains("value=\"Old\"", browser.Html);
            browser.Post("TextBoxTitle=New", "ButtonSave");
            // Reads the file back from disk to prove that Save wrote it.
            Assert.Equal("New", new RSSFeedXLinqController().LoadRss(path).Title);
            // Cancel drops the unsaved title, so the page shows the saved one again.
            browser.Post("TextBoxTitle=Unsaved", "ButtonCancel");
            Assert.Contains("value=\"New\"", browser.Html);
            // Rereads the file on each call and gives "title:description" pairs in file order.
            Func<string> items = () => string.Join(" ", new RSSFeedXLinqController().LoadRss(path).Items.Select(i => i.Title + ":" + i.Description));

            browser.Click("New item");
            // Field finds the bound inputs by their titles; the new item goes first in the file.
            browser.Post(browser.Field("Title") + "=Second", browser.Field("Description") + "=two").Click("Insert");
            Assert.Equal("Second:two First:", items());
            RSSItem second = new RSSFeedXLinqController().LoadRss(path).Items.First();
            // An item inserted without a date is read back with DateTime.MinValue and an offset of
            // 0.
            Assert.Equal(DateTime.MinValue, second.PubDate);
            Assert.Equal(0, second.TimeOffset);
            browser.Click("Select", "First").Click("Edit");
            browser.Post(browser.Field("Description") + "=one").Click("Update");
            Assert.Equal("Second:two First:one", items());
            // Saving items that have no enclosure writes no enclosure element.
            Assert.DoesNotContain("<enclosure", System.IO.File.ReadAllText(path));
            browser.Click("Delete");
            Assert.Equal("Second:two", items());
        }

        [Fact]
        public void FeedEditorSendsToTheListOrToTheErrorPage()
        {
            Browser browser = GiveRole(Register(""), user, "Admin");
            // Opening the editor with no file chosen sends the browser back to the list.
            Assert.EndsWith("/Default.aspx", browser.Get("ViewRss.aspx").Url.AbsolutePath);
            string text = Path.GetTempFileName(), message = null;
            System.IO.File.WriteAllText(text, "not a feed");
            // The XML parser's own message for this file, which the error page is expected to
            // show.
            try { System.Xml.Linq.XElement.Load(text); } catch (Exception e) { message = e.Message; }
            // No file exists at this path, which leads to Error 2.
            AddFile(browser, user + "-missing", "/tmp/" + user + "-missing.xml", "Admin");
            AddFile(browser, user + "-text", text, "Admin");

            browser.Get("Default.aspx").Click("Open", user + "-missing");
            Assert.Contains("Error 2", browser.Html);
            Assert.Contains("The file you requested is not found", browser.Html);
            browser.Get("Default.aspx").Click("Open", user + "-text");
            Assert.Contains("Error 3", browser.Html);
            Assert.Contains(message, browser.Html);
            // Unchecking every role box removes Admin, so the editor then answers with Error 1.
            browser.Get("ManageUsers.aspx").Post("TextBoxUserName=" + user, "ButtonSearch").Uncheck("ctl00$MainContent$RoleList").Post("LinkButtonSave");
            browser.Get("ViewRss.aspx");
            Assert.Contains("Error 1", browser.Html);
            Assert.Contains("You are not authorized to view the page", browser.Html);
        }

        [Fact]
        public void AboutPageAndTheMenu()
        {
            Browser browser = new Browser(site).Get("About.aspx");

            Assert.Contains("<h2>About</h2>", browser.Html);
            foreach (string item in new[] { "Default.aspx\">Home", "About.aspx\">About", "ManageFiles.aspx\">Manage Files", "ManageUsers.aspx\">Manage Users" })
                Assert.Contains(item, browser.Html);
        }

        [Fact]
        public void RegisterSignsTheNewMemberInAndGoesToTheLocalReturnUrl()
        {
            // The encoded ReturnUrl is /About.aspx.
            Browser browser = Register("?ReturnUrl=%2fAbout.aspx");

            Assert.EndsWith("/About.aspx", browser.Url.AbsolutePath);
            Assert.Contains("Welcome", browser.Html);
            Assert.Contains(user, browser.Html);
        }

        [Fact]
        public void RegisterIgnoresAReturnUrlOffTheSite()
        {
            // The encoded ReturnUrl starts with "//", so it points off the site and registration
            // lands on "/".
            Assert.Equal("/", Register("?ReturnUrl=%2f%2fexample.org%2f").Url.AbsolutePath);
        }

        [Fact]
        public void SignOutAndSignInAgain()
        {
            // HeadLoginStatus is the sign-out postback link.
            Browser browser = Register("").Post("HeadLoginStatus");
            Assert.Contains("Log In", browser.Html);
            Assert.DoesNotContain(user, browser.Html);

            // With the wrong password the page stays on the login form.
            browser.Get("Account/Login.aspx").Post("UserName=" + user, "Password=wrong1", "LoginButton");
            Assert.DoesNotContain("Welcome", browser.Html);
            browser.Post("UserName=" + user, "Password=secret1", "LoginButton");
            Assert.Contains("Welcome", browser.Html);
        }

        [Fact]
        public void ChangePasswordThenSignInWithTheNewOne()
        {
            Browser browser = Register("").Get("Account/ChangePassword.aspx")
                .Post("CurrentPassword=secret1", "NewPassword=secret2", "ConfirmNewPassword=secret2", "ChangePasswordPushButton").Post("ContinuePushButton");
            Assert.EndsWith("/Account/ChangePasswordSuccess.aspx", browser.Url.AbsolutePath);

            // A new Browser has no cookies, so this sign-in uses only the new password.
            browser = new Browser(site).Get("Account/Login.aspx").Post("UserName=" + user, "Password=secret2", "LoginButton");
            Assert.Contains("Welcome", browser.Html);
        }

        [Fact]
        public void ManageUsersShowsSavesAndClearsTheUsersRoles()
        {
            Browser browser = GiveRole(Register(""), user, "Admin");
            browser.Get("ManageUsers.aspx").Post("TextBoxUserName=" + user, "ButtonSearch");
            Assert.Matches("checked=\"checked\"[^>]*/><label[^>]*>Admin</label>", browser.Html);

            // Saves with every role unchecked, then searches again to reload the roles from the
            // site.
            browser.Uncheck("ctl00$MainContent$RoleList").Post("LinkButtonSave").Post("ButtonSearch");
            Assert.DoesNotMatch("checked=\"checked\"[^>]*/><label[^>]*>Admin</label>", browser.Html);
            browser.Post("LinkButtonCancel");
            Assert.DoesNotContain("RoleList", browser.Html);
            // Calls the page method with JSON; the response wraps its result in "d".
            Assert.Equal("{\"d\":[\"No Suggestions\"]}", browser.Send("ManageUsers.aspx/GetAllUsers", "{\"prefixText\":\"u\",\"count\":10}"));
        }

        [Fact]
        public void ManageFilesIsForAdminsAndAddsValidFiles()
        {
            Browser browser = Register("").Get("ManageFiles.aspx");
            // Without a role, the page sends the member to the error page.
            Assert.EndsWith("/Error.aspx", browser.Url.AbsolutePath);
            Assert.Contains("You are not authorized to view the page", browser.Html);

            GiveRole(browser, user, "Admin");
            // A file with an empty name is not saved, so its URL never shows in the list.
            AddFile(browser, "", "/tmp/" + user + ".xml", "Admin");
            Assert.DoesNotContain("/tmp/" + user + ".xml", browser.Get("ManageFiles.aspx").Html);
            AddFile(browser, user, "/tmp/" + user + ".xml", "Admin");
            Assert.Contains("/tmp/" + user + ".xml", browser.Get("ManageFiles.aspx").Html);
        }

        [Fact]
        public void FeedListShowsOnlyTheFilesInTheUsersRolesAndOpensOne()
        {
            Browser browser = GiveRole(Register(""), user, "Admin");
            string path = CoreTests.WriteFeed("<title>Listed</title>");
            // Adds a role straight into the site's database; the user is not in it.
            using (var db = new SqliteConnection("Data Source=" + site.Database))
            using (var command = new SqliteCommand("INSERT INTO Roles (Rolename, ApplicationName) VALUES (@Rolename, '/')", db))
            {
                db.Open();
                command.Parameters.AddWithValue("@Rolename", user + "-role");
                command.ExecuteNonQuery();
            }
            AddFile(browser, user + "-mine", path, "Admin");
            // This file belongs to a role the user lacks, so it must not be listed.
            AddFile(browser, user + "-other", path, user + "-role");

            browser.Get("Default.aspx");
            Assert.Contains(user + "-mine", browser.Html);
            Assert.DoesNotContain(user + "-other", browser.Html);
            browser.Click("Open", user + "-mine");
            Assert.EndsWith("/ViewRss.aspx", browser.Url.AbsolutePath);
            Assert.Contains("value=\"Listed\"", browser.Html);
        }
    }
}
