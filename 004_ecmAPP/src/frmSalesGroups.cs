/*
 * A modal dialog for maintaining sales groups and the group membership of each sales rep over
 * time, with all reading and writing done through ecmContext. Selecting a group fills the name box
 * for rename or delete; selecting a rep loads that rep's membership rows, each keyed by an
 * effective period stored as year * 100 + period. After every selection, edit and database call,
 * ControlVisibility recomputes which member controls are shown and which buttons are enabled. The
 * _inComboCheck flag lets code change the two combo boxes without their change handlers firing
 * back into the button logic.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace ecmAPP
{
	public class frmSalesGroups : System.Windows.Forms.Form
	{
		/// <summary>
		/// Set while code itself changes comboMemberGroup or comboMemberPeriod, so their
		/// TextChanged and SelectedIndexChanged handlers skip their work instead of recursing or
		/// recomputing buttons halfway through.
		/// </summary>
		private bool _inComboCheck = false;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.ListView listSalesGroups;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.Button btnDeleteSalesGroup;
		private System.Windows.Forms.Button btnAddSalesGroup;
		private System.Windows.Forms.Button btnUpdateSalesGroup;
		private System.Windows.Forms.ListView listSalesReps;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.Label labelGroupName;
		private System.Windows.Forms.TextBox textGroupName;
		private System.Windows.Forms.Label labelMemberGroup;
		private System.Windows.Forms.ComboBox comboMemberGroup;
		private System.Windows.Forms.ListView listGroupMembers;
		private System.Windows.Forms.ColumnHeader columnHeader73;
		private System.Windows.Forms.ColumnHeader columnHeader74;
		private System.Windows.Forms.NumericUpDown nudMemberYear;
		private System.Windows.Forms.ComboBox comboMemberPeriod;
		private System.Windows.Forms.Label labelMemberPeriod;
		private System.Windows.Forms.Button btnMemberUpdate;
		private System.Windows.Forms.Button btnMemberAdd;
		private System.Windows.Forms.Button btnMemberDelete;
		
		private frmSalesGroups(Icon appIcon)
		{
			InitializeComponent();
			
			// A null icon leaves the form's default icon in place.
			if (appIcon != null)
				Icon = appIcon;
		}

		/// <summary>
		/// Shows the dialog modally and disposes it once it closes, so each call builds a fresh
		/// form.
		/// </summary>
		public static void Init(Icon appIcon)
		{
			frmSalesGroups wForm = new frmSalesGroups(appIcon);
			wForm.ShowDialog();
			wForm.Dispose();
		}


		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// The reps list is filled once, here; the group list and group dropdown are refilled after
		/// every change through RefreshGroupLists.
		/// </summary>
		private void frmSalesGroups_Load(object sender, System.EventArgs e)
		{
			ecmContext.PopulateSalesReps(listSalesReps);
			// A width of -2 sizes the column to its header and, for the last column, stretches it
			// to fill the remaining width.
			listSalesReps.Columns[0].Width = -2;
			listGroupMembers.Columns[1].Width = -2;
			RefreshGroupLists();
		}

		/// <summary>
		/// Refilling comboMemberGroup here replaces its items, so callers that need a selection in
		/// it set it again afterwards.
		/// </summary>
		private void RefreshGroupLists()
		{
			ecmContext.PopulateSalesGroups(listSalesGroups);
			listSalesGroups.Columns[1].Width = -2;
			ecmContext.PopulateSalesGroupDropdown(comboMemberGroup, 0);
			ControlVisibility(false);
		}
		
		/// <summary>
		/// Shows the member editor only while a rep is selected and enables each button from the
		/// current selections; memberDataChanged comes from the caller and is overwritten below
		/// when the period has not changed.
		/// </summary>
		private void ControlVisibility(bool memberDataChanged)
		{
			bool _groupGroupSelected = (listSalesGroups.SelectedIndices.Count > 0);
			bool _groupMemberSelected = (listSalesReps.SelectedIndices.Count > 0);
			bool _grpMbrItemSelected = (listGroupMembers.SelectedIndices.Count > 0);
			
			bool _okDates = false;
			bool _dataChanged = false;

			btnDeleteSalesGroup.Enabled = _groupGroupSelected;
			btnAddSalesGroup.Enabled = (!_groupGroupSelected && textGroupName.Text.Length > 0);
			// The && short-circuits, so SelectedItems[0] is read only when a group is selected;
			// Update needs a non-empty name that differs from the selected group's text.
			btnUpdateSalesGroup.Enabled = _groupGroupSelected && textGroupName.Text.Length > 0 && textGroupName.Text != listSalesGroups.SelectedItems[0].Text;						

			listGroupMembers.Visible = _groupMemberSelected;
			labelMemberPeriod.Visible = _groupMemberSelected;
			nudMemberYear.Visible = _groupMemberSelected;
			comboMemberPeriod.Visible = _groupMemberSelected;
			labelMemberGroup.Visible = _groupMemberSelected;
			comboMemberGroup.Visible = _groupMemberSelected;
			btnMemberDelete.Visible = _groupMemberSelected;
			btnMemberAdd.Visible = _groupMemberSelected;
			btnMemberUpdate.Visible = _groupMemberSelected;
			
			if (_groupMemberSelected)
			{
				_okDates = (comboMemberPeriod.SelectedIndex >= 0 && comboMemberGroup.SelectedIndex >= 0);
				// The year box holds 2005 to 3000 and the period ID is the year times 100 plus the
				// period, e.g. 2006 and period 3 give 200603. With no membership row selected the
				// row values are 0, so any chosen period counts as changed.
				if (_okDates && listSalesReps.SelectedIndices.Count > 0)
        {
          int _memberPeriodID = _grpMbrItemSelected ? (int)listGroupMembers.SelectedItems[0].Tag : 0; 

          int _grpMbrGrpID = _grpMbrItemSelected ? (int)listGroupMembers.SelectedItems[0].SubItems[1].Tag : 0; 
          int _selectedGrpMbrID = ((ecmReference)comboMemberGroup.SelectedItem).ID;

          int _selectedYear = (int)nudMemberYear.Value;
          int _selectedPeriod = ((ecmReference)comboMemberPeriod.SelectedItem).ID;
          int _selectedPeriodID = (_selectedYear * 100) + _selectedPeriod;

          // When the chosen period equals the row's period, only the group can differ, and that
          // comparison replaces the caller's flag.
          _dataChanged = _memberPeriodID != _selectedPeriodID;
          if (!_dataChanged) 
            memberDataChanged = _grpMbrGrpID != _selectedGrpMbrID;				
        }
			}
			
			btnMemberDelete.Enabled = _groupMemberSelected & _grpMbrItemSelected;
			// Add needs a new period; Update needs the same period with a different group. So for
			// a given row the two are never enabled together.
			btnMemberAdd.Enabled = _groupMemberSelected & _dataChanged & memberDataChanged & _okDates;
			btnMemberUpdate.Enabled = _groupMemberSelected & _grpMbrItemSelected & memberDataChanged & _okDates & !_dataChanged;
		}

		/// <summary>
		/// Copies the selected group's name into the edit box, or clears it, before the buttons are
		/// recomputed.
		/// </summary>
		private void listSalesGroups_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (listSalesGroups.SelectedIndices.Count > 0)
				textGroupName.Text = listSalesGroups.SelectedItems[0].Text;
			else
				textGroupName.Text = "";
			
			ControlVisibility(false);
		}

		private void btnDeleteSalesGroup_Click(object sender, System.EventArgs e)
		{
			if (listSalesGroups.SelectedIndices.Count > 0)
			{
				// The group at list position 0 is refused before the confirmation prompt.
				if (listSalesGroups.SelectedIndices[0] == 0) 
				{
					MessageBox.Show("The first group cannot be removed!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				if (MessageBox.Show("Are you certain you wish to delete this group?", Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{				
					try
					{
						// The group's ID is taken from the list item's Tag; the box is cleared
						// before the refresh so no rename seems pending.
						ecmContext.DeleteSalesGroup((int)listSalesGroups.SelectedItems[0].Tag);
						textGroupName.Text = "";
						RefreshGroupLists();
					}
					catch (Exception ex)
					{
						MessageBox.Show("Failed to delete group: " + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
					}
				}
			}
		}

		/// <summary>
		/// Add is rejected when the name is empty; the box's MaxLength of 64 caps the upper end.
		/// </summary>
		private void AddSalesGroup_Click(object sender, System.EventArgs e)
		{
			if (textGroupName.Text.Length > 0)
			{
				try
				{
					ecmContext.AddSalesGroup(textGroupName.Text);
					textGroupName.Text = "";
					RefreshGroupLists();
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
				}
			}
			else
			{
				MessageBox.Show("You must entera group name of 1-64 characters!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
		}

		private void btnUpdateSalesGroup_Click(object sender, System.EventArgs e)
		{
			try
			{
				ecmContext.UpdateSalesGroup((int)listSalesGroups.SelectedItems[0].Tag, textGroupName.Text);
				RefreshGroupLists();
			}
			catch (Exception ex)
			{
				MessageBox.Show("Failed to update group: " + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
		}

		/// <summary>
		/// Only the Add and Update buttons are updated here, without going through
		/// ControlVisibility.
		/// </summary>
		private void textGroupName_TextChanged(object sender, System.EventArgs e)
		{
			btnAddSalesGroup.Enabled = (listSalesGroups.SelectedIndices.Count == 0 && textGroupName.Text.Length > 0);
			btnUpdateSalesGroup.Enabled = (listSalesGroups.SelectedIndices.Count > 0 && textGroupName.Text.Length > 0);
		}

		/// <summary>
		/// Each change of rep resets the year to the one holding the current commission period and
		/// reloads that year's periods before loading the rep's membership rows.
		/// </summary>
		private void listSalesReps_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int _year = ecmContext.CommissionPeriodForDate(DateTime.Now) / 100;
			nudMemberYear.Value = _year;
			ecmContext.PopulatePeriodDropDown(comboMemberPeriod, _year);
			
			if (listSalesReps.SelectedIndices.Count > 0)
			{
				ecmContext.PopulateSalesRepsInGroups(listGroupMembers, (int)listSalesReps.SelectedItems[0].Tag);
			}
			ControlVisibility(false);
		}

		/// <summary>
		/// Splits the row's period key back into year and period, e.g. 200603 / 100 = 2006 and
		/// 200603 - 200600 = 3, then selects the matching period and the group whose ID is held in
		/// the second column's Tag.
		/// </summary>
		private void listGroupMembers_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (listGroupMembers.SelectedIndices.Count > 0)
			{
				int _periodID = (int)listGroupMembers.SelectedItems[0].Tag;
				int _year = _periodID / 100;
				int _period = _periodID - (_year * 100);
				nudMemberYear.Value = _year;
				ecmContext.PopulatePeriodDropDown(comboMemberPeriod, _year);
				Program.SelectDropDownItem(_period, comboMemberPeriod);
				Program.SelectDropDownItem((int)listGroupMembers.SelectedItems[0].SubItems[1].Tag, comboMemberGroup);
			}
			ControlVisibility(false);
		}

		private void comboMemberGroup_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (!_inComboCheck)
				ControlVisibility(true);
		}

		/// <summary>
		/// Typed text is matched against the items under the guard; a match counts as a change,
		/// while no match passes false and so keeps Add disabled.
		/// </summary>
		private void comboMemberGroup_TextChanged(object sender, System.EventArgs e)
		{
			if (!_inComboCheck)
			{
				_inComboCheck = true;
				Program.SelectDropDownItem(comboMemberGroup.Text, comboMemberGroup);
				_inComboCheck = false;
				ControlVisibility(comboMemberGroup.SelectedIndex >= 0);
			}
		}

		private void nudMemberYear_ValueChanged(object sender, System.EventArgs e)
		{
			// The year's own periods are offered, at the same position where the year has it.
			int period = comboMemberPeriod.SelectedIndex;
			_inComboCheck = true;
			ecmContext.PopulatePeriodDropDown(comboMemberPeriod, (int)nudMemberYear.Value);
			// An index past the end of the new list clears the selection rather than throwing.
			comboMemberPeriod.SelectedIndex = period < comboMemberPeriod.Items.Count ? period : -1;
			_inComboCheck = false;
			// Called with true so a year change alone can enable Add.
			ControlVisibility(true);
		}

		private void comboMemberPeriod_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (!_inComboCheck) 
				ControlVisibility(true);
		}

		private void comboMemberPeriod_TextChanged(object sender, System.EventArgs e)
		{
			if (!_inComboCheck)
			{
				_inComboCheck = true;
				Program.SelectDropDownItem(comboMemberPeriod.Text, comboMemberPeriod);
				_inComboCheck = false;
				ControlVisibility(comboMemberPeriod.SelectedIndex >= 0);
			}
		}

		private void btnMemberDelete_Click(object sender, System.EventArgs e)
		{
			// The rep's last remaining membership row cannot be removed, nor a row whose period
			// key is 200501.
			if (listGroupMembers.Items.Count == 1)
			{
				MessageBox.Show("You cannot remove the last member definition!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			
			if ((int)listGroupMembers.SelectedItems[0].Tag == 200501)
			{
				MessageBox.Show("You cannot remove the first (oldest) member definition!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			
			if (MessageBox.Show("Are you certain you wish to remove this member definition?", Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				// The group, rep and effective period of the row together identify the membership
				// record to delete.
				int _memberGroup = (int)listGroupMembers.SelectedItems[0].SubItems[1].Tag;
				int _memberRcd = (int)listSalesReps.SelectedItems[0].Tag;
				int _effPeriod = (int)listGroupMembers.SelectedItems[0].Tag;
				
				try
				{
					ecmContext.DeleteSalesGroupMember(_memberGroup, _memberRcd, _effPeriod);
					RefreshGroupLists();
					// The rep list itself is not refilled, so its selection survives and still
					// names the same rep.
					ecmContext.PopulateSalesRepsInGroups(listGroupMembers, (int)listSalesReps.SelectedItems[0].Tag);
					ControlVisibility(false);
				}
				catch (Exception ex)
				{
					MessageBox.Show("Failed to remove member defintition: " + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
				}
			}

		}

		private void btnMemberAdd_Click(object sender, System.EventArgs e)
		{
			// If the user typed a group name without picking it from the list, the text is matched
			// first; with no match the buttons are recomputed and nothing is saved.
			if (comboMemberGroup.SelectedItem == null && comboMemberGroup.Text.Length > 0)
			{
				_inComboCheck = true;					
				Program.SelectDropDownItem(comboMemberGroup.Text, comboMemberGroup);		
				_inComboCheck = false;
				if (comboMemberGroup.SelectedItem == null)
				{
					ControlVisibility(false);
					return;
				}
			}

			int _memberGroup = ((ecmReference)comboMemberGroup.SelectedItem).ID;
			int _memberRcd = (int)listSalesReps.SelectedItems[0].Tag;
			
			int _year = (int)nudMemberYear.Value;
			// The SelectedItem cast assumes a period is chosen, which the enabled Add button
			// requires through _okDates.
			int _period = ((ecmReference)comboMemberPeriod.SelectedItem).ID;					
			int _effPeriod = (_year * 100) + _period;
			
			try
			{
				ecmContext.SetSalesGroupMember(_memberGroup, _memberRcd, _effPeriod);
				RefreshGroupLists();

				// The group combo is cleared under the guard so clearing it does not re-run the
				// button logic.
				_inComboCheck = true;					
				comboMemberGroup.SelectedIndex = -1;					
				comboMemberGroup.Text = "";	
				_inComboCheck = false;

				ecmContext.PopulateSalesRepsInGroups(listGroupMembers, (int)listSalesReps.SelectedItems[0].Tag);
				ControlVisibility(false);
			}
			catch (Exception ex)
			{
				MessageBox.Show("Failed to add member definition: " + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}				
		
		}

		private void btnMemberUpdate_Click(object sender, System.EventArgs e)
		{
			if (comboMemberGroup.SelectedItem == null && comboMemberGroup.Text.Length > 0)
			{
				_inComboCheck = true;					
				Program.SelectDropDownItem(comboMemberGroup.Text, comboMemberGroup);		
				_inComboCheck = false;
				if (comboMemberGroup.SelectedItem == null)
				{
					ControlVisibility(false);
					return;
				}
			}

			int _memberRcd = (int)listSalesReps.SelectedItems[0].Tag;
			int _origGrp = (int)listGroupMembers.SelectedItems[0].SubItems[1].Tag;
			int _origPeriod = (int)listGroupMembers.SelectedItems[0].Tag;
			
			int _newGrp = ((ecmReference)comboMemberGroup.SelectedItem).ID;
			
			int _year = (int)nudMemberYear.Value;
			int _period = ((ecmReference)comboMemberPeriod.SelectedItem).ID;					
			int _newPeriod = (_year * 100) + _period;

			// Clicking with neither field changed only shows a message.
			if (_origGrp == _newGrp && _origPeriod == _newPeriod)
			{
				MessageBox.Show("No changes to update!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return;
			}

			// With the same period, the existing row is moved to the new group; with a different
			// period, a new row is added at that period and the original row stays.
			if (_origPeriod == _newPeriod)
			{
				try
				{
					ecmContext.ChangeSalesGroupMember(_origGrp, _newGrp, _memberRcd, _newPeriod);
					RefreshGroupLists();
					ecmContext.PopulateSalesRepsInGroups(listGroupMembers, (int)listSalesReps.SelectedItems[0].Tag);
					ControlVisibility(false);
				}
				catch (Exception ex)
				{
					MessageBox.Show("Failed to update member definition: " + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
				}				
			}
			else
			{
				try
				{
					ecmContext.SetSalesGroupMember(_newGrp, _memberRcd, _newPeriod);
					RefreshGroupLists();
					ecmContext.PopulateSalesRepsInGroups(listGroupMembers, (int)listSalesReps.SelectedItems[0].Tag);
					ControlVisibility(false);
				}
				catch (Exception ex)
				{
					MessageBox.Show("Failed to add member definition: " + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
				}				
			}			
		}


		/// <summary>
		/// Returns OK as the dialog result; Init ignores the result.
		/// </summary>
		private void btnClose_Click(object sender, System.EventArgs e)
		{	
			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// KeyPreview is on, so keys pressed over any control reach this handler and go to the help
		/// system with this form's context ID.
		/// </summary>
		private void frmSalesGroups_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			DG.Utils.UI.HelpSystem.CaptureAppKeys(sender, e, DG.Utils.UI.HelpSystem.ContextIDs.frmCommRateGRP);
		}

    /// <summary>
    /// Left empty so that DrawSubItem paints every cell of each row, including the first.
    /// </summary>
    private void listView_DrawItem(object sender, DrawListViewItemEventArgs e) { }

		/// <summary>
		/// Shared by all three owner-drawn lists: a selected row is royal blue with white text
		/// while its list has focus and a focused item, and light blue with white text otherwise.
		/// </summary>
		private void listView_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
		{
			ListView _ctrl = (ListView)sender;
			Brush _bgColour = Brushes.White;
			
			if (e.Item.Selected)
			{
				if (_ctrl.Focused && _ctrl.FocusedItem != null)
					_bgColour = Brushes.RoyalBlue;
				else
					_bgColour = Brushes.LightBlue;
			}

			e.Graphics.FillRectangle(_bgColour, e.Bounds);
			e.Graphics.DrawString(e.SubItem.Text, e.Item.Font, e.Item.Selected ? Brushes.White : Brushes.Black, e.Bounds, StringFormat.GenericDefault);
		}

		/// <summary>
		/// Column headers keep the system's standard look.
		/// </summary>
		private void listView_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
		{
			e.DrawBackground();
			e.DrawText();
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnClose = new System.Windows.Forms.Button();
			this.listSalesGroups = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.btnDeleteSalesGroup = new System.Windows.Forms.Button();
			this.btnAddSalesGroup = new System.Windows.Forms.Button();
			this.btnUpdateSalesGroup = new System.Windows.Forms.Button();
			this.listSalesReps = new System.Windows.Forms.ListView();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.labelGroupName = new System.Windows.Forms.Label();
			this.textGroupName = new System.Windows.Forms.TextBox();
			this.labelMemberGroup = new System.Windows.Forms.Label();
			this.comboMemberGroup = new System.Windows.Forms.ComboBox();
			this.listGroupMembers = new System.Windows.Forms.ListView();
			this.columnHeader73 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader74 = new System.Windows.Forms.ColumnHeader();
			this.nudMemberYear = new System.Windows.Forms.NumericUpDown();
			this.comboMemberPeriod = new System.Windows.Forms.ComboBox();
			this.labelMemberPeriod = new System.Windows.Forms.Label();
			this.btnMemberUpdate = new System.Windows.Forms.Button();
			this.btnMemberAdd = new System.Windows.Forms.Button();
			this.btnMemberDelete = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.nudMemberYear)).BeginInit();
			this.SuspendLayout();
			// 
			// btnClose
			// 
			this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.btnClose.Location = new System.Drawing.Point(697, 725);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(75, 23);
			this.btnClose.TabIndex = 11;
			this.btnClose.Text = "Close";
			this.btnClose.UseVisualStyleBackColor = true;
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// listSalesGroups
			// 
			this.listSalesGroups.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left);
			this.listSalesGroups.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							   this.columnHeader1,
																							   this.columnHeader2});
			this.listSalesGroups.FullRowSelect = true;
			this.listSalesGroups.HideSelection = false;
			this.listSalesGroups.Location = new System.Drawing.Point(12, 12);
			this.listSalesGroups.MultiSelect = false;
			this.listSalesGroups.Name = "listSalesGroups";
			this.listSalesGroups.OwnerDraw = true;
			this.listSalesGroups.Size = new System.Drawing.Size(262, 668);
			this.listSalesGroups.TabIndex = 0;
			this.listSalesGroups.UseCompatibleStateImageBehavior = false;
			this.listSalesGroups.View = System.Windows.Forms.View.Details;
			this.listSalesGroups.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.listView_DrawColumnHeader);
			this.listSalesGroups.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.listView_DrawItem);
			this.listSalesGroups.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.listView_DrawSubItem);
			this.listSalesGroups.SelectedIndexChanged += new System.EventHandler(this.listSalesGroups_SelectedIndexChanged);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Group name";
			this.columnHeader1.Width = 196;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Members";
			this.columnHeader2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// btnDeleteSalesGroup
			// 
			this.btnDeleteSalesGroup.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.btnDeleteSalesGroup.Location = new System.Drawing.Point(12, 725);
			this.btnDeleteSalesGroup.Name = "btnDeleteSalesGroup";
			this.btnDeleteSalesGroup.Size = new System.Drawing.Size(60, 23);
			this.btnDeleteSalesGroup.TabIndex = 3;
			this.btnDeleteSalesGroup.Text = "Delete";
			this.btnDeleteSalesGroup.UseVisualStyleBackColor = true;
			this.btnDeleteSalesGroup.Click += new System.EventHandler(this.btnDeleteSalesGroup_Click);
			// 
			// btnAddSalesGroup
			// 
			this.btnAddSalesGroup.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.btnAddSalesGroup.Location = new System.Drawing.Point(78, 725);
			this.btnAddSalesGroup.Name = "btnAddSalesGroup";
			this.btnAddSalesGroup.Size = new System.Drawing.Size(60, 23);
			this.btnAddSalesGroup.TabIndex = 4;
			this.btnAddSalesGroup.Text = "Add";
			this.btnAddSalesGroup.UseVisualStyleBackColor = true;
			this.btnAddSalesGroup.Click += new System.EventHandler(this.AddSalesGroup_Click);
			// 
			// btnUpdateSalesGroup
			// 
			this.btnUpdateSalesGroup.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.btnUpdateSalesGroup.Location = new System.Drawing.Point(144, 725);
			this.btnUpdateSalesGroup.Name = "btnUpdateSalesGroup";
			this.btnUpdateSalesGroup.Size = new System.Drawing.Size(60, 23);
			this.btnUpdateSalesGroup.TabIndex = 5;
			this.btnUpdateSalesGroup.Text = "Update";
			this.btnUpdateSalesGroup.UseVisualStyleBackColor = true;
			this.btnUpdateSalesGroup.Click += new System.EventHandler(this.btnUpdateSalesGroup_Click);
			// 
			// listSalesReps
			// 
			this.listSalesReps.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.listSalesReps.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							 this.columnHeader5});
			this.listSalesReps.FullRowSelect = true;
			this.listSalesReps.HideSelection = false;
			this.listSalesReps.Location = new System.Drawing.Point(286, 12);
			this.listSalesReps.MultiSelect = false;
			this.listSalesReps.Name = "listSalesReps";
			this.listSalesReps.OwnerDraw = true;
			this.listSalesReps.Size = new System.Drawing.Size(229, 668);
			this.listSalesReps.TabIndex = 6;
			this.listSalesReps.UseCompatibleStateImageBehavior = false;
			this.listSalesReps.View = System.Windows.Forms.View.Details;
			this.listSalesReps.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.listView_DrawColumnHeader);
			this.listSalesReps.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.listView_DrawItem);
			this.listSalesReps.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.listView_DrawSubItem);
			this.listSalesReps.SelectedIndexChanged += new System.EventHandler(this.listSalesReps_SelectedIndexChanged);
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "Sales Rep";
			this.columnHeader5.Width = 214;
			// 
			// labelGroupName
			// 
			this.labelGroupName.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.labelGroupName.AutoSize = true;
			this.labelGroupName.Location = new System.Drawing.Point(12, 683);
			this.labelGroupName.Name = "labelGroupName";
			this.labelGroupName.Size = new System.Drawing.Size(68, 13);
			this.labelGroupName.TabIndex = 1;
			this.labelGroupName.Text = "Group name:";
			// 
			// textGroupName
			// 
			this.textGroupName.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.textGroupName.Location = new System.Drawing.Point(15, 699);
			this.textGroupName.MaxLength = 64;
			this.textGroupName.Name = "textGroupName";
			this.textGroupName.Size = new System.Drawing.Size(259, 20);
			this.textGroupName.TabIndex = 2;
			this.textGroupName.TextChanged += new System.EventHandler(this.textGroupName_TextChanged);
			// 
			// labelMemberGroup
			// 
			this.labelMemberGroup.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.labelMemberGroup.AutoSize = true;
			this.labelMemberGroup.Location = new System.Drawing.Point(521, 225);
			this.labelMemberGroup.Name = "labelMemberGroup";
			this.labelMemberGroup.Size = new System.Drawing.Size(60, 13);
			this.labelMemberGroup.TabIndex = 8;
			this.labelMemberGroup.Text = "Member of:";
			// 
			// comboMemberGroup
			// 
			this.comboMemberGroup.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.comboMemberGroup.FormattingEnabled = true;
			this.comboMemberGroup.Location = new System.Drawing.Point(602, 222);
			this.comboMemberGroup.Name = "comboMemberGroup";
			this.comboMemberGroup.Size = new System.Drawing.Size(121, 21);
			this.comboMemberGroup.TabIndex = 9;
			this.comboMemberGroup.SelectedIndexChanged += new System.EventHandler(this.comboMemberGroup_SelectedIndexChanged);
			this.comboMemberGroup.TextChanged += new System.EventHandler(this.comboMemberGroup_TextChanged);
			// 
			// listGroupMembers
			// 
			this.listGroupMembers.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.listGroupMembers.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																								this.columnHeader73,
																								this.columnHeader74});
			this.listGroupMembers.FullRowSelect = true;
			this.listGroupMembers.HideSelection = false;
			this.listGroupMembers.Location = new System.Drawing.Point(521, 12);
			this.listGroupMembers.MultiSelect = false;
			this.listGroupMembers.Name = "listGroupMembers";
			this.listGroupMembers.OwnerDraw = true;
			this.listGroupMembers.Size = new System.Drawing.Size(248, 171);
			this.listGroupMembers.TabIndex = 12;
			this.listGroupMembers.UseCompatibleStateImageBehavior = false;
			this.listGroupMembers.View = System.Windows.Forms.View.Details;
			this.listGroupMembers.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.listView_DrawColumnHeader);
			this.listGroupMembers.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.listView_DrawItem);
			this.listGroupMembers.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.listView_DrawSubItem);
			this.listGroupMembers.SelectedIndexChanged += new System.EventHandler(this.listGroupMembers_SelectedIndexChanged);
			// 
			// columnHeader73
			// 
			this.columnHeader73.Text = "Effective from period";
			this.columnHeader73.Width = 110;
			// 
			// columnHeader74
			// 
			this.columnHeader74.Text = "Goup";
			// 
			// nudMemberYear
			// 
			this.nudMemberYear.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.nudMemberYear.Location = new System.Drawing.Point(602, 191);
			this.nudMemberYear.Maximum = new System.Decimal(new int[] {
																		  3000,
																		  0,
																		  0,
																		  0});
			this.nudMemberYear.Minimum = new System.Decimal(new int[] {
																		  2005,
																		  0,
																		  0,
																		  0});
			this.nudMemberYear.Name = "nudMemberYear";
			this.nudMemberYear.Size = new System.Drawing.Size(52, 20);
			this.nudMemberYear.TabIndex = 13;
			this.nudMemberYear.Value = new System.Decimal(new int[] {
																		2006,
																		0,
																		0,
																		0});
			this.nudMemberYear.ValueChanged += new System.EventHandler(this.nudMemberYear_ValueChanged);
			// 
			// comboMemberPeriod
			// 
			this.comboMemberPeriod.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.comboMemberPeriod.FormattingEnabled = true;
			this.comboMemberPeriod.Location = new System.Drawing.Point(657, 190);
			this.comboMemberPeriod.Name = "comboMemberPeriod";
			this.comboMemberPeriod.Size = new System.Drawing.Size(75, 21);
			this.comboMemberPeriod.TabIndex = 14;
			this.comboMemberPeriod.SelectedIndexChanged += new System.EventHandler(this.comboMemberPeriod_SelectedIndexChanged);
			this.comboMemberPeriod.TextChanged += new System.EventHandler(this.comboMemberPeriod_TextChanged);
			// 
			// labelMemberPeriod
			// 
			this.labelMemberPeriod.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.labelMemberPeriod.AutoSize = true;
			this.labelMemberPeriod.Location = new System.Drawing.Point(521, 195);
			this.labelMemberPeriod.Name = "labelMemberPeriod";
			this.labelMemberPeriod.Size = new System.Drawing.Size(75, 13);
			this.labelMemberPeriod.TabIndex = 15;
			this.labelMemberPeriod.Text = "Effective from:";
			// 
			// btnMemberUpdate
			// 
			this.btnMemberUpdate.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.btnMemberUpdate.Location = new System.Drawing.Point(653, 252);
			this.btnMemberUpdate.Name = "btnMemberUpdate";
			this.btnMemberUpdate.Size = new System.Drawing.Size(60, 23);
			this.btnMemberUpdate.TabIndex = 18;
			this.btnMemberUpdate.Text = "Update";
			this.btnMemberUpdate.UseVisualStyleBackColor = true;
			this.btnMemberUpdate.Click += new System.EventHandler(this.btnMemberUpdate_Click);
			// 
			// btnMemberAdd
			// 
			this.btnMemberAdd.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.btnMemberAdd.Location = new System.Drawing.Point(587, 252);
			this.btnMemberAdd.Name = "btnMemberAdd";
			this.btnMemberAdd.Size = new System.Drawing.Size(60, 23);
			this.btnMemberAdd.TabIndex = 17;
			this.btnMemberAdd.Text = "Add";
			this.btnMemberAdd.UseVisualStyleBackColor = true;
			this.btnMemberAdd.Click += new System.EventHandler(this.btnMemberAdd_Click);
			// 
			// btnMemberDelete
			// 
			this.btnMemberDelete.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.btnMemberDelete.Location = new System.Drawing.Point(521, 252);
			this.btnMemberDelete.Name = "btnMemberDelete";
			this.btnMemberDelete.Size = new System.Drawing.Size(60, 23);
			this.btnMemberDelete.TabIndex = 16;
			this.btnMemberDelete.Text = "Delete";
			this.btnMemberDelete.UseVisualStyleBackColor = true;
			this.btnMemberDelete.Click += new System.EventHandler(this.btnMemberDelete_Click);
			// 
			// frmSalesGroups
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(784, 764);
			this.Controls.Add(this.btnMemberUpdate);
			this.Controls.Add(this.btnMemberAdd);
			this.Controls.Add(this.btnMemberDelete);
			this.Controls.Add(this.nudMemberYear);
			this.Controls.Add(this.comboMemberPeriod);
			this.Controls.Add(this.labelMemberPeriod);
			this.Controls.Add(this.listGroupMembers);
			this.Controls.Add(this.comboMemberGroup);
			this.Controls.Add(this.labelMemberGroup);
			this.Controls.Add(this.textGroupName);
			this.Controls.Add(this.labelGroupName);
			this.Controls.Add(this.listSalesReps);
			this.Controls.Add(this.btnUpdateSalesGroup);
			this.Controls.Add(this.btnAddSalesGroup);
			this.Controls.Add(this.btnDeleteSalesGroup);
			this.Controls.Add(this.listSalesGroups);
			this.Controls.Add(this.btnClose);
			this.KeyPreview = true;
			this.MinimumSize = new System.Drawing.Size(659, 798);
			this.Name = "frmSalesGroups";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "e-automate Comissions Module - Sales Rep Groups";
			this.Load += new System.EventHandler(this.frmSalesGroups_Load);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(frmSalesGroups_KeyUp);
			((System.ComponentModel.ISupportInitialize)(this.nudMemberYear)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
