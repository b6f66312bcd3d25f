/*
 * Provides the handlers for several configuration tabs: commission rule editing and sales rep
 * assignment, contract base dates, contract age tables and their rates, and contract
 * reassignments. The base date, age rate and reassignment tabs share one pattern: an Enter handler
 * loads the tab once, a Refresh method reloads its list from ecmContext and returns it to a browse
 * state, a selection handler fills an editor, a Create button opens an empty editor, and an Update
 * button adds or updates depending on whether a list row is selected. The shared _inSetupMode flag
 * is raised while code changes controls, so that handlers checking it skip their work. Periods are
 * stored as year * 100 + period ID. Every write call to ecmContext sits in a try block whose catch
 * shows the exception message.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace ecmAPP
{
    public partial class frmConfiguration : System.Windows.Forms.Form
    {

        #region Commission Rule Functions

        /// <summary>
        /// Reads the edited commission rule from the form and validates it. It rejects the edit
        /// when nothing differs from the rule object held in the selected row's Tag; otherwise it
        /// sends the edit to ecmContext.UpdateCommissionRule and reloads the rule list. A rule row
        /// must be selected.
        /// </summary>
        private void btnCRUpdate_Click(object sender, EventArgs e)
        {
            if (DataFieldsOKForCommissionRule())
            {
                ecmCommissionRule r = (ecmCommissionRule)this.listCRRules.SelectedItems[0].Tag;
                // capture input
                string ruleName = this.textCRRuleName.Text;
                // sqlID stays 0 unless the rule is a context-eligibility rule, and that 0 is what
                // gets compared with r.SQLID and sent on.
                int sqlID = 0;
                int periodType = ((ecmReference)this.comboCRPeriodType.SelectedItem).ID;
                int category = ((ecmReference)this.comboCRCategory.SelectedItem).ID;
                // neverExpires starts true and effectiveTo starts at 0; both change only when the
                // Never Expires box is unchecked, so in this method an open-ended rule carries an
                // effectiveTo of 0.
                bool neverExpires = true;
                // The encoding puts the year in the higher digits: year 12 with period ID 3 gives
                // 1203. A plain integer comparison therefore orders periods, provided period IDs
                // stay below 100; the check below relies on this.
                int effectiveFrom = (int)this.nudCRYearFrom.Value * 100 + ((ecmReference)this.comboCRPeriodFrom.SelectedItem).ID;
                int effectiveTo = 0;
                int externalActivity = 0;
                // The four radio states are kept as flags; only the external activity choice also
                // needs the combo's ID.
                bool useExternalActivity = this.radioCRExternalActivity.Checked;
                bool useSumOfRevenue = this.radioCRSumRevenue.Checked;
                bool useSumOfGP = this.radioCRSumGP.Checked;
                bool useSumOfGPO = this.radioCRSumGPO.Checked;
                // goodToGo collects the result of every check. Each failing check shows its own
                // warning, so more than one message can appear before the update is abandoned.
                bool goodToGo = true;
                // update rule type specific fields
                if (r.Type == ecmContext.RuleType.ContextEligibility)
                {
                    sqlID = ((ecmReference)this.comboCRSQLQuery.SelectedItem).ID;
                }
                // capture effective dates
                if (this.checkCRNeverExpires.CheckState == CheckState.Unchecked)
                {
                    neverExpires = false;
                    effectiveTo = (int)this.nudCRYearTo.Value * 100 + ((ecmReference)this.comboCRPeriodTo.SelectedItem).ID;
                    // From 1203 to 1201 fails with the warning, since 1201 < 1203. Equal values
                    // pass, so a rule may start and end in the same period.
                    if (effectiveTo < effectiveFrom)
                    {
                        MessageBox.Show("Effective to period is earlier than effective from period!", Application.ProductName,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        goodToGo = false;
                    }
                }
                // capture external activity if any
                if (useExternalActivity)
                {
                    externalActivity = ((ecmReference)this.comboCRExternalActivity.SelectedItem).ID;
                }
                // capture hurdle item details if hurdle item type rule
                double hurdle = -1;
                // For other rule types hurdle stays -1, and that value is what is compared with
                // r.Hurdle and passed to ecmContext. For hurdle rules only a positive amount is
                // accepted; 0 or below shows a warning.
                if (r.Type == ecmContext.RuleType.Hurdle)
                {
                    hurdle = this.dgCalcCRHurdle.NumericValue;
                    if (hurdle <= 0)
                    {
                        MessageBox.Show("Cannot update: invalid hurdle amount!", Application.ProductName,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        goodToGo = false;
                    }
                }
                // if given the green light, see if there is any data changed, and update
                if (goodToGo && ruleName == r.Name && sqlID == r.SQLID && periodType == r.PeriodTypeID && category == r.CategoryID &&
                    effectiveFrom == r.EffectiveFrom && neverExpires == r.NeverExpires && effectiveTo == r.EffectiveTo &&
                        hurdle == r.Hurdle && useExternalActivity == r.UseExernalActivity && externalActivity == r.ExternalActivityID &&
                            useSumOfRevenue == r.UseSumOfRevenue && useSumOfGP == r.UseSumOfGP && useSumOfGPO == r.UseSumOfGPO)
                {
                    // Reached only when every captured value equals the stored rule's value,
                    // including the hurdle and the external activity flag. Changing any one field,
                    // for example only the category, skips this warning.
                    MessageBox.Show("Cannot update: no changes!", Application.ProductName,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    goodToGo = false;
                }
                if (goodToGo)
                {
                    try
                    {
                        // The name is sent as null when unchanged. Every other ternary yields the
                        // captured value either way, because equal values pick the stored one. The
                        // last argument is true only when the period type changed. On success the
                        // rule list reloads; on an exception only the message is shown and the
                        // form keeps its values.
                        ecmContext.UpdateCommissionRule(r.ID, ruleName == r.Name ? null : ruleName, periodType == r.PeriodTypeID ? r.PeriodTypeID : periodType, 
                            effectiveFrom == r.EffectiveFrom ? r.EffectiveFrom : effectiveFrom, effectiveTo == r.EffectiveTo ? r.EffectiveTo : effectiveTo, 
                                category == r.CategoryID ? r.CategoryID : category, sqlID == r.SQLID ? r.SQLID : sqlID, 
                                    externalActivity == r.ExternalActivityID ? r.ExternalActivityID : externalActivity, 
                                        useSumOfRevenue == r.UseSumOfRevenue ? r.UseSumOfRevenue : useSumOfRevenue, 
                                            useSumOfGP == r.UseSumOfGP ? r.UseSumOfGP : useSumOfGP, 
                                                useSumOfGPO == r.UseSumOfGPO ? r.UseSumOfGPO : useSumOfGPO, 
                                                    hurdle == r.Hurdle ? r.Hurdle : hurdle,
                                                    periodType != r.PeriodTypeID);
                        RefreshCommissionRules();
                    }
                    catch (Exception x)
                    {
                        MessageBox.Show(x.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            else
            {
                // When the field check fails no update is attempted; RulesVisibilityControl is
                // called with the same sender and event arguments.
                RulesVisibilityControl(sender, e);
            }

        }

        private void btnCRShowTable_Click(object sender, EventArgs e)
        {
            // Opens the rate table for the selected rule through frmRuleRates.Init, passing the
            // rule object from the row's Tag and this form's icon; a rule row must be selected.
            frmRuleRates.Init((ecmCommissionRule)this.listCRRules.SelectedItems[0].Tag, this.Icon);
        }

        private void listCRSalesReps_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Selection changes made by code run while _inSetupMode is true and leave the sales
            // rep update button alone; only user changes enable it.
            if (!_inSetupMode)
            {
                this.btnCRUpdateSalesReps.Enabled = true;
            }
        }

        private void btnCRClearSalesReps_Click(object sender, EventArgs e)
        {
            // Clearing the selection and then running the update handler saves an empty sales rep
            // list for the rule. The Clear may raise SelectedIndexChanged, which enables the
            // button; the update handler disables it again on success.
            this.listCRSalesReps.SelectedItems.Clear();
            this.btnCRUpdateSalesReps_Click(sender, e);
        }

        /// <summary>
        /// Saves the set of selected sales reps for the selected rule; each sales rep row's Tag
        /// holds the integer ID collected below.
        /// </summary>
        private void btnCRUpdateSalesReps_Click(object sender, EventArgs e)
        {
            ecmCommissionRule r = (ecmCommissionRule)this.listCRRules.SelectedItems[0].Tag;
            List<int> salesRepList = new List<int>();
            foreach (ListViewItem item in this.listCRSalesReps.SelectedItems)
            {
                salesRepList.Add((int)item.Tag);
            }
            this.Cursor = Cursors.WaitCursor;
            // _inSetupMode is raised during the save so selection handlers skip their work. The
            // finally block restores the flag and the cursor even if the save throws. The button
            // is disabled only after a successful save, so a failed save can be retried.
            _inSetupMode = true;
            try
            {
                ecmContext.UpdateCommissionRuleSalesReps(r.ID, salesRepList);
                this.btnCRUpdateSalesReps.Enabled = false;
            }
            catch (Exception x)
            {
                MessageBox.Show(x.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                this.Cursor = Cursors.Default;
                _inSetupMode = false;
            }
        }

        #endregion

        #region Contract Base Dates

        /// <summary>
        /// The tab's Tag serves as an initialized flag: it is null on first entry, so the column
        /// sizing and the list load run once and later visits keep the current list. A width of -2
        /// makes the ListView size column 1 to its header, or fill the remaining space when it is
        /// the last column.
        /// </summary>
        private void ContractsBaseDates_Enter(object sender, EventArgs e)
        {
            TabPage tp = this.tabConfigurationAdvanced.TabPages["ContractBaseDates"];
            if (tp.Tag == null)
            {
                this.listCBBaseDates.Columns[1].Width = -2;
                RefreshContractBaseDates();
                tp.Tag = true;
            }
        }

        /// <summary>
        /// Reloads the base dates from ecmContext and returns the tab to its browse state: the list
        /// is shown, Create is enabled, Delete is disabled and the editor controls are hidden. The
        /// reload runs with _inSetupMode set so handlers it triggers skip their work.
        /// </summary>
        private void RefreshContractBaseDates()
        {
            _inSetupMode = true;
            ecmContext.PopulateContractBaseDateList(this.listCBBaseDates);
            this.btnCBDeleteBaseDate.Enabled = false;
            this.btnCBCreateBaseDate.Enabled = true;
            this.btnCBUpdateBaseDate.Visible = false;
            this.labelCBAction.Visible = false;
            this.labelCBMajor.Visible = false;
            this.labelCBDate.Visible = false;
            this.textCBMajor.Visible = false;
            this.dtpCBDate.Visible = false;
            _inSetupMode = false;
        }

        /// <summary>
        /// Switches to edit mode for a selected row, or back to browse mode when the selection is
        /// emptied. In edit mode the major text box is disabled, so the date is the only editable
        /// value. Update starts disabled until cbControlVisibility enables it.
        /// </summary>
        private void listCBBaseDates_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_inSetupMode)
            {
                if (this.listCBBaseDates.SelectedItems.Count > 0)
                {
                    ListViewItem lvi = this.listCBBaseDates.SelectedItems[0];
                    _inSetupMode = true;
                    this.labelCBAction.Text = "Edit the base date for the selected contract number (major).";
                    this.labelCBAction.Visible = true;
                    this.labelCBMajor.Visible = true;
                    this.labelCBDate.Visible = true;
                    this.textCBMajor.Text = lvi.Text;
                    this.textCBMajor.Enabled = false;
                    this.textCBMajor.Visible = true;
                    // The row's second subitem keeps the stored DateTime in its Tag, so the
                    // displayed text is never parsed back.
                    this.dtpCBDate.Value = (DateTime)lvi.SubItems[1].Tag;
                    this.btnCBUpdateBaseDate.Text = "Update";
                    this.btnCBDeleteBaseDate.Enabled = true;
                    this.btnCBCreateBaseDate.Enabled = false;
                    this.btnCBUpdateBaseDate.Visible = true;
                    this.btnCBUpdateBaseDate.Enabled = false;
                    this.dtpCBDate.Visible = true;
                    _inSetupMode = false;
                }
                else
                {
                    _inSetupMode = true;
                    this.labelCBAction.Visible = false;
                    this.labelCBMajor.Visible = false;
                    this.textCBMajor.Visible = false;
                    this.labelCBDate.Visible = false;
                    this.btnCBDeleteBaseDate.Enabled = false;
                    this.btnCBCreateBaseDate.Enabled = true;
                    this.btnCBUpdateBaseDate.Visible = false;
                    this.dtpCBDate.Visible = false;
                    _inSetupMode = false;
                }
            }
        }

        private void btnCBDeleteBaseDate_Click(object sender, EventArgs e)
        {
            // Deletion uses the major text shown in the first column, after a Yes answer; a row
            // must be selected. On success the list reloads and the tab returns to browse mode.
            ListViewItem lvi = this.listCBBaseDates.SelectedItems[0];
            if (MessageBox.Show("Are you certain you wish to delete the base date record for Contract Major [" + lvi.Text + "]?",
                Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                try
                {
                    ecmContext.DeleteContractBaseDateRecord(lvi.Text);
                    RefreshContractBaseDates();
                }
                catch (Exception x)
                {
                    MessageBox.Show(x.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

        }

        private void btnCBCreateBaseDate_Click(object sender, EventArgs e)
        {
            // Enters add mode. The major box becomes editable, the date defaults to now, and
            // Update is relabelled Add New. It stays disabled until cbControlVisibility sees a
            // selected row or non-empty major text.
            _inSetupMode = true;
            this.labelCBAction.Text = "Please enter a contract number (major) and select a date.";
            this.dtpCBDate.Value = DateTime.Now;
            this.btnCBUpdateBaseDate.Text = "Add New";
            this.labelCBAction.Visible = true;
            this.labelCBMajor.Visible = true;
            this.labelCBDate.Visible = true;
            this.textCBMajor.Visible = true;
            this.textCBMajor.Enabled = true;
            this.dtpCBDate.Visible = true;
            this.btnCBDeleteBaseDate.Enabled = false;
            this.btnCBCreateBaseDate.Enabled = false;
            this.btnCBUpdateBaseDate.Visible = true;
            this.btnCBUpdateBaseDate.Enabled = false;
            _inSetupMode = false;
        }

        private void btnCBUpdateBaseDate_Click(object sender, EventArgs e)
        {
            // The selection decides the action: with no row selected a record is added for the
            // typed major, otherwise the selected one is updated. Any exception from ecmContext
            // lands in the catch, which leaves the editor open with its values.
            try
            {
                bool refresh = true;
                if (this.listCBBaseDates.SelectedItems.Count == 0)
                {
                    // Validation runs before the create, so a major rejected here by an exception
                    // never reaches CreateContractBaseDateRecord.
                    ecmContext.ValidateContractMajor(this.textCBMajor.Text, true);
                    ecmContext.CreateContractBaseDateRecord(this.textCBMajor.Text, this.dtpCBDate.Value);
                }
                else
                {
                    ListViewItem lvi = this.listCBBaseDates.SelectedItems[0];
                    // The picker's Value is compared with the DateTime kept in the row's Tag,
                    // using DateTime equality.
                    if ((DateTime)lvi.SubItems[1].Tag == this.dtpCBDate.Value)
                    {   // No updates were made
                        MessageBox.Show("No changes to update!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        // refresh stays false so the editor keeps the user's current values
                        // instead of being reset.
                        refresh = false;
                    }
                    else
                    {   // A date change was the only update that could have been made...
                        ecmContext.UpdateContractBaseDateRecord(lvi.Text, this.dtpCBDate.Value);
                    }
                }
                if (refresh)
                {
                    RefreshContractBaseDates();
                }
            }
            catch (Exception x)
            {
                MessageBox.Show(x.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        private void cbControlVisibility(object sender, EventArgs e)
        {
            if (!_inSetupMode)
            {
                // Update is enabled when a row is selected or a major has been typed; with
                // neither, there is no major to save. The handler does nothing while _inSetupMode
                // is set.
                this.btnCBUpdateBaseDate.Enabled =
                    this.listCBBaseDates.SelectedItems.Count > 0 || this.textCBMajor.Text.Length > 0;
            }
        }

        #endregion

        #region Contract Age Rates

        private void ContractAgeRates_Enter(object sender, EventArgs e)
        {
            // Uses the same first-entry pattern as the base date tab, with this tab's Tag as the
            // flag.
            TabPage tp = this.tabConfigurationAdvanced.TabPages["ContractAgeRates"];
            if (tp.Tag == null)
            {
                this.listCARTables.Columns[1].Width = -2;
                RefreshCARTables(sender, e);
                tp.Tag = true;
            }
        }

        private void RefreshCARTables(object sender, System.EventArgs e)
        {
            // Reloads the age tables and returns to the browse state. The rate and contract code
            // lists are cleared first so no rows from a previous table remain; then every editor
            // control is hidden and only Create is enabled.
            _inSetupMode = true;
            this.listCARRates.Items.Clear();
            this.listCARContractCodes.Items.Clear();
            ecmContext.PopulateContractAgeTablesList(this.listCARTables);
            // hide create or update ctrls, show list, default buttons, clear and hide c/r ctrls
            this.listCARContractCodes.Visible = false;
            this.listCARRates.Visible = false;
            this.labelCART.Visible = false;
            this.nudCARTYear.Visible = false;
            this.comboCARTPeriod.Visible = false;
            this.labelCARTAge.Visible = false;
            this.dgCalcCARTAge.Visible = false;
            this.labelCARTRate.Visible = false;
            this.dgCalcCARTRate.Visible = false;
            this.btnCARTableDelete.Enabled = false;
            this.btnCARTableCreate.Enabled = true;
            this.btnCARTableUpdate.Visible = false;
            this.btnCARateDelete.Visible = false;
            this.btnCARateCreate.Visible = false;
            this.btnCARateUpdate.Visible = false;
            _inSetupMode = false;
        }

        private void listCARTables_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Unlike the other selection handlers, this one does not test _inSetupMode. A
            // selection loads the table's rates. An empty selection clears and hides the editors
            // and restores the browse buttons.
            if (this.listCARTables.SelectedItems.Count > 0)
            {
                RefreshCARRates();
            }
            else
            {
                _inSetupMode = true;
                this.listCARContractCodes.Items.Clear();
                this.listCARRates.Items.Clear();
                this.listCARContractCodes.Visible = false;
                this.labelCART.Visible = false;
                this.nudCARTYear.Visible = false;
                this.comboCARTPeriod.Visible = false;
                this.listCARRates.Visible = false;
                this.labelCARTAge.Visible = false;
                this.dgCalcCARTAge.Visible = false;
                this.labelCARTRate.Visible = false;
                this.dgCalcCARTRate.Visible = false;
                this.btnCARTableDelete.Enabled = false;
                this.btnCARTableCreate.Enabled = true;
                this.btnCARTableUpdate.Visible = false;
                this.btnCARateDelete.Visible = false;
                this.btnCARateCreate.Visible = false;
                this.btnCARateUpdate.Visible = false;
                _inSetupMode = false;
            }
        }

        private void RefreshCARRates()
        {
            // Loads the selected table's rates and fills the editor. The table ID sits in the
            // row's Tag, and its contract start period sits in SubItems[1].Tag, encoded as year *
            // 100 + period ID.
            ListViewItem lvi = this.listCARTables.SelectedItems[0];
            int csp = (int)lvi.SubItems[1].Tag;//contract start period
            // This reverses the encoding with integer division: 4512 / 100 is 45 and 4512 - 4500
            // is 12, giving year 45 and period ID 12.
            int year = csp / 100;
            int period = csp - (csp / 100 * 100);
            _inSetupMode = true;
            ecmContext.PopulateContractAgeRatesList(this.listCARRates, (int)lvi.Tag);
            this.nudCARTYear.Value = year;
            // Program.SelectDropDownItem receives the decoded period ID and the period combo.
            Program.SelectDropDownItem(period, this.comboCARTPeriod);
            this.btnCARTableUpdate.Text = "Update";
            // Age and rate are reset to 0, and every rate button starts disabled until a rate row
            // is chosen or carrControlVisibility enables one.
            this.dgCalcCARTAge.NumericValue = 0;
            this.dgCalcCARTRate.NumericValue = 0;
            // hide create ctrls, show list and default buttons
            this.listCARContractCodes.Visible = false;
            this.labelCART.Visible = true;
            this.nudCARTYear.Visible = true;
            this.comboCARTPeriod.Visible = true;
            this.listCARRates.Visible = true;
            this.labelCARTAge.Visible = true;
            this.dgCalcCARTAge.Visible = true;
            this.labelCARTRate.Visible = true;
            this.dgCalcCARTRate.Visible = true;
            this.btnCARTableDelete.Enabled = true;
            this.btnCARTableCreate.Enabled = false;
            this.btnCARTableUpdate.Visible = true;
            // Update Table stays disabled until cartControlVisibility enables it, directly or
            // through a year change.
            this.btnCARTableUpdate.Enabled = false;
            this.btnCARateDelete.Visible = true;
            this.btnCARateDelete.Enabled = false;
            this.btnCARateCreate.Visible = true;
            this.btnCARateCreate.Enabled = false;
            this.btnCARateUpdate.Visible = true;
            this.btnCARateUpdate.Enabled = false;
            _inSetupMode = false;
        }

        private void listCARRates_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Fills age and rate from the chosen rate row, or resets both to 0 when the selection
            // empties. Age is parsed from the row text with int.Parse, which throws on text that
            // is not an integer. Rate comes from the double held in SubItems[1].Tag.
            if (this.listCARRates.SelectedItems.Count > 0)
            {
                ListViewItem lvi = this.listCARRates.SelectedItems[0];
                _inSetupMode = true;
                this.dgCalcCARTAge.NumericValue = int.Parse(lvi.Text);
                this.dgCalcCARTRate.NumericValue = (double)lvi.SubItems[1].Tag;
                this.btnCARateDelete.Enabled = true;
                this.btnCARateCreate.Enabled = false;
                this.btnCARateUpdate.Enabled = false;
                _inSetupMode = false;
            }
            else
            {
                _inSetupMode = true;
                this.dgCalcCARTAge.NumericValue = 0;
                this.dgCalcCARTRate.NumericValue = 0;
                this.btnCARateDelete.Enabled = false;
                this.btnCARateCreate.Enabled = false;
                this.btnCARateUpdate.Enabled = false;
                _inSetupMode = false;
            }
        }

        private void btnCARTableDelete_Click(object sender, EventArgs e)
        {
            // Deletes the selected table, identified by the integer in its row Tag, together with
            // its rates as the prompt states; the whole tab then reloads.
            ListViewItem lvi = this.listCARTables.SelectedItems[0];
            if (MessageBox.Show("Are you certain you wish to delete the selected Contract Age table and associated rates?", 
                Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                try
                {
                    ecmContext.DeleteContractAgeTable((int)lvi.Tag);
                    RefreshCARTables(sender, e);
                }
                catch (Exception x)
                {
                    MessageBox.Show(x.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void btnCARTableCreate_Click(object sender, EventArgs e)
        {
            // Opens add mode for a new table. The contract code list is loaded and shown so a code
            // can be chosen, and the start period defaults to _currentYear and
            // _currentPeriodIndex. Update stays disabled until cartControlVisibility sees a chosen
            // code.
            _inSetupMode = true;
            ecmContext.PopulateContractCodesList(this.listCARContractCodes);
            this.nudCARTYear.Value = _currentYear;
            this.comboCARTPeriod.SelectedIndex = _currentPeriodIndex;
            this.btnCARTableUpdate.Text = "Add New";
            this.btnCARTableCreate.Enabled = false;
            this.btnCARTableUpdate.Visible = true;
            this.btnCARTableUpdate.Enabled = false;
            this.listCARContractCodes.Visible = true;
            this.labelCART.Visible = true;
            this.nudCARTYear.Visible = true;
            this.comboCARTPeriod.Visible = true;
            _inSetupMode = false;
        }

        private void btnCARTableUpdate_Click(object sender, EventArgs e)
        {
            // A SelectedIndex below 0 means no period is chosen, which is rejected before the
            // encoded start period is built.
            if (this.comboCARTPeriod.SelectedIndex < 0)
            {
                MessageBox.Show("No period selected!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                int csd = (int)this.nudCARTYear.Value * 100 + ((ecmReference)this.comboCARTPeriod.SelectedItem).ID;
                // With no table row selected, a table is added for the chosen contract code;
                // otherwise the selected table's start period is changed.
                if (this.listCARTables.SelectedItems.Count == 0)
                {
                    // This needs a selected contract code; cartControlVisibility enables the
                    // button only when one is chosen.
                    ListViewItem lvi = this.listCARContractCodes.SelectedItems[0];
                    try
                    {
                        ecmContext.AddContractAgeTable((int)lvi.Tag, csd);
                        RefreshCARTables(sender, e);
                    }
                    catch (Exception x)
                    {
                        MessageBox.Show(x.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    ListViewItem lvi = this.listCARTables.SelectedItems[0];
                    // An unchanged start period is rejected, for example a table stored as 4512
                    // while year 45 and period 12 are still chosen.
                    if (csd == (int)lvi.SubItems[1].Tag)
                    {
                        MessageBox.Show("Cannot update: nothing is changed!");
                    }
                    else
                    {
                        try
                        {
                            // The table ID from the row's Tag and the value in SubItems[2].Tag are
                            // passed along with the new period.
                            ecmContext.UpdateContractAgeTable((int)lvi.Tag, (int)lvi.SubItems[2].Tag, csd);
                            RefreshCARTables(sender, e);
                        }
                        catch (Exception x)
                        {
                            MessageBox.Show(x.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
            }
        }

        private void nudCARTYear_ValueChanged(object sender, EventArgs e)
        {
            if (!_inSetupMode)
            {
                // The period list depends on the year, so it is rebuilt for the new year. The
                // previous selection is restored by index position, not by period ID, and then the
                // button states are recalculated.
                int saveIndex = this.comboCARTPeriod.SelectedIndex;
                ecmContext.PopulatePeriodDropDown(this.comboCARTPeriod, (int)this.nudCARTYear.Value);
                this.comboCARTPeriod.SelectedIndex = saveIndex;
                cartControlVisibility(sender, e);
            }
        }

        private void cartControlVisibility(object sender, EventArgs e)
        {
            if (!_inSetupMode)
            {
                // In add mode, with no table row selected, Delete and Create are off. Update needs
                // the contract code list shown with a code picked.
                if (this.listCARTables.SelectedItems.Count == 0)
                {
                    this.btnCARTableDelete.Enabled = false;
                    this.btnCARTableCreate.Enabled = false;
                    this.btnCARTableUpdate.Enabled = this.listCARContractCodes.Visible
                        && this.listCARContractCodes.SelectedItems.Count > 0;
                }
                else
                {
                    // With a table selected, Delete and Update are on, and Create is enabled only
                    // while the period combo is hidden.
                    this.btnCARTableDelete.Enabled = true;
                    this.btnCARTableCreate.Enabled = !this.comboCARTPeriod.Visible;
                    this.btnCARTableUpdate.Enabled = true;
                }
            }
        }

        private void carrControlVisibility(object sender, EventArgs e)
        {
            if (!_inSetupMode)
            {
                // With no rate row selected, Create Rate is enabled for a non-negative age and
                // rate. With a row selected, Update Rate is enabled under the same test instead.
                // The upper limit of 1 on the rate is checked only in the click handlers.
                if (this.listCARRates.SelectedItems.Count == 0)
                {
                    this.btnCARateCreate.Enabled = this.dgCalcCARTAge.NumericValue >= 0 && this.dgCalcCARTRate.NumericValue >= 0;
                    this.btnCARateUpdate.Enabled = false;
                }
                else
                {
                    this.btnCARateCreate.Enabled = false;
                    this.btnCARateUpdate.Enabled = this.dgCalcCARTAge.NumericValue >= 0 && this.dgCalcCARTRate.NumericValue >= 0;
                }
            }
        }

        private void btnCARateDelete_Click(object sender, EventArgs e)
        {
            // Removes the selected rate by the ID in its row Tag. Only the current table's rates
            // are reloaded; the table list is left as it is.
            ListViewItem lvi = this.listCARRates.SelectedItems[0];
            if (MessageBox.Show("Are you certain you wish to remove the selected contact age rate entry?", 
                Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                try
                {
                    ecmContext.DeleteContractAgeRate((int)lvi.Tag);
                    RefreshCARRates();
                }
                catch (Exception x)
                {
                    MessageBox.Show(x.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void btnCARateCreate_Click(object sender, EventArgs e)
        {
            // Adds a rate to the selected table after validation. Rate must lie between 0 and 1
            // inclusive, so 0.25 passes and 1.5 is rejected. Each failed test shows its own
            // warning. The bare catches cover exceptions raised while reading NumericValue.
            ListViewItem lvi = this.listCARTables.SelectedItems[0];
            int age = 0;
            double rate = 0;
            bool goodToGo = true;
            try
            {
                // The cast to int truncates the calculator value, so 3.7 becomes an age of 3.
                age = (int)this.dgCalcCARTAge.NumericValue;
                if (age < 0)
                {
                    MessageBox.Show("Age must be a non-negative number!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    goodToGo = false;
                }
            }
            catch
            {
                MessageBox.Show("Age must be a non-negative integer number!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                goodToGo = false;
            }
            try
            {
                rate = this.dgCalcCARTRate.NumericValue;
                if (rate < 0)
                {
                    MessageBox.Show("Rate must be a non-negative number!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    goodToGo = false;
                }
                else if (rate > 1)
                {
                    MessageBox.Show("Rate cannot exceed 1.0 (100%)!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    goodToGo = false;
                }
            }
            catch
            {
                MessageBox.Show("Rate must be a non-negative number!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                goodToGo = false;
            }
            if (goodToGo)
            {
                try
                {
                    ecmContext.AddContractAgeRate((int)lvi.Tag, age, rate);
                    RefreshCARRates();
                }
                catch (Exception x)
                {
                    MessageBox.Show(x.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void btnCARateUpdate_Click(object sender, EventArgs e)
        {
            // Uses the same validation as adding, plus a no-change check against the selected row.
            // The rate ID from the row's Tag and the table ID from the selected table row are sent
            // with the new age and rate.
            ListViewItem lvi = this.listCARRates.SelectedItems[0];
            int cst = (int)this.listCARTables.SelectedItems[0].Tag;
            int age = 0;
            double rate = 0;
            bool goodToGo = true;
            try
            {
                age = (int)this.dgCalcCARTAge.NumericValue;
                if (age < 0)
                {
                    MessageBox.Show("Age must be a non-negative number!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    goodToGo = false;
                }
            }
            catch
            {
                MessageBox.Show("Age must be a non-negative integer number!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                goodToGo = false;
            }
            try
            {
                rate = this.dgCalcCARTRate.NumericValue;
                if (rate < 0)
                {
                    MessageBox.Show("Rate must be a non-negative number!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    goodToGo = false;
                }
                else if (rate > 1)
                {
                    MessageBox.Show("Rate cannot exceed 1.0 (100%)!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    goodToGo = false;
                }
            }
            catch
            {
                MessageBox.Show("Rate must be a non-negative number!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                goodToGo = false;
            }
            // The stored values are read back from the row: age from its text and rate from the
            // double in SubItems[1].Tag. Exact double equality decides whether anything changed.
            if (goodToGo && age == int.Parse(lvi.Text) && rate == (double)lvi.SubItems[1].Tag)
            {
                MessageBox.Show("Cannot update: nothing changed!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                goodToGo = false;
            }
            if (goodToGo)
            {
                try
                {
                    ecmContext.UpdateContractAgeRate((int)lvi.Tag, cst, age, rate);
                    RefreshCARRates();
                }
                catch (Exception x)
                {
                    MessageBox.Show(x.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        #endregion

        #region Contract Reassignments

        private void ContractReassignments_Enter(object sender, EventArgs e)
        {
            // First entry sizes the last column to fill the list, then loads the sales rep list
            // and the reassignments. The sales rep list is loaded only here, so later visits and
            // reloads reuse it.
            TabPage tp = this.tabConfigurationAdvanced.TabPages["ContractReassignments"];
            if (tp.Tag == null)
            {
                this.listCORContractReassignments.Columns[listCORContractReassignments.Columns.Count-1].Width = -2;
                ecmContext.PopulateSalesReps(this.listCORSalesReps);
                RefreshCORList();
                tp.Tag = true;
            }
        }

        private void RefreshCORList()
        {
            // Reloads the reassignments and returns to the browse state, with only Create enabled
            // and every editor control hidden.
            _inSetupMode = true;
            ecmContext.PopulateContractReassignmentsList(this.listCORContractReassignments);
            this.btnCORDelete.Enabled = false;
            this.btnCORCreate.Enabled = true;
            this.btnCORUpdate.Visible = false;
            this.labelCORMajor.Visible = false;
            this.labelCORNumber.Visible = false;
            this.labelCORDate.Visible = false;
            this.textCORMajor.Visible = false;
            this.dtpCOREffective.Visible = false;
            this.labelCORRate.Visible = false;
            this.dgCalcCORRate.Visible = false;
            this.listCORSalesReps.Visible = false;
            _inSetupMode = false;
        }

        private void listCORContractReassignments_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_inSetupMode)
            {
                // Fills the editor from the selected reassignment: the effective date from the
                // DateTime in SubItems[1].Tag, the sales rep from its name text in SubItems[2],
                // and the rate from the double in SubItems[3].Tag. The major box is disabled, so
                // the major cannot be edited.
                if (this.listCORContractReassignments.SelectedItems.Count > 0)
                {
                    ListViewItem lvi = this.listCORContractReassignments.SelectedItems[0];
                    _inSetupMode = true;
                    // The selected major is appended to the label text.
                    this.labelCORMajor.Text = "Edit reassignment details for selected contract number (major)." +  lvi.Text;
                    this.textCORMajor.Text = lvi.Text;
                    this.dtpCOREffective.Value = (DateTime)lvi.SubItems[1].Tag;
                    // Program.SelectListEntry receives the sales rep name text and the sales rep
                    // list.
                    Program.SelectListEntry(lvi.SubItems[2].Text, this.listCORSalesReps);
                    this.dgCalcCORRate.NumericValue = (double)lvi.SubItems[3].Tag;
                    this.btnCORUpdate.Text = "Update";
                    this.btnCORDelete.Enabled = true;
                    this.btnCORCreate.Enabled = false;
                    this.btnCORUpdate.Visible = true;
                    this.btnCORUpdate.Enabled = false;
                    this.labelCORMajor.Visible = true;
                    this.labelCORNumber.Visible = true;
                    this.textCORMajor.Visible = true;
                    this.textCORMajor.Enabled = false;
                    this.labelCORDate.Visible = true;
                    this.dtpCOREffective.Visible = true;
                    this.labelCORRate.Visible = true;
                    this.dgCalcCORRate.Visible = true;
                    this.listCORSalesReps.Visible = true;
                    _inSetupMode = false;
                }
                else
                {
                    // This branch hides the editor without raising _inSetupMode.
                    this.btnCORDelete.Enabled = false;
                    this.btnCORCreate.Enabled = true;
                    this.btnCORUpdate.Visible = false;
                    this.labelCORMajor.Visible = false;
                    this.labelCORNumber.Visible = false;
                    this.labelCORDate.Visible = false;
                    this.textCORMajor.Visible = false;
                    this.dtpCOREffective.Visible = false;
                    this.labelCORRate.Visible = false;
                    this.dgCalcCORRate.Visible = false;
                    this.listCORSalesReps.Visible = false;
                }
            }
        }

        private void btnCORDelete_Click(object sender, EventArgs e)
        {
            // Reassignments are deleted by the integer ID in the row's Tag, not by the major text
            // used for base dates.
            ListViewItem lvi = this.listCORContractReassignments.SelectedItems[0];
            if (MessageBox.Show("Are you certain you wish to delete the sales person reassignment for Contract Major [" +
                lvi.Text + "]?", Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                try
                {
                    ecmContext.DeleteContractReassignment((int)lvi.Tag);
                    RefreshCORList();
                }
                catch (Exception x)
                {
                    MessageBox.Show(x.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void btnCORCreate_Click(object sender, EventArgs e)
        {
            // Opens add mode. Every editor field is cleared or defaulted inside setup mode so
            // change handlers skip their work. The Update button is relabelled Add New and left
            // disabled.
            _inSetupMode = true;
            this.labelCORMajor.Text = "Please enter a contract number (major) and select a date.";
            this.textCORMajor.Text = "";
            this.dgCalcCORRate.NumericValue = 0;
            this.dtpCOREffective.Value = DateTime.Now;
            this.listCORSalesReps.SelectedIndices.Clear();
            this.btnCORUpdate.Text = "Add New";
            this.labelCORMajor.Visible = true;
            this.labelCORNumber.Visible = true;
            this.labelCORDate.Visible = true;
            this.textCORMajor.Visible = true;
            this.textCORMajor.Enabled = true;
            this.dtpCOREffective.Visible = true;
            this.labelCORRate.Visible = true;
            this.dgCalcCORRate.Visible = true;
            this.listCORSalesReps.Visible = true;
            this.btnCORDelete.Enabled = false;
            this.btnCORCreate.Enabled = false;
            this.btnCORUpdate.Visible = true;
            this.btnCORUpdate.Enabled = false;
            _inSetupMode = false;
        }

        #endregion

    }
}
