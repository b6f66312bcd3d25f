/*
 * Handles two configuration tabs: the contract reassignment editor and the list of recurring ad
 * hoc commission definitions, with create, update and delete. The shared _inSetupMode flag is
 * raised while code fills controls, so that the change handlers that check it don't rebuild period
 * lists or enable buttons. On each tab, a selected list row means the update path and no selection
 * means the create path. Every successful write goes through ecmContext and then reloads the list.
 * The file also owner-draws list views and forwards key-ups to the help system.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using DG.Controls;
using DG.DB;
using DG.DB.Utils.ControlBL;
using DG.Utils.UI;

namespace ecmAPP
{
	public partial class frmConfiguration : System.Windows.Forms.Form
	{
		#region events
		/// <summary>
		/// Accepts a rate from -1 to 1 inclusive: 1.5 and -1.2 are rejected, while -1 and 1 pass.
		/// If reading NumericValue throws, the catch treats the input as invalid. Errors in the
		/// later try, such as a failed major validation or an empty rep selection making
		/// SelectedItems[0] throw, are shown as a message and nothing is saved.
		/// </summary>
		void btnCORUpdate_Click(object sender, System.EventArgs e)
		{
			double factor = 0;
			bool inputIsValid = true;

			try
			{
				factor = dgCalcCORRate.NumericValue;
				if (factor < -1)
				{
					MessageBox.Show("The rate cannot be less than -1.0!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					inputIsValid = false;
				}
				else if (factor > 1)
				{
					MessageBox.Show("The rate cannot be more than 1.0!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					inputIsValid = false;
				}
			}
			catch
			{
				MessageBox.Show("The rate must be a factor no less than 0.0 and no more than 1.0!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				inputIsValid = false;
			}

			if (inputIsValid)
			{
				try
				{
					bool refreshList = true;

					if (listCORContractReassignments.SelectedItems.Count == 0) // this is a create
					{
						ecmContext.ValidateContractMajor(textCORMajor.Text, false); // may throw exception
						ecmContext.CreateContractReassignmentRecord(textCORMajor.Text, dtpCOREffective.Value, factor, (int)listCORSalesReps.SelectedItems[0].Tag);
					}
					else // this is an update
					{
						ListViewItem item = listCORContractReassignments.SelectedItems[0];
						// The row keeps the original effective date, rep ID and rate in the Tags
						// of subitems 1 to 3. Exact equality on all three means nothing changed,
						// so the list is not reloaded.
						if ((DateTime)item.SubItems[1].Tag == dtpCOREffective.Value
						  && (int)item.SubItems[2].Tag == (int)listCORSalesReps.SelectedItems[0].Tag
						  && (double)item.SubItems[3].Tag == factor)
						{
							MessageBox.Show("No changes to update!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
							refreshList = false;
						}
						else
						{
							ecmContext.UpdateContractReassignment((int)item.Tag, dtpCOREffective.Value, factor, (int)listCORSalesReps.SelectedItems[0].Tag);
						}
					}

					if (refreshList) RefreshCORList();
				}
				catch(Exception E)
				{
					MessageBox.Show(E.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		/// <summary>
		/// Can only enable the button, never disable it. It enables it when a row is selected, or
		/// when a major is typed, the rate is at least -1 and a rep is selected.
		/// </summary>
		void corControlVisibility(object sender, System.EventArgs e)
		{
			if (!_inSetupMode)
			{
				if (listCORContractReassignments.SelectedItems.Count > 0 || 
					(textCORMajor.Text.Length > 0 && dgCalcCORRate.NumericValue >= -1 && listCORSalesReps.SelectedItems.Count > 0) )
				{
					btnCORUpdate.Enabled = true;
				}
			}
		}

		/// <summary>
		/// Runs once per form: the tab's Tag is null until the first entry and is set to true
		/// afterwards. Reps and the invoice lookup type are loaded before the first list fill.
		/// </summary>
		void RecurringAdHocs_Enter(object sender, System.EventArgs e)
		{
			TabPage tab = tabConfigurationAdvanced.TabPages["RecurringAdHocs"];
			if (tab.Tag == null)
			{
				ecmContext.PopulateSalesReps(listRAHSalesReps);
				CoLookupCtrlType lookupType = new CoLookupCtrlType();
				lookupType.LoadLegacy("AR_INVOICE_NUMBER");
				lkupRAHInvoice.SetControlType(lookupType);

				RefreshRAHList();
				tab.Tag = true;
			}
		}

		/// <summary>
		/// The flag stays raised while the list is rebuilt, so input handlers stay idle. The tab
		/// then returns to list mode: only Create is enabled and the editors are hidden.
		/// </summary>
		void RefreshRAHList()
		{
			_inSetupMode = true;
			ecmContext.PopulateRecurringAdHocsList(listRAHList);
			btnRAHDelete.Enabled = false;
			btnRAHCreate.Enabled = true;
			btnRAHUpdate.Enabled = false;
			rahControlVisibility(false);
			_inSetupMode = false;
		}

		/// <summary>
		/// Shows or hides the editors together and moves focus to the description or the list. The
		/// Delete and Create buttons are left to the callers.
		/// </summary>
		private void rahControlVisibility(bool showEditControls)
		{
			labelRAHDescription.Visible = showEditControls;
			textRAHDescription.Visible = showEditControls;

			listRAHSalesReps.Visible = showEditControls;
			labelRAHCommission.Visible = showEditControls;
			dgCalcRAHCommission.Visible = showEditControls;

			labelRAHFirstPeriod.Visible = showEditControls;
			nudRAHFirstYear.Visible = showEditControls;
			comboRAHFirstPeriod.Visible = showEditControls;

			labelRAHLastPeriod.Visible = showEditControls;
			nudRAHLastYear.Visible = showEditControls;
			comboRAHLastPeriod.Visible = showEditControls;

			labelRAHReference.Visible = showEditControls;
			lkupRAHInvoice.Visible = showEditControls;

			btnRAHUpdate.Visible = showEditControls;

			if (showEditControls) textRAHDescription.Focus();
			else listRAHList.Focus();
		}

		/// <summary>
		/// Rebuilds the period choices for the new year, then restores the earlier selection by
		/// position, so the same period slot stays chosen.
		/// </summary>
		private void nudRAHFirstYear_ValueChanged(object sender, System.EventArgs e)
		{
			if (!_inSetupMode)
			{
				int lastIndex = this.comboRAHFirstPeriod.SelectedIndex;
				ecmContext.PopulatePeriodDropDown(this.comboRAHFirstPeriod, (int)this.nudRAHFirstYear.Value);
				this.comboRAHFirstPeriod.SelectedIndex = lastIndex;

				rahUserInputsChanged(sender, e);
			}
		}

		private void nudRAHLastYear_ValueChanged(object sender, System.EventArgs e)
		{
			if (!_inSetupMode)
			{
				int lastIndex = this.comboRAHLastPeriod.SelectedIndex;
				ecmContext.PopulatePeriodDropDown(this.comboRAHLastPeriod, (int)this.nudRAHLastYear.Value);
				this.comboRAHLastPeriod.SelectedIndex = lastIndex;

				rahUserInputsChanged(sender, e);
			}
		}

		/// <summary>
		/// Update is enabled only with a description, a selected rep and a nonzero commission. A
		/// commission of 0 keeps it disabled, while a negative amount is allowed.
		/// </summary>
		private void rahUserInputsChanged(object sender, System.EventArgs e)
		{
			if (!_inSetupMode)
			{
				this.btnRAHUpdate.Enabled = (this.textRAHDescription.Text.Length > 0)
					&& (this.listRAHSalesReps.SelectedItems.Count > 0)
					&& (dgCalcRAHCommission.NumericValue != 0.0);
			}
		}

		/// <summary>
		/// Reapplies the same enabling rule whenever the invoice lookup reports an ID.
		/// </summary>
		void lkupRAHInvoice_LookupID(object sender, DGLookup.DGLookupIDEventArgs e)
		{
			if (!_inSetupMode)
			{
				this.btnRAHUpdate.Enabled = (this.textRAHDescription.Text.Length > 0)
					&& (this.listRAHSalesReps.SelectedItems.Count > 0)
					&& (dgCalcRAHCommission.NumericValue != 0.0);
			}
		}

		/// <summary>
		/// Row layout: item.Tag holds the record ID. Subitems 1 and 2 hold the description and rep
		/// name as text. The Tags of subitems 3 to 6 hold the currency commission, the first and
		/// last periods, and the invoice ID.
		/// </summary>
		private void listRAHList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (listRAHList.SelectedItems.Count > 0)
			{
				ListViewItem item = listRAHList.SelectedItems[0];
				int firstPeriod = (int)item.SubItems[4].Tag;
				int lastPeriod = (int)item.SubItems[5].Tag;

				// While loading, the year handlers skip rebuilding the period lists and Update is
				// not enabled. Update stays disabled until the user edits a field.
				_inSetupMode = true;

				textRAHDescription.Text = item.SubItems[1].Text;
				Program.SelectListEntry(item.SubItems[2].Text, listRAHSalesReps);
				dgCalcRAHCommission.NumericValue = (double)(currency)item.SubItems[3].Tag;

				// A period is stored as year*100+period. For example, 123405 splits into year 1234
				// and period 123405-123400 = 5.
				nudRAHFirstYear.Value = firstPeriod / 100;
				Program.SelectDropDownItem(firstPeriod - (firstPeriod/100 * 100), comboRAHFirstPeriod);

				nudRAHLastYear.Value = lastPeriod / 100;
				Program.SelectDropDownItem(lastPeriod - (lastPeriod/100 * 100), comboRAHLastPeriod);

				lkupRAHInvoice.SetIDFireLookupID((int)item.SubItems[6].Tag);

				btnRAHDelete.Enabled = true;
				btnRAHCreate.Enabled = false;
				btnRAHUpdate.Enabled = false;
				btnRAHUpdate.Text = "Update";

				_inSetupMode = false;
				rahControlVisibility(true);
			}
			else
			{
				btnRAHDelete.Enabled = false;
				btnRAHCreate.Enabled = true;
				btnRAHUpdate.Enabled = false;
				rahControlVisibility(false);
			}
		}

		/// <summary>
		/// The record ID is read before the prompt. Delete is only enabled while a row is selected.
		/// </summary>
		private void btnRAHDelete_Click(object sender, System.EventArgs e)
		{
			int recID = (int)listRAHList.SelectedItems[0].Tag;
			if (MessageBox.Show("Are you certain you wish to delete the selected recurring ad hoc commission definition?", Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				try
				{
					ecmContext.DeleteRecurringAdHocRecord(recID);
					RefreshRAHList();
				}
				catch (Exception E)
				{
					MessageBox.Show(E.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		/// <summary>
		/// The flag is raised before the selection is cleared, and the button states are set
		/// afterwards, so they override whatever the selection-change handler set. New definitions
		/// default to the current year and period for both ends.
		/// </summary>
		private void btnRAHCreate_Click(object sender, System.EventArgs e)
		{
			_inSetupMode = true;

			listRAHList.SelectedItems.Clear();
			textRAHDescription.Text = "";
			listRAHSalesReps.SelectedItems.Clear();
			dgCalcRAHCommission.NumericValue = 0;

			nudRAHFirstYear.Value = _currentYear;
			comboRAHFirstPeriod.SelectedIndex = _currentPeriodIndex;
			nudRAHLastYear.Value = _currentYear;
			comboRAHLastPeriod.SelectedIndex = _currentPeriodIndex;

			btnRAHDelete.Enabled = false;
			btnRAHCreate.Enabled = false;
			btnRAHUpdate.Enabled = false;
			btnRAHUpdate.Text = "Create";

			rahControlVisibility(true);
			_inSetupMode = false;
		}

		/// <summary>
		/// Both period combos need a selection, because their selected items are cast to
		/// ecmReference below.
		/// </summary>
		private void btnRAHUpdate_Click(object sender, System.EventArgs e)
		{
			if (comboRAHFirstPeriod.SelectedIndex < 0)
			{
				MessageBox.Show("No first period selected!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			if (comboRAHLastPeriod.SelectedIndex < 0)
			{
				MessageBox.Show("No last period selected!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			int recID = 0;
			string description = textRAHDescription.Text;
			int repID = (int)listRAHSalesReps.SelectedItems[0].Tag;
			// Builds the encoded period from the year and the item ID. Year 1234 with ID 5 gives
			// 123405, so numeric order matches period order.
			int firstPeriod = (int)nudRAHFirstYear.Value * 100 + ((ecmReference)comboRAHFirstPeriod.SelectedItem).ID;
			int lastPeriod = (int)nudRAHLastYear.Value * 100 + ((ecmReference)comboRAHLastPeriod.SelectedItem).ID;
			currency commission = new currency();
			bool validInput = true;

			// The invoice ID stays -1, meaning no reference, unless the lookup has a code and an
			// invoice number.
			bool invoiceRefOn = lkupRAHInvoice.CodeField.Length > 0;
			string invoiceNum = lkupRAHInvoice.GetFieldValueString("InvoiceNumber");
			int invoiceID = -1;
			if (invoiceRefOn && invoiceNum.Length > 0)
			{
				invoiceID = lkupRAHInvoice.GetFieldValueInt("InvoiceID");
			}

			if (firstPeriod > lastPeriod)
			{
				MessageBox.Show("First period cannot be later than last period!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				validInput = false;
			}
			else
			{
				try { commission = (currency)dgCalcRAHCommission.NumericValue; }
				catch
				{
					MessageBox.Show("Commission value must be a valid dollar amount!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					validInput = false;
				}
			}
			
			// The no-change check compares all six values with the row's stored values. The rep is
			// compared by ID from the subitem Tag, not by its displayed name.
			if (validInput && listRAHList.SelectedItems.Count > 0)
			{
				ListViewItem item = listRAHList.SelectedItems[0];
				recID = (int)item.Tag;

				if (description == item.SubItems[1].Text
					&& repID == (int)item.SubItems[2].Tag
					&& commission == (currency)item.SubItems[3].Tag
					&& firstPeriod == (int)item.SubItems[4].Tag
					&& lastPeriod == (int)item.SubItems[5].Tag
					&& invoiceID == (int)item.SubItems[6].Tag )
				{
					MessageBox.Show("Cannot update: no changes!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
					validInput = false;
				}
			}

			if (validInput)
			{
				try
				{
					// The list selection, not the button caption, decides between update and
					// create. recID was set above only on the update path.
					if (listRAHList.SelectedItems.Count > 0) // this is an update
					{
						ecmContext.UpdateRecurringAdHocRecord(recID, repID, description, commission, invoiceID, firstPeriod, lastPeriod);
					}
					else // this is a create
					{
						ecmContext.CreateRecurringAdHocRecord(repID, description, commission, invoiceID, firstPeriod, lastPeriod);
					}
					RefreshRAHList();
				}
				catch(Exception E)
				{
					MessageBox.Show(E.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}	
			}
		}
		#endregion

		#region ListView drawing compliment
		/// <summary>
		/// Left empty because the subitem handler paints every cell, including the first.
		/// </summary>
		private void listView_DrawItem(object sender, System.Windows.Forms.DrawListViewItemEventArgs e)
		{
			// handled by subitem event
		}

		/// <summary>
		/// Shared by several list views through sender. A selected row is painted royal blue when
		/// its list has focus and a focused item, and light blue otherwise. Selected text is white,
		/// and unselected rows are black on white.
		/// </summary>
		private void listView_DrawSubItem(object sender, System.Windows.Forms.DrawListViewSubItemEventArgs e)
		{
			ListView listControl = (ListView)sender;

			Brush backgroundColor = Brushes.White;

			if (e.Item.Selected)
			{
				if (listControl.Focused && listControl.FocusedItem != null)
					backgroundColor = Brushes.RoyalBlue;
				else
					backgroundColor = Brushes.LightBlue;
			}

			e.Graphics.FillRectangle(backgroundColor, e.Bounds);

			e.Graphics.DrawString(e.SubItem.Text,
								  e.Item.Font,
								  e.Item.Selected ? Brushes.White : Brushes.Black,
								  e.Bounds,
								  System.Drawing.StringFormat.GenericDefault);
		}

		/// <summary>
		/// Headers keep the default system appearance.
		/// </summary>
		private void listView_DrawColumnHeader(object sender, System.Windows.Forms.DrawListViewColumnHeaderEventArgs e)
		{
			e.DrawBackground();
			e.DrawText();
		}
		#endregion

		/// <summary>
		/// Every key-up is passed to the help system with the configuration-edit context.
		/// </summary>
		private void frmConfiguration_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			HelpSystem.CaptureAppKeys(sender, e, HelpSystem.ContextIDs.edit_ecm_config);
		}

		#region IDE GUI code
		/// <summary>
		/// The designer components are released only on an explicit dispose. The base class is
		/// always called.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
	}
}
