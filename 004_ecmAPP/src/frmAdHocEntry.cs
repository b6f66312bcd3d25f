/*
 * Shows a modal dialog for listing, adding, editing and deleting ad hoc commission payments for
 * one commission period, optionally tied to a single invoice. One Init overload opens the plain
 * dialog; the other also builds two side-by-side lists of the invoice's credit/debit details and
 * original payables above the main list. The form keeps one editor (description, sales rep,
 * amount, optional invoice lookup) that the selection handler and the Create button fill and show,
 * and the Update/Add button saves through ecmContext. After each save or delete, RefreshEntryList
 * reloads the list and returns the editor to its hidden idle state. The _processEvents flag is
 * shared so that selection changes made by the code itself are ignored.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using DG.Controls;
using DG.DB;
using DG.Utils.UI;
using DG.DB.Utils.ControlBL;

namespace ecmAPP
{
	public class frmAdHocEntry : System.Windows.Forms.Form
	{
		/// <summary>
		/// Period whose entries are listed and to which every create, update and delete is applied.
		/// </summary>
		private int _commissionPeriod;
		/// <summary>
		/// Invoice the dialog is restricted to; 0 in the plain dialog, which ecmContext also
		/// receives when listing entries.
		/// </summary>
		private int _forInvoiceID;
		private string _forInvoiceNumber;
		/// <summary>
		/// Amount pre-filled by Create in restricted mode; forced to 0.0 otherwise.
		/// </summary>
		private double _defaultAmount;
		/// <summary>
		/// _restrictedMode is true only for a positive invoice ID. _readOnly hides or disables
		/// every editing button. _processEvents is cleared around programmatic list changes so the
		/// selection handler skips them.
		/// </summary>
		private bool _restrictedMode, _readOnly, _processEvents;

        /// <summary>
        /// These panel controls are created only by the invoice overload of Init, after the
        /// constructor, so they stay null in the plain dialog; the null checks in Load and the
        /// resize handler rely on that.
        /// </summary>
        private Label lblCreditDebit;
        private ListView listCreditDebitDetails;
        private ColumnHeader hdrCreditDebit1;
        private ColumnHeader hdrCreditDebit2;
        private ColumnHeader hdrCreditDebit3;
        private ColumnHeader hdrCreditDebit4;
        private ColumnHeader hdrCreditDebit5;

        private Label lblOriginal;
        private ListView listOriginalPayables;
        private ColumnHeader hdrPayable1;
        private ColumnHeader hdrPayable2;
        private ColumnHeader hdrPayable3;
        private ColumnHeader hdrPayable4;
        private ColumnHeader hdrPayable5;

		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Each row's Tag is the payment ID. Sub-item 2 carries the rep text and ID tag, 3 the
		/// description, 4 a currency tag, 5 the invoice number text and ID tag, and 6 a bool "user
		/// entered" tag.
		/// </summary>
		private ListView listAdHocCommissions;
		private ColumnHeader columnHeader1;
		private Button btnExit;
		private ColumnHeader columnHeader2;
		private ColumnHeader columnHeader3;
		private ColumnHeader columnHeader4;
		private Button btnDelete;
		private Button btnCreate;
		private Button btnUpdate;
		private ColumnHeader columnHeader5;
		private ListView listSalesReps;
		private ColumnHeader columnHeader65;
		private TextBox textDescription;
		private Label labelDescription;
		private Label labelCommission;
		private DGLookup lkupInvoice;
		private Label labelReference;
		private ColumnHeader columnHeader6;
		private DGCalc dgCalcCommission;
		private ColumnHeader columnHeader7;
		
		private frmAdHocEntry(int commissionPeriod,int invoiceID,double defaultAmount,bool readOnly,Icon appIcon) 
		{
			_commissionPeriod = commissionPeriod;
			_readOnly = readOnly;
			_processEvents = true;
			_forInvoiceID = invoiceID;
			// Any invoice ID of 0 or below gives the unrestricted dialog.
			_restrictedMode = invoiceID > 0;
			if(_restrictedMode)
			{
				// The invoice number is resolved before InitializeComponent so Load can put it
				// into the title and reference label.
				_forInvoiceNumber = ecmContext.InvoiceNumberForInvoiceID(_forInvoiceID);
				_defaultAmount = defaultAmount;
			}
			else
			{
				_forInvoiceNumber = "";
				_defaultAmount = 0.0;
			}

			InitializeComponent();
			if(appIcon != null)
				this.Icon = appIcon;
		}

		/// <summary>
		/// Opens the dialog for a whole period, read-only when that period is Finalized.
		/// </summary>
		public static void Init(int commissionPeriod,Icon appIcon)
		{
			bool thisReadOnly = ecmContext.CommissionPeriodStatus(commissionPeriod) == ecmContext.CommissionPeriodState.Finalized;

			frmAdHocEntry adHocEntryForm = new frmAdHocEntry(commissionPeriod,0,0.0,thisReadOnly,appIcon);
			adHocEntryForm.ShowDialog();
			// A form shown with ShowDialog is not disposed on close, so it is disposed here once
			// the dialog returns.
			adHocEntryForm.Dispose();
		}
		/// <summary>
		/// Opens the dialog restricted to one invoice, grows the form and adds the two detail lists
		/// above the main list before showing it.
		/// </summary>
		public static void Init(int commissionPeriod,int invoiceID,double defaultAmount,Icon appIcon)
		{
			int listIncrease = 206;
			// 206 for the new lists plus 25 and 4 gives 235 pixels of extra form height.
			int formIncrease = listIncrease + 25 + 4;

			bool thisReadOnly = ecmContext.CommissionPeriodStatus(commissionPeriod) == ecmContext.CommissionPeriodState.Finalized;

			frmAdHocEntry adHocEntryForm = new frmAdHocEntry(commissionPeriod,invoiceID,defaultAmount,thisReadOnly,appIcon);
			int minWidth = adHocEntryForm.MinimumSize.Width;
			int minHeight = adHocEntryForm.MinimumSize.Height;
			// Each panel takes half the form width less 12; for a form 709 wide that is 342, and
			// the right panel starts at 346.
			int listWidth = adHocEntryForm.Width/2 - 12;
			
			// Growing the form also raises SizeChanged, which runs before the new lists exist; the
			// handler's null check covers that.
			adHocEntryForm.Height += formIncrease;
			adHocEntryForm.MinimumSize = new Size(minWidth,minHeight+formIncrease);
			// The top-and-bottom-anchored main list is stretched by the height increase, so it is
			// moved down by the same amount and reset to 206 high to keep its size below the new
			// panels.
			adHocEntryForm.listAdHocCommissions.Top += formIncrease;
			adHocEntryForm.listAdHocCommissions.Height = listIncrease;

			adHocEntryForm.SuspendLayout();

			#region COMPONENT INITIALIZATION

            adHocEntryForm.lblCreditDebit = new System.Windows.Forms.Label();
            adHocEntryForm.listCreditDebitDetails = new System.Windows.Forms.ListView();
            adHocEntryForm.hdrCreditDebit1 = new System.Windows.Forms.ColumnHeader();
            adHocEntryForm.hdrCreditDebit2 = new System.Windows.Forms.ColumnHeader();
            adHocEntryForm.hdrCreditDebit3 = new System.Windows.Forms.ColumnHeader();
            adHocEntryForm.hdrCreditDebit4 = new System.Windows.Forms.ColumnHeader();
            adHocEntryForm.hdrCreditDebit5 = new System.Windows.Forms.ColumnHeader();
            adHocEntryForm.lblOriginal = new System.Windows.Forms.Label();
            adHocEntryForm.listOriginalPayables = new System.Windows.Forms.ListView();
            adHocEntryForm.hdrPayable1 = new System.Windows.Forms.ColumnHeader();
            adHocEntryForm.hdrPayable2 = new System.Windows.Forms.ColumnHeader();
            adHocEntryForm.hdrPayable3 = new System.Windows.Forms.ColumnHeader();
            adHocEntryForm.hdrPayable4 = new System.Windows.Forms.ColumnHeader();
            adHocEntryForm.hdrPayable5 = new System.Windows.Forms.ColumnHeader();
            // 
            // lblCreditDebit
            // 
            adHocEntryForm.lblCreditDebit.Text = "Credit/Debit Details";
            adHocEntryForm.lblCreditDebit.AutoSize = true;
            adHocEntryForm.lblCreditDebit.Location = new System.Drawing.Point(4, 10);
            // 
            // listCreditDebitDetails
            // 
            adHocEntryForm.listCreditDebitDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            adHocEntryForm.listCreditDebitDetails.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            adHocEntryForm.hdrCreditDebit1,
            adHocEntryForm.hdrCreditDebit2,
            adHocEntryForm.hdrCreditDebit3,
            adHocEntryForm.hdrCreditDebit4,
            adHocEntryForm.hdrCreditDebit5});
            adHocEntryForm.listCreditDebitDetails.FullRowSelect = true;
            adHocEntryForm.listCreditDebitDetails.HideSelection = false;
            adHocEntryForm.listCreditDebitDetails.Location = new System.Drawing.Point(4, 35);
            adHocEntryForm.listCreditDebitDetails.Name = "listCreditDebitDetails";
            adHocEntryForm.listCreditDebitDetails.Size = new System.Drawing.Size(listWidth, 206);
            adHocEntryForm.listCreditDebitDetails.TabIndex = 3;
            adHocEntryForm.listCreditDebitDetails.UseCompatibleStateImageBehavior = false;
            adHocEntryForm.listCreditDebitDetails.View = System.Windows.Forms.View.Details;
            adHocEntryForm.listCreditDebitDetails.Scrollable = true;
            // 
            // lblOriginal
            // 
            adHocEntryForm.lblOriginal.Text = "Original Base Payables";
            adHocEntryForm.lblOriginal.AutoSize = true;
            adHocEntryForm.lblOriginal.Location = new System.Drawing.Point(listWidth + 4, 10);
            // 
            // listOriginalPayables
            // 
            adHocEntryForm.listOriginalPayables.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            adHocEntryForm.listOriginalPayables.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            adHocEntryForm.hdrPayable1,
            adHocEntryForm.hdrPayable2,
            adHocEntryForm.hdrPayable3,
            adHocEntryForm.hdrPayable4,
            adHocEntryForm.hdrPayable5});
            adHocEntryForm.listOriginalPayables.FullRowSelect = true;
            adHocEntryForm.listOriginalPayables.HideSelection = false;
            adHocEntryForm.listOriginalPayables.Location = new System.Drawing.Point(listWidth + 4, 35);
            adHocEntryForm.listOriginalPayables.Name = "listOriginalPayables";
            adHocEntryForm.listOriginalPayables.Size = new System.Drawing.Size(listWidth, 206);
            adHocEntryForm.listOriginalPayables.TabIndex = 3;
            adHocEntryForm.listOriginalPayables.UseCompatibleStateImageBehavior = false;
            adHocEntryForm.listOriginalPayables.View = System.Windows.Forms.View.Details;
            adHocEntryForm.listOriginalPayables.Scrollable = true;
            // 
            // hdrCreditDebit1
            // 
            minWidth = adHocEntryForm.listCreditDebitDetails.Width;
            adHocEntryForm.hdrCreditDebit1.Text = "Description";
            adHocEntryForm.hdrCreditDebit1.Width = minWidth / 4;
            // 
            // hdrCreditDebit2
            // 
            adHocEntryForm.hdrCreditDebit2.Text = "Item";
            adHocEntryForm.hdrCreditDebit2.Width = minWidth / 8;
            // 
            // hdrCreditDebit3
            // 
            adHocEntryForm.hdrCreditDebit3.Text = "S/N";
            adHocEntryForm.hdrCreditDebit3.Width = minWidth / 8;
            // 
            // hdrCreditDebit4
            // 
            adHocEntryForm.hdrCreditDebit4.Text = "Cost";
            adHocEntryForm.hdrCreditDebit4.Width = minWidth / 4;
            // 
            // hdrCreditDebit5
            // 
            adHocEntryForm.hdrCreditDebit5.Text = "Revenue";
            // A width of -2 autosizes the column, and as the last column it fills the remaining
            // width.
            adHocEntryForm.hdrCreditDebit5.Width = -2;
            // 
            // hdrPayable1
            // 
            minWidth = adHocEntryForm.listOriginalPayables.Width;
            adHocEntryForm.hdrPayable1.Text = "Status";
            adHocEntryForm.hdrPayable1.Width = minWidth / 5;
            // 
            // hdrPayable2
            // 
            adHocEntryForm.hdrPayable2.Text = "SalesPerson";
            adHocEntryForm.hdrPayable2.Width = minWidth / 5;
            // 
            // hdrPayable3
            // 
            adHocEntryForm.hdrPayable3.Text = "Type";
            adHocEntryForm.hdrPayable3.Width = minWidth / 5;
            // 
            // hdrPayable4
            // 
            adHocEntryForm.hdrPayable4.Text = "Commissionable";
            adHocEntryForm.hdrPayable4.Width = minWidth / 5;
            // 
            // hdrPayable5
            // 
            adHocEntryForm.hdrPayable5.Text = "Amount";
            adHocEntryForm.hdrPayable5.Width = -2;
            // 
            // frmAdHocEntry
            // 
            adHocEntryForm.Controls.Add(adHocEntryForm.lblCreditDebit);
            adHocEntryForm.Controls.Add(adHocEntryForm.listCreditDebitDetails);
            adHocEntryForm.Controls.Add(adHocEntryForm.lblOriginal);
            adHocEntryForm.Controls.Add(adHocEntryForm.listOriginalPayables);

			#endregion

			// Finish layout logic.
			adHocEntryForm.ResumeLayout(true);

			// The dialog is shown only after the added controls are in place, so Load sees them
			// and fills them.
			adHocEntryForm.ShowDialog();
			adHocEntryForm.Dispose();
		}
		private void adHocEntryForm_Load(object sender, System.EventArgs e)
		{
			// The title suffix shows the invoice or the period, plus a read-only marker when the
			// period is finalized.
			if(_restrictedMode)
			{
				this.Text = this.Text + " [For Invoice " + _forInvoiceNumber + " only]" + (_readOnly?" Read-Only":"");
				labelReference.Text = "Will be associated with Invoice " + _forInvoiceNumber;
			}
			else
			{
				this.Text = this.Text + " [For period " + _commissionPeriod.ToString()	+ "]" + (_readOnly?" Read-Only":"");
			}

			if(listCreditDebitDetails!=null) // Only present when opened for an invoice.
			{
				// Both extra lists are filled for the restricting invoice.
				ecmContext.PopulateCreditDebitDetails(listCreditDebitDetails,_forInvoiceID);
				ecmContext.PopulatePayablesForOriginalInvoice(listOriginalPayables,_forInvoiceID);
			}

			ecmContext.PopulateSalesReps(listSalesReps);
			if(_restrictedMode)
			{
				// The invoice is fixed in restricted mode, so the lookup is never shown; otherwise
				// it is configured with the invoice number lookup type.
				lkupInvoice.Visible = false;
			}
			else
			{
				CoLookupCtrlType cltSalesInvoice = new CoLookupCtrlType();
				cltSalesInvoice.LoadLegacy("AR_INVOICE_NUMBER");
				lkupInvoice.SetControlType(cltSalesInvoice);
			}
			// Runs last so the list is filled and the editor starts hidden and reset.
			RefreshEntryList();
		}

		/// <summary>
		/// Keeps the two top panels at half the form width each, using the same formula as Init.
		/// </summary>
		private void frmAdHocEntry_ResizeEnd(object sender, EventArgs e)
		{
			if(this.listCreditDebitDetails!=null) // Only present when opened for an invoice.
			{
				int newWidth = this.Width/2 - 12;
				this.listCreditDebitDetails.Width = newWidth;
				this.lblOriginal.Left = newWidth + 4;
				this.listOriginalPayables.Left = newWidth + 4;
				this.listOriginalPayables.Width = newWidth;
			}
		}
		/// <summary>
		/// Covers size changes that don't end a drag, such as maximizing or setting Height in code.
		/// </summary>
		private void frmAdHocEntry_SizeChanged(object sender, EventArgs e)
		{
			frmAdHocEntry_ResizeEnd(sender,e);
		}
		/// <summary>
		/// Reloads the list and puts the editor in its idle state: nothing selected, Update hidden,
		/// Create enabled unless read-only.
		/// </summary>
		private void RefreshEntryList()
		{
			// Selection changes raised while the list is refilled are ignored, so they don't open
			// the editor.
			_processEvents = false;
			ecmContext.PopulateAdHocList(listAdHocCommissions,_commissionPeriod,_forInvoiceID);
			_processEvents = true;
			btnDelete.Enabled = false;
			btnCreate.Enabled = !_readOnly;
			btnUpdate.Visible = false;
			textDescription.Text = "";
			listSalesReps.SelectedItems.Clear();
			dgCalcCommission.NumericValue = 0;
			if(!_restrictedMode)
			{
				lkupInvoice.SetIDFireLookupID(0);
			}
			ControlVisibility(false);
		}
		/// <summary>
		/// Shows or hides the editor fields together; the invoice lookup appears only outside
		/// restricted mode.
		/// </summary>
		private void ControlVisibility(bool showControls)
		{
			labelDescription.Visible = showControls;
			textDescription.Visible = showControls;
			listSalesReps.Visible = showControls;
			labelCommission.Visible = showControls;
			dgCalcCommission.Visible = showControls;
			labelReference.Visible = showControls;
			lkupInvoice.Visible = !_restrictedMode && showControls;
		}


		private void lkupInvoice_LookupID(object sender, DG.Controls.DGLookup.DGLookupIDEventArgs e)
		{
			DataHasChanged(sender, e);
		}

		/// <summary>
		/// Bound to the description, rep list, amount and lookup changes. Save is enabled only with
		/// a non-empty description, a selected rep and a non-zero amount; for example, an amount of
		/// 0.00 keeps it disabled.
		/// </summary>
		private void DataHasChanged(object sender, System.EventArgs e)
		{
			btnUpdate.Enabled = textDescription.Text.Length>0 && listSalesReps.SelectedItems.Count>0 && dgCalcCommission.NumericValue!=0;
		}

		private void listAdHocCommissions_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(_processEvents)
			{
				if(listAdHocCommissions.SelectedItems.Count>0)
				{
					ListViewItem lvi = listAdHocCommissions.SelectedItems[0];
					// Only rows whose "user entered" tag is true can be edited; other rows leave
					// the editor unchanged and only show a message.
					if((bool)lvi.SubItems[6].Tag)
					{
						textDescription.Text = lvi.SubItems[3].Text;
						Program.SelectListEntry(lvi.SubItems[2].Text,listSalesReps);
						// The tag is unboxed as currency and then converted to double for the
						// calculator control.
						dgCalcCommission.NumericValue = (double)(currency)lvi.SubItems[4].Tag;						
						if(!_restrictedMode)
						{
							lkupInvoice.SetIDFireLookupID((int)lvi.SubItems[5].Tag);
						}					
						btnDelete.Enabled = !_readOnly;
						btnCreate.Enabled = false;
						btnUpdate.Text = "Update";
						btnUpdate.Visible = !_readOnly;
						// Update stays disabled until a change raises DataHasChanged.
						btnUpdate.Enabled = false;
						ControlVisibility(true);
						textDescription.Focus();
					}
					else 
					{
						MessageBox.Show("Cannot edit system generated entries!",
							Application.ProductName,MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
					}
				}
				else
				{
					// Deselecting returns the editor to the idle state without reloading the list.
					textDescription.Text = "";
					listSalesReps.SelectedItems.Clear();
					dgCalcCommission.NumericValue = 0;
					if(!_restrictedMode)
					{
						lkupInvoice.SetIDFireLookupID(0);
					}
					btnDelete.Enabled = false;
					btnCreate.Enabled = !_readOnly;
					btnUpdate.Enabled = false;
					ControlVisibility(false);
					listAdHocCommissions.Focus();
				}
			}

		}

		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			if(MessageBox.Show("Are you certain you wish to delete the selected ad hoc commission payment?",
				Application.ProductName,MessageBoxButtons.YesNo,MessageBoxIcon.Question)==DialogResult.Yes)
			{
				try
				{
					// The selected row's Tag is the payment ID; the list is reloaded only if the
					// delete succeeds.
					ecmContext.DeleteAdHocCommissionPayment((int)listAdHocCommissions.SelectedItems[0].Tag,_commissionPeriod);
					RefreshEntryList();
				}
				catch(Exception exc) 
				{
					MessageBox.Show(exc.Message,
						Application.ProductName,MessageBoxButtons.OK,MessageBoxIcon.Stop);
				}
			}
		}

		/// <summary>
		/// Switches the editor to Add mode. Any selection is cleared with events suppressed so the
		/// selection handler does not hide the editor again.
		/// </summary>
		private void btnCreate_Click(object sender, System.EventArgs e)
		{
			if(listAdHocCommissions.SelectedItems.Count>0)
			{
				_processEvents = false;
				listAdHocCommissions.SelectedItems.Clear();
				_processEvents = true;
			}
			textDescription.Text = "";
			listSalesReps.SelectedItems.Clear();
			// In restricted mode the amount starts at the caller's default; otherwise it starts at
			// zero.
			dgCalcCommission.NumericValue = _restrictedMode? _defaultAmount:0;
			if(!_restrictedMode)
			{
				lkupInvoice.SetIDFireLookupID(0);
			}
			btnDelete.Enabled = false;
			btnCreate.Enabled = false;
			btnUpdate.Text = "Add";
			btnUpdate.Visible = true;
			btnUpdate.Enabled = false;
			ControlVisibility(true);
			textDescription.Focus();
		}

		/// <summary>
		/// Saves the editor. With a list row selected it updates that payment; with none selected
		/// (Add mode) it creates a new one in category OTH.
		/// </summary>
		private void btnUpdate_Click(object sender, System.EventArgs e)
		{
			currency newValue = (currency) 0.0;
			bool valueOk = true;
			// Outside restricted mode, the invoice number comes from the lookup and the invoice ID
			// is read only when a number is chosen; otherwise -1 is passed.
			string selectedInvoice = _restrictedMode?_forInvoiceNumber:lkupInvoice.GetFieldValueString("InvoiceNumber");
			int invoiceID = -1;

			if(_restrictedMode)
			{
				invoiceID = _forInvoiceID;
			}
			else if(selectedInvoice.Length>0)
			{
				invoiceID = _restrictedMode?_forInvoiceID:lkupInvoice.GetFieldValueInt("InvoiceID");
			}

			try
			{
				// A failed conversion is caught below and reported as an invalid amount; a zero
				// amount is also rejected.
				newValue = (currency)dgCalcCommission.NumericValue;
				if(newValue==(currency)0.0) 
				{
					MessageBox.Show("Cannot create an ad hoc commission payment for no amount!",
						Application.ProductName,MessageBoxButtons.OK,MessageBoxIcon.Stop);
					valueOk = false;
				}
			}
			catch
			{
				MessageBox.Show("The amount must be a valid dollar value!",
					Application.ProductName,MessageBoxButtons.OK,MessageBoxIcon.Stop);
				valueOk = false;
			}
			// Update mode only: saving is refused when description, rep ID, amount and invoice
			// number all match the selected row.
			if(listAdHocCommissions.SelectedItems.Count>0)
			{
				ListViewItem lvi = listAdHocCommissions.SelectedItems[0];
				ListViewItem lviSalesRep = listSalesReps.SelectedItems[0];
				// For example, changing only the amount from 10.00 to 12.50 makes the third test
				// fail, so the update goes ahead.
				if(textDescription.Text==lvi.SubItems[3].Text 
					&& (int)lviSalesRep.Tag==(int)lvi.SubItems[2].Tag 
					&& newValue==(currency)lvi.SubItems[4].Tag
					&& selectedInvoice==lvi.SubItems[5].Text)
				{
					MessageBox.Show("Cannot update: nothing is changed!",
						Application.ProductName,MessageBoxButtons.OK,MessageBoxIcon.Stop);
					valueOk = false;
				}
			}
			if(valueOk)
			{
				try
				{
					if(listAdHocCommissions.SelectedItems.Count>0)
					{
						ecmContext.UpdateAdHocCommissionPayment((int)listAdHocCommissions.SelectedItems[0].Tag,(int)listSalesReps.SelectedItems[0].Tag,
							textDescription.Text,newValue,_commissionPeriod,invoiceID);
					}
					else
					{
						ecmContext.CreateAdHocCommissionPayment(_commissionPeriod,(int)listSalesReps.SelectedItems[0].Tag,
							textDescription.Text,newValue,ecmContext.CommissionCategory.OTH,invoiceID);
					}
					// The list is reloaded only after a successful save; on failure the editor
					// keeps its values.
					RefreshEntryList();
				}
				catch(Exception exc) 
				{
					MessageBox.Show(exc.Message,Application.ProductName,MessageBoxButtons.OK,MessageBoxIcon.Stop);
				}
			}
		}

		private void btnExit_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void frmAdHocEntry_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// KeyPreview is on, so the form sees key-ups from child controls first and passes them
			// on with this dialog's help context.
			HelpSystem.CaptureAppKeys(sender,e,HelpSystem.ContextIDs.ctxCommissionPayments);
		}

		/// <summary>
		/// Left empty so no default item drawing happens; each cell is painted in DrawSubItem.
		/// </summary>
		private void listView_DrawItem(object sender, DrawListViewItemEventArgs e)
		{
		}

		/// <summary>
		/// Paints each cell of the owner-drawn lists: white when not selected, royal blue when
		/// selected in a list that has focus and a focused item, light blue otherwise, with white
		/// text on selected rows.
		/// </summary>
		private void listView_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
		{
			ListView thisList = (ListView)sender;
			Brush clrBrush = Brushes.White;
            if (e.Item.Selected)
            {
                if (thisList.Focused && thisList.FocusedItem != null)
                    clrBrush = Brushes.RoyalBlue;
                else
                    clrBrush = Brushes.LightBlue;
            }
            e.Graphics.FillRectangle(clrBrush, e.Bounds);
            e.Graphics.DrawString(e.SubItem.Text, e.Item.Font,
                e.Item.Selected ? Brushes.White : Brushes.Black,
                e.Bounds, StringFormat.GenericDefault);
		}
		/// <summary>
		/// Headers use the default background and text.
		/// </summary>
		private void listView_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
		{
			e.DrawBackground();
			e.DrawText();
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// The ID column has width 0, so it is hidden while the payment ID stays on each row's Tag.
		/// Both owner-drawn lists share the drawing handlers, and the editor controls are anchored
		/// to the bottom so they follow the lower edge as the form grows.
		/// </summary>
		private void InitializeComponent()
		{
			this.listAdHocCommissions = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
			this.btnExit = new System.Windows.Forms.Button();
			this.btnDelete = new System.Windows.Forms.Button();
			this.btnCreate = new System.Windows.Forms.Button();
			this.btnUpdate = new System.Windows.Forms.Button();
			this.listSalesReps = new System.Windows.Forms.ListView();
			this.columnHeader65 = new System.Windows.Forms.ColumnHeader();
			this.textDescription = new System.Windows.Forms.TextBox();
			this.labelDescription = new System.Windows.Forms.Label();
			this.labelCommission = new System.Windows.Forms.Label();
			this.labelReference = new System.Windows.Forms.Label();
			this.dgCalcCommission = new DG.Controls.DGCalc();
			this.lkupInvoice = new DG.Controls.DGLookup();
			((System.ComponentModel.ISupportInitialize)(this.dgCalcCommission)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lkupInvoice)).BeginInit();
			this.SuspendLayout();
			// 
			// listAdHocCommissions
			// 
			this.listAdHocCommissions.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.listAdHocCommissions.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader1,
			this.columnHeader2,
			this.columnHeader3,
			this.columnHeader4,
			this.columnHeader5,
			this.columnHeader6,
			this.columnHeader7});
			this.listAdHocCommissions.FullRowSelect = true;
			this.listAdHocCommissions.Location = new System.Drawing.Point(4, 10);
			this.listAdHocCommissions.Name = "listAdHocCommissions";
			this.listAdHocCommissions.OwnerDraw = true;
			this.listAdHocCommissions.Size = new System.Drawing.Size(684, 206);
			this.listAdHocCommissions.TabIndex = 0;
			this.listAdHocCommissions.UseCompatibleStateImageBehavior = false;
			this.listAdHocCommissions.View = System.Windows.Forms.View.Details;
			this.listAdHocCommissions.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.listView_DrawColumnHeader);
			this.listAdHocCommissions.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.listView_DrawItem);
			this.listAdHocCommissions.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.listView_DrawSubItem);
			this.listAdHocCommissions.SelectedIndexChanged += new System.EventHandler(this.listAdHocCommissions_SelectedIndexChanged);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "ID";
			this.columnHeader1.Width = 0;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Sequence";
			this.columnHeader2.Width = 70;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Sales person";
			this.columnHeader3.Width = 180;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "Description";
			this.columnHeader4.Width = 190;
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "Amount";
			this.columnHeader5.Width = 150;
			// 
			// columnHeader6
			// 
			this.columnHeader6.Text = "Invoice number";
			this.columnHeader6.Width = 90;
			// 
			// columnHeader7
			// 
			this.columnHeader7.Text = "User entered";
			// 
			// btnExit
			// 
			this.btnExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnExit.Location = new System.Drawing.Point(606, 341);
			this.btnExit.Name = "btnExit";
			this.btnExit.Size = new System.Drawing.Size(75, 23);
			this.btnExit.TabIndex = 200;
			this.btnExit.Text = "Close";
			this.btnExit.UseVisualStyleBackColor = true;
			this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
			// 
			// btnDelete
			// 
			this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnDelete.Location = new System.Drawing.Point(606, 223);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new System.Drawing.Size(75, 23);
			this.btnDelete.TabIndex = 8;
			this.btnDelete.Text = "Delete";
			this.btnDelete.UseVisualStyleBackColor = true;
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// btnCreate
			// 
			this.btnCreate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCreate.Location = new System.Drawing.Point(606, 252);
			this.btnCreate.Name = "btnCreate";
			this.btnCreate.Size = new System.Drawing.Size(75, 23);
			this.btnCreate.TabIndex = 9;
			this.btnCreate.Text = "Create...";
			this.btnCreate.UseVisualStyleBackColor = true;
			this.btnCreate.Click += new System.EventHandler(this.btnCreate_Click);
			// 
			// btnUpdate
			// 
			this.btnUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnUpdate.Location = new System.Drawing.Point(606, 281);
			this.btnUpdate.Name = "btnUpdate";
			this.btnUpdate.Size = new System.Drawing.Size(75, 23);
			this.btnUpdate.TabIndex = 10;
			this.btnUpdate.Text = "Update";
			this.btnUpdate.UseVisualStyleBackColor = true;
			this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
			// 
			// listSalesReps
			// 
			this.listSalesReps.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.listSalesReps.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader65});
			this.listSalesReps.HideSelection = false;
			this.listSalesReps.Location = new System.Drawing.Point(67, 251);
			this.listSalesReps.Name = "listSalesReps";
			this.listSalesReps.OwnerDraw = true;
			this.listSalesReps.Size = new System.Drawing.Size(256, 112);
			this.listSalesReps.TabIndex = 3;
			this.listSalesReps.UseCompatibleStateImageBehavior = false;
			this.listSalesReps.View = System.Windows.Forms.View.Details;
			this.listSalesReps.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.listView_DrawColumnHeader);
			this.listSalesReps.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.listView_DrawItem);
			this.listSalesReps.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.listView_DrawSubItem);
			this.listSalesReps.SelectedIndexChanged += new System.EventHandler(this.DataHasChanged);
			// 
			// columnHeader65
			// 
			this.columnHeader65.Text = "Sales person";
			this.columnHeader65.Width = 240;
			// 
			// textDescription
			// 
			this.textDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.textDescription.Location = new System.Drawing.Point(67, 223);
			this.textDescription.MaxLength = 64;
			this.textDescription.Name = "textDescription";
			this.textDescription.Size = new System.Drawing.Size(510, 20);
			this.textDescription.TabIndex = 2;
			this.textDescription.TextChanged += new System.EventHandler(this.DataHasChanged);
			// 
			// labelDescription
			// 
			this.labelDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.labelDescription.AutoSize = true;
			this.labelDescription.Location = new System.Drawing.Point(1, 227);
			this.labelDescription.Name = "labelDescription";
			this.labelDescription.Size = new System.Drawing.Size(63, 13);
			this.labelDescription.TabIndex = 1;
			this.labelDescription.Text = "Description:";
			// 
			// labelCommission
			// 
			this.labelCommission.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.labelCommission.AutoSize = true;
			this.labelCommission.Location = new System.Drawing.Point(332, 257);
			this.labelCommission.Name = "labelCommission";
			this.labelCommission.Size = new System.Drawing.Size(65, 13);
			this.labelCommission.TabIndex = 4;
			this.labelCommission.Text = "Commission:";
			// 
			// labelReference
			// 
			this.labelReference.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.labelReference.Location = new System.Drawing.Point(332, 307);
			this.labelReference.Name = "labelReference";
			this.labelReference.Size = new System.Drawing.Size(245, 23);
			this.labelReference.TabIndex = 6;
			this.labelReference.Text = "Optional invoice reference:";
			this.labelReference.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// dgCalcCommission
			// 
			this.dgCalcCommission.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.dgCalcCommission.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.dgCalcCommission.CalculatorVisible = true;
			this.dgCalcCommission.CanBeEmpty = false;
			this.dgCalcCommission.CtlEnabled = -1;
			this.dgCalcCommission.DecimalPlaces = 2;
			this.dgCalcCommission.IntegerRoundingMethod = DG.Controls.DGCalc.DGCalcIntegerRoundingMethod.Round;
			this.dgCalcCommission.Location = new System.Drawing.Point(400, 253);
			this.dgCalcCommission.MinimumSize = new System.Drawing.Size(60, 22);
			this.dgCalcCommission.Name = "dgCalcCommission";
			this.dgCalcCommission.NumericMaxValue = 999999999999.0;
			this.dgCalcCommission.NumericMinValue = -999999999999.0;
			this.dgCalcCommission.NumericValue = 0.0;
			this.dgCalcCommission.Padding = new System.Windows.Forms.Padding(2);
			this.dgCalcCommission.RightToModify = ((long)(0));
			this.dgCalcCommission.RightToView = ((long)(0));
			this.dgCalcCommission.Size = new System.Drawing.Size(100, 22);
			this.dgCalcCommission.TabIndex = 5;
			this.dgCalcCommission.TextFormat = DG.Controls.DGCalc.DGCalcNumericFormat.Currency;
			this.dgCalcCommission.UseThousandsSeparator = true;
			this.dgCalcCommission.ValueChange += new System.EventHandler(this.DataHasChanged);
			// 
			// lkupInvoice
			// 
			this.lkupInvoice.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.lkupInvoice.Location = new System.Drawing.Point(332, 333);
			this.lkupInvoice.Name = "lkupInvoice";
			this.lkupInvoice.Padding = new System.Windows.Forms.Padding(2);
			this.lkupInvoice.RightToModify = ((long)(0));
			this.lkupInvoice.RightToView = ((long)(0));
			this.lkupInvoice.Size = new System.Drawing.Size(245, 21);
			this.lkupInvoice.TabIndex = 7;
			this.lkupInvoice.LookupID += new DG.Controls.DGLookup.DGLookupIDEventHandler(this.lkupInvoice_LookupID);
			// 
			// frmAdHocEntry
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(693, 375);
			this.Controls.Add(this.dgCalcCommission);
			this.Controls.Add(this.labelReference);
			this.Controls.Add(this.lkupInvoice);
			this.Controls.Add(this.labelCommission);
			this.Controls.Add(this.textDescription);
			this.Controls.Add(this.labelDescription);
			this.Controls.Add(this.listSalesReps);
			this.Controls.Add(this.btnUpdate);
			this.Controls.Add(this.btnCreate);
			this.Controls.Add(this.btnDelete);
			this.Controls.Add(this.btnExit);
			this.Controls.Add(this.listAdHocCommissions);
			this.KeyPreview = true;
			this.MinimumSize = new System.Drawing.Size(709, 413);
			this.Name = "frmAdHocEntry";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "e-automate Commission Module: ad hoc commissions";
			this.Load += new System.EventHandler(this.adHocEntryForm_Load);
			this.ResizeEnd += new System.EventHandler(this.frmAdHocEntry_ResizeEnd);
			this.SizeChanged += new System.EventHandler(this.frmAdHocEntry_SizeChanged);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmAdHocEntry_KeyUp);
			((System.ComponentModel.ISupportInitialize)(this.dgCalcCommission)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lkupInvoice)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
