/*
 * Reads logon profiles from the current user's registry behind a port interface, so callers depend
 * on IProfileRepository while the registry adapter does the reading. Each subkey under the
 * profiles key becomes one profile named after the subkey. Every value falls back to an empty
 * string, zero or false when it is missing.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace DG.Utils.UI.Logon.Feature.ProfileManagement.Ports
{
    /// <summary>Where the logon profiles are kept.</summary>
    public interface IProfileRepository
    {
        IEnumerable<clsLogonProfile> GetProfiles();
    }
}

namespace DG.Utils.UI.Logon.Feature.ProfileManagement.Adapters
{
    using DG.Utils.UI.Logon.Feature.ProfileManagement.Ports;

    /// <summary>
    /// Logon profiles kept in the registry, one key a profile under
    /// HKEY_CURRENT_USER\Software\DG\Logon\Profiles.
    /// </summary>
    public class RegistryProfileRepository : IProfileRepository
    {
        public const string ProfilesKey = @"Software\DG\Logon\Profiles";

        public IEnumerable<clsLogonProfile> GetProfiles()
        {
            List<clsLogonProfile> profiles = new List<clsLogonProfile>();
            using (RegistryKey root = Registry.CurrentUser.OpenSubKey(ProfilesKey))
            {
                // No profiles key yet gives an empty list, not null.
                if (root == null)
                    return profiles;
                foreach (string name in root.GetSubKeyNames())
                {
                    using (RegistryKey key = root.OpenSubKey(name))
                    {
                        clsLogonProfile profile = new clsLogonProfile();
                        profile.ProfileName = name;
                        profile.DGServer = Convert.ToString(key.GetValue("DGServer", ""));
                        // Convert.ToInt32 throws when a stored value can't be read as a number,
                        // such as the string "abc"; the same holds for BranchID.
                        profile.DGServerPort = Convert.ToInt32(key.GetValue("DGServerPort", 0));
                        profile.SQLServer = Convert.ToString(key.GetValue("SQLServer", ""));
                        profile.Company = Convert.ToString(key.GetValue("Company", ""));
                        profile.BranchID = Convert.ToInt32(key.GetValue("BranchID", 0));
                        profile.Branch = Convert.ToString(key.GetValue("Branch", ""));
                        // Stored as a number: any nonzero value, such as 1 or 2, means true, and a
                        // missing value means false.
                        profile.ShowOnlyLoggedInBranch = Convert.ToInt32(key.GetValue("ShowOnlyLoggedInBranch", 0)) != 0;
                        profiles.Add(profile);
                    }
                }
            }
            return profiles;
        }
    }
}
