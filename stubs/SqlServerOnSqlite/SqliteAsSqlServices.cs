// Stand-in for SQL Server (not available here) under Entity Framework 6: EF6's own SQL Server
// manifest and T-SQL, run on SQLite after TSqlToSqlite has rewritten them. Registered under the
// invariant name SqlServerOnSqlite (entityFramework providers and system.data DbProviderFactories).
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.SqlServer;
using System.Data.SqlClient;
using Mono.Data.Sqlite;

namespace SqlServerOnSqlite
{
    public sealed class SqliteAsSqlFactory : DbProviderFactory
    {
        public static readonly SqliteAsSqlFactory Instance = new SqliteAsSqlFactory();

        public override DbConnection CreateConnection() { return new SqliteConnection(); }
        public override DbCommand CreateCommand() { return new SqliteCommand(); }
        public override DbParameter CreateParameter() { return new SqliteParameter(); }
        public override DbConnectionStringBuilder CreateConnectionStringBuilder() { return new SqliteConnectionStringBuilder(); }
    }

    public sealed class SqliteAsSqlServices : DbProviderServices
    {
        public static readonly SqliteAsSqlServices Instance = new SqliteAsSqlServices();
        static readonly DbProviderServices SqlServer = SqlProviderServices.Instance;

        /// <summary>
        /// This always reports 2008 without looking at the connection, unlike SqlProviderServices,
        /// which asks the server for its version.
        /// </summary>
        protected override string GetDbProviderManifestToken(DbConnection connection) { return "2008"; }

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            return SqlServer.GetProviderManifest(manifestToken);
        }

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            DbCommand tsql = SqlServer.CreateCommandDefinition(providerManifest, commandTree).CreateCommand();
            var command = new SqliteCommand(TSqlToSqlite.Rewrite(tsql.CommandText));
            foreach (SqlParameter p in tsql.Parameters)
                command.Parameters.Add(new SqliteParameter(p.ParameterName, p.DbType) { Value = p.Value, Direction = p.Direction, IsNullable = p.IsNullable });
            return CreateCommandDefinition(command);
        }
    }
}
