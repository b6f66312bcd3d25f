/*
 * Holds the session's connection, user, company and server settings as static fields that other
 * code fills and reads. It also derives the running application's name, folder and version from
 * its assembly.
 */
using System;
using System.Reflection;
using DG.Common.Utils.Encryption;

namespace DG.Environment
{
    /// <summary>What the running application knows of itself, its user, company and servers.</summary>
    public static class Common
    {
        public static string SqlServerName;
        public static string SqlUserName;
        public static string SqlPassword;
        public static string SqlReadUserName;
        public static string SqlReadPassword;
        public static string SystemDatabaseName = "CoSystem";
        public static string AppUserName;
        public static string AppPassword;
        public static string AppFullUserName;
        public static string Company;
        public static string CompanyDatabase;
        public static int CompanyDatabaseTypeID;
        public static string CompanyDatabaseType;
        public static string CompanyName;
        public static string DGServer;
        public static int DGServerPort;
        public static int LeaseID;
        public static EncType CurrentEncType = EncType.Standard;

        /// <summary>
        /// Uses the entry assembly, or the calling assembly when there is none, as when the process
        /// was not started by a managed executable.
        /// </summary>
        private static Assembly ExecutingAssembly
        {
            get { return Assembly.GetEntryAssembly() ?? Assembly.GetCallingAssembly(); }
        }

        public static string ExecutingAppName
        {
            get { return ExecutingAssembly.GetName().Name; }
        }

        public static string ExecutingAppPath
        {
            // The folder that holds the assembly file, without a trailing separator.
            get { return System.IO.Path.GetDirectoryName(ExecutingAssembly.Location); }
        }

        public static Version ExecutingAppVersion
        {
            get { return ExecutingAssembly.GetName().Version; }
        }

        public static string ExecutingAppVersionString(int fieldCount)
        {
            return ExecutingAppVersion.ToString(fieldCount);
        }

        /// <summary>How the application names itself to the application server.</summary>
        public static string ExecutingAppClientRef(int revision)
        {
            return ExecutingAppName + "/" + ExecutingAppVersionString(3) + "/r" + revision.ToString();
        }
    }
}
