using System;
using System.IO;
using WebRSSBuilder.Web.Example;

namespace WebRSSBuilder.Tests
{
    /// <summary>
    /// One fresh database file for the test run, made from the project's schema, with WebRSSBuilder.Web's
    /// Web.config, through the example's host.
    /// </summary>
    static class TestDatabase
    {
        public static readonly string Directory = Path.Combine(Path.GetTempPath(), "WebRSSBuilder.Tests." + Guid.NewGuid());
        public static readonly string ConnectionString = "Data Source=" + Path.Combine(Directory, "ASPNETDB.sqlite") + ";Version=3;MultipleActiveResultSets=True";

        static TestDatabase()
        {
            Host.Start(Source("WebRSSBuilder.Web/src"), Directory, Source("WebRSSBuilder.ASP/src/App_Data/ASPNETDB.sql"));
        }

        /// <summary>Makes the database before a test class first uses it.</summary>
        public static void Start()
        {
        }

        public static string Source(string path)
        {
            return Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../..", path));
        }
    }
}
