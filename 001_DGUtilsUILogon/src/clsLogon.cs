/*
 * Holds logon connection details and fills them from command-line arguments.
 * CommandLineProfileParser looks for --profile=, --user= and --password=. If any is present, it
 * starts from an empty clsLogonProfile, copies server, company and branch settings from the stored
 * profile with the matching name, and sets the user and password directly. The parse succeeds only
 * when the result passes IsValidForLogin.
 */
#region Using directives

using System;
using System.Linq;
using DG.Utils;
using DG.Utils.UI.Logon.Feature.ProfileManagement.Ports;
using DG.Utils.UI.Logon.Feature.ProfileManagement.Adapters;
using System.Windows.Forms;
#endregion

namespace DG.Utils.UI.Logon
{
    /// <summary>
    /// The string fields start empty rather than null, so the Length checks in IsFilledOut work on
    /// a new instance.
    /// </summary>
    public class clsLogonProfile : ICoCollectable
    {

        public int BranchID;
        public int DGServerPort;
        public bool ShowOnlyLoggedInBranch;
        public int ForcedLeaseID;

        public string Company = String.Empty;
        public string Branch = String.Empty;
        public string SQLServer = String.Empty;
        public string DGServer = String.Empty;
        public string ProfileName = String.Empty;
        public string CurrentUser = String.Empty;
        public string CurrentUserPwd = String.Empty;
        public int CurrentApplicationID = -1;

        [Obsolete("This will be removed once we have validated that it is not being called anywhere. Refer to IsValidForLogin for similar but slightly different functionality.")]
        public bool IsFilledOut()
        {
            bool lret = false;
            if (Company.Length > 0 && DGServer.Length > 0 && DGServerPort>0 && SQLServer.Length > 0 && ProfileName.Length > 0)
            {
                // A BranchID above 1 needs a branch name; 0 or 1 passes without one.
                if (BranchID > 1)
                {
                    if (Branch.Length > 0)
                    {
                        lret = true;
                    }
                }
                else
                {
                    lret = true;
                }
            }
            return (lret);
        }

        //check that the log in profile has the correct minimum fields
        public bool IsValidForLogin => DGServerPort > 0
                                        && !String.IsNullOrWhiteSpace(SQLServer)
                                        && !String.IsNullOrWhiteSpace(DGServer)
                                        && !String.IsNullOrWhiteSpace(Company)
                                        && !String.IsNullOrWhiteSpace(CurrentUser)
                                        && (BranchID <= 1 || !String.IsNullOrWhiteSpace(Branch));
    }

    public class CommandLineProfileParser
    {
        private IProfileRepository _ProfileRepository { get; }

        /// <summary>
        /// Uses RegistryProfileRepository as the source of stored profiles.
        /// </summary>
        public CommandLineProfileParser() : this(new RegistryProfileRepository())
        {
        }

        public CommandLineProfileParser(IProfileRepository profilerepository)
        {
            _ProfileRepository = profilerepository;
        }

        public bool TryParse(string[] args,  out clsLogonProfile profile)
        {
            if (args == null)
            {
                throw new ArgumentNullException($"{nameof(args)} must not be null");
            }

            // Without at least one recognised prefix, profile is set to null and nothing is
            // parsed.
            if (!args.Any(x => x.StartsWith("--profile=") || x.StartsWith("--user=") || x.StartsWith("--password=")))
            {
                profile = null;
                return false;
            }

            profile = new clsLogonProfile();
            foreach (var argument in args)
            {
                // Any exception while handling one argument skips only that argument. For example,
                // a bare "--user" with no '=' throws when argParts[1] is read.
                try
                {
                    // The limit of 2 keeps later '=' characters in the value, so "--password=a=b"
                    // gives "a=b".
                    var argParts = argument.Split(new[] { '=' }, 2);
                    switch (argParts[0])
                    {
                        case "--profile":
                            // An unknown name leaves the profile unchanged. The copy never touches
                            // CurrentUser or CurrentUserPwd, so --user and --password work in any
                            // order relative to --profile.
                            var p = _ProfileRepository.GetProfiles().FirstOrDefault(x => x.ProfileName == argParts[1]);
                            if (p == null) continue;
                            profile.ProfileName = p.ProfileName;
                            profile.DGServer = p.DGServer;
                            profile.DGServerPort = p.DGServerPort;
                            profile.SQLServer = p.SQLServer;
                            profile.Company = p.Company;
                            profile.BranchID = p.BranchID;
                            profile.Branch = p.Branch;
                            profile.ShowOnlyLoggedInBranch = p.ShowOnlyLoggedInBranch;
                            break;
                        case "--user":
                            profile.CurrentUser = argParts[1];
                            break;
                        case "--password":
                            profile.CurrentUserPwd = argParts[1];
                            break;
                    }
                }
                catch{}
            }

            // The profile is still returned when this is false. For example, "--user=bob" alone
            // fails because the server fields are empty.
            return profile.IsValidForLogin;
        }
    }
}
