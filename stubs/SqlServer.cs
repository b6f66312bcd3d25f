// Stand-in for SQL Server: the program's SQL runs on MariaDB (started by stubs/db.sh) through
// MySqlConnector. Each session is put in MSSQL mode (backslashes plain, SET assignments
// simultaneous, as on SQL Server) and each statement is translated by TSql
// just before it runs. A server name may carry its port as "host,port", as SQL Server's do.
using System.Data.Common;
using MySqlConnector;

namespace DG.DB
{
    internal static class SqlServer
    {
        internal static DbProviderFactory Factory
        {
            get { return MySqlConnectorFactory.Instance; }
        }

        internal static string ConnectionString(string server, string database, string user, string password, string appName)
        {
            MySqlConnectionStringBuilder b = new MySqlConnectionStringBuilder();
            string[] parts = (server ?? "").Split(',');
            b.Server = parts[0];
            if (parts.Length > 1)
                b.Port = uint.Parse(parts[1]);
            b.Database = database ?? "";
            b.UserID = user ?? "";
            b.Password = password ?? "";
            b.ApplicationName = appName;
            b.AllowUserVariables = true;
            b.SslMode = MySqlSslMode.None;
            b.Pooling = false;
            return b.ConnectionString;
        }

        internal static void PrepareSession(DbConnection connection)
        {
            using (DbCommand cmd = connection.CreateCommand())
            {
                cmd.CommandText = "SET sql_mode='MSSQL,NO_BACKSLASH_ESCAPES,SIMULTANEOUS_ASSIGNMENT'";
                cmd.ExecuteNonQuery();
            }
        }

        internal static string Translate(string sql)
        {
            return TSql.Translate(sql);
        }
    }
}
