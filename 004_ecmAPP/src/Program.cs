/*
 * Starts a Windows Forms application from a command-line logon profile and runs a chain of checks
 * before opening the main form. It wires up error reporting, loads machine settings, connects to
 * the server and the SQL databases, validates the user and client/database compatibility, then
 * checks licensing expiration and the schema. Each check returns a bool, and the next one runs
 * only if the previous one passed. Most failures show a message box and call Cleanup to drop the
 * connections. Static fields hold the state that is shared: expiration dates read by the public
 * properties, the settings handed to the expiry warning, and the About image loaded just before
 * the form runs.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Xml;
using System.Windows.Forms;
using System.IO;
using DG;
using DG.DB;
using DG.Common;
using DG.Common.Utils;
using DG.Common.Utils.Encryption;
using DG.Controls;
using DG.Environment;
using DG.Utils;
using DG.Utils.Net;
using DG.Utils.UI;
using DG.Utils.UI.Logon;
using DG.DB.Utils;

using ApplicationCompliance;


namespace ecmAPP
{
	/// <summary>
	/// Also holds helpers that select a combo-box or list-view entry by ID, name, text or tag,
	/// leaving the selection empty when nothing matches.
	/// </summary>
	public static class Program
  {

    ///////////////////////////////////////////////////////////////////////////////////////////
    //  Static Beta version tracking values
    ///////////////////////////////////////////////////////////////////////////////////////////
    private static DateTime BETA_EXPIRATION = new DateTime(2011, 12, 31);     // When the application expires

    /// <summary>
    /// Chooses the beta branch in ValidateLicensingDetails and feeds InBetaMode and
    /// BetaPeriodHasExpired; while false, the live expiration path from the license data is used.
    /// </summary>
    private static bool _inBetaMode = false;                                  // True if running beta version
    /// <summary>
    /// DateTime.MaxValue means no beta expiration is known, and ValidateLicensingDetails then skips
    /// the beta branch.
    /// </summary>
    private static DateTime _betaDropDead = DateTime.MaxValue;                // Beta version drop dead date
    /// <summary>
    /// Stays DateTime.MaxValue unless the license data holds a single exp element; HasExpiration
    /// treats MaxValue as no expiration.
    /// </summary>
    private static DateTime _liveDropDead = DateTime.MaxValue;                // Live version drop dead date

    ///////////////////////////////////////////////////////////////////////////////////////////
    //  application statup
    ///////////////////////////////////////////////////////////////////////////////////////////

    private static AuProperties _registrySettings;

    //---------------------------------------------------------------------------

    /// <summary>
    /// Command-line start: --profile=NAME --user=ID --password=PW, the profile being one of the
    /// logon profiles kept on this machine.
    /// </summary>
    [STAThread]
    public static void Main(string[] args)
    {
      // SetCompatibleTextRenderingDefault throws once a window has been created, so these two
      // calls must come before any form or message box.
      Application.EnableVisualStyles();
      Application.SetCompatibleTextRenderingDefault(false);

      clsLogonProfile profile;
      // TryParse fills profile from the --profile, --user and --password arguments; if it fails,
      // only the usage text is shown and the program exits.
      if (new CommandLineProfileParser().TryParse(args, out profile))
      {
        Main2(profile, SystemIcons.Application);
      }
      else
      {
        MessageBox.Show("Start " + Application.ProductName + " with a logon profile of this machine, a user and a password:" + Environment.NewLine +
                        "ecmAPP.exe --profile=NAME --user=ID --password=PW", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
      }
    }

    /// <summary>
    /// Starting point for the application!
    /// </summary>
    /// <param name="oProfile">
    /// Passed in to mimic clsLogonService handling of the entry point
    /// </param>
    /// <param name="appIcon">Icon associated with the project</param>
    public static void Main2(clsLogonProfile oProfile, Icon appIcon)
    {
      // Error handlers are attached first so that failures in the connection and validation steps
      // below reach ErrForm.
      ErrMod.Init(ErrMod.GetClientInfo(false), DateTime.Now);
      ErrMod.Error += new ErrMod.DGErrorEventHandler(ErrForm.ErrMod_Error);
      ErrMod.MessageRelay += new ErrMod.BLMessageRelayEvent(ErrForm.ErrMod_MessageRelay);
      ErrMod.QuestionRelay += new ErrMod.BLQuestionRelayEvent(ErrForm.ErrMod_QuestionRelay);

      // Exceptions raised by DG controls are sent to ErrMod.DisplayError through
      // DGControlErrors_Errors.
      DGControlErrors.Errors += new DGControlErrors.ExceptionEventHandler(DGControlErrors_Errors);

      // The expiration property is registered with an empty default so that ReadSettings has a
      // slot to fill; frmExpiryWarning.Init later reads it to decide whether to suppress the nag.
      _registrySettings = new AuProperties();
      _registrySettings.Clear();
      _registrySettings.AddString(Program.ExpirationPropertyName, "");
      MachineSettings.ReadSettings(Application.ProductName, _registrySettings);

      // PrepDBConnection already shows its own message and calls Cleanup when it fails, so there
      // is no else branch here.
      if (PrepDBConnection(oProfile))
      {
        bool result = false;

        // Before ANYTHING else, validate that the user has the proper licensing 
        //  information and that the drop dead data permits the program to run.

        result = ValidateLicensingDetails(appIcon);

        if (result)
        {
          result = CallHomeRequestStatus();
        }


        // Finally validate that the database schema is up to date
        // Nag about later revisions during original VALIDATE call

        if (result)
        {
          // The schema check runs after licensing so that an expired or malformed license stops
          // start-up before any schema work.
          result = ValidateSchema(appIcon);
        }

        // Run the bus model!

        if (result)
        {
          try
          {
            // The resource name is the default namespace plus the file name; if no such resource
            // exists, the stream is null and AboutImage stays null.
            Stream _aboutResource = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("ecmAPP.AboutImage.png");
            if (_aboutResource != null)
            {
              // A bitmap needs its stream for as long as it lives; the copy does not.
              using (Bitmap _streamed = new Bitmap(_aboutResource))
                _aboutImage = new Bitmap(_streamed);
              // Safe to close because the copy made above no longer depends on the stream.
              _aboutResource.Close();
            }
          }
          catch
          {
            // A failed image load is not fatal; the About box simply gets no image.
            _aboutImage = null;
          }
          LaunchApp(appIcon);
        }
        else
        {
          // Reached when licensing, the status request or the schema check fails, which closes the
          // connections opened by PrepDBConnection.
          Cleanup();
        }
      }
    }

    //---------------------------------------------------------------------------

///<summary>
///  Load the application form
///
///  We've completed the run of the app so close out our connections, etc.
///</summary>
    private static void LaunchApp(Icon appIcon)
    {
      // Application.Run blocks until the main form closes, so Cleanup runs only after the user has
      // finished.
      Application.Run(new frmECM(appIcon));

      Cleanup();
    }

    //---------------------------------------------------------------------------
    private static bool PrepDBConnection(clsLogonProfile oProfile)
    {
      // Starts true; each failing step sets it to false after Cleanup, and the later steps are
      // guarded by it so that they are skipped.
      bool _opened = true;
      string _sqlPassword = "";
      string _sqlReadPassword = "";

      //connect to the server
      DGClient.Instance.CreateConnectionInstance(oProfile.CurrentApplicationID, Common.ExecutingAppClientRef(Core.SyncUpdateRevision), oProfile.DGServer, oProfile.DGServerPort, oProfile.SQLServer, oProfile.CurrentUser, oProfile.Company);

      // A failed Connect only shows a message; execution still goes on to GetInfo and the SQL open
      // below.
      if (!DGClient.Instance.Connection.Connect(oProfile.CurrentApplicationID, Common.ExecutingAppVersion.Major, Common.ExecutingAppVersion.Minor))
      {
        MessageBox.Show("Failed to reconnect after recreating instance!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
      }

      // GetInfo returns the read-write and read-only SQL passwords through the ref arguments.
      DGClient.Instance.Connection.GetInfo(ref _sqlPassword, ref _sqlReadPassword);

      //get the proper connection data
      Common.SqlPassword = _sqlPassword;
      Common.SqlReadPassword = _sqlReadPassword;
      Common.SqlServerName = oProfile.SQLServer;
      Common.AppUserName = oProfile.CurrentUser;
      Common.AppPassword = oProfile.CurrentUserPwd;
      Common.Company = oProfile.Company;
      Common.DGServer = oProfile.DGServer; // Just in case this is needed...
      Common.DGServerPort = oProfile.DGServerPort;
      Common.LeaseID = DGClient.Instance.Connection.GetLeaseID();

      Common.SqlUserName = "coexecutive";
      Common.SqlReadUserName = "coreadonly";

      // The server-supplied SQL password goes through Legacy.SimpleCrypt with the current
      // encryption type before the system database connection is opened.
      if (!Connection.OpenConnection(Common.SqlServerName, Common.SystemDatabaseName, 
                                        Common.SqlUserName, Legacy.SimpleCrypt(Common.CurrentEncType, Common.SqlPassword, Legacy.UnMangle("ÅäòÞòt\u00A0ÆáÜ§è\u00A0ÞðÊî@ôÐå@óàåÆéÌéÊä@æÒìÊ."), false), Common.ExecutingAppName))
      {
        MessageBox.Show("Unable to connect to sql server...", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        Cleanup();
        _opened = false;
      }
      else
      {
        try
        {
          // GetCompanyInformation throws when the company row is missing; the exception message is
          // shown here and start-up stops.
          GetCompanyInformation();
        }
        catch (Exception ex)
        {
          MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
          Cleanup();

          _opened = false;
        }

        if (_opened)
        {
          // Must follow GetCompanyInformation, which sets CompanyDatabase; the unqualified CoUsers
          // query in ValidateUserLogin then runs against this database.
          Connection.ChangeDatabase(Common.CompanyDatabase, true);

          //validate the user
          string userName = null;

          // userName is set only when validation succeeds and becomes the full user name shown by
          // the application.
          if (ValidateUserLogin(oProfile.CurrentUser, oProfile.CurrentUserPwd, ref userName))
          {
            Common.AppFullUserName = userName;
          }
          else
          {
            Cleanup();
            _opened = false;
          }
        }

        if (_opened)
        {
          // The compatibility check gets the live connection string so that it can look up the
          // database version for this executing client version.
          ApplicationVersionCheck _DBCheck = new ApplicationVersionCheck();

          //pass in the current connection string so it can be updated with the compatible database
          string _connString = Connection.GetInstance().GetConnectionString(null, null, null, null, null);

          // Last pass at client/DB compatibility check
          VersionCompatibilityInfo _compatible = _DBCheck.CheckCompatibility(ApplicationVersionCheck.AppNames.ECM,
                                                                             Common.ExecutingAppVersion,
                                                                             _connString);

          if (!_compatible.IsCompatible)
          {
            MessageBox.Show(String.Format("This version of ECM, {0}, is not compatible with eautomate database version {1}.",
                                          Common.ExecutingAppVersionString(3),
                                          _compatible.CompanyDatabase_Version),
                            Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            Cleanup();

            _opened = false;
          }
        }
      }

      return _opened;
    }

    //---------------------------------------------------------------------------
    private static bool ValidateUserLogin(string sUserID, string sPassword, ref string sUserName)
    {
      // Both failure paths show the same message, so the user cannot tell whether the ID or the
      // password was wrong.
      bool _validated = false;

      try
      {
        string _sqlUsersTable = "CoUsers";

        // Only active users are matched; the trimmed ID is quoted through Basic.SQLQuotedString
        // before it is concatenated into the query.
        string _sqlExpr = "SELECT UserName FROM "
                            + _sqlUsersTable
                            + " WHERE Active = 1 AND UserID = "
                            + Basic.SQLQuotedString(sUserID.Trim());

        Results _rsValidUser;

        if (Connection.GetResults(_sqlExpr, out _rsValidUser))
        {
          // The password is checked through DGProtectedData.TestValue, not by the SQL query; the
          // query only supplies the display name.
          if (DGProtectedData.Instance.TestValue(DGProtectedData.RequestContext.DBAction, sUserID, DGProtectedDataValue.enmCategory.Password, sUserID, sPassword))
          {
            sUserName = _rsValidUser.FieldValueString("UserName").Trim();
            _validated = true;
          }
          else
          {
            MessageBox.Show("Login failed: Invalid user name or password!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
          }

          // Results are closed only when GetResults succeeded, because otherwise no result set
          // exists.
          Connection.CloseResults(_rsValidUser);
        }
        else
        {
          MessageBox.Show("Login failed: Invalid user name or password!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
          _validated = false;
        }
      }
      catch (Exception ex)
      {
        // Any exception, including one from a null user ID, is shown and counted as a failed
        // login.
        MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        _validated = false;
      }

      return _validated;
    }

    //----------------------------------------------------------
    private static bool ValidateLicensingDetails(Icon appIcon)
    {
      bool success = true;

      // Takes the first three characters of the registry "Version" value, so "4.1.2" gives 4.1;
      // Substring throws if the value is shorter, and nothing in this method catches that.
      double dbSchemaVerNum = Double.Parse(Core.GetRegValueEZString(Core.REG_SUBKEY_ENUM.Executing, "Version").Trim().Substring(0, 3));

      // If program is in BETA Test Mode, show the Beta nag and then we're done

      if (_inBetaMode && _betaDropDead != DateTime.MaxValue)
      {
        DateTime _today = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
        // In beta mode the expiry warning alone decides the result, and the license XML is never
        // read.
        success = frmExpiryWarning.Init(true, _betaDropDead, _registrySettings, appIcon);

        return success;
      }

      string sLicenseDetails = null;
      XmlDocument coDoc = new XmlDocument();
      XmlElement _containerElem = null;
      XmlNodeList _expirations = null;

      if (success)
      {
        // Where's the drop ZZZZZZzzzzzzzzzzzz
        try
        {
          // An empty feature string means no license restrictions: the method returns true and
          // _liveDropDead stays MaxValue. A null string throws on Length and ends up in the catch
          // below.
          sLicenseDetails = DG.Utils.Net.DGClient.Instance.Connection.GetFeatureData();
          if (sLicenseDetails.Length == 0)
          {
            return true;
          }
        }
        catch (Exception ex)
        {
          MessageBox.Show("Could not determine licensing details: " + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
          success = false;
        }
      }

      if (success)
      {
        try
        {
          coDoc.LoadXml(sLicenseDetails);
        }
        catch
        {
          MessageBox.Show("Licensing details not in proper format!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
          success = false;
        }
      }

      if (success)
      {
        _containerElem = coDoc.DocumentElement;
        // The root element name is compared in upper case, so "opts" and "Opts" are both accepted.
        if ("OPTS" != _containerElem.Name.ToUpper())
        {
          MessageBox.Show("Licensing details do not belong to this application!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
          success = false;
        }
      }

      // What's the drop dead there hoss!
      if (success && !_inBetaMode)
      {
        // Should only be one element <exp></exp>
        _expirations = _containerElem.SelectNodes("exp");
        // Zero exp elements leaves success true with no expiration; exactly one is parsed; more
        // than one is rejected.
        if (_expirations.Count == 1)
        {
          string liveExpiration = null;

          try
          {
            // The val attribute is preferred; when it is missing, the indexer returns null, Value
            // throws, and the catch falls back to the element text, so both <exp val="..."/> and
            // <exp>...</exp> work.
            liveExpiration = _expirations[0].Attributes["val"].Value;
          }
          catch
          {
            liveExpiration = _expirations[0].InnerText;

          }

          if (liveExpiration == null || liveExpiration.Length == 0)
          {
            MessageBox.Show("Licensing detail missing information value!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            success = false;
          }

          if (success)
          {
            try
            {
              // DateTime.Parse uses the current culture; a date-only value parses to midnight at
              // the start of that day.
              _liveDropDead = DateTime.Parse(liveExpiration);
            }
            catch
            {
              MessageBox.Show("Licensing details has invalid information!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
              success = false;
            }
          }

          // Nag introduction and closing on return
          // Only produce message if ignorance not activated

          if (success)
          {
            // The registry settings let frmExpiryWarning honour a stored request to suppress the
            // warning; its return value decides whether start-up continues.
            success = frmExpiryWarning.Init(false, _liveDropDead, _registrySettings, appIcon);
          }
        }
        else if (_expirations.Count > 1)
        {
          MessageBox.Show("Licensing details has improper optional information!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
          success = false;
        }
      }

      return success;
    }

    //---------------------------------------------------------------------------
    public static bool CallHomeRequestStatus()
    {
      return true;
    }

    //---------------------------------------------------------------------------
    public static bool CallHomeWithData(int commissionPeriod, int baseCount, int otherCount, bool unFinalize)
    {
      return true;
    }

    //---------------------------------------------------------------------------
    public static bool CallHomeWithDataSet(Hashtable periodData, bool unFinalize)
    {
      return true;
    }

    static bool ValidateSchema(Icon appIcon)
    {
      bool success = false;

      try
      {
        // Only SchemaStatus.OK passes, and the core schema is checked only after the application
        // schema passes.
        success = (ecmContext.SchemaValidated(appIcon) == ecmContext.SchemaStatus.OK);
        if (success)
        {
          success = ecmContext.CoreSchemaValidated();
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        success = false;
      }

      return success;
    }

    static void GetCompanyInformation()
    {
      Results _rsData = null;
      SQLString _sqlExpr = new SQLString();

      _sqlExpr.Append("SELECT c.DBName, c.DBTypeID, t.DBType "
                    + "FROM CoSystem..CoCompanies c "
                    + "INNER JOIN CoDBTypes t ON t.DBTypeID = c.DBTypeID "
                    + "WHERE c.CompanyID = [@CompanyID]");

      // The company ID is bound as a parameter of the SQLString rather than concatenated into the
      // text.
      _sqlExpr.addString("@CompanyID", Common.Company);

      if (Connection.ExecuteSQLStringWithRs(_sqlExpr, out _rsData))
      {
        Common.CompanyDatabase = _rsData.FieldValueString("DBName");
        Common.CompanyDatabaseTypeID = _rsData.FieldValueInt("DBTypeID");
        Common.CompanyDatabaseType = _rsData.FieldValueString("DBType");
      }
      else
      {
        // Thrown when the query returns no result, so PrepDBConnection can report it and stop.
        throw new Exception("Failed to retrieve company information!" + Environment.NewLine + "Company may not be defined!");
      }

      Connection.CloseResults(_rsData);

      _sqlExpr.Reset();
      // The database name is bracket-quoted with any ] doubled, so a name like "a]b" becomes
      // [a]]b].
      _sqlExpr.Append("SELECT BranchNameExternal FROM [" + Common.CompanyDatabase.Replace("]", "]]") + "]..GLBranches WHERE MainBranch = 1");


      // External name is the name coming out of training...
      if (Connection.ExecuteSQLStringWithRs(_sqlExpr, out _rsData))
      {
        // If no main branch row is found, CompanyName keeps its previous value and no error is
        // raised.
        Common.CompanyName = _rsData.FieldValueString("BranchNameExternal");
      }

      Connection.CloseResults(_rsData);
    }

    //---------------------------------------------------------------------------
    private static void Cleanup()
    {
      // Drops the server connection instance and then every SQL connection; used by failure paths
      // and after the main form closes.
      DGClient.Instance.KillConnectionInstance();
      Connection.CloseConnections();
    }

    //---------------------------------------------------------------------------
    private static void DGControlErrors_Errors(object sender, Exception ex)
    {
      ErrMod.DisplayError(ex);
    }

    ///////////////////////////////////////////////////////////////////////////////////////////
    // COMMON CONTROL UTILITIES
    ///////////////////////////////////////////////////////////////////////////////////////////

    /// <summary>
    /// Utility method used to select an item from a Combo Box given an entry ID
    /// </summary>
    /// <param name="ID">ID of the entry to be selected</param>
    /// <param name="container">ComboBox container to pick from</param>
    public static void SelectDropDownItem(int ID, ComboBox container)
    {
      int _itemIndex = -1;

      // Scans from the first item and stops at the first match, so with IDs 5, 7, 7 an ID of 7
      // selects index 1; every item must be an ecmReference or the cast throws.
      for (int i = container.Items.Count - 1, j = 0; j <= i && _itemIndex < 0; j++)
      {
        if (ID == ((ecmReference)container.Items[j]).ID)
          _itemIndex = j;
      }

      // With no match, -1 clears the selection.
      container.SelectedIndex = _itemIndex;
    }

    public static void SelectDropDownItem(string key, ComboBox container)
    {
      int _itemIndex = -1;

      for (int i = container.Items.Count - 1, j = 0; j <= i && _itemIndex < 0; j++)
      {
        string _name = ((ecmReference)container.Items[j]).Name;
        // A Name such as "ABC:Main" matches either the key "ABC:Main" or the text before the first
        // colon, "ABC".
        string[] _vals = _name.Split(new char[] { ':' });

        if (key == _name || key == _vals[0])
          _itemIndex = j;
      }

      container.SelectedIndex = _itemIndex;
      if (_itemIndex == -1)
      {
        // When nothing matches, the selection is cleared and the key is put into the editable text
        // instead.
        container.Text = key;
      }
    }

    //-------------------------------------------------------------------------------------------
    public static void SelectListEntry(string mainText, ListView container)
    {
      int _itemIndex = -1;
      int _listCount = container.Items.Count;
      // Any existing selection is cleared first, so with no match nothing stays selected.
      container.SelectedIndices.Clear();

      for (int i = 0; i < _listCount && _itemIndex < 0; i++)
      {
        if (container.Items[i].Text == mainText)
          _itemIndex = i;
      }

      if (0 <= _itemIndex)
      {
        container.Items[_itemIndex].Selected = true;
        // Scrolls the list so that the first matching item is visible.
        container.Items[_itemIndex].EnsureVisible();
      }
    }

    //---------------------------------------------------------------------------
    public static void SelectListEntry(int tagValue, ListView container)
    {
      int _itemIndex = -1;
      int _listCount = container.Items.Count;
      container.SelectedIndices.Clear();

      for (int i = 0; i < _listCount && _itemIndex < 0; i++)
      {
        // Each item's Tag must hold a boxed int; a null Tag or another type makes the cast throw.
        if (tagValue == (int)container.Items[i].Tag)
          _itemIndex = i;
      }

      if (0 <= _itemIndex)
      {
        container.Items[_itemIndex].Selected = true;
        container.Items[_itemIndex].EnsureVisible();
      }
    }

    public static bool InBetaMode { get { return Program._inBetaMode; } }

    public static DateTime BetaPeriodExpiration
    {
      get
      {
        // One day before the drop-dead date, which is the last day the beta may run.
        return Program._betaDropDead.AddDays(-1.0);
      }
    }

    public static bool BetaPeriodHasExpired
    {
      // Compares against the current time, so any moment on the drop-dead day itself, from
      // midnight onward, counts as expired.
      get { return Program.InBetaMode && DateTime.Now > Program._betaDropDead; }
    }

    public static bool HasExpiration
    {
      get
      {
        // False while _liveDropDead is still MaxValue, which is the case when the license data has
        // no exp element.
        return Program._liveDropDead < DateTime.MaxValue;
      }
    }

    public static DateTime ApplicationExpiration
    {
      get
      {
        // Returns the day before the drop-dead date; check HasExpiration first, since without an
        // expiration this is one day before DateTime.MaxValue.
        return Program._liveDropDead.AddDays(-1.0);
      }
    }



    // Used to manage suppress nag functionality
    public static string ExpirationPropertyName
    {
      get
      {
        // Key of the machine setting that stores whether the expiration warning should be
        // suppressed.
        return "IgnoreExpirationWarning";
      }
    }

    // Used in About box for all products
    public static Bitmap AboutImage { get { return Program._aboutImage; } }
    /// <summary>
    /// Stays null until Main2 loads the embedded image, and it also stays null if that load fails.
    /// </summary>
    private static Bitmap _aboutImage = null;
	}
}
