/*
 * Lists a commission period's invoices with their sales reps and lets the user reassign one in a
 * further dialog. The static init opens the form modally for the period number held in
 * _commissionPeriod. Load fills the list, the list's selection switches the Reassign button, and a
 * confirmed reassignment refills the list.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ecmAPP
{
    /// <summary>
    /// Shows a commission period's invoices with their sales reps and reassigns an invoice to
    /// another rep (frmReassignInvoice).
    /// </summary>
    public class frmCommissionReps : System.Windows.Forms.Form
    {
        private int _commissionPeriod;
        private System.Windows.Forms.Label labelContext;
        private System.Windows.Forms.ListView listInvoices;
        private System.Windows.Forms.ColumnHeader columnInvoice;
        private System.Windows.Forms.ColumnHeader columnDate;
        private System.Windows.Forms.ColumnHeader columnCustomer;
        private System.Windows.Forms.ColumnHeader columnSalesRep;
        private System.Windows.Forms.Button btnReassign;
        private System.Windows.Forms.Button btnClose;

        private frmCommissionReps(int commissionPeriod, Icon appIcon)
        {
            _commissionPeriod = commissionPeriod;
            InitializeComponent();
            if (appIcon != null)
                Icon = appIcon;
        }

        public static void init(Icon appIcon, int commissionPeriod)
        {
            // The using block disposes the form once the modal dialog returns.
            using (frmCommissionReps form = new frmCommissionReps(commissionPeriod, appIcon))
            {
                form.ShowDialog();
            }
        }

        private void frmCommissionReps_Load(object sender, System.EventArgs e)
        {
            labelContext.Text = "Invoices of commission period " + _commissionPeriod.ToString() + " and their sales reps:";
            RefreshInvoices();
        }

        private void RefreshInvoices()
        {
            ecmContext.PopulateInvoiceCommissionReps(listInvoices, _commissionPeriod);
            // Reassign starts disabled after each refill, and only the list's SelectedIndexChanged
            // handler switches it on again.
            btnReassign.Enabled = false;
        }

        private void listInvoices_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            btnReassign.Enabled = listInvoices.SelectedItems.Count > 0;
        }

        private void btnReassign_Click(object sender, System.EventArgs e)
        {
            // Kept even though the button is disabled without a selection, because
            // SelectedItems[0] below would otherwise throw.
            if (listInvoices.SelectedItems.Count == 0)
            {
                MessageBox.Show("No invoice selected!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            ListViewItem item = listInvoices.SelectedItems[0];
            // The item's Tag must hold an int and its Text the invoice label. The list is refilled
            // only when the reassign dialog returns true.
            if (frmReassignInvoice.Init((int)item.Tag, item.Text, _commissionPeriod, Icon))
                RefreshInvoices();
        }

        private void btnClose_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            labelContext = new System.Windows.Forms.Label();
            listInvoices = new System.Windows.Forms.ListView();
            columnInvoice = new System.Windows.Forms.ColumnHeader();
            columnDate = new System.Windows.Forms.ColumnHeader();
            columnCustomer = new System.Windows.Forms.ColumnHeader();
            columnSalesRep = new System.Windows.Forms.ColumnHeader();
            btnReassign = new System.Windows.Forms.Button();
            btnClose = new System.Windows.Forms.Button();
            SuspendLayout();
            //
            // labelContext
            //
            labelContext.Location = new System.Drawing.Point(12, 9);
            labelContext.Name = "labelContext";
            labelContext.Size = new System.Drawing.Size(520, 20);
            labelContext.TabIndex = 0;
            //
            // listInvoices
            //
            listInvoices.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { columnInvoice, columnDate, columnCustomer, columnSalesRep });
            listInvoices.FullRowSelect = true;
            listInvoices.HideSelection = false;
            listInvoices.Location = new System.Drawing.Point(12, 32);
            listInvoices.MultiSelect = false;
            listInvoices.Name = "listInvoices";
            listInvoices.Size = new System.Drawing.Size(520, 300);
            listInvoices.TabIndex = 1;
            listInvoices.View = System.Windows.Forms.View.Details;
            listInvoices.SelectedIndexChanged += new System.EventHandler(listInvoices_SelectedIndexChanged);
            //
            // columns
            //
            columnInvoice.Text = "Invoice";
            columnInvoice.Width = 100;
            columnDate.Text = "Date";
            columnDate.Width = 90;
            columnCustomer.Text = "Customer";
            columnCustomer.Width = 180;
            columnSalesRep.Text = "Sales Rep";
            columnSalesRep.Width = 130;
            //
            // btnReassign
            //
            btnReassign.Location = new System.Drawing.Point(376, 342);
            btnReassign.Name = "btnReassign";
            btnReassign.Size = new System.Drawing.Size(75, 23);
            btnReassign.TabIndex = 2;
            btnReassign.Text = "Reassign...";
            btnReassign.Click += new System.EventHandler(btnReassign_Click);
            //
            // btnClose
            //
            btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            btnClose.Location = new System.Drawing.Point(457, 342);
            btnClose.Name = "btnClose";
            btnClose.Size = new System.Drawing.Size(75, 23);
            btnClose.TabIndex = 3;
            btnClose.Text = "Close";
            btnClose.Click += new System.EventHandler(btnClose_Click);
            //
            // frmCommissionReps
            //
            CancelButton = btnClose;
            ClientSize = new System.Drawing.Size(544, 377);
            Controls.Add(labelContext);
            Controls.Add(listInvoices);
            Controls.Add(btnReassign);
            Controls.Add(btnClose);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmCommissionReps";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Assign Invoice Commission Reps";
            Load += new System.EventHandler(frmCommissionReps_Load);
            ResumeLayout(false);
        }
        #endregion
    }
}
