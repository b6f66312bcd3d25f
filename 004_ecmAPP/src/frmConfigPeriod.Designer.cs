namespace ecmAPP
{
  partial class frmConfigPeriod
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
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
      this.comboFirstWeekDay = new System.Windows.Forms.ComboBox();
      this.labelFirstWeekDay = new System.Windows.Forms.Label();
      this.comboWeekStartMode = new System.Windows.Forms.ComboBox();
      this.labelWeekStartMode = new System.Windows.Forms.Label();
      this.btnSave = new System.Windows.Forms.Button();
      this.comboFrequency = new System.Windows.Forms.ComboBox();
      this.label1 = new System.Windows.Forms.Label();
      this.labelPayPeriodBias = new System.Windows.Forms.Label();
      this.dgCalcPayPeriodBias = new DG.Controls.DGCalc();
      this.label2 = new System.Windows.Forms.Label();
      this.btnClose = new System.Windows.Forms.Button();
      this.dgChkRollingPeriods = new DG.Controls.DGCheckBox();
      ((System.ComponentModel.ISupportInitialize)(this.dgCalcPayPeriodBias)).BeginInit();
      this.SuspendLayout();
      // 
      // comboFirstWeekDay
      // 
      this.comboFirstWeekDay.FormattingEnabled = true;
      this.comboFirstWeekDay.Location = new System.Drawing.Point(183, 63);
      this.comboFirstWeekDay.Name = "comboFirstWeekDay";
      this.comboFirstWeekDay.Size = new System.Drawing.Size(121, 21);
      this.comboFirstWeekDay.TabIndex = 15;
      this.comboFirstWeekDay.SelectedIndexChanged += new System.EventHandler(this.MayHaveChanges);
      // 
      // labelFirstWeekDay
      // 
      this.labelFirstWeekDay.AutoSize = true;
      this.labelFirstWeekDay.Location = new System.Drawing.Point(86, 66);
      this.labelFirstWeekDay.Name = "labelFirstWeekDay";
      this.labelFirstWeekDay.Size = new System.Drawing.Size(90, 13);
      this.labelFirstWeekDay.TabIndex = 14;
      this.labelFirstWeekDay.Text = "First day of week:";
      // 
      // comboWeekStartMode
      // 
      this.comboWeekStartMode.FormattingEnabled = true;
      this.comboWeekStartMode.Location = new System.Drawing.Point(183, 36);
      this.comboWeekStartMode.Name = "comboWeekStartMode";
      this.comboWeekStartMode.Size = new System.Drawing.Size(166, 21);
      this.comboWeekStartMode.TabIndex = 13;
      this.comboWeekStartMode.SelectedIndexChanged += new System.EventHandler(this.MayHaveChanges);
      // 
      // labelWeekStartMode
      // 
      this.labelWeekStartMode.AutoSize = true;
      this.labelWeekStartMode.Location = new System.Drawing.Point(86, 42);
      this.labelWeekStartMode.Name = "labelWeekStartMode";
      this.labelWeekStartMode.Size = new System.Drawing.Size(91, 13);
      this.labelWeekStartMode.TabIndex = 12;
      this.labelWeekStartMode.Text = "Week start mode:";
      // 
      // btnSave
      // 
      this.btnSave.Location = new System.Drawing.Point(93, 227);
      this.btnSave.Name = "btnSave";
      this.btnSave.Size = new System.Drawing.Size(121, 23);
      this.btnSave.TabIndex = 19;
      this.btnSave.Text = "&Save Period Settings";
      this.btnSave.UseVisualStyleBackColor = true;
      this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
      // 
      // comboFrequency
      // 
      this.comboFrequency.FormattingEnabled = true;
      this.comboFrequency.Location = new System.Drawing.Point(183, 9);
      this.comboFrequency.Name = "comboFrequency";
      this.comboFrequency.Size = new System.Drawing.Size(121, 21);
      this.comboFrequency.TabIndex = 11;
      this.comboFrequency.SelectedIndexChanged += new System.EventHandler(this.MayHaveChanges);
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(12, 9);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(169, 13);
      this.label1.TabIndex = 10;
      this.label1.Text = "Commission processing frequency:";
      // 
      // labelPayPeriodBias
      // 
      this.labelPayPeriodBias.AutoSize = true;
      this.labelPayPeriodBias.Location = new System.Drawing.Point(86, 122);
      this.labelPayPeriodBias.Name = "labelPayPeriodBias";
      this.labelPayPeriodBias.Size = new System.Drawing.Size(82, 13);
      this.labelPayPeriodBias.TabIndex = 20;
      this.labelPayPeriodBias.Text = "Pay period bias:";
      // 
      // dgCalcPayPeriodBias
      // 
      this.dgCalcPayPeriodBias.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.dgCalcPayPeriodBias.CalculatorVisible = false;
      this.dgCalcPayPeriodBias.CanBeEmpty = false;
      this.dgCalcPayPeriodBias.CtlEnabled = -1;
      this.dgCalcPayPeriodBias.DecimalPlaces = 0;
      this.dgCalcPayPeriodBias.IntegerRoundingMethod = DG.Controls.DGCalc.DGCalcIntegerRoundingMethod.RoundToSignificant;
      this.dgCalcPayPeriodBias.Location = new System.Drawing.Point(183, 119);
      this.dgCalcPayPeriodBias.MinimumSize = new System.Drawing.Size(4, 23);
      this.dgCalcPayPeriodBias.Name = "dgCalcPayPeriodBias";
      this.dgCalcPayPeriodBias.NumericMaxValue = 999999999999D;
      this.dgCalcPayPeriodBias.NumericMinValue = -999999999999D;
      this.dgCalcPayPeriodBias.NumericValue = 0D;
      this.dgCalcPayPeriodBias.Padding = new System.Windows.Forms.Padding(2);
      this.dgCalcPayPeriodBias.RightToModify = 0L;
      this.dgCalcPayPeriodBias.RightToView = 0L;
      this.dgCalcPayPeriodBias.Size = new System.Drawing.Size(53, 23);
      this.dgCalcPayPeriodBias.TabIndex = 21;
      this.dgCalcPayPeriodBias.TextFormat = DG.Controls.DGCalc.DGCalcNumericFormat.DGCalcNumericFormat_Integer;
      this.dgCalcPayPeriodBias.UseThousandsSeparator = true;
      this.dgCalcPayPeriodBias.ValueChange += new System.EventHandler(this.MayHaveChanges);
      // 
      // label2
      // 
      this.label2.Location = new System.Drawing.Point(90, 145);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(259, 67);
      this.label2.TabIndex = 22;
      this.label2.Text = "Enter a value between 1 and 15 if pay period is between 16th and earlier towards s" +
    "tart of period e.g. 30th of month";
      // 
      // btnClose
      // 
      this.btnClose.Location = new System.Drawing.Point(292, 227);
      this.btnClose.Name = "btnClose";
      this.btnClose.Size = new System.Drawing.Size(75, 23);
      this.btnClose.TabIndex = 23;
      this.btnClose.Text = "Close";
      this.btnClose.UseVisualStyleBackColor = true;
      this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
      // 
      // dgChkRollingPeriods
      // 
      this.dgChkRollingPeriods.AutoSize = true;
      this.dgChkRollingPeriods.Location = new System.Drawing.Point(183, 91);
      this.dgChkRollingPeriods.Name = "dgChkRollingPeriods";
      this.dgChkRollingPeriods.RightToModify = 0L;
      this.dgChkRollingPeriods.RightToView = 0L;
      this.dgChkRollingPeriods.Size = new System.Drawing.Size(112, 17);
      this.dgChkRollingPeriods.TabIndex = 25;
      this.dgChkRollingPeriods.Text = "Use rolling periods";
      this.dgChkRollingPeriods.UseVisualStyleBackColor = true;
      this.dgChkRollingPeriods.CheckedChanged += new System.EventHandler(this.MayHaveChanges);
      // 
      // frmConfigPeriod
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(379, 262);
      this.Controls.Add(this.dgChkRollingPeriods);
      this.Controls.Add(this.btnClose);
      this.Controls.Add(this.label2);
      this.Controls.Add(this.dgCalcPayPeriodBias);
      this.Controls.Add(this.labelPayPeriodBias);
      this.Controls.Add(this.comboFirstWeekDay);
      this.Controls.Add(this.labelFirstWeekDay);
      this.Controls.Add(this.comboWeekStartMode);
      this.Controls.Add(this.labelWeekStartMode);
      this.Controls.Add(this.btnSave);
      this.Controls.Add(this.comboFrequency);
      this.Controls.Add(this.label1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.KeyPreview = true;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "frmConfigPeriod";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "e-automate Commissions Module - Commission Period";
      this.Load += new System.EventHandler(this.frmConfigPeriod_Load);
      this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmConfigPeriod_KeyUp);
      ((System.ComponentModel.ISupportInitialize)(this.dgCalcPayPeriodBias)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.ComboBox comboFirstWeekDay;
    private System.Windows.Forms.Label labelFirstWeekDay;
    private System.Windows.Forms.ComboBox comboWeekStartMode;
    private System.Windows.Forms.Label labelWeekStartMode;
    private System.Windows.Forms.Button btnSave;
    private System.Windows.Forms.ComboBox comboFrequency;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Label labelPayPeriodBias;
    private DG.Controls.DGCalc dgCalcPayPeriodBias;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Button btnClose;
    private DG.Controls.DGCheckBox dgChkRollingPeriods;
  }
}
