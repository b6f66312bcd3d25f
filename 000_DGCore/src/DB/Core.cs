using System;
using Microsoft.Win32;

namespace DG.DB.Utils
{
    /// <summary>Registry settings and revision data shared by the suite's applications.</summary>
    public partial class Core
    {
        /// <summary>Revision of the client/server update protocol this build speaks.</summary>
        public const int SyncUpdateRevision = 7;

        public enum REG_SUBKEY_ENUM
        {
            Executing
        }

        /// <summary>Registry key (under the current user) of the suite.</summary>
        public const string RegistryRoot = @"Software\DG";

        public static string RegistryKeyPath(REG_SUBKEY_ENUM subKey)
        {
            return RegistryRoot + @"\Applications\" + DG.Environment.Common.ExecutingAppName;
        }

        /// <summary>Reads a string value, "" when the key or value is missing.</summary>
        public static string GetRegValueEZString(REG_SUBKEY_ENUM subKey, string valueName)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryKeyPath(subKey)))
            {
                object value = key == null ? null : key.GetValue(valueName);
                return value == null ? "" : value.ToString();
            }
        }
    }
}
