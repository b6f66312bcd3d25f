/*
 * Shows a modal dialog for viewing and editing one sales rep's commission payables. Load points
 * the filtered list at that rep's rows and fills the header with totals for the period passed in.
 * Selecting a row copies its details into the entry fields and keeps a snapshot of them, which
 * ControlPayablesVisibility compares against the fields to decide when Update may be enabled.
 * _payablesBeingUpdated suppresses change events while the code fills the fields itself. Add,
 * Update, Delete and the status menu items call ecmContext against the last processed period, then
 * refresh the totals, requery the list, clear the entry fields and recompute the buttons.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using DG.DB;
using DG.Utils.UI;
using DG.DB.Utils.ControlBL;
using DG.Utils;
using DG.EA.UI;
using DG.Controls;
using DG.Controls.Filter;

namespace ecmAPP
{
	public class frmSalesRepPayables : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnPayableDelete;
		private System.Windows.Forms.Button btnPayableUpdate;
		private System.Windows.Forms.Button btnPayableAdd;
		private DG.Controls.DGCalc dgCalcPayable;
		private System.Windows.Forms.Label labelCommission;
		private System.Windows.Forms.TextBox textPayableDescription;
		private System.Windows.Forms.Label labelDescription;
		private DG.EA.UI.CustomFilteredVList flPayables;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.Label labelReference;
		private DG.Controls.DGLookup lkupInvoice;
		/// <summary>
		/// Period passed to Init; it drives the list's read-only state and the header totals.
		/// </summary>
		private int _commissionPeriod;
		private int _salesRepID;
        private string _salesPerson;
        /// <summary>
        /// Last processed period; add, update and delete write against it, and its status decides
        /// whether editing is possible.
        /// </summary>
        private int _currentPeriod;
		/// <summary>
		/// Set while code fills the entry fields, so PayableDataMayHaveChanged ignores the change
		/// events this raises.
		/// </summary>
		private bool _payablesBeingUpdated;
		/// <summary>
		/// Snapshot of the selected row, used to detect whether the user has changed anything.
		/// </summary>
		private string _payableDescription;
		private DG.DB.currency _payableAmount;
		private int _invoiceID;
        private ecmContext.CommissionPeriodState _commissionPeriodStatus;
        private ecmContext.CommissionPeriodState _currentPeriodStatus;
		private Label labelContext;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private frmSalesRepPayables( int commissionPeriod, int salesRepID, string salesPerson, Icon appIcon )
		{
			_commissionPeriod = commissionPeriod;
            _salesRepID = salesRepID;
            _salesPerson = salesPerson;
            // Looked up once, so the form keeps using these values even if the period changes
            // while it is open.
            _currentPeriod = ecmContext.LastCommissionPeriodProcessed();
            _currentPeriodStatus = ecmContext.CommissionPeriodStatus( _currentPeriod );
            _commissionPeriodStatus = ecmContext.CommissionPeriodStatus( _commissionPeriod );
			InitializeComponent();

            // Set the form icon
			if ( appIcon != null )
			{
				this.Icon = appIcon;
			}
		}

		/// <summary>
		/// Blocks until the dialog closes; ShowDialog does not dispose the form on close, so
		/// Dispose is called explicitly.
		/// </summary>
		public static void Init( int commissionPeriod, int salesRepID, string salesPerson, Icon appIcon )
		{
			frmSalesRepPayables form = new frmSalesRepPayables( commissionPeriod, salesRepID, salesPerson, appIcon );
			form.ShowDialog();
			form.Dispose();
		}

		/// <summary>
		/// Initialise the form loading layout
		/// </summary>
		private void frmSalesRepPayables_Load(object sender, System.EventArgs e)
		{
            ecmContext.CommissionPeriodState	periodState = ecmContext.CommissionPeriodStatus( _commissionPeriod );
			CoLookupCtrlType	lookupCommand = new CoLookupCtrlType();

			// Setup our invoice ID lookup control
			lookupCommand.LoadLegacy( "AR_INVOICE_NUMBER" );
			lkupInvoice.SetControlType( lookupCommand );

			// Setup filter
			flPayables.Init( "CT_PAYABLES", false );
            // Limits the list to rows for this sales rep.
            flPayables.AdditionalWhere = "WHERE cp.SalesRepID=" + _salesRepID;
			// The query must run before the sort has rows to act on.
			flPayables.Go();
			flPayables.List.Sort( 1 );

            // If finalized period, can't change list contents
            flPayables.ReadOnly = (periodState == ecmContext.CommissionPeriodState.Finalized);

			// Load contextual information
			RefreshContext();
		}

		private void ControlPayablesVisibility()
		{
			// An empty invoice number maps to ID 0 so it can be compared with _invoiceID.
			string	sReference = ( lkupInvoice.GetFieldValueString( "InvoiceNumber" ) );
			int		iInvoiceID = 0;
			
			if ( sReference.Length > 0 )
			{
				iInvoiceID = lkupInvoice.GetFieldValueInt( "InvoiceID" );
			}

            // With no row selected the entry fields describe a new payable, so only Add can apply.
            if (0 == flPayables.List.SelectedRows.Count)
			{
                // Example: a description is typed but the amount is still 0.00, so Add stays
                // disabled until a non-zero amount is entered.
                btnPayableAdd.Enabled = (_currentPeriodStatus != ecmContext.CommissionPeriodState.Finalized
                                        && textPayableDescription.Text.Length > 0 && dgCalcPayable.NumericValue != 0)
                                        ? true : false;
				btnPayableUpdate.Enabled = false;
				btnPayableDelete.Enabled = false;
			}
			else
			{
				// Anything entered?
				btnPayableAdd.Enabled = false;
				// Enabled state of the description box doubles as the edit permission. Update also
				// needs a non-empty description, a non-zero amount and at least one difference
				// from the snapshot. Example: only the invoice changes from none (0) to a real ID,
				// and Update becomes enabled.
				btnPayableUpdate.Enabled = ( textPayableDescription.Enabled
											&& ( textPayableDescription.Text.Length > 0 )
											&& ( dgCalcPayable.NumericValue != 0 )
											&& ( ( _payableDescription != textPayableDescription.Text )
													|| ( _payableAmount != (currency) dgCalcPayable.NumericValue )
													|| ( _invoiceID != iInvoiceID ) ) )
											? true : false;

				// You can only delete un-passed ad hoc records
				btnPayableDelete.Enabled = ( ( _currentPeriodStatus != ecmContext.CommissionPeriodState.Finalized )
											&& ( textPayableDescription.Enabled ) );
			}
		}

		/// <summary>
		/// Resets the entry fields for a new payable. The guard flag keeps the resulting change
		/// events from recomputing buttons halfway through.
		/// </summary>
		private void ClearPayablesDataEntry()
		{
			_payablesBeingUpdated = true;
			_payableDescription = "";
			_payableAmount = (currency) 0d;
			textPayableDescription.Text = "";
			dgCalcPayable.NumericValue = 0;
			lkupInvoice.SetIDFireLookupID( 0 );
			// Fields are editable only while the last processed period is not finalized.
			textPayableDescription.Enabled = ( _currentPeriodStatus != ecmContext.CommissionPeriodState.Finalized );
			dgCalcPayable.Enabled = ( _currentPeriodStatus != ecmContext.CommissionPeriodState.Finalized );
			lkupInvoice.Enabled = ( _currentPeriodStatus != ecmContext.CommissionPeriodState.Finalized );
			_payablesBeingUpdated = false;
		}
		
        /// <summary>
        /// Header totals are for _commissionPeriod. The credit total is labelled paid and the debit
        /// total unpaid.
        /// </summary>
        void RefreshContext()
		{
            currency creditValue, debitValue;

            ecmContext.PayablesTotal( _salesRepID, _commissionPeriod, out creditValue, out debitValue );

			// Set the context 
			labelContext.Text = "Commission payables for " + _salesPerson 
								+ "; Total paid:" + creditValue.ToString()
								+ "; Total unpaid: " + debitValue.ToString();
		}

        /// <summary>
        /// On failure only a message is shown; the exception detail is dropped and the list is not
        /// requeried.
        /// </summary>
        void SetPayableStatus(int payableID, ecmContext.CommissionStatus status)
		{
			try
			{
				ecmContext.SetPayableStatus( payableID, status );
				RefreshContext();
				flPayables.Go();
				ControlPayablesVisibility();
			}
			catch( Exception )
			{
				MessageBox.Show( "Failed to set status on payable record to " + status.ToString() + "!",
								Application.ProductName,
								MessageBoxButtons.OK,
								MessageBoxIcon.Stop );
			}
		}

		private void flPayables_lvRtButtonClick(object sender, System.Windows.Forms.MouseEventArgs args)
		{
			PopupMenu	payableMenu = new PopupMenu();
			string		result = null;
			int	        iPayableID= flPayables.List.GetSelectedID();
            // No selection (ID 0 or less) counts as Paid, so at most "New" is offered.
            ecmContext.CommissionStatus		payableStatus = iPayableID <= 0 ? ecmContext.CommissionStatus.Paid : ecmContext.CommissionPayableStatus( iPayableID );

			payableMenu.Init( flPayables.List );

            // New only for un-closed periods
            if (_currentPeriodStatus != ecmContext.CommissionPeriodState.Finalized)
            {
                payableMenu.AddPopUpItem("New", "new");
            }

            // Some other "only if desireds"
            if (ecmContext.CommissionStatus.Paid != payableStatus)
            {
                if (payableStatus != ecmContext.CommissionStatus.OnHold)
                {
                    payableMenu.AddPopUpItem("Place on hold", "onhold");
                }
                else if (payableStatus != ecmContext.CommissionStatus.Eligible)
                {
                    payableMenu.AddPopUpItem("Make eligible", "eligible");
                }
            }

            // If nothing was added, result stays null and the switch ignores it.
            if (payableMenu.Count > 0)
            {
                result = payableMenu.ShowPopupMenuAndReturnKey(args.X, args.Y);
            }

			switch ( result )
			{
				// The selection is cleared first so ControlPayablesVisibility sees no row and
				// takes the Add path.
				case "new" :
					// Reset selection
					flPayables.List.SelectedRows.Clear();

					// Initialise commission payable entry blank
					ClearPayablesDataEntry();
					ControlPayablesVisibility();
					break;

				case "onhold" :
					SetPayableStatus( iPayableID, ecmContext.CommissionStatus.OnHold );
					break;

				case "eligible" :
					SetPayableStatus( iPayableID, ecmContext.CommissionStatus.Eligible );
					break;

				// An empty key or null means the menu was dismissed or never shown.
				case "" :
					break;

				case null :
					break;

				default :
					MessageBox.Show(  "Unexpected menu selection <" + result + ">",
									Application.ProductName,
									MessageBoxButtons.OK,
									MessageBoxIcon.Asterisk );
					break;
			}
		}

		private void flPayables_lvSelectedIndexChanged( object Sender, EventArgs e)
        {
			Hashtable		payableDetails;

            // a row has been selected, but what row is it??
            if (0 == flPayables.List.SelectedRows.Count)
			{
				// User hit find, and this routine fired without an actual selection
				ControlPayablesVisibility();
				return;
			}

            int iPayableID = flPayables.List.GetSelectedID();
            ecmContext.CommissionStatus payableStatus = ecmContext.CommissionPayableStatus(iPayableID);
            bool bEditableDescription = false;

			payableDetails = ecmContext.PayableDetails( iPayableID );

			// Description is read-only if it's not entered by us OR the commission has already been paid
			bEditableDescription = ( ( (bool) payableDetails["UserEntered"] )
									&& ( payableStatus != ecmContext.CommissionStatus.Paid ) );

			// Grab payable detail
			_payablesBeingUpdated = true;
			_payableDescription = (string) payableDetails["Description"];
			_payableAmount = (currency) payableDetails["PayableAmount"];
			_invoiceID = (int) payableDetails["InvoiceID"];
			textPayableDescription.Text = _payableDescription;
			dgCalcPayable.NumericValue = (double) _payableAmount;
			// An invoice ID of 0 or less clears the lookup.
			lkupInvoice.SetIDFireLookupID( ( (int) payableDetails["InvoiceID"] ) > 0 ? (int) payableDetails["InvoiceID"] : 0 );
			textPayableDescription.Enabled = bEditableDescription;
			dgCalcPayable.Enabled = bEditableDescription;
			lkupInvoice.Enabled = bEditableDescription;
			_payablesBeingUpdated = false;
			ControlPayablesVisibility();
		}

		/// <summary>
		/// Sends lookup changes to the shared change handler.
		/// </summary>
		private void lkupInvoice_LookupID(object sender, DG.Controls.DGLookup.DGLookupIDEventArgs e)
		{
			PayableDataMayHaveChanged( sender, e );
		}

		/// <summary>
		/// Recomputes the buttons on user edits only. Changes made while fields are filled in code,
		/// or while they are disabled, are ignored.
		/// </summary>
		private void PayableDataMayHaveChanged(object sender, System.EventArgs e)
		{
			if ( ! _payablesBeingUpdated )
			{
				// Check user allowed to fiddle with the data - its read only (or not applicable) if we can't
				if ( textPayableDescription.Enabled )
				{
					ControlPayablesVisibility();
				}
			}
		}

		private void btnPayableAdd_Click(object sender, System.EventArgs e)
		{
			string	sReference = ( lkupInvoice.GetFieldValueString( "InvoiceNumber" ) );
			// With no invoice number, -1 is passed as the invoice ID. ControlPayablesVisibility
			// uses 0 for the same case.
			int		iInvoiceID = -1;

			if ( sReference.Length > 0 )
			{
				iInvoiceID = lkupInvoice.GetFieldValueInt( "InvoiceID" );
			}

			try
			{
                // New payables always go into the last processed period with category OTH,
                // whatever period the form was opened for.
                ecmContext.CreateAdHocCommissionPayment(_currentPeriod,
                                                    _salesRepID,
													textPayableDescription.Text,
													(currency) dgCalcPayable.NumericValue,
                                                    ecmContext.CommissionCategory.OTH,
													iInvoiceID );

				// Order after a write: totals, list requery, clear entry, then buttons, so the
				// buttons are computed from the cleared fields.
				RefreshContext();
				flPayables.Go();
				ClearPayablesDataEntry();
				ControlPayablesVisibility();
			}
			catch( Exception E )
			{
				MessageBox.Show( "Failed to create ad hoc commission payable: " + E.Message,
								Application.ProductName,
								MessageBoxButtons.OK,
								MessageBoxIcon.Stop );
			}
		}

		private void btnPayableUpdate_Click(object sender, System.EventArgs e)
		{
			string	sReference = ( lkupInvoice.GetFieldValueString( "InvoiceNumber" ) );
			int		iInvoiceID = -1;
			
			if ( sReference.Length > 0 )
			{
				iInvoiceID = lkupInvoice.GetFieldValueInt( "InvoiceID" );
			}

			try
			{
				// Uses whichever row is selected at the moment of the click; the entry fields
				// supply the new values.
				ecmContext.UpdateAdHocCommissionPayment( flPayables.List.GetSelectedID(),
														_salesRepID,
														textPayableDescription.Text,
														(currency) dgCalcPayable.NumericValue,
														_currentPeriod,
														iInvoiceID );

				RefreshContext();
				flPayables.Go();
				ClearPayablesDataEntry();
				ControlPayablesVisibility();
			}
			catch( Exception E )
			{
				MessageBox.Show( "Failed to update ad hoc commission payable: " + E.Message,
								Application.ProductName,
								MessageBoxButtons.OK,
								MessageBoxIcon.Stop );
			}
		}

		/// <summary>
		/// Asks for confirmation first; choosing No leaves everything unchanged.
		/// </summary>
		private void btnPayableDelete_Click(object sender, System.EventArgs e)
		{
			// This will only be allowed for records which have not paid.
			if ( MessageBox.Show( "Are you certain you wish to delete the selected ad hoc payable record?",
								Application.ProductName,
								MessageBoxButtons.YesNo,
								MessageBoxIcon.Question ) == DialogResult.Yes )
			{
				try
				{
                    // Deletes the selected row in the context of the last processed period.
                    ecmContext.DeleteAdHocCommissionPayment(flPayables.List.GetSelectedID(), _currentPeriod);

					RefreshContext();
					flPayables.Go();
					ClearPayablesDataEntry();
					ControlPayablesVisibility();
				}
				catch( Exception E )
				{
					MessageBox.Show( "Failed to delete ad hoc commission payable: " + E.Message,
									Application.ProductName,
									MessageBoxButtons.OK,
									MessageBoxIcon.Stop );
				}
			}
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Wired to the list's KeyUp, so the help keys work while the list has focus.
		/// </summary>
		private void frmSalesRepPayables_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			HelpSystem.CaptureAppKeys( sender, e, HelpSystem.ContextIDs.iSalesRepPayables );
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components is released only when disposing is true; base cleanup always runs.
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
            btnPayableDelete = new Button();
            btnPayableUpdate = new Button();
            btnPayableAdd = new Button();
            dgCalcPayable = new DGCalc();
            labelCommission = new Label();
            textPayableDescription = new TextBox();
            labelDescription = new Label();
            flPayables = new CustomFilteredVList();
            btnClose = new Button();
            labelReference = new Label();
            lkupInvoice = new DGLookup();
            labelContext = new Label();
            ((System.ComponentModel.ISupportInitialize)dgCalcPayable).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lkupInvoice).BeginInit();
            SuspendLayout();
            // 
            // btnPayableDelete
            // 
            btnPayableDelete.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnPayableDelete.Location = new Point(15, 736);
            btnPayableDelete.Name = "btnPayableDelete";
            btnPayableDelete.Size = new Size(75, 23);
            btnPayableDelete.TabIndex = 16;
            btnPayableDelete.Text = "Delete";
            btnPayableDelete.UseVisualStyleBackColor = true;
            btnPayableDelete.Click += this.btnPayableDelete_Click;
            // 
            // btnPayableUpdate
            // 
            btnPayableUpdate.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnPayableUpdate.Location = new Point(177, 736);
            btnPayableUpdate.Name = "btnPayableUpdate";
            btnPayableUpdate.Size = new Size(75, 23);
            btnPayableUpdate.TabIndex = 15;
            btnPayableUpdate.Text = "Update";
            btnPayableUpdate.UseVisualStyleBackColor = true;
            btnPayableUpdate.Click += this.btnPayableUpdate_Click;
            // 
            // btnPayableAdd
            // 
            btnPayableAdd.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnPayableAdd.Location = new Point(96, 736);
            btnPayableAdd.Name = "btnPayableAdd";
            btnPayableAdd.Size = new Size(75, 23);
            btnPayableAdd.TabIndex = 13;
            btnPayableAdd.Text = "Add";
            btnPayableAdd.UseVisualStyleBackColor = true;
            btnPayableAdd.Click += this.btnPayableAdd_Click;
            // 
            // dgCalcPayable
            // 
            dgCalcPayable.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            dgCalcPayable.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            dgCalcPayable.CalculatorVisible = true;
            dgCalcPayable.CanBeEmpty = false;
            dgCalcPayable.CtlEnabled = -1;
            dgCalcPayable.DecimalPlaces = 2;
            dgCalcPayable.IntegerRoundingMethod = DGCalc.DGCalcIntegerRoundingMethod.RoundTowardsClosestInteger;
            dgCalcPayable.Location = new Point(760, 682);
            dgCalcPayable.MinimumSize = new Size(60, 22);
            dgCalcPayable.Name = "dgCalcPayable";
            dgCalcPayable.NumericMaxValue = 999999999999D;
            dgCalcPayable.NumericMinValue = -999999999999D;
            dgCalcPayable.NumericValue = 0D;
            dgCalcPayable.Padding = new Padding(2);
            dgCalcPayable.RightToModify = 0L;
            dgCalcPayable.RightToView = 0L;
            dgCalcPayable.Size = new Size(100, 22);
            dgCalcPayable.TabIndex = 12;
            dgCalcPayable.TextFormat = DGCalc.DGCalcNumericFormat.ForceTwoDecimalPlaces;
            dgCalcPayable.UseThousandsSeparator = true;
            dgCalcPayable.ValueChange += this.PayableDataMayHaveChanged;
            // 
            // labelCommission
            // 
            labelCommission.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            labelCommission.AutoSize = true;
            labelCommission.Location = new Point(670, 687);
            labelCommission.Name = "labelCommission";
            labelCommission.Size = new Size(86, 13);
            labelCommission.TabIndex = 17;
            labelCommission.Text = "Payable amount:";
            // 
            // textPayableDescription
            // 
            textPayableDescription.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            textPayableDescription.Location = new Point(154, 683);
            textPayableDescription.MaxLength = 64;
            textPayableDescription.Name = "textPayableDescription";
            textPayableDescription.Size = new Size(510, 20);
            textPayableDescription.TabIndex = 11;
            textPayableDescription.TextChanged += this.PayableDataMayHaveChanged;

            // 
            // labelDescription
            // 
            labelDescription.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            labelDescription.AutoSize = true;
            labelDescription.Location = new Point(12, 686);
            labelDescription.Name = "labelDescription";
            labelDescription.Size = new Size(63, 13);
            labelDescription.TabIndex = 14;
            labelDescription.Text = "Description:";
            // 
            // flPayables
            // 
            flPayables.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            flPayables.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            flPayables.Location = new Point(0, 26);
            flPayables.MinimumSize = new Size(780, 130);
            flPayables.Name = "flPayables";
            flPayables.ReadOnly = false;
            flPayables.RefreshListOnLoad = false;
            flPayables.SaveDefaultFilterOnUnload = false;
            flPayables.SearchControlsMode = enmSearchControlsMode.Off;
            flPayables.Size = new Size(1016, 650);
            flPayables.TabIndex = 10;
            flPayables.lvRtButtonClick += this.flPayables_lvRtButtonClick;
            flPayables.lvSelectedIndexChanged += this.flPayables_lvSelectedIndexChanged;
            flPayables.KeyUp += this.frmSalesRepPayables_KeyUp;
            // 
            // btnClose
            // 
            btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnClose.Location = new Point(929, 736);
            btnClose.Name = "btnClose";
            btnClose.Size = new Size(75, 23);
            btnClose.TabIndex = 100;
            btnClose.Text = "Close";
            btnClose.UseVisualStyleBackColor = true;
            btnClose.Click += this.btnClose_Click;
            // 
            // labelReference
            // 
            labelReference.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            labelReference.Location = new Point(12, 707);
            labelReference.Name = "labelReference";
            labelReference.Size = new Size(135, 23);
            labelReference.TabIndex = 101;
            labelReference.Text = "Optional invoice reference:";
            labelReference.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lkupInvoice
            // 
            lkupInvoice.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            lkupInvoice.Location = new Point(154, 709);
            lkupInvoice.Name = "lkupInvoice";
            lkupInvoice.Padding = new Padding(2);
            lkupInvoice.RightToModify = 0L;
            lkupInvoice.RightToView = 0L;
            lkupInvoice.Size = new Size(245, 21);
            lkupInvoice.TabIndex = 102;
            lkupInvoice.LookupID += this.lkupInvoice_LookupID;
            // 
            // labelContext
            // 
            labelContext.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            labelContext.ForeColor = System.Drawing.Color.Blue;
            labelContext.Location = new Point(0, 0);
            labelContext.Name = "labelContext";
            labelContext.Size = new Size(1016, 23);
            labelContext.TabIndex = 103;
            labelContext.Text = "label1";
            labelContext.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // frmSalesRepPayables
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(1016, 771);
            Controls.Add(labelContext);
            Controls.Add(labelReference);
            Controls.Add(lkupInvoice);
            Controls.Add(btnClose);
            Controls.Add(btnPayableDelete);
            Controls.Add(btnPayableUpdate);
            Controls.Add(btnPayableAdd);
            Controls.Add(dgCalcPayable);
            Controls.Add(labelCommission);
            Controls.Add(textPayableDescription);
            Controls.Add(labelDescription);
            Controls.Add(flPayables);
            MinimumSize = new Size(1024, 798);
            Name = "frmSalesRepPayables";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "e-automate Commission Module: Sales Person Payables";
            Load += this.frmSalesRepPayables_Load;
            ((System.ComponentModel.ISupportInitialize)dgCalcPayable).EndInit();
            ((System.ComponentModel.ISupportInitialize)lkupInvoice).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
    }
}
