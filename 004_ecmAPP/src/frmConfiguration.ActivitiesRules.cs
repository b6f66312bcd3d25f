//=============================================================================
//                                                                             
//  PROGRAM:     frmConfiguration.cs                                                
//  DESCRIPTION: Form for managing commissions, rules, ... configuration                              
//                                                                             
//=============================================================================

using System;
using System.Windows.Forms;

namespace ecmAPP
{
    /// <summary>
    /// The configuration form.
    /// </summary>
    public partial class frmConfiguration : Form
    {

        #region Event handlers

        #region Member Targets

        /// <summary>
        /// Event handlers for three configuration tabs: sales team member targets, external
        /// activities and commission rules. Each handler reads the form's controls, checks them,
        /// calls the matching ecmContext method to add, update or delete, and then reloads its list
        /// through a Refresh method. Periods are packed as year * 100 plus the period ID of the
        /// chosen dropdown item, so year 2024 with period ID 3 becomes 202403, and a later period
        /// is always the larger integer. The shared _inSetupMode flag is raised while code fills
        /// controls, so that the change handlers skip their reloads and button logic. A tab page
        /// whose Tag is null has not yet been initialised.
        /// </summary>
        private void btnMTAddDetails_Click(object sender, EventArgs e)
        {
            // Both dropdowns must have a selection before anything is read. The team and member
            // selections are not checked here; the code below expects both list views to have a
            // selected item.
            if (comboMTDetailCategory.SelectedIndex < 0 || comboMTDetailPeriod.SelectedIndex < 0)
            {
                MessageBox.Show("Not all required data provided/selected!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // The team and member IDs come from the Tag of the selected list view items. The team
            // ID is needed only to reload the details list afterwards.
            int teamId = (int)listMTTeams.SelectedItems[0].Tag;
            int memberId = (int)listMTMembers.SelectedItems[0].Tag;
            int categoryId = ((ecmReference)comboMTDetailCategory.SelectedItem).ID;
            // Packs the target period. For example, year 2023 with period ID 12 gives 2023 * 100 +
            // 12 = 202312.
            int period = (int)nudMTDetailYear.Value * 100 + ((ecmReference)comboMTDetailPeriod.SelectedItem).ID;
            double threshold = 0.0;
            double reward = 0.0;
            // The && short-circuits, so if the threshold check fails, the reward check never runs
            // and only one error can come from these two calls. Each helper fills its ref value
            // only when it succeeds.
            bool okToGo = IsValidThresholdValue(dgCalcMTDetailThreshold, "Sale Team member threshold", ref threshold)
                && IsValidRateValue(dgCalcMTDetailReward, "Sales Team member reward", ref reward, false);
            if (okToGo)
            {
                try
                {
                    // Any failure from the add, such as a rejected duplicate, is caught below and
                    // its message is shown. When that happens the list is not refreshed.
                    ecmContext.AddSalesTeamMemberDetails(memberId, period, categoryId, threshold, reward);
                    RefreshMTDetails(teamId, memberId);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Edits the selected member detail row. The row's key is its category and period, so
        /// changing either of them takes a different path from changing only the amounts.
        /// </summary>
        private void btnMTUpdateDetails_Click(object sender, EventArgs e)
        {
            // The period is checked before the category, so when both are missing only the period
            // message appears.
            if (comboMTDetailPeriod.SelectedIndex < 0)
            {
                MessageBox.Show("No period selected!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (comboMTDetailCategory.SelectedIndex < 0)
            {
                MessageBox.Show("No valid category selected from the drop-down!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // The selected detail row must exist. Its stored values live in Tags and not in the
            // displayed text: the item Tag holds the period, and SubItems 1, 2 and 3 hold the
            // category ID, threshold and reward.
            ListViewItem item = listMTMemberDetails.SelectedItems[0];
            int teamId = (int)listMTTeams.SelectedItems[0].Tag;
            int memberId = (int)listMTMembers.SelectedItems[0].Tag;
            int categoryId = ((ecmReference)comboMTDetailCategory.SelectedItem).ID;
            int old_categoryId = (int)item.SubItems[1].Tag;
            //
            int period = (int)nudMTDetailYear.Value * 100 + ((ecmReference)comboMTDetailPeriod.SelectedItem).ID;
            // The old period is the same packed year * 100 + period integer, so it can be compared
            // directly with the value just computed.
            int old_period = (int)item.Tag;
            double old_threshold = (double)item.SubItems[2].Tag;
            double old_reward = (double)item.SubItems[3].Tag;
            bool okToGo = true;
            double threshold = 0.0;
            double reward = 0.0;
            // Same short-circuit validation as the add handler. threshold and reward stay 0.0 if a
            // check fails, but okToGo is then false and they are never used.
            okToGo = IsValidThresholdValue(dgCalcMTDetailThreshold, "Sale Team member threshold", ref threshold)
                && IsValidRateValue(dgCalcMTDetailReward, "Sales Team member reward", ref reward, false);
            // The old and new values are compared with exact equality, doubles included. If every
            // field matches, the user is warned and nothing is written.
            if(okToGo 
                && old_threshold == threshold && old_reward == reward 
                && old_categoryId == categoryId && old_period == period)
            {
                MessageBox.Show("No changes to update!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                okToGo = false;
            }
            if (okToGo)
            {
                try
                {
                    // With the same category and period, the existing record is updated in place.
                    // Otherwise a new record is added under the new key, and this handler does
                    // nothing to the row that was selected.
                    if (old_categoryId == categoryId && old_period == period)
                    {
                        ecmContext.UpdateSalesTeamMemberDetails(memberId, period, categoryId, threshold, reward);
                    }
                    else
                    { // should be only the category that mingles; or the period
                        ecmContext.AddSalesTeamMemberDetails(memberId, period, categoryId, threshold, reward);
                    }
                    RefreshMTDetails(teamId, memberId);
                }
                catch (Exception ex)
                {
                    // The message prefix reads "add" even when the update path was taken.
                    MessageBox.Show("Failed to add record: " + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        #endregion

        #region External activities

        /// <summary>
        /// Runs every time the tab is entered, but it does its work only on the first visit. The
        /// page Tag is then set to true, which blocks later runs.
        /// </summary>
        private void ExternalActivities_Enter(object sender, EventArgs e)
        {
            TabPage page = tabConfigurationBasic.TabPages["ExternalActivities"];
            if (page.Tag == null)
            { // we forego prepare, just initialise here
                // A ListView column width of -2 sizes the column to its header. For the last
                // column, this stretches it across the remaining width.
                listEAActivities.Columns[listEAActivities.Columns.Count-1].Width = -2;
                RefreshExternalActivities();
                page.Tag = true;
            }
        }

        /// <summary>
        /// Reloads the external activity list and resets the editing controls to an empty name and
        /// units and the current period. All three buttons are disabled until eaControlVisibiity is
        /// triggered by further input.
        /// </summary>
        private void RefreshExternalActivities()
        {
            ecmContext.PopulateExternalActivityList(listEAActivities);
            //
            btnEADelete.Enabled = false;
            btnEACreate.Enabled = false;
            btnEAUpdate.Enabled = false;
            textEAName.Text = "";
            textEAUnits.Text = "";
            // The period indexes are set before the years. If a year value changes, its
            // ValueChanged handler (outside setup mode) repopulates that dropdown and selects the
            // current period index again.
            comboEAPeriodFrom.SelectedIndex = _currentPeriodIndex;
            comboEAPeriodTo.SelectedIndex = _currentPeriodIndex;
            nudEAYearFrom.Value = _currentYear;
            nudEAYearTo.Value = _currentYear;
        }

        /// <summary>
        /// When the year changes, the "from" period dropdown is rebuilt for the new year and reset
        /// to the current period index. The previous period choice is not kept. The handler is
        /// skipped while the selected row is being loaded into the controls.
        /// </summary>
        private void nudEAYearFrom_ValueChanged(object sender, EventArgs e)
        {
            if (!_inSetupMode)
            {
                ecmContext.PopulatePeriodDropDown(comboEAPeriodFrom, (int)nudEAYearFrom.Value);
                comboEAPeriodFrom.SelectedIndex = _currentPeriodIndex;
                eaControlVisibiity(sender, e);
            }
        }

        /// <summary>
        /// Mirrors the "from" year handler for the "to" year and period dropdown.
        /// </summary>
        private void nudEAYearTo_ValueChanged(object sender, EventArgs e)
        {
            if (!_inSetupMode)
            {
                ecmContext.PopulatePeriodDropDown(comboEAPeriodTo, (int)nudEAYearTo.Value);
                comboEAPeriodTo.SelectedIndex = _currentPeriodIndex;
                eaControlVisibiity(sender, e);
            }
        }

        /// <summary>
        /// Decides which buttons apply. With no selection, only Create can be enabled; with a
        /// selection, Delete is enabled and Update needs input. Create and Update both need a
        /// non-blank name and units, and Trim makes whitespace-only text count as empty.
        /// </summary>
        private void eaControlVisibiity(Object sender, EventArgs e)
        {
            if (!_inSetupMode)
            {
                if (listEAActivities.SelectedItems.Count == 0)
                {
                    btnEADelete.Enabled = false;
                    btnEACreate.Enabled = textEAName.Text.Trim().Length > 0 && textEAUnits.Text.Trim().Length > 0;
                    btnEAUpdate.Enabled = false;
                }
                else
                {
                    btnEADelete.Enabled = true;
                    btnEACreate.Enabled = false;
                    btnEAUpdate.Enabled = textEAName.Text.Trim().Length > 0 && textEAUnits.Text.Trim().Length > 0;
                }
            }
        }

        /// <summary>
        /// Copies the selected activity into the editing controls. The period columns hold packed
        /// text such as "202403": the first four characters give the year, and the rest minus one
        /// gives the dropdown index. For "202403" that is year 2024 and index 2, which assumes
        /// period ID n sits at index n - 1.
        /// </summary>
        private void listEAActivities_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (0 < listEAActivities.SelectedItems.Count)
            { // populate
                ListViewItem item = listEAActivities.SelectedItems[0];
                double start_year = double.Parse(item.SubItems[2].Text.Substring(0, 4));
                int start_period = int.Parse(item.SubItems[2].Text.Substring(4)) - 1;
                double stop_year = double.Parse(item.SubItems[3].Text.Substring(0, 4));
                int stop_period = int.Parse(item.SubItems[3].Text.Substring(4)) - 1;
                // setting the values will trigger updates; so set a flag to avoid this in this case
                _inSetupMode = true;
                textEAName.Text = item.Text;
                textEAUnits.Text = item.SubItems[1].Text;
                // With _inSetupMode raised, the year ValueChanged handlers skip their work. The
                // period dropdowns are therefore filled explicitly below, for the loaded years.
                nudEAYearFrom.Value = (decimal)start_year;
                nudEAYearTo.Value = (decimal)stop_year;
                ecmContext.PopulatePeriodDropDown(comboEAPeriodFrom, (int)start_year);
                ecmContext.PopulatePeriodDropDown(comboEAPeriodTo, (int)stop_year);
                comboEAPeriodFrom.SelectedIndex = start_period;
                comboEAPeriodTo.SelectedIndex = stop_period;
                //
                btnEADelete.Enabled = true;
                // Update stays disabled until an edit fires eaControlVisibiity. Loading a row
                // therefore never offers an update with no change.
                btnEACreate.Enabled = false;
                btnEAUpdate.Enabled = false;
                _inSetupMode = false;
            }
            else
            { // clear
                // Only the name is cleared; units and periods keep their values. Because the name
                // is now empty, the visibility check leaves Create disabled.
                textEAName.Text = "";
                eaControlVisibiity(sender, e);
            }
        }

        private void btnEADelete_Click(object sender, EventArgs e)
        {
            if(0 < listEAActivities.SelectedItems.Count)
            {
                // The ID is read before the confirmation, from the Tag of the selected row. The
                // handler does nothing when there is no selection.
                int id = (int)listEAActivities.SelectedItems[0].Tag;
                if (MessageBox.Show("Are you certain you wish to remove the selected external activities?", Application.ProductName
                    , MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    try
                    {
                        ecmContext.DeleteExternalActivity(id);
                        // The selection is cleared before the refresh, so the reloaded list and
                        // the button state start with no row selected.
                        listEAActivities.SelectedItems.Clear();
                        RefreshExternalActivities();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Failed: " + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }

        private void btnEACreate_Click(object sender, EventArgs e)
        {
            if (comboEAPeriodFrom.SelectedIndex < 0)
            {
                MessageBox.Show("No from period selected!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (comboEAPeriodTo.SelectedIndex < 0)
            {
                MessageBox.Show("No to period selected!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                try
                {
                    // Both bounds use the year * 100 + period packing, which makes the integer
                    // comparison below a chronological one. For example, from 202405 and to 202403
                    // is rejected.
                    int inceptionPeriod = (int)nudEAYearFrom.Value * 100 + ((ecmReference)comboEAPeriodFrom.SelectedItem).ID;
                    int cut_offPeriod = (int)nudEAYearTo.Value * 100 + ((ecmReference)comboEAPeriodTo.SelectedItem).ID;
                    if (cut_offPeriod < inceptionPeriod)
                    {
                        MessageBox.Show("Effective to period is earlier than effective from period!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        ecmContext.AddExternalActivity(textEAName.Text, textEAUnits.Text, inceptionPeriod, cut_offPeriod);
                        RefreshExternalActivities();
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Failed to define external activity: " + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Both period dropdowns must have a selection. The handler also expects a selected row,
        /// which holds since Update is enabled only when one is selected.
        /// </summary>
        private void btnEAUpdate_Click(object sender, EventArgs e)
        {
            if (comboEAPeriodFrom.SelectedIndex < 0)
            {
                MessageBox.Show("No from period selected!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (comboEAPeriodTo.SelectedIndex < 0)
            {
                MessageBox.Show("No to period selected!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                ListViewItem item = listEAActivities.SelectedItems[0];
                int id = (int)listEAActivities.SelectedItems[0].Tag;
                string name = item.Text;
                string units = item.SubItems[1].Text;
                // The stored periods are parsed from the list text as whole packed integers (for
                // example "202403" gives 202403). They can then be compared with the packed values
                // built from the controls.
                int inceptionPeriod = int.Parse(item.SubItems[2].Text);
                int cut_offPeriod = int.Parse(item.SubItems[3].Text);
                //
                int new_inceptionPeriod = (int)nudEAYearFrom.Value * 100 + ((ecmReference)comboEAPeriodFrom.SelectedItem).ID;
                int new_cut_offPeriod = (int)nudEAYearTo.Value * 100 + ((ecmReference)comboEAPeriodTo.SelectedItem).ID;
                //
                int maxEntryPeriod;
                int minEntryPeriod;
                // Gets the earliest and latest periods that already have data for this activity. A
                // value of 0 means no data, which is why each check below first tests 0 < value.
                ecmContext.ExternalActivityLimits(id, out minEntryPeriod, out maxEntryPeriod);
                //
                if (name != textEAName.Text || units != textEAUnits.Text
                    || inceptionPeriod != new_inceptionPeriod || cut_offPeriod != new_cut_offPeriod)
                {
                    if (new_cut_offPeriod < new_inceptionPeriod)
                    {
                        MessageBox.Show("Effective to period is earlier than effective from period!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return; 
                    }
                    // Existing data must stay inside the effective range. For data spanning 202403
                    // to 202408, a new "from" of 202405 is refused here, and a new "to" of 202406
                    // is refused by the next check.
                    if (0 < minEntryPeriod && new_inceptionPeriod > minEntryPeriod)
                    {
                        MessageBox.Show("External activity data exists; effective from date cannot be later than " + minEntryPeriod.ToString() + "!"
                            , Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return; 
                    }
                    if (0 < maxEntryPeriod && new_cut_offPeriod < maxEntryPeriod)
                    {
                        MessageBox.Show("External activity data exists; effective to date cannot be earlier than " + maxEntryPeriod.ToString() + "!"
                            , Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    try
                    {
                        // Only changed fields are passed. An unchanged name or units is sent as
                        // null, and an unchanged period as 0, so the update call can tell which
                        // columns to leave alone.
                        ecmContext.UpdateExternalActivity(id
                            , name == textEAName.Text ? null : textEAName.Text
                            , units == textEAUnits.Text ? null : textEAUnits.Text
                            , inceptionPeriod == new_inceptionPeriod ? 0 : new_inceptionPeriod
                            , cut_offPeriod == new_cut_offPeriod ? 0 : new_cut_offPeriod
                            );
                        listEAActivities.SelectedItems.Clear();
                        RefreshExternalActivities();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Update failed: " + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    //
                    listEAActivities.SelectedItems.Clear();
                    ExternalActivities_Enter(sender, e);
                }
            }
        }

        #endregion

        #region Rules

        /// <summary>
        /// Initialises the commission rules tab on its first visit, as marked by the page Tag. It
        /// fills the sales rep list, sizes its first column to its contents (width -1), and
        /// stretches the rule list's last column (width -2).
        /// </summary>
        private void Rules_Enter(object sender, EventArgs e)
        {
            TabPage page = tabConfigurationAdvanced.TabPages["CommissionRules"];
            if (page.Tag == null)
            { // we forego prepare, just initialise here
                listCRRules.Columns[listCRRules.Columns.Count-1].Width = -2;
                ecmContext.PopulateSalesReps(listCRSalesReps);
                listCRSalesReps.Columns[0].Width = -1;
                RefreshCommissionRules();
                page.Tag = true;
            }
        }

        /// <summary>
        /// The rule list, the external activity list and the period lists (the current year's, of
        /// the current frequency) are reloaded on every call. The reference dropdowns are filled
        /// only on the first call, detected by an empty rule type list. The setup flag keeps the
        /// control resets below from firing the change handlers.
        /// </summary>
        private void RefreshCommissionRules()
        {
            // The flag is raised before any control is refilled, so the change handlers do not
            // react to the repopulation.
            _inSetupMode = true;
            try
            {
                ecmContext.PopulateCommissionRuleList(listCRRules);
                ecmContext.PopulateExternalActivityDropDown(comboCRExternalActivity);
                // An empty rule type dropdown marks the first call. These four reference lists are
                // loaded once, while the rules, external activities and periods are reloaded on
                // every call.
                if (comboCRRuleType.Items.Count == 0)
                {
                    ecmContext.PopulateRuleTypesDropDown(comboCRRuleType);
                    ecmContext.PopulateRuleQueriesDropDown(comboCRSQLQuery);
                    ecmContext.PopulateFrequencyDropdown(comboCRPeriodType, ecmConfiguration.Instance.Frequency);
                    ecmContext.PopulateCommissionCategoriesDropDown(comboCRCategory, 0, true);
                }
                //
                ecmContext.PopulatePeriodDropDown(comboCRPeriodFrom, _currentYear);
                comboCRPeriodFrom.SelectedIndex = _currentPeriodIndex;
                ecmContext.PopulatePeriodDropDown(comboCRPeriodTo, _currentYear);
                comboCRPeriodTo.SelectedIndex = _currentPeriodIndex;
            }
            catch (Exception ex)
            {
                // If loading fails, the flag is cleared and the method returns early. The buttons
                // and inputs below keep their previous state.
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                _inSetupMode = false;
                return;
            }
            btnCRDelete.Enabled = false;
            btnCRCreate.Enabled = false;
            btnCRUpdate.Enabled = false;
            //
            comboCRRuleType.SelectedIndex = -1;
            comboCRRuleType.Enabled = true;
            textCRRuleName.Text = "";
            labelCRSQLQuery.Visible = false;
            comboCRSQLQuery.Visible = false;
            comboCRCategory.SelectedIndex = 0;
            comboCRPeriodFrom.SelectedIndex = _currentPeriodIndex;
            nudCRYearFrom.Value = _currentYear;
            checkCRNeverExpires.CheckState = CheckState.Unchecked;
            comboCRPeriodTo.SelectedIndex = _currentPeriodIndex;
            nudCRYearTo.Value = _currentYear;
            //
            radioCRSumRevenue.Checked = true;
            comboCRExternalActivity.SelectedIndex = -1;
            radioCRExternalActivity.Enabled = false;
            comboCRExternalActivity.Enabled = false;
            radioCRSumRevenue.Enabled = false;
            radioCRSumGP.Enabled = false;
            radioCRSumGPO.Enabled = false;
            //
            labelCRHurdle.Visible = false;
            dgCalcCRHurdle.Visible = false;
            //
            btnCRShowTable.Visible = false;
            groupCRSalesReps.Visible = false;
            //
            _inSetupMode = false; // done setting up
        }

        /// <summary>
        /// Loads the selected rule into the editor, or clears the editor when nothing is selected.
        /// The list item Tag holds the ecmCommissionRule object itself. Everything runs under
        /// _inSetupMode, so the combo, radio, check and year handlers do not fire their own logic.
        /// </summary>
        private void listCRRules_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listCRRules.SelectedItems.Count > 0)
            { // populate
                ecmCommissionRule rule = (ecmCommissionRule)listCRRules.SelectedItems[0].Tag;
                //
                _inSetupMode = true;
                //
                Program.SelectDropDownItem(rule.TypeID, comboCRRuleType);
                textCRRuleName.Text = rule.Name;
                //
                if (rule.Type == ecmContext.RuleType.ContextEligibility)
                {
                    Program.SelectDropDownItem(rule.SQLID, comboCRSQLQuery);
                    labelCRSQLQuery.Visible = true;
                    comboCRSQLQuery.Visible = true;
                    Program.SelectDropDownItem(ecmConfiguration.Instance.Frequency, comboCRPeriodType);
                    comboCRPeriodType.Enabled = false;
                    //
                    radioCRExternalActivity.Enabled = false;
                    comboCRExternalActivity.Enabled = false;
                    radioCRSumRevenue.Enabled = false;
                    radioCRSumGP.Enabled = false;
                    radioCRSumGPO.Enabled = false;
                    radioCRSumGP.Enabled = false;
                    radioCRSumGPO.Enabled = false;
                }
                else
                {
                    // For any other rule type, the rule's own period type is shown and can be
                    // edited. Its value basis options are enabled.
                    Program.SelectDropDownItem(rule.PeriodTypeID, comboCRPeriodType);
                    comboCRPeriodType.Enabled = true;
                    labelCRSQLQuery.Visible = false;
                    comboCRSQLQuery.Visible = false;
                    //
                    radioCRExternalActivity.Enabled = true;
                    comboCRExternalActivity.Enabled = true;
                    radioCRSumRevenue.Enabled = true;
                    radioCRSumGP.Enabled = true;
                    radioCRSumGPO.Enabled = true;
                }
                //
                Program.SelectDropDownItem(rule.CategoryID, comboCRCategory);
                // The year is set first, and then the period dropdown is rebuilt for that year.
                // The year handler is suppressed here, so the stored period can then be matched by
                // ID.
                nudCRYearFrom.Value = (decimal)rule.EffectiveFromYear;
                ecmContext.PopulatePeriodDropDown(comboCRPeriodFrom, (int)rule.EffectiveFromYear);
                Program.SelectDropDownItem(rule.EffectiveFromPeriod, comboCRPeriodFrom);
                checkCRNeverExpires.CheckState = rule.NeverExpires ? CheckState.Checked : CheckState.Unchecked;
                // A rule that never expires has its "to" controls disabled, and they keep whatever
                // values they held before.
                if (rule.NeverExpires)
                {
                    nudCRYearTo.Enabled = false;
                    comboCRPeriodTo.Enabled = false;
                }
                else
                {
                    nudCRYearTo.Value = (decimal)rule.EffectiveToYear;
                    ecmContext.PopulatePeriodDropDown(comboCRPeriodTo, (int)rule.EffectiveToYear);
                    Program.SelectDropDownItem(rule.EffectiveToPeriod, comboCRPeriodTo);
                    nudCRYearTo.Enabled = true;
                    comboCRPeriodTo.Enabled = true;
                }
                // All four radio states are copied from the rule. The external activity is
                // selected only when the rule uses one, and its dropdown is enabled to match.
                radioCRExternalActivity.Checked = rule.UseExernalActivity;
                radioCRSumRevenue.Checked = rule.UseSumOfRevenue;
                radioCRSumGP.Checked = rule.UseSumOfGP;
                radioCRSumGPO.Checked = rule.UseSumOfGPO;
                if (rule.UseExernalActivity)
                {
                    Program.SelectDropDownItem(rule.ExternalActivityID, comboCRExternalActivity);
                }
                comboCRExternalActivity.Enabled = rule.UseExernalActivity;
                // The hurdle value is loaded only for hurdle rules. For other types the control is
                // hidden and keeps its previous value.
                if (rule.Type == ecmContext.RuleType.Hurdle)
                {
                    dgCalcCRHurdle.NumericValue = rule.Hurdle;
                }
                labelCRHurdle.Visible = rule.Type == ecmContext.RuleType.Hurdle;
                dgCalcCRHurdle.Visible = rule.Type == ecmContext.RuleType.Hurdle;
                //
                btnCRDelete.Enabled = true;
                btnCRUpdate.Enabled = false;
                // The rule type is locked for an existing rule, so an edit cannot change its type.
                // Update waits for RulesVisibilityControl to be triggered by a change.
                comboCRRuleType.Enabled = false;
                //
                btnCRShowTable.Visible = rule.Type != ecmContext.RuleType.Hurdle;
                groupCRSalesReps.Visible = true;
                // Marks which sales reps are assigned to this rule in the shared sales rep list.
                // Their update button starts disabled.
                ecmContext.IndicateCommissionRuleSalesReps(rule.ID, listCRSalesReps);
                btnCRUpdateSalesReps.Enabled = false;
                //
                _inSetupMode = false; // done setting up
            }
            else
            { // clear
                // The clear branch resets only the type, name, category, query, hurdle and
                // buttons. Periods and value basis keep what was last shown.
                _inSetupMode = true;
                //
                comboCRRuleType.Enabled = true;
                textCRRuleName.Text = "";
                comboCRRuleType.SelectedIndex = -1;
                comboCRSQLQuery.Visible = false;
                comboCRCategory.SelectedIndex = 0;
                //
                comboCRExternalActivity.Enabled = radioCRExternalActivity.Checked;
                //
                dgCalcCRHurdle.Visible = false;
                //
                btnCRDelete.Enabled = false;
                btnCRUpdate.Enabled = false;
                //
                btnCRShowTable.Visible = false;
                groupCRSalesReps.Visible = false;
                //
                _inSetupMode = false; // done setting up
            }
        }

        /// <summary>
        /// Adjusts the editor to the chosen rule type. The combo item's ID is cast straight to
        /// ecmContext.RuleType. The handler is ignored while loading and when the selection is
        /// cleared to -1.
        /// </summary>
        private void comboCRRuleType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_inSetupMode && 0 <= comboCRRuleType.SelectedIndex)
            {
                ecmContext.RuleType rt = (ecmContext.RuleType)((ecmReference)comboCRRuleType.SelectedItem).ID;
                // A context eligibility rule takes its selection from a query. The value basis
                // controls do not apply to it, and its period type is forced to the configured
                // frequency.
                if (rt == ecmContext.RuleType.ContextEligibility)
                {
                    labelCRSQLQuery.Visible = true;
                    comboCRSQLQuery.Visible = true;
                    radioCRExternalActivity.Enabled = false;
                    comboCRExternalActivity.Enabled = false;
                    radioCRSumRevenue.Enabled = false;
                    radioCRSumGP.Enabled = false;
                    radioCRSumGPO.Enabled = false;
                    Program.SelectDropDownItem(ecmConfiguration.Instance.Frequency, comboCRPeriodType);
                    comboCRPeriodType.Enabled = false;

                }
                else
                { // not a context eligibility type
                    labelCRSQLQuery.Visible = false;
                    comboCRSQLQuery.Visible = false;
                    comboCRPeriodType.Enabled = true;
                    radioCRExternalActivity.Enabled = true;
                    comboCRExternalActivity.Enabled = true;
                    radioCRSumRevenue.Enabled = true;
                    radioCRSumGP.Enabled = true;
                    radioCRSumGPO.Enabled = true;
                }
                // Hurdle input is shown only for hurdle rules. The button state is then recomputed
                // with the new type.
                labelCRHurdle.Visible = rt == ecmContext.RuleType.Hurdle;
                dgCalcCRHurdle.Visible = rt == ecmContext.RuleType.Hurdle;
                RulesVisibilityControl(sender, e);                    
            }
        }

        /// <summary>
        /// Disables the end period and year while the rule never expires.
        /// DataFieldsOKForCommissionRule also skips the end period check in that state.
        /// </summary>
        private void checkCRNeverExpires_CheckedChanged(object sender, EventArgs e)
        {
            if (!_inSetupMode)
            {
                comboCRPeriodTo.Enabled = checkCRNeverExpires.CheckState == CheckState.Unchecked;
                nudCRYearTo.Enabled = checkCRNeverExpires.CheckState == CheckState.Unchecked;
                RulesVisibilityControl(sender, e);
            }
        }

        /// <summary>
        /// The external activity dropdown can be used only while its radio is checked.
        /// </summary>
        private void radioCR_CheckedChanged(object sender, EventArgs e)
        {
            if (!_inSetupMode)
            {
                comboCRExternalActivity.Enabled = radioCRExternalActivity.Checked;
                RulesVisibilityControl(sender, e);
            }
        }

        /// <summary>
        /// Rebuilds the period list for the new year and restores the same index. This keeps, for
        /// example, the third period selected when moving from one year to the next. It assumes
        /// each year's list has at least that many entries.
        /// </summary>
        private void nudCRYearFrom_ValueChanged(object sender, EventArgs e)
        {
            if (!_inSetupMode)
            {
                int period = comboCRPeriodFrom.SelectedIndex;
                ecmContext.PopulatePeriodDropDown(comboCRPeriodFrom, (int)nudCRYearFrom.Value);
                comboCRPeriodFrom.SelectedIndex = period;
                RulesVisibilityControl(sender, e);
            }
        }

        private void nudCRYearTo_ValueChanged(object sender, EventArgs e)
        {
            if (!_inSetupMode)
            {
                int period = comboCRPeriodTo.SelectedIndex;
                ecmContext.PopulatePeriodDropDown(comboCRPeriodTo, (int)nudCRYearTo.Value);
                comboCRPeriodTo.SelectedIndex = period;
                RulesVisibilityControl(sender, e);
            }
        }

        /// <summary>
        /// Enables Create (no rule selected) or Update (rule selected), according to whether the
        /// editor holds a complete rule. Complete means a type, a name, a period type, an external
        /// activity when that basis is chosen, a query for context eligibility, and a hurdle of at
        /// least zero for hurdle rules.
        /// </summary>
        private void RulesVisibilityControl(Object sender, EventArgs e)
        {
            bool ready2Go;
            if (listCRRules.SelectedItems.Count == 0)
            { // new entry
                ready2Go = true;
                btnCRDelete.Enabled = false;
                btnCRUpdate.Enabled = false;
                //
                ready2Go = comboCRRuleType.SelectedIndex >= 0 && 0 < textCRRuleName.Text.Length
                    && comboCRPeriodType.SelectedIndex >= 0
                    && (!radioCRExternalActivity.Checked || !(comboCRExternalActivity.SelectedIndex < 0));
                // The type-specific checks run only after a rule type is known to be selected, so
                // the SelectedItem cast cannot hit an empty selection.
                if(ready2Go)
                {
                    ecmContext.RuleType rt = (ecmContext.RuleType)((ecmReference)comboCRRuleType.SelectedItem).ID;
                    ready2Go = (rt != ecmContext.RuleType.ContextEligibility || comboCRSQLQuery.SelectedIndex >= 0)
                        && (rt != ecmContext.RuleType.Hurdle || 0.0 <= dgCalcCRHurdle.NumericValue);
                }
                btnCRCreate.Enabled = ready2Go;
            }
            else
            { // existing entry
                // For an existing rule, both Delete and Create are disabled once anything is
                // edited. Update is enabled only if the edited fields still form a complete rule.
                // Values that match the original are not detected.
                bool stuffChanged = false;
                btnCRDelete.Enabled = false;
                btnCRCreate.Enabled = false;
                stuffChanged = comboCRRuleType.SelectedIndex >= 0 && 0 < textCRRuleName.Text.Length
                    && comboCRPeriodType.SelectedIndex >= 0
                    && (!radioCRExternalActivity.Checked || !(comboCRExternalActivity.SelectedIndex < 0));
                if (stuffChanged)
                {
                    ecmContext.RuleType rt = (ecmContext.RuleType)((ecmReference)comboCRRuleType.SelectedItem).ID;
                    stuffChanged = (rt != ecmContext.RuleType.ContextEligibility || comboCRSQLQuery.SelectedIndex >= 0)
                        && (rt != ecmContext.RuleType.Hurdle || 0.0 <= dgCalcCRHurdle.NumericValue);
                }
                btnCRUpdate.Enabled = stuffChanged;
            }
        }

        /// <summary>
        /// Expects a selected rule, since Delete is enabled only after a rule is loaded. After a
        /// successful delete, the whole rules editor is refreshed.
        /// </summary>
        private void btnCRDelete_Click(object sender, EventArgs e)
        {
            ecmCommissionRule rule = (ecmCommissionRule)listCRRules.SelectedItems[0].Tag;
            if (MessageBox.Show("Are you certain that you wish to remove the rule [" + rule.Name + "]?", Application.ProductName,
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                try
                {
                    ecmContext.DeleteCommissionRule(rule.ID);
                    RefreshCommissionRules();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Runs every check instead of stopping at the first failure, so several error boxes can
        /// appear in a row. The method returns true only when all checks pass.
        /// </summary>
        private bool DataFieldsOKForCommissionRule()
        {
            bool ready2Go = true;
            if (comboCRRuleType.SelectedIndex < 0)
            {
                MessageBox.Show("No (valid) rule type selected!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                ready2Go = false;
            }
            if (comboCRPeriodType.SelectedIndex < 0)
            {
                MessageBox.Show("No(valid) period type selected!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                ready2Go = false;
            }
            if (comboCRCategory.SelectedIndex < 0)
            {
                MessageBox.Show("No(valid) category selected!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                ready2Go = false;
            }
            if (comboCRPeriodFrom.SelectedIndex < 0)
            {
                MessageBox.Show("No effective from period selected!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                ready2Go = false;
            }
            // The end period is required only when the rule can expire.
            if (checkCRNeverExpires.CheckState == CheckState.Unchecked && comboCRPeriodTo.SelectedIndex < 0)
            {
                MessageBox.Show("No effective to period selected!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                ready2Go = false;
            }
            if(radioCRExternalActivity.Checked && comboCRExternalActivity.SelectedIndex < 0)
            {
                MessageBox.Show("No (valid) external activity selected!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                ready2Go = false;
            }
            // A missing rule type maps to 0 here so that the query check can run without casting
            // an empty selection.
            int ruleType = comboCRRuleType.SelectedIndex < 0 ? 0 : ((ecmReference)comboCRRuleType.SelectedItem).ID;
            if (ruleType == (int)ecmContext.RuleType.ContextEligibility && comboCRSQLQuery.SelectedIndex < 0)
            {
                MessageBox.Show("No (valid) context eligibility rule query selected!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                ready2Go = false;
            }
            return ready2Go;
        }

        /// <summary>
        /// Creates a rule from the editor after DataFieldsOKForCommissionRule passes. If that check
        /// fails, the button state is recomputed instead.
        /// </summary>
        private void btnCRCreate_Click(object sender, EventArgs e)
        {
            if (DataFieldsOKForCommissionRule())
            {
                ecmContext.RuleType rt = (ecmContext.RuleType)((ecmReference)comboCRRuleType.SelectedItem).ID;
                string name = textCRRuleName.Text;
                // Sentinel values for fields that do not apply: clauseID stays -1 unless the type
                // is context eligibility, cut_offPeriod stays 0 for a rule that never expires,
                // activityID stays 0 without an external activity, and hurdle stays -1.0 for
                // non-hurdle types.
                int clauseID = -1;
                int periodType = ((ecmReference)comboCRPeriodType.SelectedItem).ID;
                int categoryID = ((ecmReference)comboCRCategory.SelectedItem).ID;
                int inceptionPeriod = (int)nudCRYearFrom.Value * 100 + ((ecmReference)comboCRPeriodFrom.SelectedItem).ID;
                int cut_offPeriod = 0;
                int activityID = 0;
                bool useExternalActivity = radioCRExternalActivity.Checked;
                bool useSalesValue = radioCRSumRevenue.Checked;
                bool useSalesGP = radioCRSumGP.Checked;
                bool useSalesGPO = radioCRSumGPO.Checked;
                double hurdle = -1.0;
                bool ready2Go = true;
                if (rt == ecmContext.RuleType.ContextEligibility)
                {
                    clauseID = ((ecmReference)comboCRSQLQuery.SelectedItem).ID;
                }
                if (checkCRNeverExpires.CheckState == CheckState.Unchecked)
                {
                    // The end is packed like the start, so the comparison is chronological. For
                    // example, a start of 202406 and an end of 202403 blocks the add.
                    cut_offPeriod = (int)nudCRYearTo.Value * 100 + ((ecmReference)comboCRPeriodTo.SelectedItem).ID;
                    if (cut_offPeriod < inceptionPeriod)
                    {
                        MessageBox.Show("Effective to period is earlier than effective from period!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        ready2Go = false;
                    }
                }
                if(useExternalActivity)
                {
                    activityID = ((ecmReference)comboCRExternalActivity.SelectedItem).ID;
                }
                if(rt == ecmContext.RuleType.Hurdle)
                {
                    hurdle = dgCalcCRHurdle.NumericValue;
                    // Creation needs a hurdle above zero. RulesVisibilityControl accepts zero, so
                    // this is the check that turns a zero hurdle away.
                    if (hurdle <= 0)
                    {
                        MessageBox.Show("Cannot add: invalid hurdle amount!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        ready2Go = false;
                    }
                }
                //
                if (ready2Go)
                {
                    try
                    {
                        // On success, RefreshCommissionRules reloads the list and clears the
                        // editor. On failure, the inputs stay as entered and the error message is
                        // shown.
                        ecmContext.AddCommissionRule(rt, name, clauseID, activityID, useSalesValue, useSalesGP, useSalesGPO, periodType
                            , categoryID, inceptionPeriod, cut_offPeriod, hurdle);
                        RefreshCommissionRules();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Rule not added: " + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }                    
                }
            }
            else
            {
                RulesVisibilityControl(sender, e);                    
            }
        }
        #endregion

        #endregion
    }
}
