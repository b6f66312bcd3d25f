/*
 * Checks a commission period for missing category mappings and missing sales reps, and lets the
 * user fill them in from one modal dialog. The static Init gets both counts from ecmContext and
 * opens the form only when their sum is positive, passing the counts in. The Load handler uses
 * each count to either disable one half of the form or fill that half's list from ecmContext.
 * Populate validates the input and sends the period, chosen category and both rates to ecmContext
 * in one call. Any dialog result other than OK makes Init show a warning that summarizes what is
 * still missing.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using DG.Utils.UI;

namespace ecmAPP
{
  /// <summary>
  /// Form for adding missing category mappings and sales reps to a commission period.
  /// </summary>
  public class frmMissingMappings : System.Windows.Forms.Form
  {
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.ListView listMissingCategories;
    private System.Windows.Forms.ListView listMissingSalesReps;
    private System.Windows.Forms.Button btnOK;
    private System.Windows.Forms.Button btnCancel;
    private System.Windows.Forms.ColumnHeader columnHeader1;
    private System.Windows.Forms.ColumnHeader columnHeader2;
    private System.Windows.Forms.Label label1;
    private DG.Controls.DGCalc dgCalcCategoryRate;
    private DG.Controls.DGCalc dgCalcSalesRepRate;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.ComboBox comboCategory;
    /// <summary>
    /// Set by the constructor and only read afterwards; the Load handler uses the two counts to
    /// choose which half of the form is active.
    /// </summary>
    private int _commissionPeriod;
    private int _missingMappingsCount;
    private int _missingSalesRepCount;
    /// <summary>
    /// Private, so the form is only created through Init, which opens it only when something is
    /// missing.
    /// </summary>
    private frmMissingMappings(int commissionPeriod,
                               int missingMappingsCount,
                               int missingSalesRepCount,
                               Icon appIcon)
    {
      _commissionPeriod = commissionPeriod;
      _missingMappingsCount = missingMappingsCount;
      _missingSalesRepCount = missingSalesRepCount;
      InitializeComponent();
      // A null icon keeps the icon assigned by the designer.
      if (appIcon != null)
      {
        this.Icon = appIcon;
      }
    }
    public static void Init(int commissionPeriod, Icon appIcon)
    {
      int iMissingMappings = 0;
      int iMissingRep = 0;
      ecmContext.GetMissingMappingCounts(commissionPeriod, out iMissingMappings, out iMissingRep);
      // With nothing missing, Init returns without showing anything.
      if (0 < iMissingMappings + iMissingRep)
      {
        frmMissingMappings frmMM = new frmMissingMappings(commissionPeriod,
                                                           iMissingMappings,
                                                           iMissingRep,
                                                           appIcon);
        try
        {
          // Only Populate sets OK; the Cancel button, the Esc key (CancelButton) and closing the
          // window all lead to the warning.
          if (frmMM.ShowDialog() != DialogResult.OK)
          {
            string sPrefix = "There are ";
            StringBuilder sb = new StringBuilder("");
            // Only non-zero counts get a line, and the second line takes "and " instead of "There
            // are ". For example, 3 mappings, 2 reps and period 7 give "There are 3 missing
            // category mappings", "and 2 missing sales reps", "for commission period 7!".
            if (0 < iMissingMappings)
            {
              sb.Append(sPrefix + iMissingMappings.ToString() + " missing category mappings" + Environment.NewLine);
              sPrefix = "and ";
            }
            if (0 < iMissingRep)
            {
              sb.Append(sPrefix + iMissingRep.ToString() + " missing sales reps" + Environment.NewLine);
              sPrefix = "and ";
            }
            sb.Append("for commission period " + commissionPeriod.ToString() + "!");
            sb.Append(System.Environment.NewLine + System.Environment.NewLine + "You have canceled adding the missing elements.");
            sb.Append(System.Environment.NewLine + System.Environment.NewLine + "Not all calculations may be complete!");
            MessageBox.Show(sb.ToString(),
                            Application.ProductName,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Exclamation);
          }
        }
        finally
        {
          // Disposes the form even when ShowDialog or the warning throws.
          frmMM.Dispose();
        }
      }
    }
    #region Form boilerplate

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
      this.listMissingCategories = new System.Windows.Forms.ListView();
      this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
      this.listMissingSalesReps = new System.Windows.Forms.ListView();
      this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
      this.btnOK = new System.Windows.Forms.Button();
      this.btnCancel = new System.Windows.Forms.Button();
      this.label1 = new System.Windows.Forms.Label();
      this.dgCalcCategoryRate = new DG.Controls.DGCalc();
      this.dgCalcSalesRepRate = new DG.Controls.DGCalc();
      this.label2 = new System.Windows.Forms.Label();
      this.label3 = new System.Windows.Forms.Label();
      this.comboCategory = new System.Windows.Forms.ComboBox();
      ((System.ComponentModel.ISupportInitialize)(this.dgCalcCategoryRate)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.dgCalcSalesRepRate)).BeginInit();
      this.SuspendLayout();
      // 
      // listMissingCategories
      // 
      this.listMissingCategories.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader2});
      this.listMissingCategories.Location = new System.Drawing.Point(12, 12);
      this.listMissingCategories.Name = "listMissingCategories";
      this.listMissingCategories.Size = new System.Drawing.Size(297, 358);
      this.listMissingCategories.TabIndex = 0;
      this.listMissingCategories.UseCompatibleStateImageBehavior = false;
      this.listMissingCategories.View = System.Windows.Forms.View.Details;
      // 
      // columnHeader2
      // 
      this.columnHeader2.Text = "Heading";
      // 
      // listMissingSalesReps
      // 
      this.listMissingSalesReps.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
      this.listMissingSalesReps.Location = new System.Drawing.Point(323, 12);
      this.listMissingSalesReps.Name = "listMissingSalesReps";
      this.listMissingSalesReps.Size = new System.Drawing.Size(297, 358);
      this.listMissingSalesReps.TabIndex = 1;
      this.listMissingSalesReps.UseCompatibleStateImageBehavior = false;
      this.listMissingSalesReps.View = System.Windows.Forms.View.Details;
      // 
      // columnHeader1
      // 
      this.columnHeader1.Text = "Heading";
      // 
      // btnOK
      // 
      this.btnOK.Location = new System.Drawing.Point(464, 418);
      this.btnOK.Name = "btnOK";
      this.btnOK.Size = new System.Drawing.Size(75, 23);
      this.btnOK.TabIndex = 8;
      this.btnOK.Text = "Populate";
      this.btnOK.UseVisualStyleBackColor = true;
      this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
      // 
      // btnCancel
      // 
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnCancel.Location = new System.Drawing.Point(545, 418);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(75, 23);
      this.btnCancel.TabIndex = 9;
      this.btnCancel.Text = "Cancel";
      this.btnCancel.UseVisualStyleBackColor = true;
      this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(12, 381);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(86, 13);
      this.label1.TabIndex = 2;
      this.label1.Text = "Commission rate:";
      // 
      // dgCalcCategoryRate
      // 
      this.dgCalcCategoryRate.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.dgCalcCategoryRate.CalculatorVisible = true;
      this.dgCalcCategoryRate.CanBeEmpty = false;
      this.dgCalcCategoryRate.CtlEnabled = -1;
      this.dgCalcCategoryRate.DecimalPlaces = ((short)(2));
      this.dgCalcCategoryRate.IntegerRoundingMethod = DG.Controls.DGCalc.DGCalcIntegerRoundingMethod.Truncate;
      this.dgCalcCategoryRate.Location = new System.Drawing.Point(105, 376);
      this.dgCalcCategoryRate.MinimumSize = new System.Drawing.Size(60, 22);
      this.dgCalcCategoryRate.Name = "dgCalcCategoryRate";
      this.dgCalcCategoryRate.NumericMaxValue = 999999999999D;
      this.dgCalcCategoryRate.NumericMinValue = -999999999999D;
      this.dgCalcCategoryRate.NumericValue = 0D;
      this.dgCalcCategoryRate.Padding = new System.Windows.Forms.Padding(2);
      this.dgCalcCategoryRate.RightToModify = 0;
      this.dgCalcCategoryRate.RightToView = 0;
      this.dgCalcCategoryRate.Size = new System.Drawing.Size(165, 22);
      this.dgCalcCategoryRate.TabIndex = 3;
      this.dgCalcCategoryRate.TextFormat = DG.Controls.DGCalc.DGCalcNumericFormat.LocalCurrency;
      this.dgCalcCategoryRate.UseThousandsSeparator = true;
      // 
      // dgCalcSalesRepRate
      // 
      this.dgCalcSalesRepRate.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.dgCalcSalesRepRate.CalculatorVisible = true;
      this.dgCalcSalesRepRate.CanBeEmpty = false;
      this.dgCalcSalesRepRate.CtlEnabled = -1;
      this.dgCalcSalesRepRate.DecimalPlaces = ((short)(2));
      this.dgCalcSalesRepRate.IntegerRoundingMethod = DG.Controls.DGCalc.DGCalcIntegerRoundingMethod.Truncate;
      this.dgCalcSalesRepRate.Location = new System.Drawing.Point(413, 376);
      this.dgCalcSalesRepRate.MinimumSize = new System.Drawing.Size(60, 22);
      this.dgCalcSalesRepRate.Name = "dgCalcSalesRepRate";
      this.dgCalcSalesRepRate.NumericMaxValue = 999999999999D;
      this.dgCalcSalesRepRate.NumericMinValue = -999999999999D;
      this.dgCalcSalesRepRate.NumericValue = 0D;
      this.dgCalcSalesRepRate.Padding = new System.Windows.Forms.Padding(2);
      this.dgCalcSalesRepRate.RightToModify = 0;
      this.dgCalcSalesRepRate.RightToView = 0;
      this.dgCalcSalesRepRate.Size = new System.Drawing.Size(165, 22);
      this.dgCalcSalesRepRate.TabIndex = 7;
      this.dgCalcSalesRepRate.TextFormat = DG.Controls.DGCalc.DGCalcNumericFormat.LocalCurrency;
      this.dgCalcSalesRepRate.UseThousandsSeparator = true;
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(320, 381);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(86, 13);
      this.label2.TabIndex = 6;
      this.label2.Text = "Commission rate:";
      // 
      // label3
      // 
      this.label3.AutoSize = true;
      this.label3.Location = new System.Drawing.Point(12, 408);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(52, 13);
      this.label3.TabIndex = 4;
      this.label3.Text = "Category:";
      // 
      // comboCategory
      // 
      this.comboCategory.FormattingEnabled = true;
      this.comboCategory.Location = new System.Drawing.Point(105, 405);
      this.comboCategory.Name = "comboCategory";
      this.comboCategory.Size = new System.Drawing.Size(165, 21);
      this.comboCategory.TabIndex = 5;
      // 
      // frmMissingMappings
      // 
      this.AcceptButton = this.btnOK;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.btnCancel;
      this.ClientSize = new System.Drawing.Size(632, 453);
      this.Controls.Add(this.comboCategory);
      this.Controls.Add(this.label3);
      this.Controls.Add(this.dgCalcSalesRepRate);
      this.Controls.Add(this.label2);
      this.Controls.Add(this.dgCalcCategoryRate);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.btnOK);
      this.Controls.Add(this.listMissingSalesReps);
      this.Controls.Add(this.listMissingCategories);
      this.KeyPreview = true;
      this.Name = "frmMissingMappings";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "e-automate Commissions Module: Missing  Information";
      this.Load += new System.EventHandler(this.frmMissingMappings_Load);
      this.KeyUp += new System.Windows.Forms.KeyEventHandler(frmMissingMapping_KeyUp);
      ((System.ComponentModel.ISupportInitialize)(this.dgCalcCategoryRate)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.dgCalcSalesRepRate)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion

    #endregion Form boilerplate

    #region Private Methods

    private void frmMissingMappings_Load( object sender, System.EventArgs e )
    {
      if (0 == _missingMappingsCount)
      {
        this.listMissingCategories.Columns[0].Text = " No missing category mappings";
        this.listMissingCategories.Enabled = false;
        this.dgCalcCategoryRate.Enabled = false;
        this.comboCategory.Enabled = false;
      }
      else
      {
        // The count is non-zero in this branch, so the "#,###,###" format never gives an empty
        // string here. For example, 1234 becomes "1,234" with the culture's group separator.
        this.listMissingCategories.Columns[0].Text = _missingMappingsCount.ToString("#,###,###") + " missing (inactive) category mappings";
        ecmContext.PopulateMissingCategoryMappings(_commissionPeriod, this.listMissingCategories);
        ecmContext.PopulateCommissionCategoriesDropDown( this.comboCategory, 10);
      }
      // A width of -2 sizes the column to fit its header text, which was just changed.
      this.listMissingCategories.Columns[0].Width = -2;
      if (0 == _missingSalesRepCount)
      {
        this.listMissingSalesReps.Columns[0].Text = "No missing sales reps";
        this.listMissingSalesReps.Enabled = false;
        this.dgCalcSalesRepRate.Enabled = false;
      }
      else 
      {
        this.listMissingSalesReps.Columns[0].Text = _missingSalesRepCount.ToString("#,###,###") + " missing (inactive)sales reps";
        ecmContext.PopulateMissingSalesReps(_commissionPeriod, this.listMissingSalesReps);
      }
      this.listMissingSalesReps.Columns[0].Width = -2;
      // Both defaults are in the 0.0–1.0 range that Populate checks, so a disabled rate control
      // never blocks validation.
      this.dgCalcCategoryRate.NumericValue = 1.0D;
      this.dgCalcSalesRepRate.NumericValue = 0.0D;
    }
    private void btnOK_Click( object sender, System.EventArgs e )
    {
      double dbCategoryRate = this.dgCalcCategoryRate.NumericValue;
      double dbSalesRepRate = this.dgCalcSalesRepRate.NumericValue;
      int iCategoryNo = 0;
      bool validInput = true;
      // A category is required only when mappings are missing; otherwise iCategoryNo stays 0.
      if (0 < _missingMappingsCount)
      {
        if (-1 == this.comboCategory.SelectedIndex)
        {
          MessageBox.Show("Category drop down contains an invalid selection!",
                           Application.ProductName,
                           MessageBoxButtons.OK,
                           MessageBoxIcon.Hand);
          validInput = false;
        }
        else
        {
          // Relies on the drop-down holding ecmReference items, as filled by the Load handler.
          iCategoryNo = ((ecmReference)this.comboCategory.SelectedItem).ID;
        }
      }
      // Both rates are checked even when one half is disabled. For example, 1.5 is rejected and
      // 1.0 is accepted.
      if (0.0D > dbCategoryRate || 1.0D < dbCategoryRate || 0.0D > dbSalesRepRate || 1.0D < dbSalesRepRate)
      {
        MessageBox.Show("Both rate values must be between 0.0 and 1.0 inclusive!",
                         Application.ProductName,
                         MessageBoxButtons.OK,
                         MessageBoxIcon.Hand);
        validInput = false;
      }
      // Both checks above always run, so the user can see both error messages in one click.
      if (validInput)
      {
        try
        {
          // One call covers both categories and sales reps. If it throws, DialogResult stays unset
          // and the dialog stays open so the user can retry or cancel.
          ecmContext.AddMissingCategoryMappingsAndRates(_commissionPeriod, iCategoryNo, dbCategoryRate, dbSalesRepRate);
          this.DialogResult = DialogResult.OK;
          this.Close();
        }
        catch (System.Exception exc)
        {
          MessageBox.Show("Failed to add missing entries: " + exc.Message,
                           Application.ProductName,
                           MessageBoxButtons.OK,
                           MessageBoxIcon.Hand);
        }
      }
    }
    private void btnCancel_Click( object sender, System.EventArgs e )
    {
      this.DialogResult = DialogResult.Cancel;
      this.Close();
    }
    /// <summary>
    /// KeyPreview is set, so the form gets key presses before the focused control does.
    /// </summary>
    private void frmMissingMapping_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      HelpSystem.CaptureAppKeys(sender, e, HelpSystem.ContextIDs.MissingMappings);
    }
    #endregion
  }
}
