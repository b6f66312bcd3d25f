/*
 * Checks three startup steps: command-line profile selection, user login validation and the expiry
 * warning. The profile parser gets a repository holding one fixed profile. The login check calls
 * Program's non-public static ValidateUserLogin by reflection. The expiry test calls
 * frmExpiryWarning.Init with dates relative to today. Messages are captured through Ui.Messages
 * instead of being shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DG.Utils;
using DG.Utils.UI;
using DG.Utils.UI.Logon;
using DG.Utils.UI.Logon.Feature.ProfileManagement.Ports;
using ecmAPP;
using Xunit;

namespace ecmTests
{
    public class StartTests
    {
        /// <summary>
        /// A profile repository that always returns the same single profile, whose SQL server is
        /// the test database server.
        /// </summary>
        private class Profiles : IProfileRepository
        {
            public IEnumerable<clsLogonProfile> GetProfiles()
            {
                return new[] { new clsLogonProfile { ProfileName = "demo", DGServer = "localhost", DGServerPort = 8850, SQLServer = TestDb.Server, Company = "DEMO" } };
            }
        }

        [Fact]
        public void CommandLineGivesTheNamedProfileWithUserAndPassword()
        {
            CommandLineProfileParser parser = new CommandLineProfileParser(new Profiles());
            clsLogonProfile profile;

            // The password keeps its own "=", so each argument is split only at its first "=".
            Assert.True(parser.TryParse(new[] { "--profile=demo", "--user=ADMIN", "--password=a=b" }, out profile));
            Assert.Equal("DEMO", profile.Company);
            Assert.Equal(TestDb.Server, profile.SQLServer);
            Assert.Equal("a=b", profile.CurrentUserPwd);

            // An unknown profile name is refused. So is an unknown switch, which also leaves the
            // out profile null.
            Assert.False(parser.TryParse(new[] { "--profile=other", "--user=ADMIN" }, out profile));
            Assert.False(parser.TryParse(new[] { "-x" }, out profile));
            Assert.Null(profile);
        }

        private static bool Login(string user, string password, out string name, out List<string> messages)
        {
            // Invoke writes out parameters back into the argument array, so args[2] holds the
            // display name after the call.
            object[] args = { user, password, null };
            bool ok = false;
            // GetMethod looks the method up by name and returns null if none matches, in which
            // case the call throws NullReferenceException. Exceptions raised inside the method
            // arrive wrapped in TargetInvocationException.
            messages = Ui.Messages(() => ok = (bool)typeof(Program).GetMethod("ValidateUserLogin", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, args));
            name = (string)args[2];
            return ok;
        }

        [Fact]
        public void LoginTakesTheRightPasswordOnlyOfAnActiveUser()
        {
            TestDb.Reset(false);
            string name;
            List<string> messages;

            Assert.True(Login("ADMIN", "demo", out name, out messages));
            Assert.Equal("System Administrator", name);
            Assert.Empty(messages);

            Assert.False(Login("ADMIN", "wrong", out name, out messages));
            // A wrong password and the second user both get the same text, so the message does not
            // say which part failed.
            Assert.Equal(new[] { "Login failed: Invalid user name or password!" }, messages);

            Assert.False(Login("MOLD", "", out name, out messages));
            Assert.Equal(new[] { "Login failed: Invalid user name or password!" }, messages);
        }

        [Fact]
        public void ExpiryStopsOnTheDropDeadDateAndWarnsBeforeItUnlessIgnored()
        {
            AuProperties settings = new AuProperties();
            settings.AddString(Program.ExpirationPropertyName, "");
            bool runs = true;

            // With the given date set to today, the program does not run and a single message
            // containing "expired" is shown.
            List<string> shown = Ui.Messages(() => runs = frmExpiryWarning.Init(false, DateTime.Today, settings, null));
            Assert.False(runs);
            Assert.Contains("expired", shown.Single());

            shown = Ui.Messages(() => runs = frmExpiryWarning.Init(false, DateTime.Today.AddDays(10), settings, null));
            Assert.True(runs);
            // For a date ten days ahead, the warning names the day before it (today plus nine) and
            // the program runs.
            Assert.Contains("expires after " + DateTime.Today.AddDays(9).ToShortDateString(), shown.Single());

            // With the property set to "1", the same date runs without any message.
            settings.AddString(Program.ExpirationPropertyName, "1");
            shown = Ui.Messages(() => runs = frmExpiryWarning.Init(false, DateTime.Today.AddDays(10), settings, null));
            Assert.True(runs);
            Assert.Empty(shown);
        }
    }
}
