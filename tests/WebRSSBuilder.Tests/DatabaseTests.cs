/*
 * Checks TSqlToSqlite.Rewrite on the statement shapes the data layer sends, then uses
 * SourceDataContext on the test database. Roles made through the role provider must appear as
 * aspnet_Role rows, and a file linked to its role by RoleID or by entity must read back with that
 * role.
 */
using System;
using System.Linq;
using System.Web.Security;
using SqlServerOnSqlite;
using WebRSSBuilder.ASP;
using Xunit;

namespace WebRSSBuilder.Tests
{
    public class DatabaseTests
    {
        public DatabaseTests()
        {
            // xUnit makes a new instance for every test, so Start runs before each one.
            TestDatabase.Start();
        }

        [Fact]
        public void RewritesTheTSqlFormsSqliteLacks()
        {
            // Each TOP is cut out, and its LIMIT goes where its own parenthesis level closes. The
            // inner LIMIT 2 lands before the ")" and the outer LIMIT 1 at the end, each followed
            // by the space that Rewrite adds.
            Assert.Equal("SELECT [t0].[FileID] FROM [Files] AS [t0] WHERE [t0].[FileID] IN (SELECT [t1].[FileID] FROM [Files] AS [t1] LIMIT 2 ) LIMIT 1 ",
                TSqlToSqlite.Rewrite("SELECT TOP (1) [t0].[FileID] FROM [dbo].[Files] AS [t0] WHERE [t0].[FileID] IN (SELECT TOP (2) [t1].[FileID] FROM [dbo].[Files] AS [t1])"));
            // CRs are dropped, and a semicolon splits the insert from the identity select. The
            // replacement also writes select in lower case.
            Assert.Equal("INSERT INTO [Files]([FileName])\nVALUES (@p0);\nselect last_insert_rowid() AS [value]",
                TSqlToSqlite.Rewrite("INSERT INTO [dbo].[Files]([FileName])\r\nVALUES (@p0)\r\n\r\nSELECT CONVERT(Int,SCOPE_IDENTITY()) AS [value]"));
            // A bare insert gains into. @@ROWCOUNT and lower-case scope_identity() are replaced
            // regardless of case.
            Assert.Equal("insert into [Files]([FileName])\nvalues (@0);\nselect [FileID]\nfrom [Files]\nwhere changes() > 0 and [FileID] = last_insert_rowid()",
                TSqlToSqlite.Rewrite("insert [dbo].[Files]([FileName])\nvalues (@0)\nselect [FileID]\nfrom [dbo].[Files]\nwhere @@ROWCOUNT > 0 and [FileID] = scope_identity()"));
            // A bare delete gains from, and N'x' loses its N prefix.
            Assert.Equal("delete from [Files]\nwhere [Name] = 'x' and ([FileID] = @0)",
                TSqlToSqlite.Rewrite("delete [dbo].[Files]\nwhere [Name] = N'x' and ([FileID] = @0)"));
        }

        [Fact]
        public void ProviderRolesShowInAspnetRolesAndFilesKeepTheirRoles()
        {
            var dc = new SourceDataContext(TestDatabase.ConnectionString);
            Roles.CreateRole("Editors");
            Membership.CreateUser("dbuser", "secret1");
            Roles.AddUserToRole("dbuser", "Editors");
            aspnet_Role editors = dc.aspnet_Roles.Single(r => r.RoleName == "Editors");
            // The role provider also stores the lower-cased name.
            Assert.Equal("editors", editors.LoweredRoleName);
            // Admin exists without this test creating it.
            Assert.Contains(dc.aspnet_Roles, r => r.RoleName == "Admin");

            var first = new File { FileName = "first", FileURL = "/tmp/first.xml", RoleID = editors.RoleId };
            // One file gets its role by RoleID, the other through the aspnet_Role entity.
            var second = new File { FileName = "second", FileURL = "/tmp/second.xml", aspnet_Role = dc.aspnet_Roles.First(r => r.RoleName == "Admin") };
            dc.Files.InsertOnSubmit(first);
            dc.Files.InsertOnSubmit(second);
            dc.SubmitChanges();

            // SubmitChanges copies the new identities back onto the entities, and they are
            // consecutive.
            Assert.Equal(first.FileID + 1, second.FileID);
            // A second context, so these reads come from the database and not from dc's tracked
            // objects.
            var read = new SourceDataContext(TestDatabase.ConnectionString);
            File back = read.Files.Where(f => f.FileID == second.FileID).First();
            Assert.Equal("second", back.FileName.Trim());
            Assert.Equal("Admin", back.aspnet_Role.RoleName);
            Assert.Equal("Editors", read.Files.Single(f => f.FileID == first.FileID).aspnet_Role.RoleName);

            dc.Files.DeleteOnSubmit(first);
            dc.SubmitChanges();
            Roles.RemoveUserFromRole("dbuser", "Editors");
            Roles.DeleteRole("Editors");
            // The role deleted through the provider is gone from the rows a query on read returns.
            Assert.Empty(read.aspnet_Roles.Where(r => r.RoleName == "Editors"));
        }
    }
}
