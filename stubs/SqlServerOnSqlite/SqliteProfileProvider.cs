// Stand-in for Mono's SqliteProfileProvider, which cannot save to a file database (it opens a
// second connection inside its own write transaction). Same Profiles and ProfileData tables; only
// what ProfileBase needs to read and write a property.
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Web.Profile;
using Mono.Data.Sqlite;

namespace SqlServerOnSqlite
{
    public sealed class SqliteProfileProvider : ProfileProvider
    {
        string connectionString;

        public override string ApplicationName { get; set; }

        public override void Initialize(string name, NameValueCollection config)
        {
            base.Initialize(name, config);
            connectionString = ConfigurationManager.ConnectionStrings[config["connectionStringName"]].ConnectionString;
            ApplicationName = config["applicationName"] ?? "/";
        }

        /// <summary>
        /// Reading leaves LastActivityDate unchanged, unlike SqlProfileProvider, whose read also
        /// updates the profile's last activity date.
        /// </summary>
        public override SettingsPropertyValueCollection GetPropertyValues(SettingsContext context, SettingsPropertyCollection collection)
        {
            var values = new SettingsPropertyValueCollection();
            foreach (SettingsProperty property in collection)
                values.Add(new SettingsPropertyValue(Serialized(property)));
            using (var connection = Open())
            using (var command = Command(connection, context, "SELECT d.Name, d.ValueString, d.ValueBinary FROM ProfileData d JOIN Profiles p ON d.Profile = p.pId " +
                "WHERE p.Username = @Username AND p.ApplicationName = @ApplicationName AND p.IsAnonymous = @IsAnonymous"))
            using (var reader = command.ExecuteReader())
                while (reader.Read())
                {
                    SettingsPropertyValue value = values[reader.GetString(0)];
                    if (value == null) continue;
                    value.SerializedValue = reader.IsDBNull(1) ? reader[2] : reader.GetString(1);
                    value.Deserialized = false;
                }
            return values;
        }

        public override void SetPropertyValues(SettingsContext context, SettingsPropertyValueCollection collection)
        {
            using (var connection = Open())
            using (var transaction = connection.BeginTransaction())
            {
                var find = Command(connection, context, "SELECT pId FROM Profiles WHERE Username = @Username AND ApplicationName = @ApplicationName AND IsAnonymous = @IsAnonymous");
                string profile = (string)find.ExecuteScalar();
                var save = Command(connection, context, profile == null
                    ? "INSERT INTO Profiles (pId, Username, ApplicationName, IsAnonymous, LastActivityDate, LastUpdatedDate) VALUES (@Profile, @Username, @ApplicationName, @IsAnonymous, @Now, @Now)"
                    : "UPDATE Profiles SET LastActivityDate = @Now, LastUpdatedDate = @Now WHERE pId = @Profile");
                save.Parameters.AddWithValue("@Profile", profile = profile ?? Guid.NewGuid().ToString());
                save.Parameters.AddWithValue("@Now", DateTime.Now);
                save.ExecuteNonQuery();
                foreach (SettingsPropertyValue value in collection)
                {
                    var data = new SqliteCommand("DELETE FROM ProfileData WHERE Profile = @Profile AND Name = @Name; " +
                        "INSERT INTO ProfileData (pId, Profile, Name, ValueString, ValueBinary) VALUES (@pId, @Profile, @Name, @ValueString, @ValueBinary)", connection);
                    Serialized(value.Property);
                    object serialized = value.SerializedValue;
                    data.Parameters.AddWithValue("@pId", Guid.NewGuid().ToString());
                    data.Parameters.AddWithValue("@Profile", profile);
                    data.Parameters.AddWithValue("@Name", value.Name);
                    data.Parameters.AddWithValue("@ValueString", serialized as string);
                    data.Parameters.AddWithValue("@ValueBinary", serialized as byte[]);
                    data.ExecuteNonQuery();
                }
                transaction.Commit();
            }
        }

        /// <summary>As SQL Server's provider does: strings and primitives as strings, the rest as XML.</summary>
        static SettingsProperty Serialized(SettingsProperty property)
        {
            if (property.SerializeAs == SettingsSerializeAs.ProviderSpecific)
                property.SerializeAs = property.PropertyType.IsPrimitive || property.PropertyType == typeof(string) ? SettingsSerializeAs.String : SettingsSerializeAs.Xml;
            return property;
        }

        SqliteConnection Open()
        {
            var connection = new SqliteConnection(connectionString);
            connection.Open();
            return connection;
        }

        SqliteCommand Command(SqliteConnection connection, SettingsContext context, string sql)
        {
            var command = new SqliteCommand(sql, connection);
            command.Parameters.AddWithValue("@Username", (string)context["UserName"]);
            command.Parameters.AddWithValue("@ApplicationName", ApplicationName);
            command.Parameters.AddWithValue("@IsAnonymous", !(bool)context["IsAuthenticated"]);
            return command;
        }

        /// <summary>
        /// Each of these management methods throws NotSupportedException, where a full profile
        /// provider deletes, counts or searches the stored profiles.
        /// </summary>
        public override int DeleteProfiles(ProfileInfoCollection profiles) { throw new NotSupportedException(); }
        public override int DeleteProfiles(string[] usernames) { throw new NotSupportedException(); }
        public override int DeleteInactiveProfiles(ProfileAuthenticationOption authenticationOption, DateTime userInactiveSinceDate) { throw new NotSupportedException(); }
        public override int GetNumberOfInactiveProfiles(ProfileAuthenticationOption authenticationOption, DateTime userInactiveSinceDate) { throw new NotSupportedException(); }
        public override ProfileInfoCollection GetAllProfiles(ProfileAuthenticationOption authenticationOption, int pageIndex, int pageSize, out int totalRecords) { throw new NotSupportedException(); }
        public override ProfileInfoCollection GetAllInactiveProfiles(ProfileAuthenticationOption authenticationOption, DateTime userInactiveSinceDate, int pageIndex, int pageSize, out int totalRecords) { throw new NotSupportedException(); }
        public override ProfileInfoCollection FindProfilesByUserName(ProfileAuthenticationOption authenticationOption, string usernameToMatch, int pageIndex, int pageSize, out int totalRecords) { throw new NotSupportedException(); }
        public override ProfileInfoCollection FindInactiveProfilesByUserName(ProfileAuthenticationOption authenticationOption, string usernameToMatch, DateTime userInactiveSinceDate, int pageIndex, int pageSize, out int totalRecords) { throw new NotSupportedException(); }
    }
}
