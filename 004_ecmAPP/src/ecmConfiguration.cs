using System;
using System.Text;

using DG;
using DG.Environment;
using DG.DB;

namespace ecmAPP
{
  /// <summary>The application configuration object</summary>
  internal class ecmConfiguration
  {
    /// <summary>
    /// Loads at once, so construction throws when the configuration record is missing, duplicated
    /// or unreadable, rather than leaving default values.
    /// </summary>
    public ecmConfiguration() 
    {
      // Load the configuration
      RetrieveConfiguration();
    }

    /// <summary>
    /// Rereads the record and overwrites every cached value; the same exceptions as the constructor
    /// apply.
    /// </summary>
    public void Refresh()
    {
      // Reload the configuration
      RetrieveConfiguration();
    }

    #region Private data retrieval method

    /// <summary>
    /// Reads the single CTConfig row with its frequency and week start mode names. Because these
    /// are inner joins, a row whose FrequencyID or WeekStartModeID has no match is left out of the
    /// result, as if it were absent.
    /// </summary>
    private void RetrieveConfiguration()
    {
      _modified = false;

      // Obtain the master configuration record
      DG.DB.Results DGRs;
      SQLString SQL = new SQLString();
      bool OK = false;

      // Assemble the query to retrieve the configuration values
      SQL.Append("SELECT\tA.Version," + Environment.NewLine + 
                 "       A.ApplyInvoiceDiscounts," + Environment.NewLine + 
                 "\t\tA.UseAnnualContractValue," + Environment.NewLine +
                 "\t\tA.FrequencyID," + Environment.NewLine +
                 "\t\tF.Name AS Frequency," + Environment.NewLine + 
                 "       A.WeekStartModeID," + Environment.NewLine + 
                 "       G.Name AS WeekStartModeName," + Environment.NewLine + 
                 "       G.LongName AS WeekStartModeLongName," + Environment.NewLine + 
                 "       A.RollingPeriods," + Environment.NewLine + 
                 "       A.FirstDayOfWeek, " + Environment.NewLine +
                 "       A.PayPeriodBias " + Environment.NewLine +
                 "FROM\tCTConfig         A " + Environment.NewLine +
                 "JOIN\tCTPeriodTypes    F ON A.FrequencyID=F.PeriodTypeID " + Environment.NewLine +
                 "JOIN   CTWeekStartModes G ON A.WeekStartModeID=G.WeekStartModeID");

      // Retrieve the configuration
      try
      {
        OK = Connection.ExecuteSQLStringWithRs(SQL, out DGRs);
      }
      catch
      {
        // Any failure of the query itself is reported with this one message.
        throw new Exception("Error accessing the configuration record; may be bad/corrupt schema version!");
      }

      if (OK)
      {
        // Several rows are rejected rather than taking the first, because every field below is
        // read from the current row.
        if (DGRs._InternalRs.Tables[0].Rows.Count > 1)
        {
          // Somehow, there are more than one configuration records...
          Connection.CloseResults(DGRs);
          throw new Exception("More than one master configuration record for ECM!");
        }

        _Version = DGRs.FieldValue("Version").ToString();
        _applyILD = DGRs.FieldValueBool("ApplyInvoiceDiscounts");
        _useACV = DGRs.FieldValueBool("UseAnnualContractValue");
        _frequencyID = DGRs.FieldValueInt("FrequencyID");
        _Frequency = DGRs.FieldValue("Frequency").ToString();
        _weekStartModeID = DGRs.FieldValueInt("WeekStartModeID");
        // Stored 1-based: StartingWeekDay subtracts 1, so 1 is Sunday and 2 is Monday.
        _firstDayOfWeek = DGRs.FieldValueInt("FirstDayOfWeek");
        _payPeriodBias = DGRs.FieldValueInt("PayPeriodBias");
        _useRollingPeriods = DGRs.FieldValueBool("RollingPeriods");
      }
      else
      {
        // Somehow, there are no configuration records...
        throw new Exception("No master configuration record for ECM!");
      }

      // Closed only after all the fields have been copied out.
      Connection.CloseResults(DGRs);
    }

    #endregion

    #region Static properties

    /// <summary>Singleton instance for the application configuration object</summary>
    public static ecmConfiguration Instance
    {
      // Created on first access, so the first caller gets any load exception. A failed load leaves
      // _instance null, and the next access tries again.
      get
      {
        if (_instance == null)
          _instance = new ecmConfiguration();
        return _instance;
      }
    }
    private static ecmConfiguration _instance;

    #endregion

    #region Public properties

