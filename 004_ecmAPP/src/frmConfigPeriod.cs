/*
 * Edits the commission period settings: frequency, week start mode, first week day, rolling
 * periods and pay period bias. Init shows the form modally and reports whether the saved period
 * type now differs from the one held when the form opened. Load fills the controls from
 * ecmConfiguration while _inSetupMode is set, so MayHaveChanges ignores those programmatic events.
 * MayHaveChanges then records user edits and calls ControlVisibility, which sets which fields and
 * the Save button are enabled. btnSave_Click checks the selections and the bias before writing
 * through SaveFrequencyChanges.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DG.Utils.UI;

namespace ecmAPP
{
  public partial class frmConfigPeriod : Form
  {

    #region locals

    /// <summary>
    /// True while code changes control values itself, so MayHaveChanges does not count those events
    /// as user edits.
    /// </summary>
    private bool _inSetupMode;
    /// <summary>
    /// Set on load when at least one active commission period has been processed; it then disables
    /// the frequency dropdown.
    /// </summary>
    private bool _havePeriodData;
    /// <summary>
    /// Drives btnSave.Enabled in ControlVisibility and is cleared only after a successful save.
    /// </summary>
    private bool _userEnteredChange;
    /// <summary>
    /// The period type at construction, the baseline for FrequencyChanged.
    /// </summary>
    private ecmContext.PeriodType _oldPeriodType;

    #endregion

    #region properties

    public bool FrequencyChanged
    {
      // Compares against the live configuration, so an unsaved dropdown selection does not count;
      // only a save that changed the period type makes this true.
      get { return !(_oldPeriodType == ecmConfiguration.Instance.CommissionPeriodType); }
    }

    #endregion

    #region constructor and initializor

    private frmConfigPeriod(System.Drawing.Icon appIcon)
    {
      this._inSetupMode = false;
      this._havePeriodData = false;
      this._userEnteredChange = false;
      this._oldPeriodType = ecmConfiguration.Instance.CommissionPeriodType;
      this.InitializeComponent();

      if (appIcon != null)
      {
        this.Icon = appIcon;
      }
    }

    /// <summary>
    /// Returns after the dialog closes, reporting whether any save during the session changed the
    /// period type.
    /// </summary>
    public static bool Init(System.Drawing.Icon appIcon)
    {
      bool changeDone = false;
      frmConfigPeriod form = new frmConfigPeriod(appIcon);
      form.ShowDialog();
      // Read before Dispose; the value comes from configuration, not from the disposed controls.
      changeDone = form.FrequencyChanged;
      form.Dispose();

      return changeDone;
    }
    #endregion

    #region form events

    private void frmConfigPeriod_Load(object sender, EventArgs e)
    {
      this._havePeriodData = 0 < ecmContext.NumberOfActiveCommissionPeriodsProcessed();
      this._inSetupMode = true;
      try
      {
        ecmContext.PopulateFrequencyDropdown(this.comboFrequency, ecmConfiguration.Instance.Frequency);

        ecmContext.PopulateWeekStartModeDropDown(this.comboWeekStartMode, ecmConfiguration.Instance.WeekStart);
        ecmContext.PopulateWeekDayDropDown(this.comboFirstWeekDay, ecmConfiguration.Instance.FirstWeekDay);
        this.dgChkRollingPeriods.CheckState = ecmConfiguration.Instance.UsesRollingPeriods ? CheckState.Checked : CheckState.Unchecked;
        this.dgCalcPayPeriodBias.NumericValue = ecmConfiguration.Instance.PayPeriodBias;

        // Week fields are considered here only when no period data exists, but ControlVisibility
        // below sets their enabled state again from the selected frequency.
        bool isWeekly = !this._havePeriodData && 
          (ecmConfiguration.Instance.CommissionPeriodType == ecmContext.PeriodType.Weekly ||
          ecmConfiguration.Instance.CommissionPeriodType == ecmContext.PeriodType.TwoWeekly);

        this.comboFrequency.Enabled = !this._havePeriodData;
        this.comboWeekStartMode.Enabled = isWeekly;
        this.comboFirstWeekDay.Enabled = !isWeekly;
      }
      finally
      {
        // Reset in finally so a failure while populating does not leave later user events ignored.
        this._inSetupMode = false;
      }
      this.ControlVisibility();
    }
    #endregion

    #region screen logic

    private void ControlVisibility()
    {
      // A dropdown with no selection falls back to its first item, so the SelectedItem casts below
      // and in the save path have an item to read.
      if (this.comboFrequency.SelectedIndex < 0)
      {
        this.comboFrequency.SelectedIndex = 0;
      }
      if (this.comboWeekStartMode.SelectedIndex < 0)
      {
        this.comboWeekStartMode.SelectedIndex = 0;
      }
      if (this.comboFirstWeekDay.SelectedIndex < 0)
      {
        this.comboFirstWeekDay.SelectedIndex = 0;
      }

      // The weekly and two-weekly frequencies enable the week fields and disable the pay period
      // bias; any other frequency does the reverse.
      bool isWeekly =
        (int)ecmContext.PeriodType.Weekly == ((ecmReference)this.comboFrequency.SelectedItem).ID ||
        (int)ecmContext.PeriodType.TwoWeekly == ((ecmReference)this.comboFrequency.SelectedItem).ID;

      this.comboWeekStartMode.Enabled= isWeekly;
      this.comboFirstWeekDay.Enabled = isWeekly;
      this.dgCalcPayPeriodBias.Enabled = !isWeekly;

      this.btnSave.Enabled = this._userEnteredChange;
    }

    private void MayHaveChanges(object sender, EventArgs e)
    {
      bool frequencyChangeOk = true;

      // Only user changes to the frequency dropdown are checked against existing mappings.
      if (!this._inSetupMode && sender.GetType().Name == "ComboBox" && ((ComboBox)sender).Name == "comboFrequency")
      {
        if ((int)ecmConfiguration.Instance.CommissionPeriodType != ((ecmReference)this.comboFrequency.SelectedItem).ID)
        {
          // Moving to a higher ID, e.g. from ID 1 to ID 3, is refused when any table holds
          // multiple entries for the same commission type.
          if (((ecmReference)this.comboFrequency.SelectedItem).ID > (int)ecmConfiguration.Instance.CommissionPeriodType)
          {
            string tablesAffected;
            int multiCount = ecmContext.CountMultiplePeriodEntries(out tablesAffected);
            if (0 < multiCount)
            {
              MessageBox.Show("Cannot change to a lower frequency period when there are multiple mappings for the same commission type." + Environment.NewLine +
                "This could result in several mappings being assigned the same effective period." + Environment.NewLine + Environment.NewLine +
                "Tables affected: " + tablesAffected + "." + Environment.NewLine + Environment.NewLine +
                "Reduce all mappings to a single entry before attempting this change.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

              // Reverting the selection raises SelectedIndexChanged again, and the setup flag
              // keeps that nested call from marking a change.
              this._inSetupMode = true;
              Program.SelectDropDownItem((int)ecmConfiguration.Instance.CommissionPeriodType, this.comboFrequency);
              this._inSetupMode = false;
              
              frequencyChangeOk = false;
            }
          }
        }
      }
      // A refused frequency change leaves Save disabled and the flags untouched.
      if (!this._inSetupMode & frequencyChangeOk)
      {
        this._userEnteredChange = true;
        this.ControlVisibility();
      }
    }

    private void btnSave_Click(object sender, EventArgs e)
    {
      bool allValuesOk = true;

      // Weekly and two-weekly frequencies keep the configured bias, since the bias control is
      // disabled for them.
      int payPeriodBias = ecmConfiguration.Instance.PayPeriodBias;

      if (0 > this.comboFrequency.SelectedIndex || 0 > this.comboWeekStartMode.SelectedIndex || 0 > this.comboFirstWeekDay.SelectedIndex)
      {
        MessageBox.Show("At least one drop down contains an invalid selection!", Application.ProductName,
          MessageBoxButtons.OK, MessageBoxIcon.Hand);
        allValuesOk = false;
        this.ControlVisibility();
      }

      if (allValuesOk)
      {
        ecmContext.PeriodType newFrequency = (ecmContext.PeriodType)((ecmReference)this.comboFrequency.SelectedItem).ID;
        if (newFrequency != ecmContext.PeriodType.Weekly && newFrequency != ecmContext.PeriodType.TwoWeekly)
        {
          // The cast truncates the numeric value, and only values from 0 to 15 pass, e.g. 15 is
          // accepted and 16 is rejected.
          payPeriodBias = (int)this.dgCalcPayPeriodBias.NumericValue;

          if (0 > payPeriodBias)
          {
            MessageBox.Show("Pay period bias must be a positive integer!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            allValuesOk = false;
            this.ControlVisibility();
          }
          else if (15 < payPeriodBias)
          {
            MessageBox.Show("Pay period bias cannot be more than 15 days!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            allValuesOk = false;
            this.ControlVisibility();
          }
        }
      }

      if (allValuesOk)
      {
        this.Cursor = Cursors.WaitCursor;
        try
        {
          // The first week day is saved as its dropdown ID plus one, e.g. ID 0 is stored as 1.
          ecmConfiguration.Instance.SaveFrequencyChanges(
            ((ecmReference)this.comboFrequency.SelectedItem).ID,
            ((ecmReference)this.comboWeekStartMode.SelectedItem).ID,
            ((ecmReference)this.comboFirstWeekDay.SelectedItem).ID + 1,
            this.dgChkRollingPeriods.CheckState == CheckState.Checked,
            payPeriodBias);

          // Only reached when the save succeeds; after an exception the flag stays set so Save
          // remains enabled for a retry.
          this._userEnteredChange = false;
          this.ControlVisibility();
        }
        catch (Exception ex)
        {
          MessageBox.Show("Save error: " + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
        finally
        {
          this.Cursor = Cursors.Default;
        }
      }
    }

    private void btnClose_Click(object sender, EventArgs e)
    {
      // Init ignores the dialog result and reads FrequencyChanged instead.
      this.DialogResult = DialogResult.OK;
      this.Close();
    }

    #endregion

    private void frmConfigPeriod_KeyUp(object sender, KeyEventArgs e)
    {
      // With KeyPreview on, key presses anywhere on the form reach the help system with this
      // form's context ID.
      HelpSystem.CaptureAppKeys(sender, e, HelpSystem.ContextIDs.ECM_CONFIG_COMM_PERIOD);
    }
  }
}
