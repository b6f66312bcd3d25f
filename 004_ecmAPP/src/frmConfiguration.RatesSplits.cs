/*
 * Drives three configuration tabs: rate tables for each commission type and qualifier, rates for
 * each sales rep and category, and split teams with their members. Each tab works the same way: a
 * selection in one list fills the next through ecmContext calls, then shows the editor with Add,
 * Update and Delete disabled until the user picks a row or edits a value. The shared _inSetupMode
 * flag is raised while code itself sets controls, so the change handlers that check it do nothing
 * during that time. Rate keys are built as year * 100 + period ID, and list rows keep their IDs
 * and raw rate values in Tag properties. _teamEditMode switches the member list between choosing a
 * new team's leader and normal member editing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using System.Data.SqlClient;

namespace ecmAPP {
	public partial class frmConfiguration : Form {
		/// <summary>
		/// Reloads the rate list for the given type and qualifier and resets the editor. A
		/// qualifier row whose second column reads "1" also shows the supply-rate label and editor.
		/// A qualifier must be selected, because SubItems[1] of the selected qualifier row is read
		/// without a check.
		/// </summary>
		private void RefreshRTRateTableList(int typeID, int qualifierID) {
			bool qualifiesSupplyCommissions = listRTQualifier.SelectedItems[0].SubItems[1].Text == "1";

			ecmContext.PopulateRateTables(typeID, qualifierID, listRTRates);

			listRTRates.Visible = true;
			labelRTPeriod.Visible = true;
			labelRTRate.Visible = true;
			labelRTSupplyRate.Visible = qualifiesSupplyCommissions;
			nudRTYear.Visible = true;
			comboRTPeriod.Visible = true;
			dgCalcRTRate.Visible = true;
			dgCalcRTSupplyRate.Visible = qualifiesSupplyCommissions;
			btnRTDelete.Visible = true;
			btnRTAdd.Visible = true;
			btnRTUpdate.Visible = true;
	
			btnRTDelete.Enabled = false;
			btnRTAdd.Enabled = false;
			btnRTUpdate.Enabled = false;
			// The period is set before the year. If the year actually changes while _inSetupMode
			// is false, nudRTYear_ValueChanged runs, rebuilds the period list for that year and
			// calls rtDetailChanged, which can enable Add again.
			comboRTPeriod.SelectedIndex = _currentPeriodIndex;
			nudRTYear.Value = _currentYear;

		}


		#region Rate Table event handling
		/// <summary>
		/// The period list depends on the year, so it is rebuilt and the current period index is
		/// selected again. The year change is then handled like any other edit to the rate key.
		/// </summary>
		private void nudRTYear_ValueChanged(object sender, EventArgs e) {
			if (!_inSetupMode) {
				ecmContext.PopulatePeriodDropDown(comboRTPeriod, (int)nudRTYear.Value);	
				comboRTPeriod.SelectedIndex = _currentPeriodIndex;	// attempts to select matching month!
				rtDetailChanged(sender, e);
			}
		}

		/// <summary>
		/// Shared change handler for the rate-table editor. The sender's type name tells a
		/// rate-value edit (DGCalc) apart from a period or year change. A rate edit with a row
		/// selected (Delete enabled) enables Update only, and one with no row selected enables Add
		/// if the rate is at least 0. A period or year change makes a different key, so it is
		/// always treated as a new entry: for example, a rate of 0.05 then enables Add and disables
		/// Delete and Update.
		/// </summary>
		private void rtDetailChanged(object sender, EventArgs e) {
			if (!_inSetupMode) {
				if (sender.GetType().Name == "DGCalc") {
					btnRTAdd.Enabled = !btnRTDelete.Enabled && dgCalcRTRate.NumericValue >= 0.0;
					btnRTUpdate.Enabled = btnRTDelete.Enabled;
				}
				else {
					btnRTDelete.Enabled = false;
					btnRTAdd.Enabled = dgCalcRTRate.NumericValue >= 0.0;
					btnRTUpdate.Enabled = false;
				}
			}
		}

		/// <summary>
		/// The row text is the year followed by the period number, for example "201903", which
		/// gives year 2019 and index 2 in the zero-based period list. Rates come from the Tag
		/// values of columns 1 and 2, not from the displayed text.
		/// </summary>
		private void listRTRates_SelectedIndexChanged(object sender, EventArgs e) {
			if (listRTRates.SelectedItems.Count > 0) {
				ListViewItem item = listRTRates.SelectedItems[0];
				double year = double.Parse(item.Text.Substring(0,4));
				int period = int.Parse(item.Text.Substring(4)) - 1;
				double rate = (double)item.SubItems[1].Tag;
				bool qualifiesSupplyCommissions = listRTQualifier.SelectedItems[0].SubItems[1].Text == "1";

				// The flag stops the year and period handlers that check it from re-enabling Add
				// while the selected row is copied into the editor.
				_inSetupMode = true;
				btnRTDelete.Visible = true;
				btnRTDelete.Enabled = true;

				nudRTYear.Value = (decimal)year;
				ecmContext.PopulatePeriodDropDown(comboRTPeriod, (int)year);
				comboRTPeriod.SelectedIndex = period;	// attempts to select matching month!

				dgCalcRTRate.NumericValue = rate;
				dgCalcRTSupplyRate.NumericValue = (double)item.SubItems[2].Tag;

				btnRTAdd.Enabled = false;
				btnRTUpdate.Enabled = false;
				_inSetupMode = false;
			}
			else {
				// With no row selected, the editor goes back to the current period and zero rates,
				// ready for a new entry.
				btnRTDelete.Visible = true;
				btnRTDelete.Enabled = false;
				comboRTPeriod.SelectedIndex = _currentPeriodIndex;
				nudRTYear.Value = _currentYear;
				dgCalcRTRate.NumericValue = 0.0;
				dgCalcRTSupplyRate.NumericValue = 0.0;
			}
		}

		/// <summary>
		/// Refuses to delete the only remaining rate row. The display texts are used only in the
		/// confirmation message, and the IDs for the delete come from the Tags of the selected
		/// rows.
		/// </summary>
		private void btnRTDelete_Click(object sender, System.EventArgs e) {
			if (listRTRates.Items.Count == 1) {
				MessageBox.Show("Cannot delete the last rate record!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			string typeName = listRTCommissionType.SelectedItems[0].Text;
			string qualifier = listRTQualifier.SelectedItems[0].Text;
			string period = listRTRates.SelectedItems[0].Text;

			int typeID = (int)listRTCommissionType.SelectedItems[0].Tag;
			int qualifierID = (int)listRTQualifier.SelectedItems[0].Tag;
			int rateID = (int)listRTRates.SelectedItems[0].Tag;

			if (MessageBox.Show("Are you certain you wish to remove the " + typeName + "/" + qualifier + "/" + period + " rate entry?", Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
				try {
					ecmContext.DeleteRateTableRecord(typeID, qualifierID, rateID);
					// Reloading disables all three buttons again, so a second click cannot act on
					// the row that was just deleted.
					RefreshRTRateTableList(typeID, qualifierID);
				}
				catch (Exception ex) {
					MessageBox.Show("Failed to remove entry: " + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
        	}
		}

		/// <summary>
		/// The key is year * 100 + period ID, so 2019 with period ID 3 gives 201903. The record is
		/// added only if IsValidRateValue returns true for each rate that applies. The supply rate
		/// is passed as a string, and it stays null when the qualifier has no supply commissions.
		/// </summary>
		private void btnRTAdd_Click(object sender, System.EventArgs e) {
			if (comboRTPeriod.SelectedIndex < 0) {
				MessageBox.Show("No period selected!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
			}

            int year = (int)this.nudRTYear.Value;
            int month = ((ecmReference)comboRTPeriod.SelectedItem).ID;
            int rateID = year * 100 + month;
            double commissionRate = 0.0;
            int typeID = (int)listRTCommissionType.SelectedItems[0].Tag;
			int qualifierID = (int)listRTQualifier.SelectedItems[0].Tag;
			bool qualifiesSupplyCommissions = listRTQualifier.SelectedItems[0].SubItems[1].Text == "1";
			string supplyRate = null;

			bool ok = IsValidRateValue(dgCalcRTRate, "Commission rate", ref commissionRate, true);

			if (ok && qualifiesSupplyCommissions) {
				double value = 0.0;

				ok = IsValidRateValue(dgCalcRTSupplyRate, "Supply commission rate", ref value, true);

				if (ok)
					supplyRate = value.ToString();
			}

			if (ok) {
				try {
					ecmContext.AddRateTableRecord(typeID, qualifierID, rateID, commissionRate, supplyRate);
					RefreshRTRateTableList(typeID, qualifierID);

					dgCalcRTRate.NumericValue = 0.0;
					dgCalcRTSupplyRate.NumericValue = 0.0;

					// Leaves no row selected, so the editor stays in new-entry state after the
					// reload.
					listRTRates.SelectedItems.Clear();
				}
				catch (Exception ex) {
					MessageBox.Show("Not added: " + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}
	
		/// <summary>
		/// The selected row's position is kept so that the same position can be selected again
		/// after the list is reloaded. The new values are checked against the original Tag values
		/// before anything is written.
		/// </summary>
		private void btnRTUpdate_Click(object sender, System.EventArgs e) {
			if (comboRTPeriod.SelectedIndex < 0) {
				MessageBox.Show("No period selected!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
			}

			int itemIndex = listRTRates.SelectedIndices[0];
            int year = (int)this.nudRTYear.Value;
            int month = ((ecmReference)comboRTPeriod.SelectedItem).ID;
            int rateID = year * 100 + month;
            double rate = 0.0;
			double originalRate = (double)listRTRates.SelectedItems[0].SubItems[1].Tag;
			double originalSupplyRate = 0.0;
			double appliedSupplyRate = 0.0;
			string supplyRateStr = null;

            int typeID = (int)listRTCommissionType.SelectedItems[0].Tag;
			int qualifierID = (int)listRTQualifier.SelectedItems[0].Tag;
			bool qualifiesSupplyCommissions = listRTQualifier.SelectedItems[0].SubItems[1].Text == "1";

			bool ok = IsValidRateValue(dgCalcRTRate, "Commission rate", ref rate, true);

			if (ok && qualifiesSupplyCommissions) {
				// The original supply rate is read only for qualifiers that have supply
				// commissions. Otherwise both supply values stay 0.0 and play no part in the check
				// below.
				originalSupplyRate = (double)listRTRates.SelectedItems[0].SubItems[2].Tag;
				ok = IsValidRateValue(dgCalcRTSupplyRate, "Supply commission rate", ref appliedSupplyRate, true);
				if (ok)
					supplyRateStr = appliedSupplyRate.ToString();
			}

			// Nothing is written if no rate changed. For example, an original rate of 0.05 entered
			// again as 0.05, with no supply commissions, shows this warning and stops.
			if ((originalRate == rate) && (!qualifiesSupplyCommissions || (originalSupplyRate == appliedSupplyRate))) {
				MessageBox.Show("Not updated: nochange in rate(s).", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				ok = false;
			}

			if (ok) {
				ecmContext.UpdateRateTableRecord(typeID, qualifierID, rateID, rate, supplyRateStr);
				RefreshRTRateTableList(typeID, qualifierID);

				dgCalcRTRate.NumericValue = 0.0;
				dgCalcRTSupplyRate.NumericValue = 0.0;
				// Selecting the row again fires listRTRates_SelectedIndexChanged, which loads the
				// reloaded row's values back into the editor.
				listRTRates.Items[itemIndex].EnsureVisible();
				listRTRates.Items[itemIndex].Selected = true;
			}
		}
		#endregion

		#region Sales People tab (new sales rep rates) event handling
		/// <summary>
		/// tab.Tag marks the tab as set up, so the rep list is loaded and the downstream controls
		/// hidden only on the first entry.
		/// </summary>
		private void SalesPeople_Enter(object sender, EventArgs e) {
			TabPage tab = tabConfigurationBasic.TabPages["SalesPeople"];

			if (tab.Tag == null) {
				listSRReps.Items.Clear();
				// A width of -2 makes the ListView size the column to fit.
				listSRReps.Columns[0].Width = -2;
				ecmContext.PopulateSalesReps(listSRReps);

				listSRCategory.Visible = false;
				listSRRates.Visible = false;
				labelSRPeriod.Visible = false;
				labelSRRate.Visible = false;
				comboSRPeriod.Visible = false;
				nudSRYear.Visible = false;
				dgCalcSRRate.Visible = false;
				btnSRDelete.Visible = false;
				btnSRAdd.Visible = false;
				btnSRUpdate.Visible = false;

				tab.Tag = true;
			}
		}

		/// <summary>
		/// Choosing a rep loads its categories and hides the rate editor until a category is
		/// picked. The flag is cleared in finally, so a failed load does not leave the other
		/// handlers switched off.
		/// </summary>
		private void listSRReps_SelectedIndexChanged(object sender, System.EventArgs e) { 
			if (listSRReps.SelectedItems.Count > 0) {
				int repID = (int)listSRReps.SelectedItems[0].Tag;

				_inSetupMode = true;
				try {
					listSRCategory.Columns[0].Width = -2;
					ecmContext.PopulateSalesRepCategoryList(listSRCategory, repID);
				}
				catch (Exception ex) {
					MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				finally {
					_inSetupMode = false;
				}

				listSRCategory.Visible = true;

				listSRRates.Visible = false;
				labelSRPeriod.Visible = false;
				labelSRRate.Visible = false;
				comboSRPeriod.Visible = false;
				nudSRYear.Visible = false;
				dgCalcSRRate.Visible = false;
				btnSRDelete.Visible = false;
				btnSRAdd.Visible = false;
				btnSRUpdate.Visible = false;
			}
			else {
				listSRCategory.Visible = false;

				listSRRates.Visible = false;
				labelSRPeriod.Visible = false;
				labelSRRate.Visible = false;
				comboSRPeriod.Visible = false;
				nudSRYear.Visible = false;
				dgCalcSRRate.Visible = false;
				btnSRDelete.Visible = false;
				btnSRAdd.Visible = false;
				btnSRUpdate.Visible = false;
			}
		}
		
		/// <summary>
		/// Both the selected rep and the selected category are needed to load rates. Deselecting
		/// the category hides the whole rate editor.
		/// </summary>
		private void listSRCategory_SelectedIndexChanged(object sender, System.EventArgs e) {
			if (listSRCategory.SelectedItems.Count > 0) {
				// special case - column 2 width should be autofit...!
				int salesRepID = (int)listSRReps.SelectedItems[0].Tag;
				int categoryID = (int)listSRCategory.SelectedItems[0].Tag;

				listSRRates.Columns[2].Width = -2;
				RefreshSRRates(salesRepID, categoryID);
			}
			else {
				listSRRates.Visible = false;
				labelSRPeriod.Visible = false;
				labelSRRate.Visible = false;
				comboSRPeriod.Visible = false;
				nudSRYear.Visible = false;
				dgCalcSRRate.Visible = false;
				btnSRDelete.Visible = false;
				btnSRAdd.Visible = false;
				btnSRUpdate.Visible = false;
			}
		}

		/// <summary>
		/// Same reset pattern as RefreshSRRates' rate-table twin, but the rate value is also set to
		/// 0.0. Setting the year can run nudSRYear_ValueChanged if the value changes.
		/// </summary>
		private void RefreshSRRates(int salesRepID, int categoryID) {
			ecmContext.PopulateSalesRepRates(listSRRates, salesRepID, categoryID);

			listSRRates.Visible = true;
			labelSRPeriod.Visible = true;
			labelSRRate.Visible = true;
			comboSRPeriod.Visible = true;
			nudSRYear.Visible = true;
			dgCalcSRRate.Visible = true;
			btnSRDelete.Visible = true;
			btnSRAdd.Visible = true;
			btnSRUpdate.Visible = true;
	
			btnSRDelete.Enabled = false;
			btnSRAdd.Enabled = false;
			btnSRUpdate.Enabled = false;
			comboSRPeriod.SelectedIndex = _currentPeriodIndex;
			nudSRYear.Value = _currentYear;
			dgCalcSRRate.NumericValue = 0.0;
		}

		/// <summary>
		/// Ignored while _inSetupMode is set. srDetailChanged relies on this when it clears the
		/// selection, so the editor is not reset at that moment.
		/// </summary>
		private void listSRRates_SelectedIndexChanged(object sender, System.EventArgs e) {
			if (!_inSetupMode) {
				if (listSRRates.SelectedItems.Count > 0) {
					ListViewItem item = listSRRates.SelectedItems[0];
					double year = double.Parse(item.Text.Substring(0,4));
					int month = int.Parse(item.Text.Substring(4)) - 1;
					// Column 1's Tag holds the rate type. Only Base rows can be deleted, so
					// selecting a row of any other type leaves Delete disabled.
					ecmContext.SalesRateTypes rateType = (ecmContext.SalesRateTypes)(int)item.SubItems[1].Tag;
					// Here the rate is parsed from column 2's displayed text, while
					// btnSRUpdate_Click compares against column 2's Tag.
					double rate = double.Parse(item.SubItems[2].Text);
	
					_inSetupMode = true;
					btnSRDelete.Enabled = rateType == ecmContext.SalesRateTypes.Base;

					nudSRYear.Value = (decimal)year;
					ecmContext.PopulatePeriodDropDown(comboSRPeriod, (int)year);
					comboSRPeriod.SelectedIndex = month;	// attempts to select matching month!

					dgCalcSRRate.NumericValue = rate;
					_inSetupMode = false;

					btnSRAdd.Enabled = false;
					btnSRUpdate.Enabled = false;
				}
				else {
					btnSRDelete.Enabled = false;
					comboSRPeriod.SelectedIndex = _currentPeriodIndex;
					nudSRYear.Value = _currentYear;
					dgCalcSRRate.NumericValue = 0.0;
				}
			}
		}

		/// <summary>
		/// The period list is rebuilt under the flag so that its own change events cannot run
		/// srDetailChanged early. srDetailChanged is then called once, after the list is complete.
		/// </summary>
		private void nudSRYear_ValueChanged(object sender, EventArgs e) {
			if (!_inSetupMode) {
				_inSetupMode = true;
				ecmContext.PopulatePeriodDropDown(comboSRPeriod, (int)nudSRYear.Value);	
				comboSRPeriod.SelectedIndex = _currentPeriodIndex;	// attempts to select matching month!
				_inSetupMode = false;

				srDetailChanged(sender, e);
			}
		}

		/// <summary>
		/// Keeps the selected row only while the year and period controls still form that row's
		/// key. For example, with row 201903 selected, changing the period to ID 4 gives 201904, so
		/// the selection is dropped and the entry is treated as a new Base rate.
		/// </summary>
		private void srDetailChanged(object sender, System.EventArgs e) {
			if (!_inSetupMode) {
				ecmContext.SalesRateTypes rateType = ecmContext.SalesRateTypes.Base;

				if (listSRRates.SelectedItems.Count > 0) {
					// check selected rate value is for month/year as drop downs
					// if not force to new entry situation!
					int rateID = (int)listSRRates.SelectedItems[0].Tag;
					int month = ((ecmReference)comboSRPeriod.SelectedItem).ID;
					int selectedRateID = (int)nudSRYear.Value * 100 + month;
					rateType = (ecmContext.SalesRateTypes)(int)listSRRates.SelectedItems[0].SubItems[1].Tag;

					if (selectedRateID != rateID) {
						btnSRDelete.Enabled = false;
						_inSetupMode = true;
						// The flag keeps listSRRates_SelectedIndexChanged from resetting the year,
						// period and rate the user has just entered.
						listSRRates.SelectedItems.Clear();
						_inSetupMode = false;
						rateType = ecmContext.SalesRateTypes.Base;
					}
				}

				// Add needs no deletable row, a type other than Boost and a rate of at least 0.
				// Update is enabled for a selected Base row with a matching key, or for a Boost
				// row, which can only be updated and never added or deleted here.
				btnSRAdd.Enabled = !btnSRDelete.Enabled && rateType != ecmContext.SalesRateTypes.Boost && dgCalcSRRate.NumericValue >= 0.0;
				btnSRUpdate.Enabled = btnSRDelete.Enabled || rateType == ecmContext.SalesRateTypes.Boost;
			}
		}

		/// <summary>
		/// Needs exactly one selected row and refuses to remove the only row. The rate type is
		/// passed together with the rate ID to pick out the record.
		/// </summary>
		private void btnSRDelete_Click(object sender, System.EventArgs e) {
			if (listSRRates.SelectedItems.Count != 1) {
				MessageBox.Show("No period selected!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			if (listSRRates.Items.Count == 1) {
				MessageBox.Show("Cannot remove the last entry in the list!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			if (MessageBox.Show("Are you certain you wish to delete the selected rate entry?", Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
				int salesRepID = (int)listSRReps.SelectedItems[0].Tag;
				int categoryID = (int)listSRCategory.SelectedItems[0].Tag;
				int rateID = (int)listSRRates.SelectedItems[0].Tag;
				int rateTypeID = (int)listSRRates.SelectedItems[0].SubItems[1].Tag;

				try {
					ecmContext.DeleteSalesRepRateRecord(salesRepID, categoryID, rateTypeID, rateID);
					RefreshSRRates(salesRepID, categoryID);
				}
				catch (Exception ex) {
					MessageBox.Show("Delete failed: " + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		/// <summary>
		/// The key is built as in the rate-table tab, for example 2019 with period ID 3 gives
		/// 201903. No rate type is passed when the record is added.
		/// </summary>
		private void btnSRAdd_Click(object sender, System.EventArgs e) {
			if (comboSRPeriod.SelectedIndex < 0) {
				MessageBox.Show("No period selected!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			int salesRepID = (int)listSRReps.SelectedItems[0].Tag;
			int categoryID = (int)listSRCategory.SelectedItems[0].Tag;
			int month = ((ecmReference)comboSRPeriod.SelectedItem).ID;
			int rateID = (int)nudSRYear.Value * 100 + month;
			double rate = 0.0;

			if (IsValidRateValue(dgCalcSRRate, "Commission rate", ref rate, true)) {
				try {
					ecmContext.AddSalesRepRateRecord(salesRepID, categoryID, rateID, rate);
					RefreshSRRates(salesRepID, categoryID);
				}
                catch (Exception ex) {
					MessageBox.Show("Not added: " + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}
	
		/// <summary>
		/// The original rate comes from column 2's Tag. The key comes from the current year and
		/// period controls, and the type from the selected row. An unchanged rate is refused with a
		/// warning.
		/// </summary>
		private void btnSRUpdate_Click(object sender, System.EventArgs e) {
			if (comboSRPeriod.SelectedIndex < 0) {
				MessageBox.Show("No period selected!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			int itemIndex = listSRRates.SelectedIndices[0];
			int salesRepID = (int)listSRReps.SelectedItems[0].Tag;
			int categoryID = (int)listSRCategory.SelectedItems[0].Tag;
			int month = ((ecmReference)comboSRPeriod.SelectedItem).ID;
			double originalRate = (double)listSRRates.SelectedItems[0].SubItems[2].Tag;
			int rateTypeID = (int)listSRRates.SelectedItems[0].SubItems[1].Tag;
			int rateID = (int)nudSRYear.Value * 100 + month;
			
			double rate = 0.0;
			bool ok = IsValidRateValue(dgCalcSRRate, "Commission rate", ref rate, true);

			if (ok && (originalRate == rate)) {
				MessageBox.Show("No updated: no change in rate!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				ok = false;
			}

			if (ok) {
				try {
					ecmContext.UpdateSalesRepRateRecord(salesRepID, categoryID, rateTypeID, rateID, rate);
					RefreshSRRates(salesRepID, categoryID);
					// Selects the same position again after the reload so the user can see the
					// updated row.
					listSRRates.Items[itemIndex].EnsureVisible();
					listSRRates.Items[itemIndex].Selected = true;
				}
				catch (Exception ex) {
					MessageBox.Show("Update failed: " + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}
		#endregion
		
		#region Sales Teams tab (new split rates) event handling
		/// <summary>
		/// Runs its setup once, on the first entry, using tab.Tag as the marker: it sizes the
		/// columns, fills the category drop-down and loads the teams in Normal mode.
		/// </summary>
		private void SalesTeams_Enter(object sender, EventArgs e) {
			TabPage tab = tabConfigurationBasic.TabPages["SalesTeams"];

			if (tab.Tag == null) {
				listSTTeams.Columns[0].Width = -2;
				listSTMembers.Columns[0].Width = -2;

				ecmContext.PopulateCommissionCategoriesDropDown(comboSTCategory, -1);
				RefreshSalesTeams();

				_teamEditMode = TeamEditMode.Normal;
				tab.Tag = true;
			}
		}

		/// <summary>
		/// Reloads the teams without selecting one again.
		/// </summary>
		private void RefreshSalesTeams() {
			RefreshSalesTeams(-1);
		}

		/// <summary>
		/// Reloads the team list and hides the member and split panels. When selectionID is
		/// positive, Program.SelectListEntry is called with it and the team list.
		/// </summary>
		private void RefreshSalesTeams(int selectionID) {
			ecmContext.PopulateSplitTeamList(listSTTeams);

			listSTTeams.Enabled = true;
			btnSTDeleteTeam.Visible = true;
			btnSTDeleteTeam.Enabled = false;
			btnSTAddTeam.Visible = true;
			btnSTAddTeam.Enabled = true;

			listSTMembers.Visible = false;
			btnSTDeleteMember.Visible = false;
			btnSTAddMember.Visible = false;
			
			listSTDetails.Visible = false;
			groupSTSplits.Visible = false;

			if (selectionID > 0)
				Program.SelectListEntry(selectionID, listSTTeams);
		}

		/// <summary>
		/// Only active in Normal mode, because in DefineLeader mode the team list is disabled. A
		/// team is identified by its leader's ID. The list is reloaded whether the delete was
		/// confirmed, cancelled or failed.
		/// </summary>
		private void btnSTDeleteTeam_Click(object sender, EventArgs e) {
			if (_teamEditMode == TeamEditMode.Normal) {
				if (MessageBox.Show("Are you certain you wish to remove the selected team and all members?", Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
					int leaderID = (int)listSTTeams.SelectedItems[0].Tag;

					try {
						ecmContext.DeleteSplitTeam(leaderID);
					}
					catch (Exception ex) {
						MessageBox.Show("Failed to remove team: " + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}

				RefreshSalesTeams();
			}
		}

		/// <summary>
		/// frmSelectPeriod.Init gets _newMemberPeriod by ref, and the team setup starts only when
		/// Init returns true. In DefineLeader mode the member list shows candidate leaders with
		/// single selection, the team list is locked, the Delete button becomes Cancel, and the Add
		/// button waits for a leader to be picked.
		/// </summary>
		private void btnSTAddTeam_Click(object sender, EventArgs e) {

			if (frmSelectPeriod.Init("Split (members) will be effective from...", ref _newMemberPeriod, Icon)) {
				listSTTeams.SelectedItems.Clear();
				_teamEditMode = TeamEditMode.DefineLeader;

				btnSTAddTeam.Enabled = false;
				listSTMembers.Columns[0].Text = "Select a Split Leader";
				listSTMembers.Columns[0].Width = -2;

				try {
					ecmContext.PopulateSplitLeadersList(listSTMembers);
				}
				catch (Exception ex) {
					MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}

				listSTMembers.MultiSelect = false;
				listSTTeams.Enabled = false;

				listSTMembers.Visible = true;
				btnSTDeleteMember.Text = "Cancel";
				btnSTDeleteMember.Visible = true;
				btnSTDeleteMember.Enabled = true;
				btnSTAddMember.Text = "Select Member(s)...";
				btnSTAddMember.Visible = true;
				btnSTAddMember.Enabled = false;
			}
		}

		/// <summary>
		/// Loads the members of the team whose leader ID is in the selected row's Tag. It puts back
		/// the Normal-mode column heading and button captions that btnSTAddTeam_Click may have
		/// changed.
		/// </summary>
		private void listSTTeams_SelectedIndexChanged(object sender, EventArgs e) {
			if (listSTTeams.SelectedItems.Count > 0) {
				int leaderID = (int)listSTTeams.SelectedItems[0].Tag;

				listSTMembers.Columns[0].Text = "Team Member";
				listSTMembers.Columns[0].Width = -2;
				ecmContext.PopulateSplitMembersList(listSTMembers, leaderID);

				btnSTDeleteTeam.Enabled = true;

				listSTMembers.Visible = true;

				btnSTDeleteMember.Text = "Delete";
				btnSTDeleteMember.Visible = true;
				btnSTDeleteMember.Enabled = false;
				btnSTAddMember.Text = "Add Member(s)...";
				btnSTAddMember.Visible = true;
				btnSTAddMember.Enabled = true;
				
				listSTDetails.Visible = false;
				groupSTSplits.Visible = false;
			}
			else {
				btnSTDeleteTeam.Enabled = false;
				
				listSTMembers.Visible = false;
				btnSTDeleteMember.Visible = false;
				btnSTDeleteMember.Enabled = false;
				btnSTAddMember.Visible = false;
				
				listSTDetails.Visible = false;			
				groupSTSplits.Visible = false;
			}
		}

		/// <summary>
		/// In Normal mode, a member selection loads that member's split rates and resets the split
		/// editor under _inSetupMode. In any other mode, picking an entry only enables the
		/// select-members button.
		/// </summary>
		private void listSTMembers_SelectedIndexChanged(object sender, EventArgs e) {
			if (listSTMembers.SelectedItems.Count > 0) {
				if (_teamEditMode == TeamEditMode.Normal) {
					int leaderID = (int)listSTTeams.SelectedItems[0].Tag;
					int memberID = (int)listSTMembers.SelectedItems[0].Tag;

					_inSetupMode = true;
					ecmContext.PopulateSplitMemberRates(listSTDetails, leaderID, memberID);

					btnSTDeleteMember.Enabled = true;

					listSTDetails.Visible = true;

					// fresh option...
					comboSTCategory.SelectedIndex = -1;
					comboSTCategory.Enabled = true;

					dgCalcSTSplitRate.NumericValue = 0.0;
					comboSTPeriod.SelectedIndex = _currentPeriodIndex;
					nudSTYear.Value = _currentYear;
					groupSTSplits.Visible = true;
		
					btnSTDeleteDetails.Enabled = false;
					btnSTAddDetails.Enabled = false;
					btnSTUpdateDetails.Enabled = false;
					_inSetupMode = false;
				}
				else {
					btnSTAddMember.Enabled = true;
				}
			}
			else {
				btnSTDeleteMember.Enabled = false;
				// When the selection is cleared, Add Member stays enabled only in Normal mode,
				// because in DefineLeader mode a leader must be picked first.
				btnSTAddMember.Enabled = _teamEditMode == TeamEditMode.Normal;

				listSTDetails.Visible = false;
				groupSTSplits.Visible = false;
			}
		}

		/// <summary>
		/// In Normal mode this deletes the selected members. Otherwise the button acts as Cancel:
		/// it restores single selection and Normal mode, then reloads the teams.
		/// </summary>
		private void btnSTDeleteMember_Click(object sender, EventArgs e) {
			if (_teamEditMode == TeamEditMode.Normal) {
				string warning = "";

				// Warns first when only one member is left, since removing it also removes the
				// team.
				if (listSTMembers.Items.Count == 1)
					warning = "Warning: removing the last team member will also remove the team!" + Environment.NewLine + Environment.NewLine;

				if (MessageBox.Show(warning + "Are you certain you wish to remove the selected team member?", Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
					int leaderID = (int)listSTTeams.SelectedItems[0].Tag;

					// Members are deleted one at a time, and the loop stops at the first failure,
					// so members before it stay deleted. The finally block puts the cursor back
					// for each member.
					foreach (ListViewItem item in listSTMembers.SelectedItems) {
						int memberID = (int)item.Tag;

						this.Cursor = Cursors.WaitCursor;

						try {
							ecmContext.DeleteSplitMember(leaderID, memberID);
						}
						catch (Exception ex) {
							MessageBox.Show("Failed to remove member: " + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
							break;
						}
						finally {
							this.Cursor = Cursors.Default;
						}
					}

					_teamEditMode = TeamEditMode.Normal;
					// Calls the team selection handler directly to reload the member list and
					// reset the member buttons.
					listSTTeams_SelectedIndexChanged(sender, e);
				}
			}
			else {
				listSTMembers.MultiSelect = false;
				listSTMembers.SelectedItems.Clear();
				_teamEditMode = TeamEditMode.Normal;

				RefreshSalesTeams();
			}
		}
		#endregion		
	}
}
