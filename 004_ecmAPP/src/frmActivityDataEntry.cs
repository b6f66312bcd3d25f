/*
 * Provides a modal dialog for entering and editing unit volumes of external activities per sales
 * rep. On load it fills the activity and rep lists through ecmContext and then runs
 * ControlVisibility. Every selection change rebuilds a summary label, reloads the entry list for
 * the chosen activity and rep pair, and recomputes which buttons are enabled. Selecting an
 * activity limits the effective date to the activity's commission periods. Add and Update validate
 * the count, map the date to a commission period, write through ecmContext and refresh the form.
 * All shared state lives in the controls, with ids kept in item Tags.
 */
#region namespace imports
using System;
using System.Drawing;
using System.Windows.Forms;
#endregion

namespace ecmAPP
{
	public class frmActivityDataEntry : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Each item's Tag holds the activity id as an int, and SubItems[1] text is the unit name.
		/// The Tags of SubItems[2] and SubItems[3] hold the from and to commission period ids, and
		/// the handlers cast them directly.
		/// </summary>
		private System.Windows.Forms.ListView listExternalActivities;
		private System.Windows.Forms.ColumnHeader columnHeader40;
		private System.Windows.Forms.ColumnHeader columnHeader41;
		private System.Windows.Forms.ColumnHeader columnHeader42;
		private System.Windows.Forms.ColumnHeader columnHeader43;
		/// <summary>
		/// Each item carries the rep id in its Tag, read as an int for totals and new entries.
		/// </summary>
		private System.Windows.Forms.ListView listSalesReps;
		private System.Windows.Forms.ColumnHeader columnHeader12;
		private System.Windows.Forms.Label labelSelection;
		private System.Windows.Forms.Label labelUnits;
		private System.Windows.Forms.TextBox textUnitCount;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.DateTimePicker dtpEffectiveDate;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.Button btnUpdate;
		private System.Windows.Forms.Button btnExit;
		/// <summary>
		/// Each row carries the entry id in its Tag, the effective DateTime in SubItems[1].Tag and
		/// the volume text in SubItems[2]. Selecting a row copies the date and volume into the
		/// editors.
		/// </summary>
		private System.Windows.Forms.ListView listDataEntry;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;

		#region constructor and system-generated initalization code
		/// <summary>
		/// The constructor is private, so the form is only created through Init. A null icon keeps
		/// the default form icon.
		/// </summary>
		private frmActivityDataEntry(Icon appIcon)
		{
			InitializeComponent();
			if (appIcon != null) Icon = appIcon;
		}
		/// <summary>
		/// Instantiate and display this form as a modal dialog
		/// </summary>
		public static void Init(Icon appIcon)
		{
			frmActivityDataEntry activityDataEntryForm = new frmActivityDataEntry(appIcon);
			// ShowDialog blocks until the form closes, and closing a modally shown form does not
			// dispose it, so Dispose is called explicitly afterwards.
			activityDataEntryForm.ShowDialog();
			activityDataEntryForm.Dispose();
		}
		#endregion

		#region event handlers

		private void activityDataEntryForm_Load(object sender, System.EventArgs e)
		{
			// General form setup
			listExternalActivities.Columns[listExternalActivities.Columns.Count - 1].Width = -2;
			// A width of -2 makes the last column of each list fill the list's remaining width.
			listSalesReps.Columns[listSalesReps.Columns.Count - 1].Width = -2;
			listDataEntry.Columns[listDataEntry.Columns.Count - 1].Width = -2;
			// This wide date range stays in effect until an activity is selected and narrows it.
			dtpEffectiveDate.MinDate = new System.DateTime(2005, 01, 01);
			dtpEffectiveDate.MaxDate = new System.DateTime(9998, 12, 31);
			// Populate the list of business activities:		
			ecmContext.PopulateExternalActivityList(listExternalActivities);
			// Populate list of sales rep's:
			ecmContext.PopulateSalesReps(listSalesReps);
			// Control the visibility of textboxes and labels:
			ControlVisibility(sender, e);        
		}

