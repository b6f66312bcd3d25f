/*
 * Keeps named string settings with defaults in memory and overlays them with values stored for an
 * application under the current user's registry. A caller first fills an AuProperties with every
 * setting name and its default, then ReadSettings replaces those defaults with whatever the
 * application's key holds. Only names already added are looked up, so a registry value with no
 * matching name is never read.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace DG.Utils
{
    /// <summary>Named string settings with their defaults.</summary>
    public class AuProperties
    {
        /// <summary>
        /// Setting name to value; AddString on a name already present replaces its value.
        /// </summary>
        private readonly Dictionary<string, string> _values = new Dictionary<string, string>();

        public void Clear()
        {
            _values.Clear();
        }

        public void AddString(string name, string value)
        {
            _values[name] = value;
        }

        public string GetString(string name)
        {
            string value;
            // A name never added reads as an empty string rather than null, so callers can test
            // Length directly.
            return _values.TryGetValue(name, out value) ? value : "";
        }

        internal IEnumerable<string> Names
        {
            // A copy of the keys, so ReadSettings can call AddString while walking the names.
            get { return new List<string>(_values.Keys); }
        }
    }

    /// <summary>An application's settings on this machine, kept in the registry.</summary>
    public static class MachineSettings
    {
        /// <summary>Overwrites each property that has a value under the application's registry key.</summary>
        public static void ReadSettings(string appName, AuProperties settings)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(DG.DB.Utils.Core.RegistryRoot + @"\Applications\" + appName))
            {
                // No key for the application: every setting keeps its default.
                if (key == null)
                    return;
                foreach (string name in settings.Names)
                {
                    object value = key.GetValue(name);
                    // Only values present under the key overwrite; a missing value leaves the
                    // default in place.
                    if (value != null)
                        settings.AddString(name, value.ToString());
                }
            }
        }
    }
}
