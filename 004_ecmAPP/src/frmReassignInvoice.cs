/*
 * Moves the commissions of one invoice from one sales person to another within a commission
 * period. The static Init first asks ecmContext whether the invoice has anything reassignable. If
 * it does not, Init warns the user and returns false without creating the dialog; otherwise it
 * returns true only when the dialog closes with OK. The Load handler asks ecmContext how many
 * sales people the invoice has, and chooses between a read-only label (zero or one) and a
 * drop-down (several) for the current person. The Reassign click works out the from and to IDs,
 * rejects missing or identical choices, asks for confirmation and calls
 * ecmContext.ReassignInvoice.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DG.Utils.UI;

namespace ecmAPP
{
  /// <summary>
  /// Dialog for reassigning a commission invoice to a different sales rep.
  /// </summary>
  public class frmReassignInvoice : System.Windows.Forms.Form
  {
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Label labelCurrentSalesPerson;
    private System.Windows.Forms.ComboBox comboCurrentSalesPerson;
    private System.Windows.Forms.ComboBox comboNewSalesPerson;
    private System.Windows.Forms.Button btnReassignInvoice;
    private System.Windows.Forms.Button btnCancel;
    private System.Windows.Forms.Label labelContext;
    private int _invoiceID;
    private string _invoiceNumber;
    /// <summary>
    /// Written by the Load handler through an out parameter. It is only used as the source ID when
    /// the current-person drop-down is hidden.
    /// </summary>
    private int _fromSalesRepID;
    private int _commissionPeriod;
    private frmReassignInvoice(int invoiceID, string invoiceNumber, int commissionPeriod, Icon appIcon)
    {
      _invoiceID = invoiceID;
      _invoiceNumber = invoiceNumber;
      _commissionPeriod = commissionPeriod;
      _fromSalesRepID = 0;
      InitializeComponent();
      if (appIcon != null)
      {
        this.Icon = appIcon;
      }
    }
    public static bool Init(int invoiceID, string invoiceNumber, int commissionPeriod, Icon appIcon)
    {
      bool iReassign = ecmContext.InvoiceHasReassignables(invoiceID);
      if (iReassign)
      {
        frmReassignInvoice frmRI = new frmReassignInvoice(invoiceID, invoiceNumber, commissionPeriod, appIcon);
        // Only a successful reassignment sets OK; Cancel or closing the window makes Init return
        // false.
        iReassign = (DialogResult.OK == frmRI.ShowDialog());
        frmRI.Dispose();
      }
      else
      {
        MessageBox.Show("Cannot reassign this invoice: it has no reassignable payables!",
                        Application.ProductName,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
      }
      return iReassign;
    }
    private void frmReassignInvoice_Load(object sender, System.EventArgs e)
    {
      string sSalesRepName = null;
      int iNoOfSalesReps = 0;
      this.labelContext.Text = "Reassign invoice number " + _invoiceNumber + System.Environment.NewLine + System.Environment.NewLine +
          "Note: period will require recalculation to display proper information.";
      // The out parameter writes the current sales rep ID straight into the field that the
      // Reassign click falls back on.
      iNoOfSalesReps = ecmContext.SalesPeopleForInvoice(_invoiceID, out _fromSalesRepID, out sSalesRepName);
      // The label sits at almost the same spot as the drop-down, so hiding the drop-down shows the
      // label in its place. With no sales person, this label text later appears as the "from" name
      // in the confirmation prompt.
      if (0 == iNoOfSalesReps)
      {
        this.comboCurrentSalesPerson.Visible = false;
        this.labelCurrentSalesPerson.Text = "No sales person associated";
      }
      else if (1 == iNoOfSalesReps)
      {
        this.comboCurrentSalesPerson.Visible = false;
        this.labelCurrentSalesPerson.Text = sSalesRepName;
      }
      else
      {
        // With several sales people, the drop-down stays visible and the user must choose which
        // one gives up the invoice.
        ecmContext.PopulateSalesRepsDropDown(this.comboCurrentSalesPerson, _invoiceID);
      }
      ecmContext.PopulateSalesRepsDropDown(this.comboNewSalesPerson, 0, false);
    }
    private void btnReassignInvoice_Click(object sender, System.EventArgs e)
    {
      int iFromSalesPersonID = 0;
      int iToSalesPersonID = 0;
      string sFromSalesPerson = null;
      string sToSalesPerson = null;
      bool iOK = true;
      // The drop-down's visibility, set in the Load handler, decides whether the source comes from
      // the user's choice or from the single stored ID.
      if (this.comboCurrentSalesPerson.Visible)
      {
        if (0 > this.comboCurrentSalesPerson.SelectedIndex)
        {
          MessageBox.Show("No current sales person selected!",
                          Application.ProductName,
                          MessageBoxButtons.OK,
                          MessageBoxIcon.Error);
          iOK = false;
        }
        else
        {
          iFromSalesPersonID = ((ecmReference)this.comboCurrentSalesPerson.SelectedItem).ID;
          sFromSalesPerson = ((ecmReference)this.comboCurrentSalesPerson.SelectedItem).Name;
        }
      }
      else
      {
        iFromSalesPersonID = _fromSalesRepID;
        sFromSalesPerson = this.labelCurrentSalesPerson.Text;
      }
      if (iOK)
      {
        if (0 > this.comboNewSalesPerson.SelectedIndex)
        {
          MessageBox.Show("No new sales person selected!",
                          Application.ProductName,
                          MessageBoxButtons.OK,
                          MessageBoxIcon.Error);
          iOK = false;
        }
        else
        {
          iToSalesPersonID = ((ecmReference)this.comboNewSalesPerson.SelectedItem).ID;
          sToSalesPerson = ((ecmReference)this.comboNewSalesPerson.SelectedItem).Name;
        }
      }
      // For example, with no current sales person the from ID is whatever ecmContext returned, and
      // any target with a different ID passes this check.
      if (iOK && (iFromSalesPersonID == iToSalesPersonID))
      {
        MessageBox.Show("Sorry, cannot reassign to the same sales person.",
                        Application.ProductName,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
        iOK = false;
      }
      // Short-circuit evaluation means the confirmation appears only after every check has passed.
      if (iOK &&
          (DialogResult.Yes == MessageBox.Show("Are you certain you wish to reassign commissions for Invoice Number " +
                                                _invoiceNumber + System.Environment.NewLine +
                                                "from " + sFromSalesPerson +
                                                " to " + sToSalesPerson + "?",
                                                Application.ProductName,
                                                MessageBoxButtons.YesNo,
                                                MessageBoxIcon.Question)))
      {
        try
        {
          // On an exception the message is shown and the dialog stays open without a result, so
          // the user can change the selection or cancel.
          ecmContext.ReassignInvoice(_invoiceID, iFromSalesPersonID, iToSalesPersonID, _commissionPeriod);
          this.DialogResult = DialogResult.OK;
          this.Close();
        }
        catch (Exception exc)
        {
          MessageBox.Show(exc.Message,
                          Application.ProductName,
                          MessageBoxButtons.OK,
                          MessageBoxIcon.Error);
        }
      }
    }
    private void btnCancel_Click(object sender, System.EventArgs e)
    {
      this.DialogResult = DialogResult.Cancel;
      this.Close();
    }
    /// <summary>
    /// KeyPreview is set, so help keys are caught before the focused control gets them.
    /// </summary>
    private void frmReassignInvoice_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      HelpSystem.CaptureAppKeys(sender, e, HelpSystem.ContextIDs.MissingMappings);
    }
    /// <summary>
    /// Clean up any resources being used.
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
    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.label1 = new System.Windows.Forms.Label();
      this.label2 = new System.Windows.Forms.Label();
      this.labelCurrentSalesPerson = new System.Windows.Forms.Label();
      this.comboCurrentSalesPerson = new System.Windows.Forms.ComboBox();
      this.comboNewSalesPerson = new System.Windows.Forms.ComboBox();
      this.btnReassignInvoice = new System.Windows.Forms.Button();
      this.btnCancel = new System.Windows.Forms.Button();
      this.labelContext = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // label1
      // 
      this.label1.Location = new System.Drawing.Point(12, 65);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(200, 17);
      this.label1.TabIndex = 0;
      this.label1.Text = "Current sales person:";
      this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // label2
      // 
      this.label2.Location = new System.Drawing.Point(224, 65);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(200, 17);
      this.label2.TabIndex = 1;
      this.label2.Text = "New sales person:";
      this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // labelCurrentSalesPerson
      // 
      this.labelCurrentSalesPerson.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.labelCurrentSalesPerson.Location = new System.Drawing.Point(15, 82);
      this.labelCurrentSalesPerson.Name = "labelCurrentSalesPerson";
      this.labelCurrentSalesPerson.Size = new System.Drawing.Size(200, 21);
      this.labelCurrentSalesPerson.TabIndex = 2;
      this.labelCurrentSalesPerson.Text = "current sales person";
      this.labelCurrentSalesPerson.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // comboCurrentSalesPerson
      // 
      this.comboCurrentSalesPerson.FormattingEnabled = true;
      this.comboCurrentSalesPerson.Location = new System.Drawing.Point(15, 83);
      this.comboCurrentSalesPerson.Name = "comboCurrentSalesPerson";
      this.comboCurrentSalesPerson.Size = new System.Drawing.Size(200, 21);
      this.comboCurrentSalesPerson.TabIndex = 3;
      // 
      // comboNewSalesPerson
      // 
      this.comboNewSalesPerson.FormattingEnabled = true;
      this.comboNewSalesPerson.Location = new System.Drawing.Point(224, 82);
      this.comboNewSalesPerson.Name = "comboNewSalesPerson";
      this.comboNewSalesPerson.Size = new System.Drawing.Size(200, 21);
      this.comboNewSalesPerson.TabIndex = 4;
      // 
      // btnReassignInvoice
      // 
      this.btnReassignInvoice.Location = new System.Drawing.Point(90, 155);
      this.btnReassignInvoice.Name = "btnReassignInvoice";
      this.btnReassignInvoice.Size = new System.Drawing.Size(125, 23);
      this.btnReassignInvoice.TabIndex = 5;
      this.btnReassignInvoice.Text = "Reassign Commissions";
      this.btnReassignInvoice.UseVisualStyleBackColor = true;
      this.btnReassignInvoice.Click += new System.EventHandler(this.btnReassignInvoice_Click);
      // 
      // btnCancel
      // 
      this.btnCancel.Location = new System.Drawing.Point(299, 155);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(125, 23);
      this.btnCancel.TabIndex = 6;
      this.btnCancel.Text = "Cancel";
      this.btnCancel.UseVisualStyleBackColor = true;
      this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
      // 
      // labelContext
      // 
      this.labelContext.ForeColor = System.Drawing.Color.Blue;
      this.labelContext.Location = new System.Drawing.Point(12, 9);
      this.labelContext.Name = "labelContext";
      this.labelContext.Size = new System.Drawing.Size(417, 56);
      this.labelContext.TabIndex = 7;
      this.labelContext.Text = "label3";
      this.labelContext.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // frmReassignInvoice
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(436, 201);
      this.Controls.Add(this.labelContext);
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.btnReassignInvoice);
      this.Controls.Add(this.comboNewSalesPerson);
      this.Controls.Add(this.comboCurrentSalesPerson);
      this.Controls.Add(this.labelCurrentSalesPerson);
      this.Controls.Add(this.label2);
      this.Controls.Add(this.label1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
      this.KeyPreview = true;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "frmReassignInvoice";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "e-automate Commission Module: Reassign Invoice Commissions";
      this.Load += new System.EventHandler(this.frmReassignInvoice_Load);
      this.KeyUp += new System.Windows.Forms.KeyEventHandler(frmReassignInvoice_KeyUp);
      this.ResumeLayout(false);
    }
    #endregion
  }
}