    /// <summary>Indicates whether the last save operation resulted in a change to the configuration</summary>
    public bool Modified
    {
      get { return _modified; }
    }

    /// <summary>Contains the internal version reference for the configuration</summary>
    public string Version
    {
      get { return _Version; }
    }

    /// <summary>Contains the integer ID value corresponding to the selected commission calculation frequency</summary>
    public int Frequency
    {
      get { return _frequencyID; }
    }

    /// <summary>
    /// Contains the integer ID value corresponding to the selected week reference 
    /// mode for commission violation weekly calculations
    /// </summary>
    public int WeekStart
    {
      get { return _weekStartModeID; }
    }

    /// <summary>Contains the integer value corresponding to the first day of a calendar week</summary>
    public int FirstWeekDay
    {
      get { return _firstDayOfWeek; }
    }

    /// <summary>
    /// A number of days, as the CommissionPeriod text labels it.
    /// </summary>
    public int PayPeriodBias
    {
      get { return _payPeriodBias; }
    }

    /// <summary>Indicates whether Invoice-Level Discounts will be applied to Commission Orders</summary>
    public bool ApplyInvoiceLevelDiscounts
    {
      get { return _applyILD; }
    }

    /// <summary>Indicates whether Annual Contract Values, if present, will be applied to Commission Orders</summary>
    public bool UseACV
    {
      get { return _useACV; }
    }

    /// <summary>Indicates whether periods may be split or free-defined by the user</summary>
    public bool UsesRollingPeriods
    {
      get { return _useRollingPeriods; }
    }

    /// <summary>Indicates which commission periods are enabled</summary>
    public string CommissionPeriod
    {
      // Multi-line summary. Frequency IDs 1 and 2 show the week settings; every other ID shows the
      // pay period bias instead.
      get
      {
        StringBuilder sb = new StringBuilder();
        
        // An ID with no matching enum member prints as its number.
        sb.Append("Frequency: " + ((ecmContext.PeriodType)_frequencyID).ToString());

        if (_frequencyID == (int)ecmContext.PeriodType.Weekly || _frequencyID == (int)ecmContext.PeriodType.TwoWeekly)
        {
          // Weekly/two-weekly
          sb.Append(Environment.NewLine + "Week start mode: " + ((ecmContext.WeekStartMode)_weekStartModeID).ToString());
          // Stored value 1 prints as Sunday and 7 as Saturday.
          sb.Append(Environment.NewLine + "First day: " + ((DayOfWeek)(_firstDayOfWeek-1)).ToString());
          sb.Append(Environment.NewLine + "Use rolling periods: " + (_useRollingPeriods ? "Yes" : "No"));
        }
        else
        {
          // Monthly/custom
          sb.Append(Environment.NewLine + "Use rolling periods: " + (_useRollingPeriods ? "Yes" : "No"));
          sb.Append(Environment.NewLine + "Pay period bias: " + _payPeriodBias.ToString() + " days");
        }
        
        return sb.ToString();
      }
    }

    /// <summary>Property for convenience</summary>
    public ecmContext.PeriodType CommissionPeriodType
    {
      get { return (ecmContext.PeriodType)_frequencyID; }
    }

    public ecmContext.WeekStartMode CommissionWeekMode
    {
      get { return (ecmContext.WeekStartMode)_weekStartModeID; }
    }

    /// <summary>
    /// Same 1-based offset: 1 gives Sunday and 7 gives Saturday. A stored 0 would give
    /// (DayOfWeek)-1.
    /// </summary>
    public DayOfWeek StartingWeekDay
    {
      get { return (DayOfWeek)(_firstDayOfWeek - 1); }
    }

    #endregion

    #region Public methods

