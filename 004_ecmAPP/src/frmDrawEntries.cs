/*
 * Shows a modal dialog for listing, adding, updating and deleting the entries of one entry type
 * for one sales person in one commission period. Init builds the form, shows it and disposes it.
 * On load, the title and context label name the type, person and period, and RefreshEntryList
 * fills the list through ecmContext. Selecting a row copies its description and amount into the
 * edit controls, and edits enable Add or Update. Each button validates the input, calls ecmContext
 * and reloads the list.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using DG;
using DG.DB;
using DG.Environment;
using DG.Controls;
using DG.Utils.UI;
using DG.Utils;
using System.Collections.Generic;

namespace ecmAPP
{
    public class frmDrawEntries : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label labelContext;
        private System.Windows.Forms.ListView listDrawEntries;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.Label labelDescription;
        private System.Windows.Forms.TextBox textDescription;
        private System.Windows.Forms.Label labelAmount;
        private DGCalc dgCalcAmount;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnUpdate;
        private System.Windows.Forms.Button btnExit;

        private System.ComponentModel.IContainer components;

        #region Constructor

        /// <summary>
        /// Private, so the form is only built through Init; the fields are set before
        /// InitializeComponent so the Load handler can read them.
        /// </summary>
        private frmDrawEntries(int period, int salesRepID, string salesRepName, ecmContext.DrawEntryType entryType, System.Drawing.Icon appIcon)
        {
            _commissionPeriod = period;
            _salesRepID = salesRepID;
            _salesPerson = salesRepName;
            _entryType = entryType;

            InitializeComponent();

            // Display the same icon as the application if required
            if (appIcon != null)
              Icon = appIcon;
        }

        #endregion

        #region Public method

        /// <summary>
        /// Blocks until the dialog closes; the explicit Dispose is needed because a form shown with
        /// ShowDialog is hidden, not disposed, when it is closed.
        /// </summary>
        public static void Init(int period, int salesRepID, string salesRepName, ecmContext.DrawEntryType entryType, System.Drawing.Icon appIcon)
        {
            frmDrawEntries fde = new frmDrawEntries(period, salesRepID, salesRepName, entryType, appIcon);
            fde.ShowDialog();
            fde.Dispose();
        }

        #endregion

        #region Private methods

        private void frmDrawEntries_Load(object sender, EventArgs e)
        {
            // UI control defaults
            this.Text += " - " + _entryType.ToString() + " Entries";
            // For example, type Draw and period 12 give "Draw entries for sales person <name> in
            // period 12".
            labelContext.Text = _entryType.ToString() + " entries for sales person " + _salesPerson + " in period " + _commissionPeriod.ToString();
            RefreshEntryList();
        }

        /// <summary>
        /// Load errors are shown in a message box and swallowed, so the dialog stays open; button
        /// states are reset afterwards whether or not loading succeeded.
        /// </summary>
        private void RefreshEntryList()
        {
          try
          {
            ecmContext.PopulateDrawEntriesList(listDrawEntries, _commissionPeriod, _salesRepID, _entryType);
          }
          catch (Exception err)
          {
            MessageBox.Show("Failed to load existing entries: " + err.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
          }
          ControlVisibility();
        }

        private void ControlVisibility()
        {
          // Add and Update always start disabled here; only UserDataChanged turns them on, after
          // the user edits the description or amount.
          bool itemSelected = listDrawEntries.SelectedItems.Count > 0;
          btnDelete.Enabled = itemSelected;
          btnAdd.Enabled = false;
          btnUpdate.Enabled = false;
        }

        /// <summary>
        /// Setting the edit controls here can raise UserDataChanged and enable Add or Update, so
        /// ControlVisibility runs last to reset both buttons to disabled.
        /// </summary>
        private void listDrawEntries_SelectedIndexChanged(object sender, System.EventArgs e)
        {
          if (listDrawEntries.SelectedItems.Count > 0)
          {
            // Display the draw entry
            ListViewItem item = listDrawEntries.SelectedItems[0];
            textDescription.Text = item.Text;
            // SubItems[3] is the Amount column, and its Tag must hold a DG.DB.currency value; a
            // Tag of another type makes this cast throw.
            dgCalcAmount.NumericValue = (double)(DG.DB.currency)(item.SubItems[3].Tag);
          }
          else
          {
            // Nothing selected
            textDescription.Text = "";
            dgCalcAmount.NumericValue = 0;
          }
          
          // Set control visibility
          ControlVisibility();
        }

        /// <summary>
        /// Deletes without confirmation; the row's Tag must hold the entry's int ID. A failed
        /// delete skips the refresh, so the list stays as it was.
        /// </summary>
        private void btnDelete_Click(object sender, System.EventArgs e)
        {
          if (listDrawEntries.SelectedItems.Count > 0)
          {
            try
            {
              // Delete the selected entry
              ecmContext.DeleteDrawEntry((int)(listDrawEntries.SelectedItems[0].Tag));
              // Refresh the list
              RefreshEntryList();
            }
            catch (Exception err)
            {
              MessageBox.Show("Failed to delete selected entry: " + err.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
          }
        }

        /// <summary>
        /// Refuses, with a message, an amount outside ±999999.9999. This limit is far narrower than
        /// the control's own range of ±999999999999, so it is enforced here.
        /// </summary>
        private bool AmountInRange()
        {
          // Both bounds are strict: 999999.9999 and -999999.9999 pass, while 1000000 is too large
          // and -1000000 is too small.
          if (999999.9999 < dgCalcAmount.NumericValue)
          {
            MessageBox.Show("Entry value is too large!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
          }
          if (-999999.9999 > dgCalcAmount.NumericValue)
          {
            MessageBox.Show("Entry value is too small!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
          }
          return true;
        }

        /// <summary>
        /// Checks run in the order description, amount sign, then range, and the first failure
        /// shows its message and returns. For a Draw, 0 or -5 is refused as not positive; for other
        /// types -5 is accepted and only 0 is refused.
        /// </summary>
        private void btnAdd_Click(object sender, System.EventArgs e)
        {
          // Validate the user input
          if (textDescription.Text.Trim().Length == 0)
          {
            MessageBox.Show("You must supply a description (1-222 characters); only spaces is not permitted!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return;
          }
          if (_entryType != ecmContext.DrawEntryType.Draw && dgCalcAmount.NumericValue == 0)
          {
            MessageBox.Show("You must supply a non-zero dollar value for the amount!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return;
          }
          if (_entryType == ecmContext.DrawEntryType.Draw && 0 >= dgCalcAmount.NumericValue)
          {
            MessageBox.Show("You must supply a positive dollar value for the amount!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return;
          }
          if (!AmountInRange())
          {
            return;
          }

          // The entry type is passed as its int value and the description is passed untrimmed; a
          // failure is reported and the list is not reloaded.
          try
          {
            // Add the item
            ecmContext.AddDrawEntry(_commissionPeriod, (int)_entryType, _salesRepID,
              textDescription.Text, dgCalcAmount.NumericValue);

            // Reload the list
            RefreshEntryList();
          }
          catch (Exception err)
          {
            MessageBox.Show("Failed to add " + _entryType.ToString() + " entry: " + err.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
          }
        }

        /// <summary>
        /// Validation differs from btnAdd_Click only in rejecting zero for every type before the
        /// Draw check, so a zero Draw gets the non-zero message here.
        /// </summary>
        private void btnUpdate_Click(object sender, System.EventArgs e)
        {
          if (listDrawEntries.SelectedItems.Count > 0)
          {
            ListViewItem item = listDrawEntries.SelectedItems[0];

            // Validate the user input
            if (textDescription.Text.Trim().Length == 0)
            {
              MessageBox.Show("You must supply a description (1-222 characters); only spaces is not permitted!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
              return;
            }
            if (0 == dgCalcAmount.NumericValue)
            {
              MessageBox.Show("You must supply a non-zero dollar value for the amount!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
              return;
            }
            if (_entryType == ecmContext.DrawEntryType.Draw && 0 >= dgCalcAmount.NumericValue)
            {
              MessageBox.Show("You must supply a positive dollar value for the amount!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
              return;
            }
            if (!AmountInRange())
            {
              return;
            }

            // Determine if there is a change
            if (textDescription.Text != item.Text || dgCalcAmount.NumericValue != (double)(DG.DB.currency)(item.SubItems[3].Tag))
            {
              // Update the selected entry
              try
              {
                // Reached only when the description or amount differs from the selected row, so an
                // unchanged Update makes no call but still reloads the list, as does a failed one.
                ecmContext.UpdateDrawEntry((int)(item.Tag), textDescription.Text, dgCalcAmount.NumericValue);
              }
              catch (Exception err)
              {
                MessageBox.Show("Failed to update entry: " + err.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
              }
            }

            // Refresh the list
            RefreshEntryList();
          }
        }

        /// <summary>
        /// Wired to both the description's TextChanged and the amount's ValueChange; it only ever
        /// enables a button, leaving ControlVisibility to disable them.
        /// </summary>
        private void UserDataChanged(object sender, System.EventArgs e)
        {
          if (listDrawEntries.SelectedItems.Count > 0)
            btnUpdate.Enabled = true;
          else
            // No current selection; assume an "Add" situation
            btnAdd.Enabled = true;
        }

        private void btnExit_Click(object sender, System.EventArgs e)
        {
          DialogResult = DialogResult.Cancel;
          Close();
        }

        /// <summary>
        /// KeyPreview is set, so key presses in any child control also reach this handler.
        /// </summary>
        private void frmDrawEntries_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
          // Invoke the help system if a help key was pressed
          HelpSystem.CaptureAppKeys(sender, e, HelpSystem.ContextIDs.DrawEntries);
        }

        /// <summary>
        /// Left empty: in Details view each cell is painted by listView_DrawSubItem instead.
        /// </summary>
        private void listView_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
          
        }

        /// <summary>
        /// Each cell is filled and its text drawn by hand. The background is white when unselected,
        /// RoyalBlue when the row is selected in a list that has focus and a focused item, and
        /// LightBlue otherwise, with white text on selected rows. HideSelection is off, so the
        /// LightBlue case shows the selection while focus is elsewhere.
        /// </summary>
        private void listView_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
          // Create a brush for painting the item
          ListView listView = (ListView)sender;
          Brush brushBack = Brushes.White;
          if (e.Item.Selected)
  	      {
            if (listView.Focused && (listView.FocusedItem != null))
            {
              brushBack = Brushes.RoyalBlue;
            }
            else
            {
              brushBack = Brushes.LightBlue;
            }
		      }

          e.Graphics.FillRectangle(brushBack, e.Bounds);
          e.Graphics.DrawString(e.SubItem.Text, e.Item.Font,
            e.Item.Selected ? Brushes.White : Brushes.Black, e.Bounds, StringFormat.GenericDefault);
        }

        /// <summary>
        /// Headers keep the system look; only the cells are custom painted.
        /// </summary>
        private void listView_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
          // Draw the standard column header
    		  e.DrawBackground();
    		  e.DrawText();
        }

        #endregion

        #region Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // The designer's component container is disposed only on an explicit Dispose call, not
            // from a finalizer.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelContext = new System.Windows.Forms.Label();
            this.listDrawEntries = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.labelDescription = new System.Windows.Forms.Label();
            this.textDescription = new System.Windows.Forms.TextBox();
            this.labelAmount = new System.Windows.Forms.Label();
            this.dgCalcAmount = new DG.Controls.DGCalc();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgCalcAmount)).BeginInit();
            this.SuspendLayout();
            // 
            // labelContext
            // 
            this.labelContext.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelContext.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.labelContext.Location = new System.Drawing.Point(12, 9);
            this.labelContext.Name = "labelContext";
            this.labelContext.Size = new System.Drawing.Size(766, 23);
            this.labelContext.TabIndex = 0;
            this.labelContext.Text = "label1";
            this.labelContext.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // listDrawEntries
            // 
            this.listDrawEntries.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4});
            this.listDrawEntries.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.listDrawEntries.FullRowSelect = true;
            this.listDrawEntries.HideSelection = false;
            this.listDrawEntries.Location = new System.Drawing.Point(12, 48);
            this.listDrawEntries.MultiSelect = false;
            this.listDrawEntries.Name = "listDrawEntries";
            this.listDrawEntries.OwnerDraw = true;
            this.listDrawEntries.Size = new System.Drawing.Size(766, 223);
            this.listDrawEntries.TabIndex = 1;
            this.listDrawEntries.UseCompatibleStateImageBehavior = false;
            this.listDrawEntries.View = System.Windows.Forms.View.Details;
            this.listDrawEntries.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.listView_DrawColumnHeader);
            this.listDrawEntries.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.listView_DrawItem);
            this.listDrawEntries.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.listView_DrawSubItem);
            this.listDrawEntries.SelectedIndexChanged += new System.EventHandler(this.listDrawEntries_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Description";
            this.columnHeader1.Width = 480;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Created By";
            this.columnHeader2.Width = 85;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Created";
            this.columnHeader3.Width = 105;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Amount";
            this.columnHeader4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader4.Width = 90;
            // 
            // labelDescription
            // 
            this.labelDescription.AutoSize = true;
            this.labelDescription.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.labelDescription.Location = new System.Drawing.Point(15, 305);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(87, 16);
            this.labelDescription.TabIndex = 2;
            this.labelDescription.Text = "Description:";
            // 
            // textDescription
            // 
            this.textDescription.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.textDescription.Location = new System.Drawing.Point(99, 305);
            this.textDescription.MaxLength = 255;
            this.textDescription.Name = "textDescription";
            this.textDescription.Size = new System.Drawing.Size(679, 23);
            this.textDescription.TabIndex = 3;
            this.textDescription.TextChanged += new System.EventHandler(this.UserDataChanged);
            // 
            // labelAmount
            // 
            this.labelAmount.AutoSize = true;
            this.labelAmount.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.labelAmount.Location = new System.Drawing.Point(18, 350);
            this.labelAmount.Name = "labelAmount";
            this.labelAmount.Size = new System.Drawing.Size(58, 16);
            this.labelAmount.TabIndex = 4;
            this.labelAmount.Text = "Amount";
            // 
            // dgCalcAmount
            // 
            this.dgCalcAmount.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.dgCalcAmount.CalculatorVisible = true;
            this.dgCalcAmount.CanBeEmpty = true;
            this.dgCalcAmount.CtlEnabled = -1;
            this.dgCalcAmount.DecimalPlaces = 2;
            this.dgCalcAmount.Font = new System.Drawing.Font("Verdana", 9.75F);
            this.dgCalcAmount.IntegerRoundingMethod = DG.Controls.DGCalc.DGCalcIntegerRoundingMethod.dgcircRoundMath;
            this.dgCalcAmount.Location = new System.Drawing.Point(99, 340);
            this.dgCalcAmount.Margin = new System.Windows.Forms.Padding(4);
            this.dgCalcAmount.MinimumSize = new System.Drawing.Size(79, 26);
            this.dgCalcAmount.Name = "dgCalcAmount";
            this.dgCalcAmount.NumericMaxValue = 999999999999D;
            this.dgCalcAmount.NumericMinValue = -999999999999D;
            this.dgCalcAmount.NumericValue = 0;
            this.dgCalcAmount.Padding = new System.Windows.Forms.Padding(2);
            this.dgCalcAmount.RightToModify = ((long)(0));
            this.dgCalcAmount.RightToView = ((long)(0));
            this.dgCalcAmount.Size = new System.Drawing.Size(160, 26);
            this.dgCalcAmount.TabIndex = 5;
            this.dgCalcAmount.TextFormat = DG.Controls.DGCalc.DGCalcNumericFormat.Currency;
            this.dgCalcAmount.UseThousandsSeparator = true;
            this.dgCalcAmount.ValueChange += new System.EventHandler(this.UserDataChanged);
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(99, 394);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(75, 23);
            this.btnDelete.TabIndex = 6;
            this.btnDelete.Text = "Delete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(200, 393);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 23);
            this.btnAdd.TabIndex = 7;
            this.btnAdd.Text = "Add";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnUpdate
            // 
            this.btnUpdate.Location = new System.Drawing.Point(304, 392);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(75, 23);
            this.btnUpdate.TabIndex = 8;
            this.btnUpdate.Text = "Update";
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(703, 394);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(75, 23);
            this.btnExit.TabIndex = 9;
            this.btnExit.Text = "Close";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // frmDrawEntries
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(790, 427);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnUpdate);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.dgCalcAmount);
            this.Controls.Add(this.labelAmount);
            this.Controls.Add(this.textDescription);
            this.Controls.Add(this.labelDescription);
            this.Controls.Add(this.listDrawEntries);
            this.Controls.Add(this.labelContext);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDrawEntries";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "e-automate Commission Module";
            this.Load += new System.EventHandler(this.frmDrawEntries_Load);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmDrawEntries_KeyUp);
            ((System.ComponentModel.ISupportInitialize)(this.dgCalcAmount)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #endregion

        #region Private data members

        /// <summary>
        /// Set once by the constructor from Init's arguments and read by the load text and by every
        /// refresh and add call.
        /// </summary>
        private int _commissionPeriod;
        private int _salesRepID;
        private string _salesPerson;
        private ecmContext.DrawEntryType _entryType;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;

        #endregion
    }
}
