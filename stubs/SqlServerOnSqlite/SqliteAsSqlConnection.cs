// Stand-in for SQL Server (not available here): a connection that LINQ to SQL can be handed instead
// of a SqlConnection. Its commands run on SQLite after TSqlToSqlite has rewritten them.
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace SqlServerOnSqlite
{
    public sealed class SqliteAsSqlConnection : DbConnection
    {
        internal readonly SqliteConnection Inner;

        public SqliteAsSqlConnection(string connectionString)
        {
            Inner = new SqliteConnection(connectionString);
        }

        public override string ConnectionString { get { return Inner.ConnectionString; } set { Inner.ConnectionString = value; } }
        public override string Database { get { return Inner.Database; } }
        public override string DataSource { get { return Inner.DataSource; } }
        /// <summary>
        /// This is a fixed version string, unlike SqlConnection, which reports the version of the
        /// server it is connected to.
        /// </summary>
        public override string ServerVersion { get { return "10.00.0000"; } }
        public override ConnectionState State { get { return Inner.State; } }
        public override void ChangeDatabase(string databaseName) { Inner.ChangeDatabase(databaseName); }
        public override void Close() { Inner.Close(); }
        public override void Open() { Inner.Open(); }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            return new Transaction(this, Inner.BeginTransaction());
        }

        protected override DbCommand CreateDbCommand()
        {
            return new Command(this, Inner.CreateCommand());
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Inner.Dispose();
            base.Dispose(disposing);
        }

        sealed class Transaction : DbTransaction
        {
            readonly SqliteAsSqlConnection connection;
            internal readonly SqliteTransaction Inner;

            internal Transaction(SqliteAsSqlConnection connection, SqliteTransaction inner)
            {
                this.connection = connection;
                Inner = inner;
            }

            protected override DbConnection DbConnection { get { return connection; } }
            public override IsolationLevel IsolationLevel { get { return Inner.IsolationLevel; } }
            public override void Commit() { Inner.Commit(); }
            public override void Rollback() { Inner.Rollback(); }
        }

        sealed class Command : DbCommand
        {
            readonly SqliteAsSqlConnection connection;
            readonly SqliteCommand inner;
            Transaction transaction;

            internal Command(SqliteAsSqlConnection connection, SqliteCommand inner)
            {
                this.connection = connection;
                this.inner = inner;
            }

            /// <summary>
            /// The text is stored as set and only rewritten by TSqlToSqlite when executed, unlike
            /// SqlCommand, which sends it as given.
            /// </summary>
            public override string CommandText { get; set; }
            public override int CommandTimeout { get { return inner.CommandTimeout; } set { inner.CommandTimeout = value; } }
            public override CommandType CommandType { get { return inner.CommandType; } set { inner.CommandType = value; } }
            public override bool DesignTimeVisible { get; set; }
            public override UpdateRowSource UpdatedRowSource { get; set; }
            /// <summary>
            /// Setting the connection is ignored here, whereas SqlCommand.Connection takes the new
            /// connection.
            /// </summary>
            protected override DbConnection DbConnection { get { return connection; } set { } }
            protected override DbParameterCollection DbParameterCollection { get { return inner.Parameters; } }

            protected override DbTransaction DbTransaction
            {
                get { return transaction; }
                set
                {
                    transaction = (Transaction)value;
                    inner.Transaction = transaction == null ? null : transaction.Inner;
                }
            }

            public override void Cancel() { inner.Cancel(); }
            /// <summary>
            /// This does nothing, unlike SqlCommand.Prepare, which creates a prepared version of
            /// the command on the server.
            /// </summary>
            public override void Prepare() { }
            protected override DbParameter CreateDbParameter() { return inner.CreateParameter(); }

            SqliteCommand Rewritten()
            {
                inner.CommandText = TSqlToSqlite.Rewrite(CommandText);
                return inner;
            }

            protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { return Rewritten().ExecuteReader(behavior); }
            public override int ExecuteNonQuery() { return Rewritten().ExecuteNonQuery(); }
            public override object ExecuteScalar() { return Rewritten().ExecuteScalar(); }
        }
    }
}
