/*
 * Opens its own connection from the connection string and reads the company database's version. It
 * then looks for a matching row in the system database's compatibility table. The result carries
 * both the version found and the verdict.
 */
using System;
using System.Data.Common;
using DG.DB;

namespace ApplicationCompliance
{
    public class VersionCompatibilityInfo
    {
        public bool IsCompatible;
        public string CompanyDatabase_Version;
    }

    /// <summary>
    /// Tells whether an application version runs on a company database: the system database's
    /// CoAppCompatibility lists the database versions (major.minor) each application version
    /// (major.minor) runs on; the company database's CoVersion holds its version.
    /// </summary>
    public class ApplicationVersionCheck
    {
        public enum AppNames
        {
            ECM
        }

        public VersionCompatibilityInfo CheckCompatibility(AppNames app, Version appVersion, string connString)
        {
            VersionCompatibilityInfo info = new VersionCompatibilityInfo();
            using (DbConnection connection = Connection.CreateDbConnection(connString))
            {
                Results rs;
                SQLString sql = new SQLString();
                sql.Append("SELECT Version FROM CoVersion");
                if (Connection.ExecuteSQLStringWithRs(connection, sql, out rs))
                    info.CompanyDatabase_Version = rs.FieldValueString("Version").Trim();
                Connection.CloseResults(rs);
                // When CoVersion has no row, the version stays null and IsCompatible stays false,
                // so callers can tell a missing version from an incompatible one.
                if (info.CompanyDatabase_Version == null)
                    return info;

                // The text needs at least major.minor, or the Version constructor throws. Only the
                // first two parts are compared: database "4.2.10" with app 3.1.5 looks up
                // DBVersion "4.2" and AppVersion "3.1".
                Version dbVersion = new Version(info.CompanyDatabase_Version);
                sql.Reset();
                sql.Append("SELECT AppName FROM CoSystem..CoAppCompatibility "
                         + "WHERE AppName = [@AppName] AND AppVersion = [@AppVersion] AND DBVersion = [@DBVersion]");
                sql.addString("@AppName", app.ToString());
                sql.addString("@AppVersion", appVersion.ToString(2));
                sql.addString("@DBVersion", dbVersion.ToString(2));
                info.IsCompatible = Connection.ExecuteSQLStringWithRs(connection, sql, out rs);
                Connection.CloseResults(rs);
            }
            return info;
        }
    }
}
