using System;
using System.IO;
using Mono.Data.Sqlite;

namespace WebRSSBuilder.Tests
{
    /// <summary>
    /// One fresh database file for the test run, made from the project's schema in the folder that
    /// |DataDirectory| names, as a host's App_Data. As ASP.NET would host it, the application is
    /// 003's folder, so its Web.config configures the providers.
    /// </summary>
    static class TestDatabase
    {
        public static readonly string Directory = Path.Combine(Path.GetTempPath(), "WebRSSBuilder.Tests." + Guid.NewGuid());
        public static readonly string ConnectionString;

        static TestDatabase()
        {
            System.IO.Directory.CreateDirectory(Directory);
            AppDomain.CurrentDomain.SetData("DataDirectory", Directory);
            AppDomain.CurrentDomain.SetData(".appPath", Source("003_WebRSSBuilderWeb/src/"));
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".:!MonoAspNetHostedApp!:.", "yes");
            ConnectionString = "Data Source=" + Path.Combine(Directory, "ASPNETDB.sqlite") + ";Version=3;MultipleActiveResultSets=True";
            string schema = System.IO.File.ReadAllText(Source("001_WebRSSBuilderASP/src/App_Data/ASPNETDB.sql"));
            using (var connection = new SqliteConnection(ConnectionString))
            using (var command = new SqliteCommand(schema, connection))
            {
                connection.Open();
                command.ExecuteNonQuery();
            }
        }

        public static string Source(string path)
        {
            return Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../..", path));
        }
    }
}