    /// <summary>Method to save updated ACV Mode</summary> 
    public void SaveACVMode(bool applyILD, bool useACV)
    {
      // Only the columns that differ from the cached values are written. The UPDATE has no WHERE
      // clause, so it relies on the single-row rule enforced when loading.
      SQLString SQL = new SQLString();
      bool change = false;
      _modified = false;

      SQL.Append("UPDATE CTConfig SET ");

      if (applyILD != _applyILD)
      {
        // The comma is added only before the second and later columns.
        SQL.Append((change?", ":"") + "ApplyInvoiceDiscounts=" + (applyILD ? "1" : "0"));
        _applyILD = applyILD;
        change = true;
      }

      if (useACV != _useACV)
      {
        SQL.Append((change?", ":"") + "UseAnnualContractValue=" + (useACV ? "1" : "0"));
        _useACV = useACV;
        change = true;
      }

      if (change)
      {
        // Audit columns are added only when something changed. Single quotes in the user name are
        // doubled for the SQL literal, and a null name becomes an empty string.
        SQL.Append(", UpdaterID='" + (DG.Environment.Common.AppUserName ?? "").Replace("'", "''") + "', LastUpdate=CURRENT_TIMESTAMP");

        // Update the configuration
        Connection.BeginTrans("UpdateConfig");
        try
        {
          Connection.ExecuteSQLString(SQL);
          Connection.CommitTrans("UpdateConfig");

          // Update the local member settings in case 
          // a re-save happens without re-initializing
          _useACV = useACV;
          _modified = true;
        }
        catch (Exception err)
        {
          Connection.RollbackTrans("UpdateConfig");
          // The cached values were changed above; they are read again as the database holds them.
          RetrieveConfiguration();
          throw err;
        }
      }
    }

    /// <summary>
    /// Writes the changed period settings and adjusts the stored period references in the same
    /// transaction, then reloads.
    /// </summary>
    public void SaveFrequencyChanges(int frequencyID, int weekStartModeID, int firstDayOfWeek, bool useRollingPeriods, int bias)
    {
      SQLString SQL = new SQLString();
      bool change = false;
      _modified = false;

      // Old values are captured before the fields below are overwritten, because the reference
      // adjustment needs both old and new values.
      ecmContext.PeriodType oldPeriod = (ecmContext.PeriodType)_frequencyID;
      ecmContext.PeriodType newPeriod = (ecmContext.PeriodType)frequencyID;
      ecmContext.WeekStartMode oldMode = (ecmContext.WeekStartMode)_weekStartModeID;
      ecmContext.WeekStartMode newMode = (ecmContext.WeekStartMode)weekStartModeID;
      DayOfWeek oldStart = (DayOfWeek)(_firstDayOfWeek - 1);
      DayOfWeek newStart = (DayOfWeek)(firstDayOfWeek - 1);

      SQL.Append("UPDATE CTConfig SET ");

      if (frequencyID != _frequencyID)
      {
        SQL.Append((change?", ":"") + "FrequencyID=" + frequencyID.ToString());
        _frequencyID = frequencyID;
        change = true;
      }

      if (weekStartModeID != _weekStartModeID)
      {
        SQL.Append((change ? ", " : "") + "WeekStartModeID=" + weekStartModeID.ToString());
        _weekStartModeID = weekStartModeID;
        change = true;
      }

      if (firstDayOfWeek != _firstDayOfWeek)
      {
        SQL.Append((change ? ", " : "") + "FirstDayOfWeek=" + firstDayOfWeek.ToString());
        _firstDayOfWeek = firstDayOfWeek;
        change = true;
      }

      if (_useRollingPeriods != useRollingPeriods)
      {
        // The flag is written as 1 or 0.
        SQL.Append((change ? ", " : "") + "RollingPeriods=" + (useRollingPeriods?1:0));
        _useRollingPeriods = useRollingPeriods;
        change = true;
      }

      if (_payPeriodBias != bias)
      {
        SQL.Append((change ? ", " : "") + "PayPeriodBias=" + bias.ToString());
        _payPeriodBias = bias;
        change = true;
      }

      if (change)
      {
        SQL.Append(", UpdaterID='" + (DG.Environment.Common.AppUserName ?? "").Replace("'", "''") + "', LastUpdate=CURRENT_TIMESTAMP");

        // Update the configuration
        Connection.BeginTrans("UpdateConfig");
        try
        {
          Connection.ExecuteSQLString(SQL);
          // Runs before the commit; if it throws, the configuration update is rolled back with it.
          ecmContext.AdjustPeriodTypeReferences(oldPeriod, newPeriod, oldMode, newMode, oldStart, newStart);
          Connection.CommitTrans("UpdateConfig");
          // Reloaded after the commit so the cached values match the database.
          RetrieveConfiguration();
          _modified = true;
        }
        catch (Exception err)
        {
          Connection.RollbackTrans("UpdateConfig");
          // The cached values were changed above; they are read again as the database holds them.
          RetrieveConfiguration();
          throw err;
        }
      }
    }

    #endregion

    #region Private data members

    private int _frequencyID;
    private int _weekStartModeID;
    private int _firstDayOfWeek;
    private int _payPeriodBias;
    private string _Frequency;
    private bool _applyILD;
    private bool _useACV;
    private bool _modified;
    private bool _useRollingPeriods;

    #endregion

    #region Public data members

    private string _Version;
    

    #endregion
  }
}