		/// <summary>
		/// Wired to the sales-rep list's SelectedIndexChanged and called after every other change.
		/// It rebuilds the summary label, reloads or clears the entry list, then recomputes the
		/// buttons. A Tag id of 0 counts as no selection.
		/// </summary>
		private void ControlVisibility(System.Object sender, System.EventArgs e)
		{
			System.Text.StringBuilder selection = new System.Text.StringBuilder();
			int selectedExternalActivity = 0;
			int selectedSalesRep = 0;
			if (listExternalActivities.SelectedItems.Count > 0)
			{
				ListViewItem selectedItem = listExternalActivities.SelectedItems[0];
				selectedExternalActivity = (int)selectedItem.Tag;
				selection.Append("External activity: " + selectedItem.Text);
			}
			else
			{
				selection.Append("No external activity selected.");
			}
			selection.Append(System.Environment.NewLine);
			if (listSalesReps.SelectedItems.Count > 0)
			{
				ListViewItem selectedItem = listSalesReps.SelectedItems[0];
				selectedSalesRep = (int)selectedItem.Tag;
				selection.Append("Sales rep: " + selectedItem.Text);              
			}
			else
			{
				selection.Append("No sales rep selected.");
			} 
			// For example, with activity 3 and rep 7 selected the label gets a third line showing
			// the total from ecmContext. With only one selected it has two lines and the entry
			// list is cleared.
			if (selectedExternalActivity > 0 && selectedSalesRep > 0)
			{
				int totalVolume = ecmContext.TotalExternalActivityVolume(selectedExternalActivity, selectedSalesRep);
				selection.Append(System.Environment.NewLine + "Total volume to date: " + totalVolume.ToString());
			}
			labelSelection.Text = selection.ToString();
			if (selectedExternalActivity > 0 && selectedSalesRep > 0)
			{
				ecmContext.PopulateExternalActivityData(selectedExternalActivity, selectedSalesRep, listDataEntry);
			}
			else
			{
				listDataEntry.Items.Clear();
			}
			EnableButtons(sender, e);
		}

