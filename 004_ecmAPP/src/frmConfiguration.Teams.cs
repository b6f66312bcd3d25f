/*
 * Drives two parts of the configuration form: split rates for sales teams (the ST controls), and
 * management teams with their members and per-member detail records (the MT controls). Both run as
 * small state machines on the shared _teamEditMode field. The add and delete buttons change
 * caption and meaning as the mode moves from Normal into AddMembers, or through DefineLeader and
 * DefineMembers for a new split, and successful commits set the mode back to Normal and reload the
 * lists. The shared _inSetupMode flag is raised while a handler fills editors from a selected row,
 * so that change handlers skip those programmatic edits. Reads and writes go through ecmContext,
 * list rows carry IDs and values in their Tag fields, and periods are encoded as year * 100 +
 * period number.
 */
using System;
using System.Drawing;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace ecmAPP
{
    public partial class frmConfiguration : Form
    {
        #region Sales Team Management Button Monitoring

        /// <summary>
        /// One button steps through the split modes. In Normal it opens AddMembers for the selected
        /// team. In DefineLeader it takes the chosen leader and moves to DefineMembers. In
        /// AddMembers or DefineMembers it commits the selected members. Each branch sets the
        /// caption for whatever the next click will do.
        /// </summary>
        private void btnSTAddMember_Click(object sender, EventArgs e)
        {
            if (_teamEditMode == TeamEditMode.Normal)
            {
                // Init shows the period dialog and fills _newMemberPeriod by reference; that
                // period becomes the effective period of every split added by the later commit
                // click. If the dialog returns false, the mode stays Normal and nothing changes.
                if (ecmAPP.frmSelectPeriod.Init("New split members will be effective from...", ref _newMemberPeriod, this.Icon))
                {
                    // Needs a selected team. The team list is disabled below, so the AddMembers
                    // commit branch reads this same selection again.
                    int teamID = (int)listSTTeams.SelectedItems[0].Tag;

                    _teamEditMode = TeamEditMode.AddMembers;

                    btnSTDeleteTeam.Enabled = false;
                    btnSTAddTeam.Enabled = false;

                    listSTMembers.Columns[0].Text = "Select New Split Members";
                    // Setting the width to -2 after changing the header text resizes the column to
                    // fit the new header.
                    listSTMembers.Columns[0].Width = -2;
                    try
                    {
                        // A failure to load the candidates is only reported; the controls below
                        // still switch into AddMembers.
                        ecmContext.PopulateNewSplitMembersList(listSTMembers, teamID);
                    }
                    catch (Exception eeeh)
                    {
                        MessageBox.Show(eeeh.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    // Multi-select lets one commit add several members, because the commit
                    // branches loop over SelectedItems.
                    listSTMembers.MultiSelect = true;

                    listSTTeams.Enabled = false;

                    listSTMembers.Visible = true;
                    // In this mode the delete button serves as Cancel. The add button starts
                    // disabled, and its caption names the commit step.
                    btnSTDeleteMember.Text = "Cancel";
                    btnSTDeleteMember.Visible = true;
                    btnSTDeleteMember.Enabled = true;

                    btnSTAddMember.Text = "Add Member(s)";
                    btnSTAddMember.Visible = true;
                    btnSTAddMember.Enabled = false;
                }
            }
            else
            if (_teamEditMode == TeamEditMode.DefineLeader)
            {
                // The first selected member row becomes the leader of the new split. Its ID stays
                // in _newTeamLeader for the commit, and it is also used to load the candidate
                // members for that leader.
                _newTeamLeader = (int)listSTMembers.SelectedItems[0].Tag;
                _teamEditMode = TeamEditMode.DefineMembers;

                listSTMembers.Columns[0].Text = "Select New Split Members";
                listSTMembers.Columns[0].Width = -2;
                try
                {
                    ecmContext.PopulateNewSplitMembersList(listSTMembers, _newTeamLeader);
                }
                catch (Exception eeeh)
                {
                    MessageBox.Show(eeeh.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                listSTMembers.MultiSelect = true;

                btnSTAddMember.Text = "Create Split...";
                btnSTAddMember.Enabled = false;
            }
            else
            if (_teamEditMode == TeamEditMode.DefineMembers)
            {
                // Commits a new split: each selected member gets a split under _newTeamLeader at
                // _newMemberPeriod. The leader ID is copied first because _newTeamLeader is reset
                // to -1 after the loop, and the copy is what RefreshSalesTeams receives.
                bool completedActions = true;
                int newLeaderID = _newTeamLeader;
                this.Cursor = Cursors.WaitCursor;
                try
                {
                    foreach (ListViewItem itemCurrent in listSTMembers.SelectedItems)
                    {
                        int teamMemberID = (int)itemCurrent.Tag;
                        try
                        {
                            ecmContext.AddSplitForMember(_newTeamLeader, teamMemberID, _newMemberPeriod);
                        }
                        catch (Exception argh)
                        {
                            MessageBox.Show("Failed to create split and member: " + argh.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            completedActions = false;
                            // The first failure ends the loop. Splits already added for earlier
                            // members are kept, and the success block below is skipped.
                            break;
                        }
                    }
                    _newTeamLeader = -1;
                }
                finally
                {
                    // Restores the cursor even if something outside the inner catch throws, such
                    // as the int cast of a row Tag.
                    this.Cursor = Cursors.Default;
                }
                // Only when every selected member succeeded does the list leave multi-select, the
                // mode return to Normal and the teams reload.
                if (completedActions)
                {
                    MessageBox.Show("New split and members added; edit to define actual splits.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    listSTMembers.MultiSelect = false;
                    listSTMembers.SelectedItems.Clear();
                    _teamEditMode = TeamEditMode.Normal;

                    RefreshSalesTeams(newLeaderID);
                }
            }
            else
            if (_teamEditMode == TeamEditMode.AddMembers)
            {
                // The team list has been disabled since AddMembers began, so this is the same team
                // the period was chosen for.
                int teamID = (int)listSTTeams.SelectedItems[0].Tag;
                bool membersAdded = true;
                this.Cursor = Cursors.WaitCursor;
                try
                {
                    foreach (ListViewItem itemCurrent in listSTMembers.SelectedItems)
                    {
                        int teamMemberID = (int)itemCurrent.Tag;
                        try
                        {
                            // The team ID takes the place that the leader ID has in the
                            // DefineMembers branch, and every split gets the period chosen when
                            // the mode began.
                            ecmContext.AddSplitForMember(teamID, teamMemberID, _newMemberPeriod);
                        }
                        catch (Exception argh)
                        {
                            MessageBox.Show("Failed to add new split member: " + argh.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            membersAdded = false;
                            break;
                        }
                    }
                }
                finally
                {
                    this.Cursor = Cursors.Default;
                }
                // The return to Normal and the refresh happen whether or not the loop broke on a
                // failure; the message only when it did not. Members added before a failure stay.
                if (membersAdded)
                    MessageBox.Show("New split members added; edit to define actual splits.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                listSTMembers.MultiSelect = false;
                listSTMembers.SelectedItems.Clear();
                _teamEditMode = TeamEditMode.Normal;

                RefreshSalesTeams(teamID);
            }
            else
            {
                // Any other mode value only gets this message; no state changes.
                MessageBox.Show("Internal: unknown mode for add member button!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #region DETAILS - Member Splits

        /// <summary>
        /// Loads the selected split-rate row into the editors. The row text holds the effective
        /// period as year digits followed by period digits. For "202403" the year is 2024 and the
        /// index is 3 - 1 = 2, the zero-based position in the period drop-down. SubItems[1].Tag
        /// holds the category ID and SubItems[2].Tag the rate as a double.
        /// </summary>
        private void listSTDetails_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listSTDetails.SelectedItems.Count > 0)
            {
                ListViewItem itemSelected = listSTDetails.SelectedItems[0];
                double selectedYear = Double.Parse(itemSelected.Text.Substring(0, 4));
                int selectedPeriod = Int32.Parse(itemSelected.Text.Substring(4)) - 1;

                // nudSTYear_ValueChanged and stDetailsChanged return early while _inSetupMode is
                // set. Filling the editors below therefore does not refill the period list or
                // recompute the buttons through them.
                _inSetupMode = true;
                Program.SelectDropDownItem((int)itemSelected.SubItems[1].Tag, comboSTCategory);
                comboSTCategory.Enabled = true;

                dgCalcSTSplitRate.NumericValue = (double)itemSelected.SubItems[2].Tag;

                nudSTYear.Value = (decimal)selectedYear;
                // The period list is refilled for the row's year before its index is set, because
                // its entries come from PopulatePeriodDropDown for that year.
                ecmContext.PopulatePeriodDropDown(comboSTPeriod, (int)selectedYear);
                comboSTPeriod.SelectedIndex = selectedPeriod;

                _inSetupMode = false;

                // A freshly loaded row has no edits yet, so only delete is offered. Later edits go
                // through stDetailsChanged and SplitDetailsChanged.
                btnSTDeleteDetails.Enabled = true;
                btnSTUpdateDetails.Enabled = false;
                btnSTAddDetails.Enabled = false;
            }
            else
            {
                // With no row selected, the editors reset to the current period and year, and all
                // three detail buttons end up disabled.
                comboSTCategory.SelectedIndex = -1; // Nothing selected
                comboSTCategory.Enabled = true;
                dgCalcSTSplitRate.NumericValue = 0;
                comboSTPeriod.SelectedIndex = _currentPeriodIndex;
                nudSTYear.Value = _currentYear;

                btnSTDeleteDetails.Enabled = false;
                btnSTAddDetails.Enabled = false;
                btnSTUpdateDetails.Enabled = false;
            }
        }

        /// <summary>
        /// Refills the periods for the new year but keeps the same position, so index 2 stays index
        /// 2. SplitDetailsChanged(false) then treats the entry as a new record, since the year is
        /// part of the effective period.
        /// </summary>
        private void nudSTYear_ValueChanged(object sender, EventArgs e)
        {
            if (!_inSetupMode)
            {
                int thePeriod = comboSTPeriod.SelectedIndex;
                ecmContext.PopulatePeriodDropDown(comboSTPeriod, (int)nudSTYear.Value);
                comboSTPeriod.SelectedIndex = thePeriod;
                SplitDetailsChanged(false);
            }
        }

        /// <summary>
        /// Shared change handler for the split editors, ignored during setup and outside Normal
        /// mode. A rate edit on a selected row counts as changing that row, which is the update
        /// path. A change from any ComboBox always counts as a new entry. This matters because
        /// UpdateSplitRecord and DeleteSplitRecord identify a record by category and effective
        /// period. The test compares the exact runtime type name, so a ComboBox subclass would not
        /// match.
        /// </summary>
        private void stDetailsChanged(object sender, EventArgs e)
        {
            if (!_inSetupMode &&
                _teamEditMode == TeamEditMode.Normal)
            {
                bool changingSelectedData = (listSTDetails.SelectedItems.Count > 0);
                if (sender.GetType().Name == "ComboBox") changingSelectedData = false;
                SplitDetailsChanged(changingSelectedData);
            }
        }

        /// <summary>
        /// When existingData is true, delete is on, update is on if the rate is at least zero, and
        /// add is off. When it is false, delete and update are off, and add is on only if a
        /// category is chosen and the rate is &gt;= 0. Example: a selected row whose rate is edited
        /// to 0.5 gets delete and update; the same edit with no row selected gets add, provided a
        /// category is set.
        /// </summary>
        void SplitDetailsChanged(bool existingData)
        {
            btnSTDeleteDetails.Enabled = existingData;
            btnSTAddDetails.Enabled = (!existingData &&
                comboSTCategory.SelectedIndex >= 0 &&
                dgCalcSTSplitRate.NumericValue >= 0);
            btnSTUpdateDetails.Enabled = (existingData &&
                dgCalcSTSplitRate.NumericValue >= 0);
        }

        private void btnSTDeleteDetails_Click(object sender, EventArgs e)
        {
            // The last remaining split row cannot be deleted here; the check runs before any
            // selection check.
            if (listSTDetails.Items.Count <= 1)
            {
                MessageBox.Show("Cannot delete the last entry!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (listSTDetails.SelectedItems.Count == 1)
            {
                ListViewItem itemSelected = listSTDetails.SelectedItems[0];
                int teamID = (int)listSTTeams.SelectedItems[0].Tag;
                int memberID = (int)listSTMembers.SelectedItems[0].Tag;
                int categoryID = (int)itemSelected.SubItems[1].Tag;
                // The full row text is the stored effective period: "202403" becomes 202403, the
                // same year * 100 + period form that the add and update handlers build.
                int effectivePeriod = Int32.Parse(itemSelected.Text);

                try
                {
                    ecmContext.DeleteSplitRecord(teamID, memberID, categoryID, effectivePeriod);

                    // The selection is cleared before the list reloads, and then the editors
                    // return to their defaults. If DeleteSplitRecord throws, none of this runs.
                    listSTDetails.SelectedItems.Clear();
                    ecmContext.PopulateSplitMemberRates(listSTDetails, teamID, memberID);

                    dgCalcSTSplitRate.NumericValue = 0;
                    comboSTPeriod.SelectedIndex = _currentPeriodIndex;
                    nudSTYear.Value = _currentYear;
                }
                catch (Exception eeeh)
                {
                    MessageBox.Show("Failed to delete entry: " + eeeh.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void btnSTAddDetails_Click(object sender, EventArgs e)
        {
            if (comboSTPeriod.SelectedIndex < 0)
            {
                MessageBox.Show("No period selected!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            int teamID = (int)listSTTeams.SelectedItems[0].Tag;
            int memberID = (int)listSTMembers.SelectedItems[0].Tag;
            // This is the ID of the chosen period entry, not its index. Year 2024 with period ID 3
            // gives 202403. The row handler maps "03" back to index 2, so the two agree as long as
            // period IDs count from 1 in drop-down order.
            int period = ((ecmReference)comboSTPeriod.SelectedItem).ID;
            int effectivePeriod = ((int)nudSTYear.Value * 100) + period;
            double newValue = 0.0;
            // With no category selected, IsValidRateValue is never called and the click does
            // nothing. Otherwise the rate must pass that check, which supplies newValue through
            // its ref parameter.
            if (comboSTCategory.SelectedIndex >= 0 &&
                IsValidRateValue(dgCalcSTSplitRate, "Split Rate", ref newValue, false))
            {
                try
                {
                    ecmContext.AddTeamSplitRecord(teamID, memberID,
                    ((ecmReference)comboSTCategory.SelectedItem).ID,
                    effectivePeriod, newValue);
                }
                catch (Exception eeeh)
                {
                    // A failed insert is reported, but the list still reloads and the editors
                    // reset, so the stored rates are shown either way.
                    MessageBox.Show(eeeh.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                ecmContext.PopulateSplitMemberRates(listSTDetails, teamID, memberID);

                dgCalcSTSplitRate.NumericValue = 0;
                comboSTPeriod.SelectedIndex = _currentPeriodIndex;
                nudSTYear.Value = _currentYear;
            }
        }

        private void btnSTUpdateDetails_Click(object sender, EventArgs e)
        {
            if (comboSTPeriod.SelectedIndex < 0)
            {
                MessageBox.Show("No period selected!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (comboSTCategory.SelectedIndex < 0)
            {
                MessageBox.Show("You must select an entry from the category drop-down!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // The row's position is saved so that the same row can be reselected after the list
            // reloads.
            ListViewItem itemSelected = listSTDetails.SelectedItems[0];
            int currListViewIndex = listSTDetails.SelectedIndices[0];

            // Only the rate is compared with the new value. Category and period come from the
            // drop-downs and the year. A ComboBox change through stDetailsChanged, or a year
            // change through nudSTYear_ValueChanged, disables update, so while update is enabled
            // those still match the selected row.
            double oldRate = (double)itemSelected.SubItems[2].Tag;
            int teamID = (int)listSTTeams.SelectedItems[0].Tag;
            int memberID = (int)listSTMembers.SelectedItems[0].Tag;
            int selectedPeriod = ((ecmReference)comboSTPeriod.SelectedItem).ID;
            int effectivePeriod = ((int)nudSTYear.Value * 100) + selectedPeriod;
            double newRate = 0.0;

            bool continueUpdate = IsValidRateValue(dgCalcSTSplitRate, "Split Rate", ref newRate, false);

            if (continueUpdate &&
                oldRate == newRate)
            {
                // An unchanged rate stops the update with a message and no write.
                MessageBox.Show("Cannot update: no changes in split rates!");
                continueUpdate = false;
            }
            if (continueUpdate)
            {
                try
                {
                    ecmContext.UpdateSplitRecord(teamID, memberID,
                        ((ecmReference)comboSTCategory.SelectedItem).ID, effectivePeriod, newRate);
                }
                catch (Exception eeeh)
                {
                    // On failure the handler returns before the reload, so the row stays selected
                    // and the edited values stay in place.
                    MessageBox.Show("Failed to update entry: " + eeeh.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                listSTDetails.SelectedItems.Clear();
                ecmContext.PopulateSplitMemberRates(listSTDetails, teamID, memberID);

                dgCalcSTSplitRate.NumericValue = 0;
                comboSTPeriod.SelectedIndex = _currentPeriodIndex;
                nudSTYear.Value = _currentYear;

                // Reselecting by the saved index relies on the reloaded list holding the updated
                // row at the same position.
                listSTDetails.Items[currListViewIndex].EnsureVisible();
                listSTDetails.Items[currListViewIndex].Selected = true;
            }
        }

        #endregion


        #endregion


        #region Define and Edit Management Teams and their Members/Details

        /// <summary>
        /// Runs on every entry to the tab. The tab's Tag serves as a done flag, so the manager
        /// list, category drop-down and team list load only on the first entry. Tag is set after
        /// those loads, so if one of them throws, Tag stays null and the next entry tries again.
        /// </summary>
        private void ManagementTeams_Enter(object sender, EventArgs e)
        {
            TabPage tab = tabConfigurationBasic.TabPages["ManagementTeams"];
            if (tab.Tag == null)
            {
                ecmContext.PopulateSalesReps(listMTManager);
                ecmContext.PopulateCommissionCategoriesDropDown(comboMTDetailCategory, -1);

                listMTTeams.Columns[4].Width = -2;  // Auto size to contents
                listMTMembers.Columns[0].Width = -2;  // Auto size to contents

                RefreshMTTeams();

                groupMTTeamDetails.Visible = false;

                tab.Tag = true;


                // Only the first entry resets _teamEditMode; later entries keep whatever mode the
                // field holds.
                _teamEditMode = TeamEditMode.Normal;
            }
        }

        /// <summary>
        /// Reloads the teams and switches to the details view. The Enabled values set here for the
        /// add and delete buttons are then replaced by ControlMTTeamVisibility, which bases them on
        /// the current selection.
        /// </summary>
        void RefreshMTTeams()
        {
            ecmContext.PopulateSalesTeamList(listMTTeams);
            listMTTeams.Enabled = true;

            _editingSalesTeamDetails = true;
            btnMTDeleteTeam.Visible = true;
            btnMTDeleteTeam.Enabled = false;

            btnMTAddTeam.Visible = true;
            btnMTAddTeam.Enabled = true;

            ControlMTTeamVisibility();
        }

        private void btnMTEditDetails_Click(object sender, EventArgs e)
        {
            _editingSalesTeamDetails = true;
            ControlMTTeamVisibility();
        }

        private void btnMTEditMembers_Click(object sender, EventArgs e)
        {
            _editingSalesTeamDetails = false;
            ControlMTTeamVisibility();
        }

        /// <summary>
        /// Recomputes the management-team controls from the selected team and
        /// _editingSalesTeamDetails. The manager ID comes from SubItems[1].Tag, and is 0 when no
        /// team is selected. A team whose manager ID is 0 or less is forced into the details view,
        /// and Edit Members stays disabled for it, so a manager must be set before members can be
        /// edited. Example: a selected team with manager 0 shows the details group and hides the
        /// member list.
        /// </summary>
        void ControlMTTeamVisibility()
        {
            bool itemsAreSelected = listMTTeams.SelectedItems.Count > 0;
            int managerID = itemsAreSelected ? (int)listMTTeams.SelectedItems[0].SubItems[1].Tag : 0;
            bool memberIsSelected = listMTMembers.SelectedItems.Count > 0;


            if (itemsAreSelected &&
                managerID <= 0)
            {
                _editingSalesTeamDetails = true;
            }

            // Add team is offered only when no team is selected. Edit details is enabled only in
            // the members view, and edit members only in the details view of a team with a
            // manager.
            btnMTDeleteTeam.Enabled = itemsAreSelected;
            btnMTAddTeam.Enabled = !itemsAreSelected;
            btnMTEditDetails.Enabled = itemsAreSelected && !_editingSalesTeamDetails;
            btnMTEditMembers.Enabled = itemsAreSelected && _editingSalesTeamDetails &&
                0 < managerID;


            groupMTTeamDetails.Visible = (itemsAreSelected && _editingSalesTeamDetails);
            // Update starts disabled on every recompute; ChangedMTTeamDetails enables it once a
            // manager is selected.
            btnMTUpdateTeamDetails.Enabled = false;


            listMTMembers.Visible = (itemsAreSelected && !_editingSalesTeamDetails);
            btnMTDeleteMember.Visible = !_editingSalesTeamDetails;
            btnMTAddMember.Visible = (itemsAreSelected && !_editingSalesTeamDetails);
            // In AddMembers the delete button acts as Cancel, so it stays enabled even with
            // nothing selected.
            btnMTDeleteMember.Enabled = (memberIsSelected || _teamEditMode == TeamEditMode.AddMembers);
            btnMTAddMember.Enabled = (!memberIsSelected);


            // The member-detail controls are hidden here and are shown only by
            // ControlMTMemberVisibility.
            listMTMemberDetails.Visible = false;
            groupMTMemberDetails.Visible = false;
            if (0 < managerID)
            {
                listMTMembers.Columns[0].Text = "Team Member";
                listMTMembers.Columns[0].Width = -2;
                btnMTDeleteMember.Text = "Delete";
                btnMTAddMember.Text = "Add...";
            }
        }

        /// <summary>
        /// Copies the selected team's tags into the settings controls. SubItems[1] holds the
        /// manager ID, [3] the commission mode as an int cast to ecmContext.CommissionMode, and [4]
        /// true for dollar rewards. With no team selected, only the visibility recompute runs.
        /// </summary>
        private void listMTTeams_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listMTTeams.SelectedItems.Count > 0)
            {
                int teamID = (int)listMTTeams.SelectedItems[0].Tag;
                int refManagerID = (int)listMTTeams.SelectedItems[0].SubItems[1].Tag;
                int refID = (int)listMTTeams.SelectedItems[0].SubItems[2].Tag;
                ecmContext.CommissionMode commMode = (ecmContext.CommissionMode)((int)listMTTeams.SelectedItems[0].SubItems[3].Tag);
                bool dollarMode = (bool)listMTTeams.SelectedItems[0].SubItems[4].Tag;

                // Settings are loaded for every team, members only for a team with a manager. Any
                // other team is shown in the details view.
                _inSetupMode = true;
                if (refManagerID > 0)
                {
                    // The manager is matched in listMTManager by its displayed text, not by ID.
                    Program.SelectListEntry(listMTTeams.SelectedItems[0].SubItems[1].Text, listMTManager);
                }
                else
                {
                    listMTManager.SelectedIndices.Clear();
                }
                // Each radio is set by comparing with the mode. Exactly one of the three is
                // checked for Revenue, GP or GPO, and none for any other value.
                radioMTRefRevenue.Checked = (commMode == ecmContext.CommissionMode.Revenue);
                radioMTRefGP.Checked = (commMode == ecmContext.CommissionMode.GP);
                radioMTRefGPO.Checked = (commMode == ecmContext.CommissionMode.GPO);
                radioMTRewDollars.Checked = dollarMode;
                radioMTRewPercentage.Checked = !dollarMode;

                if (0 < refManagerID)
                {
                    RefreshMTMembers(teamID);

                    _editingSalesTeamDetails = false;
                }
                else
                {
                    _editingSalesTeamDetails = true;
                }
                _inSetupMode = false;
            }
            ControlMTTeamVisibility();
        }

        /// <summary>
        /// Acts only in Normal mode. The team list reloads whether the answer was yes or no, and
        /// also after a failed delete.
        /// </summary>
        private void btnMTDeleteTeam_Click(object sender, EventArgs e)
        {
            if (_teamEditMode == TeamEditMode.Normal)
            {
                if (MessageBox.Show("Deleting a Sales Team will also affect other facilities, such as DQM." +
                      Environment.NewLine + Environment.NewLine +
                      "Are you certain you wish to remove the selected team and all members?",
                      Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    int teamID = (int)listMTTeams.SelectedItems[0].Tag;
                    try
                    {
                        ecmContext.DeleteSalesTeam(teamID);
                    }
                    catch (Exception argh)
                    {
                        MessageBox.Show("Failed to remove team: " + argh.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                RefreshMTTeams();
            }
        }

        private void btnMTAddTeam_Click(object sender, EventArgs e)
        {
            // Init shows the team-definition dialog, and the list reloads only when it returns
            // true.
            if (ecmAPP.frmTeamDefinition.Init(this.Icon))
            {
                RefreshMTTeams();
            }
        }

        /// <summary>
        /// Shared change handler for the team settings. Update is allowed only while a manager is
        /// selected, because the update handler reads listMTManager.SelectedItems[0].
        /// </summary>
        private void ChangedMTTeamDetails(object sender, EventArgs e)
        {
            btnMTUpdateTeamDetails.Enabled = (listMTManager.SelectedItems.Count > 0);
        }

        /// <summary>
        /// The commission mode defaults to Revenue and is overridden by GP and then by GPO, so GPO
        /// wins if both are checked. The enum is passed to UpdateSalesTeamDetails as its int value,
        /// and the list reloads only when the update succeeds.
        /// </summary>
        private void btnMTUpdateTeamDetails_Click(object sender, EventArgs e)
        {
            int teamID = (int)listMTTeams.SelectedItems[0].Tag;
            int managerID = (int)listMTManager.SelectedItems[0].Tag;
            ecmContext.CommissionMode commMode = ecmContext.CommissionMode.Revenue;
            bool dollarMode = radioMTRewDollars.Checked;
            if (radioMTRefGP.Checked) commMode = ecmContext.CommissionMode.GP;
            if (radioMTRefGPO.Checked) commMode = ecmContext.CommissionMode.GPO;

            try
            {
                ecmContext.UpdateSalesTeamDetails(teamID, managerID, (int)commMode, dollarMode);
                RefreshMTTeams();
            }
            catch (Exception eeeh)
            {
                MessageBox.Show(eeeh.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #region Member management

        /// <summary>
        /// A team ID of zero or less clears the member list instead of loading it. In both cases
        /// the member buttons are recomputed.
        /// </summary>
        void RefreshMTMembers(int teamID)
        {
            if (teamID > 0)
            {
                ecmContext.PopulateSalesTeamMembersList(listMTMembers, teamID);
                listMTMembers.Columns[0].Text = "Team Members";
                listMTMembers.Columns[0].Width = -2;
                btnMTDeleteMember.Text = "Delete";
                btnMTAddMember.Text = "Add";
            }
            else
            {
                listMTMembers.Items.Clear();
            }
            ControlMTMemberVisibility();
        }

        void ControlMTMemberVisibility()
        {
            // Add is enabled in Normal mode only when no member is selected.
            bool noMemberSelected = (listMTMembers.SelectedItems.Count == 0);
            bool itemsAreSelected = listMTMembers.SelectedItems.Count > 0;
            bool singleMemberSelected = (listMTMembers.SelectedItems.Count == 1);

            // Member details show only in the members view, in Normal mode, with exactly one
            // member selected; selecting two members hides them.
            bool showItems = !_editingSalesTeamDetails && singleMemberSelected &&
                _teamEditMode == TeamEditMode.Normal;
            listMTMemberDetails.Visible = showItems;
            groupMTMemberDetails.Visible = showItems;

            btnMTDeleteMember.Visible = !_editingSalesTeamDetails;
            // Delete is enabled for any selection, and always in AddMembers, where it is Cancel.
            btnMTDeleteMember.Enabled = (_teamEditMode == TeamEditMode.AddMembers || itemsAreSelected);

            btnMTAddMember.Visible = !_editingSalesTeamDetails;
            // In AddMembers, add needs at least one selected candidate, since that click commits
            // the selection.
            btnMTAddMember.Enabled = (_teamEditMode == TeamEditMode.AddMembers && itemsAreSelected) ||
                ((_teamEditMode == TeamEditMode.Normal) && noMemberSelected);
        }

        /// <summary>
        /// In Normal mode this loads the first selected member's detail rows. RefreshMTDetails ends
        /// in ControlMTDetailsVisibility, which calls ControlMTMemberVisibility when _inSetupMode
        /// is clear. In AddMembers only the commit button is updated. An empty selection recomputes
        /// all member controls.
        /// </summary>
        private void listMTMembers_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listMTMembers.SelectedItems.Count > 0)
            {
                if (_teamEditMode == TeamEditMode.Normal)
                {
                    int teamID = (int)listMTTeams.SelectedItems[0].Tag;
                    int memberID = (int)listMTMembers.SelectedItems[0].Tag;

                    btnMTDeleteMember.Enabled = true;
                    RefreshMTDetails(teamID, memberID);
                }
                else
                {
                    btnMTAddMember.Enabled = (listMTMembers.SelectedItems.Count > 0 && _teamEditMode == TeamEditMode.AddMembers);
                }
            }
            else
            {
                ControlMTMemberVisibility();
            }
        }

        private void btnMTDeleteMember_Click(object sender, EventArgs e)
        {
            int teamID = (int)listMTTeams.SelectedItems[0].Tag;
            if (_teamEditMode == TeamEditMode.Normal)
            {
                if (MessageBox.Show(
                  "Deleting a Sales Team member will also affect other facilities, such as DQM." +
                  Environment.NewLine + Environment.NewLine +
                  "Are you certain you wish to remove the selected team members?",
                  Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    this.Cursor = Cursors.WaitCursor;
                    try
                    {
                        // Members are deleted in turn. The first failure is shown and ends the
                        // loop, and earlier deletions are kept.
                        foreach (ListViewItem itemCurrent in listMTMembers.SelectedItems)
                        {
                            int memberID = (int)itemCurrent.Tag;
                            try
                            {
                                ecmContext.DeleteSalesTeamMember(teamID, memberID);
                            }
                            catch (Exception argh)
                            {
                                MessageBox.Show(argh.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                break;
                            }
                        }
                    }
                    finally
                    {
                        this.Cursor = Cursors.Default;
                    }
                    // This also runs after a partial failure: the mode returns to Normal and
                    // RefreshMTMembers reloads the actual members and recomputes the buttons.
                    _teamEditMode = TeamEditMode.Normal;
                    RefreshMTMembers(teamID);
                }
            }
            else
            {
                // Cancel: the candidate list is replaced by the team's actual members. The
                // captions are restored here as well, which covers a team ID of zero, where
                // RefreshMTMembers only clears the list.
                listMTMembers.SelectedItems.Clear();
                listMTMembers.Columns[0].Text = "Team Member";
                btnMTDeleteMember.Text = "Delete";
                btnMTAddMember.Text = "Add";
                _teamEditMode = TeamEditMode.Normal;

                RefreshMTMembers(teamID);
            }
        }

        /// <summary>
        /// The first click loads the candidates (third argument true) and enters AddMembers; the
        /// second click adds the selected candidates. The mode changes only after the candidates
        /// have loaded, and the catch restores Normal and the actual member list.
        /// </summary>
        private void btnMTAddMember_Click(object sender, EventArgs e)
        {
            if (_teamEditMode == TeamEditMode.Normal)
            {
                int teamID = (int)listMTTeams.SelectedItems[0].Tag;
                try
                {
                    ecmContext.PopulateSalesTeamMembersList(listMTMembers, teamID, true);
                    _teamEditMode = TeamEditMode.AddMembers;
                    listMTMembers.Columns[0].Text = "Select New Team Members";
                    listMTMembers.Columns[0].Width = -2;
                    btnMTDeleteMember.Text = "Cancel";
                    btnMTAddMember.Text = "Next...";
                    ControlMTMemberVisibility();
                }
                catch (Exception eeeh)
                {
                    MessageBox.Show(eeeh.Message, Application.ProductName,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    _teamEditMode = TeamEditMode.Normal;
                    RefreshMTMembers(teamID);
                }
            }
            else if (_teamEditMode == TeamEditMode.AddMembers)
            {
                int teamID = (int)listMTTeams.SelectedItems[0].Tag;

                bool result = true;
                this.Cursor = Cursors.WaitCursor;
                try
                {
                    // Each selected candidate is added in turn. The first failure ends the loop,
                    // and earlier additions remain. The success message appears only if all were
                    // added, but the mode always returns to Normal and the list always reloads.
                    foreach (ListViewItem itemCurrent in listMTMembers.SelectedItems)
                    {
                        int memberID = (int)itemCurrent.Tag;
                        try
                        {
                            ecmContext.AddSalesTeamMember(teamID, memberID);
                        }
                        catch (Exception argh)
                        {
                            MessageBox.Show("Failed to add new team member: " + argh.Message,
                                Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            result = false;
                            break;
                        }
                    }
                }
                finally
                {
                    this.Cursor = Cursors.Default;
                }
                if (result)
                {
                    MessageBox.Show("New Sales Team member(s) added; edit to define details.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                _teamEditMode = TeamEditMode.Normal;
                RefreshMTMembers(teamID);
            }
            else
            {
                MessageBox.Show("Internal: unknown mode for add member button!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion


        #region Member Details Management

        /// <summary>
        /// Detail rows are loaded by member ID alone. The editors then reset to no category, zero
        /// threshold and reward, and the current year and period, and the buttons are recomputed as
        /// for a row that has not been edited.
        /// </summary>
        void RefreshMTDetails(int teamID, int memberID)
        {
            ecmContext.PopulateSalesTeamMemberDetailsList(listMTMemberDetails, memberID);

            comboMTDetailCategory.SelectedIndex = -1;   // Nothing selected
            dgCalcMTDetailThreshold.NumericValue = 0;
            dgCalcMTDetailReward.NumericValue = 0;
            nudMTDetailYear.Value = _currentYear;
            comboMTDetailPeriod.SelectedIndex = _currentPeriodIndex;

            ControlMTDetailsVisibility(false);
        }

        /// <summary>
        /// Works like the split-rate rows. The text "202403" gives year 2024 and period index 2.
        /// SubItems[1].Tag holds the category ID, and [2] and [3] hold the threshold and reward as
        /// doubles.
        /// </summary>
        private void listMTDetails_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listMTMemberDetails.SelectedItems.Count > 0)
            {
                ListViewItem itemSelected = listMTMemberDetails.SelectedItems[0];
                double selectedYear = Double.Parse(itemSelected.Text.Substring(0, 4));
                int selectedPeriod = Int32.Parse(itemSelected.Text.Substring(4)) - 1;

                _inSetupMode = true;
                Program.SelectDropDownItem((int)itemSelected.SubItems[1].Tag, comboMTDetailCategory);
                dgCalcMTDetailThreshold.NumericValue = (double)itemSelected.SubItems[2].Tag;
                dgCalcMTDetailReward.NumericValue = (double)itemSelected.SubItems[3].Tag;

                nudMTDetailYear.Value = (decimal)selectedYear;
                ecmContext.PopulatePeriodDropDown(comboMTDetailPeriod, (int)selectedYear);
                comboMTDetailPeriod.SelectedIndex = selectedPeriod;

                btnMTDeleteDetail.Enabled = true;
                btnMTUpdateDetails.Enabled = false;
                btnMTAddDetails.Enabled = false;

                _inSetupMode = false;

                // This recompute replaces the button states set above. In Normal mode it enables
                // delete, and it also enables update when the loaded category and values pass its
                // checks.
                ControlMTDetailsVisibility(false);
            }
            else
            {
                // With no row selected, the editors reset and add is enabled directly.
                // ControlMTDetailsVisibility applies the category and value checks on the next
                // edit.
                comboMTDetailCategory.SelectedIndex = -1;   // Nothing selected
                dgCalcMTDetailThreshold.NumericValue = 0;
                dgCalcMTDetailReward.NumericValue = 0;
                comboMTDetailPeriod.SelectedIndex = _currentPeriodIndex;
                nudMTDetailYear.Value = _currentYear;

                btnMTDeleteDetail.Enabled = false;
                btnMTUpdateDetails.Enabled = false;
                btnMTAddDetails.Enabled = true;
            }
        }

        /// <summary>
        /// Unlike the split-rate year handler, this one resets the period to the current period
        /// index instead of keeping its position. It passes true, so the entry counts as a new
        /// record.
        /// </summary>
        private void nudMTYear_ValueChanged(object sender, EventArgs e)
        {
            if (!_inSetupMode)
            {
                ecmContext.PopulatePeriodDropDown(comboMTDetailPeriod, (int)nudMTDetailYear.Value);
                comboMTDetailPeriod.SelectedIndex = _currentPeriodIndex;
                ControlMTDetailsVisibility(true);
            }
        }

        /// <summary>
        /// Here true means the record key changed. A ComboBox change turns off delete and update
        /// and allows add, while changes in other editors keep a selected row on the update path.
        /// The flag has the opposite sense from the one stDetailsChanged passes.
        /// </summary>
        private void DataMTChanged(object sender, EventArgs e)
        {
            if (!_inSetupMode &&
                _teamEditMode == TeamEditMode.Normal)
            {
                bool changingSelectedData = (sender.GetType().Name == "ComboBox");
                ControlMTDetailsVisibility(changingSelectedData);
            }
        }

        /// <summary>
        /// memberSelection is true when a detail row is selected and its key is unchanged. Example:
        /// with a row selected and the threshold edited to 100, delete and update are enabled if a
        /// category is chosen and both values are &gt;= 0. After a category change, only add can be
        /// enabled. The method finishes by recomputing the member buttons.
        /// </summary>
        void ControlMTDetailsVisibility(bool changingSelectedData)
        {
            if (!_inSetupMode &&
                _teamEditMode == TeamEditMode.Normal)
            {
                bool memberSelection = listMTMemberDetails.SelectedItems.Count > 0 && !changingSelectedData;
                btnMTDeleteDetail.Enabled = memberSelection;
                btnMTAddDetails.Enabled = !memberSelection && (comboMTDetailCategory.SelectedIndex >= 0 &&
                    dgCalcMTDetailThreshold.NumericValue >= 0 && dgCalcMTDetailReward.NumericValue >= 0);
                btnMTUpdateDetails.Enabled = memberSelection && (comboMTDetailCategory.SelectedIndex >= 0 &&
                    dgCalcMTDetailThreshold.NumericValue >= 0 && dgCalcMTDetailReward.NumericValue >= 0);
                ControlMTMemberVisibility();
            }
        }

        /// <summary>
        /// The record is identified by member, by the period in the row's Tag and by the category
        /// in SubItems[1].Tag; the team ID is only used for the refresh. After a failure the detail
        /// list is not reloaded.
        /// </summary>
        private void btnMTDeleteDetail_Click(object sender, EventArgs e)
        {
            ListViewItem itemSelected = listMTMemberDetails.SelectedItems[0];
            int teamID = (int)listMTTeams.SelectedItems[0].Tag;
            int memberID = (int)listMTMembers.SelectedItems[0].Tag;
            int period = (int)listMTMemberDetails.SelectedItems[0].Tag;
            int cateID = (int)listMTMemberDetails.SelectedItems[0].SubItems[1].Tag;
            try
            {
                ecmContext.DeleteSalesTeamMemberDetails(memberID, period, cateID);
                RefreshMTDetails(teamID, memberID);
            }
            catch (Exception argh)
            {
                MessageBox.Show(argh.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion


        #endregion
    }
}