		private void listExternalActivities_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The range is widened before it is narrowed because setting a MinDate later than the
			// current MaxDate, or the reverse, throws. Widening first lets any activity's bounds
			// be applied in this order.
			dtpEffectiveDate.MinDate = new System.DateTime(2005, 01, 01);
			dtpEffectiveDate.MaxDate = new System.DateTime(9998, 12, 31);
			if (listExternalActivities.SelectedItems.Count > 0)
			{
				// GetDependentData:
				ListViewItem selectedItem = listExternalActivities.SelectedItems[0];
				int fromCommissionPeriodId = (int)selectedItem.SubItems[2].Tag;
				int toCommissionPeriodId = (int)selectedItem.SubItems[3].Tag;
				System.DateTime fromCommissionPeriodStartDate = System.DateTime.MinValue;
				System.DateTime fromCommissionPeriodEndDate = System.DateTime.MaxValue;
				System.DateTime toCommissionPeriodStartDate = System.DateTime.MinValue;
				System.DateTime toCommissionPeriodEndDate = System.DateTime.MaxValue;
				// Only the start of the from period and the end of the to period are used, so the
				// picker allows any date across the activity's whole span of periods.
				ecmContext.DatesForCommissionPeriod(fromCommissionPeriodId, out fromCommissionPeriodStartDate, out fromCommissionPeriodEndDate);
				ecmContext.DatesForCommissionPeriod(toCommissionPeriodId, out toCommissionPeriodStartDate, out toCommissionPeriodEndDate);
				// Setup the form accordingly:
				labelUnits.Text = selectedItem.SubItems[1].Text + ":";
				dtpEffectiveDate.MinDate = fromCommissionPeriodStartDate;
				dtpEffectiveDate.MaxDate = toCommissionPeriodEndDate;
			}
			else
			{
				labelUnits.Text = "Units";
			}
			ControlVisibility(sender, e);
		}

		/// <summary>
		/// Setting Text and Value raises TextChanged and ValueChanged, which run EnableButtons.
		/// Both buttons are disabled after those assignments and stay disabled until the count or
		/// date is next changed.
		/// </summary>
		private void listDataEntry_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (listDataEntry.SelectedItems.Count > 0)
			{
				ListViewItem selectedItem = listDataEntry.SelectedItems[0];
				textUnitCount.Text = selectedItem.SubItems[2].Text;
				dtpEffectiveDate.Value = (System.DateTime)selectedItem.SubItems[1].Tag;
				btnAdd.Enabled = false;
				btnUpdate.Enabled = false;
			}
			else
			{
				// Deselecting only clears the count; the date keeps its last value.
				textUnitCount.Text = "";
			}
		}

		/// <summary>
		/// Also wired to the count box's TextChanged and the date picker's ValueChanged. Add needs
		/// an activity and rep, no entry selected and a non-empty count. Update needs the same but
		/// with an entry selected, so both are never enabled at once.
		/// </summary>
		private void EnableButtons(System.Object sender, System.EventArgs e)
		{
			btnAdd.Enabled = 
				listExternalActivities.SelectedItems.Count > 0 &&
				listSalesReps.SelectedItems.Count > 0 &&
				listDataEntry.SelectedItems.Count == 0 &&
				textUnitCount.Text.Length > 0;
			btnUpdate.Enabled =
				listExternalActivities.SelectedItems.Count > 0 &&
				listSalesReps.SelectedItems.Count > 0 &&
				listDataEntry.SelectedItems.Count > 0 &&
				textUnitCount.Text.Length > 0;
		}

		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			int unitCount = 0;
			bool isValid = true;
			try
			{
				// Int32.Parse throws for empty, non-numeric or out-of-range text, which lands in
				// the catch. Zero or negative values get the other warning. For example, "12"
				// passes, "0" warns and "1.5" is caught.
				unitCount = System.Int32.Parse(textUnitCount.Text);
				if (0 >= unitCount)
				{
					MessageBox.Show("The unit count (volume) must be a positive integer value!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					isValid = false;                  
				}
			}
			catch
			{
				MessageBox.Show("The unit count (volume) must be a valid and positive integer value!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				isValid = false;				
			}
			if (isValid)
			{
				int externalActivityId = (int)listExternalActivities.SelectedItems[0].Tag;
				int salesRepId = (int)listSalesReps.SelectedItems[0].Tag;
				System.DateTime effectiveDateTime = dtpEffectiveDate.Value;
				// The commission period is derived from the chosen date, not from the activity's
				// period range.
				int commissionPeriodId = ecmContext.CommissionPeriodForDate(effectiveDateTime);
				try
				{
					ecmContext.AddExternalActivityData(externalActivityId, salesRepId, effectiveDateTime, unitCount, commissionPeriodId);
					// Clearing the count fires TextChanged. ControlVisibility then reloads the
					// entries, so the new row and the new total appear.
					textUnitCount.Text = "";
					// Re-adjust the form setup:	
					ControlVisibility(sender, e);
				}
				catch (System.Exception ex)
				{
					// A failed write leaves the typed count in place so it can be retried.
					MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}

			}
		}

		private void btnUpdate_Click(object sender, System.EventArgs e)
		{
			int unitCount = 0;
			bool isValid = true;
			try
			{
				unitCount = System.Int32.Parse(textUnitCount.Text);
				if (0 >= unitCount)
				{
					MessageBox.Show("The unit count (volume) must be a positive integer value!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					isValid = false;                  
				}
			}
			catch
			{
				MessageBox.Show("The unit count (volume) must be a valid and positive integer value!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				isValid = false;				
			}
			if (isValid)
			{
				// Only the entry id comes from the selection. Activity and rep are not passed, so
				// an update changes just that row's date, volume and period.
				int externalActivityDataId = (int)listDataEntry.SelectedItems[0].Tag;
				System.DateTime effectiveDateTime = dtpEffectiveDate.Value;
				int commissionPeriodId = ecmContext.CommissionPeriodForDate(effectiveDateTime);
				try
				{
					ecmContext.UpdateExternalActivityData(externalActivityDataId, effectiveDateTime, unitCount, commissionPeriodId);
					textUnitCount.Text = "";
					// Re-adjust the form setup:	
					ControlVisibility(sender, e);
				}
				catch (System.Exception ex)
				{
					MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		private void btnExit_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		// list view event handlers:
		private void listView_DrawItem(object sender, System.Windows.Forms.DrawListViewItemEventArgs e)
		{
			// not implemented
		}   
 
		private void listView_DrawSubItem(object sender, System.Windows.Forms.DrawListViewSubItemEventArgs e)
		{
			// Paints each cell itself. Unselected cells are white. Selected cells are RoyalBlue
			// when the list has focus and a focused item, otherwise LightBlue, and their text is
			// white.
			ListView listView = (ListView)sender;
			Brush backgroundBrush = Brushes.White;
			if (e.Item.Selected == true)
			{
				if (listView.Focused && listView.FocusedItem != null)
				{
					backgroundBrush = Brushes.RoyalBlue;
				}
				else
				{
					backgroundBrush = Brushes.LightBlue;
				}
			}
			// Fill background: 
			e.Graphics.FillRectangle(backgroundBrush, e.Bounds);
			e.Graphics.DrawString(
				e.SubItem.Text, e.Item.Font,
				e.Item.Selected ? Brushes.White : Brushes.Black,
				e.Bounds, StringFormat.GenericDefault);
		}

		private void listView_DrawColumnHeader(object sender, System.Windows.Forms.DrawListViewColumnHeaderEventArgs e)
		{
			// Headers keep the default look.
			e.DrawBackground();
			e.DrawText();
		}

		#endregion

		private void frmActivityDateEntry_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// KeyPreview is set, so keys released anywhere on the form reach this handler, which
			// passes them to the help system with this form's context id.
			DG.Utils.UI.HelpSystem.CaptureAppKeys(sender, e, DG.Utils.UI.HelpSystem.ContextIDs.cidECM_frmActivityDataEntry);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components is disposed only when managed resources are being released.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.listExternalActivities = new System.Windows.Forms.ListView();
			this.columnHeader40 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader41 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader42 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader43 = new System.Windows.Forms.ColumnHeader();
			this.listSalesReps = new System.Windows.Forms.ListView();
			this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
			this.labelSelection = new System.Windows.Forms.Label();
			this.labelUnits = new System.Windows.Forms.Label();
			this.textUnitCount = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.dtpEffectiveDate = new System.Windows.Forms.DateTimePicker();
			this.btnAdd = new System.Windows.Forms.Button();
			this.btnUpdate = new System.Windows.Forms.Button();
			this.btnExit = new System.Windows.Forms.Button();
			this.listDataEntry = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// listExternalActivities
			// 
			this.listExternalActivities.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                                this.columnHeader40,
                                                                                                this.columnHeader41,
                                                                                                this.columnHeader42,
                                                                                                this.columnHeader43});
			this.listExternalActivities.FullRowSelect = true;
			this.listExternalActivities.HideSelection = false;
			this.listExternalActivities.Location = new System.Drawing.Point(4, 4);
			this.listExternalActivities.Name = "listExternalActivities";
			this.listExternalActivities.OwnerDraw = true;
			this.listExternalActivities.Size = new System.Drawing.Size(400, 320);
			this.listExternalActivities.TabIndex = 2;
			this.listExternalActivities.UseCompatibleStateImageBehavior = false;
			this.listExternalActivities.View = System.Windows.Forms.View.Details;
			this.listExternalActivities.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.listView_DrawColumnHeader);
			this.listExternalActivities.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.listView_DrawItem);
			this.listExternalActivities.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.listView_DrawSubItem);
			this.listExternalActivities.SelectedIndexChanged += new System.EventHandler(this.listExternalActivities_SelectedIndexChanged);
			// 
			// columnHeader40
			// 
			this.columnHeader40.Text = "External activity";
			this.columnHeader40.Width = 160;
			// 
			// columnHeader41
			// 
			this.columnHeader41.Text = "Units";
			this.columnHeader41.Width = 100;
			// 
			// columnHeader42
			// 
			this.columnHeader42.Text = "From";
			this.columnHeader42.Width = 70;
			// 
			// columnHeader43
			// 
			this.columnHeader43.Text = "To";
			this.columnHeader43.Width = 70;
			// 
			// listSalesReps
			// 
			this.listSalesReps.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                        this.columnHeader12});
			this.listSalesReps.HideSelection = false;
			this.listSalesReps.Location = new System.Drawing.Point(410, 4);
			this.listSalesReps.Name = "listSalesReps";
			this.listSalesReps.OwnerDraw = true;
			this.listSalesReps.Size = new System.Drawing.Size(190, 320);
			this.listSalesReps.TabIndex = 3;
			this.listSalesReps.UseCompatibleStateImageBehavior = false;
			this.listSalesReps.View = System.Windows.Forms.View.Details;
			this.listSalesReps.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.listView_DrawColumnHeader);
			this.listSalesReps.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.listView_DrawItem);
			this.listSalesReps.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.listView_DrawSubItem);
			this.listSalesReps.SelectedIndexChanged += new System.EventHandler(this.ControlVisibility);
			// 
			// columnHeader12
			// 
			this.columnHeader12.Text = "Sales person";
			this.columnHeader12.Width = 120;
			// 
			// labelSelection
			// 
			this.labelSelection.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.labelSelection.Location = new System.Drawing.Point(304, 346);
			this.labelSelection.Name = "labelSelection";
			this.labelSelection.Size = new System.Drawing.Size(294, 43);
			this.labelSelection.TabIndex = 4;
			this.labelSelection.Text = "label1";
			this.labelSelection.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelUnits
			// 
			this.labelUnits.Location = new System.Drawing.Point(304, 399);
			this.labelUnits.Name = "labelUnits";
			this.labelUnits.Size = new System.Drawing.Size(35, 23);
			this.labelUnits.TabIndex = 5;
			this.labelUnits.Text = "Units:";
			this.labelUnits.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textUnitCount
			// 
			this.textUnitCount.Location = new System.Drawing.Point(388, 401);
			this.textUnitCount.Name = "textUnitCount";
			this.textUnitCount.Size = new System.Drawing.Size(100, 20);
			this.textUnitCount.TabIndex = 6;
			this.textUnitCount.TextChanged += new System.EventHandler(this.EnableButtons);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(304, 434);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(78, 23);
			this.label1.TabIndex = 7;
			this.label1.Text = "Effective date:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dtpEffectiveDate
			// 
			this.dtpEffectiveDate.Location = new System.Drawing.Point(388, 435);
			this.dtpEffectiveDate.Name = "dtpEffectiveDate";
			this.dtpEffectiveDate.Size = new System.Drawing.Size(200, 20);
			this.dtpEffectiveDate.TabIndex = 8;
			this.dtpEffectiveDate.ValueChanged += new System.EventHandler(this.EnableButtons);
			// 
			// btnAdd
			// 
			this.btnAdd.Location = new System.Drawing.Point(388, 478);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(75, 23);
			this.btnAdd.TabIndex = 9;
			this.btnAdd.Text = "Add";
			this.btnAdd.UseVisualStyleBackColor = true;
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// btnUpdate
			// 
			this.btnUpdate.Location = new System.Drawing.Point(513, 478);
			this.btnUpdate.Name = "btnUpdate";
			this.btnUpdate.Size = new System.Drawing.Size(75, 23);
			this.btnUpdate.TabIndex = 10;
			this.btnUpdate.Text = "Update";
			this.btnUpdate.UseVisualStyleBackColor = true;
			this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
			// 
			// btnExit
			// 
			this.btnExit.Location = new System.Drawing.Point(523, 533);
			this.btnExit.Name = "btnExit";
			this.btnExit.Size = new System.Drawing.Size(75, 23);
			this.btnExit.TabIndex = 11;
			this.btnExit.Text = "Close";
			this.btnExit.UseVisualStyleBackColor = true;
			this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
			// 
			// listDataEntry
			// 
			this.listDataEntry.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                        this.columnHeader1,
                                                                                        this.columnHeader2,
                                                                                        this.columnHeader3});
			this.listDataEntry.FullRowSelect = true;
			this.listDataEntry.HideSelection = false;
			this.listDataEntry.Location = new System.Drawing.Point(4, 330);
			this.listDataEntry.Name = "listDataEntry";
			this.listDataEntry.OwnerDraw = true;
			this.listDataEntry.Size = new System.Drawing.Size(294, 226);
			this.listDataEntry.TabIndex = 12;
			this.listDataEntry.UseCompatibleStateImageBehavior = false;
			this.listDataEntry.View = System.Windows.Forms.View.Details;
			this.listDataEntry.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.listView_DrawColumnHeader);
			this.listDataEntry.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.listView_DrawItem);
			this.listDataEntry.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.listView_DrawSubItem);
			this.listDataEntry.SelectedIndexChanged += new System.EventHandler(this.listDataEntry_SelectedIndexChanged);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Entry";
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Effective Date";
			this.columnHeader2.Width = 120;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Volume";
			this.columnHeader3.Width = 90;
			// 
			// frmActivityDataEntry
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(613, 568);
			this.Controls.Add(this.listDataEntry);
			this.Controls.Add(this.btnExit);
			this.Controls.Add(this.btnUpdate);
			this.Controls.Add(this.btnAdd);
			this.Controls.Add(this.dtpEffectiveDate);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.textUnitCount);
			this.Controls.Add(this.labelUnits);
			this.Controls.Add(this.labelSelection);
			this.Controls.Add(this.listSalesReps);
			this.Controls.Add(this.listExternalActivities);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmActivityDataEntry";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "e-automate Commission Module: External Activity Data Entry";
			this.Load += new System.EventHandler(this.activityDataEntryForm_Load);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmActivityDateEntry_KeyUp);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

	}
}
