/*
 * A modal dialog that lets the user pick a commission period as a year plus a period from a
 * dropdown, and Init returns the choice as one integer. On load it selects the period that
 * contains the current date and caps the year spinner at that year. Changing the year repopulates
 * the dropdown through ecmContext. The _inConfigMode flag keeps the year handler from running
 * during that initial setup.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using DG.Utils.UI;

namespace ecmAPP
{
    public class frmSelectPeriod : System.Windows.Forms.Form
    {
        private bool _inConfigMode;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.NumericUpDown nudYear;
        private System.Windows.Forms.ComboBox comboPeriod;
        private System.Windows.Forms.Label labelPeriod;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        /// <summary>
        /// Shows the context text that the caller passes to Init.
        /// </summary>
        private System.Windows.Forms.Label labelContext;

        //---PUBLIC METHODS---///
        public frmSelectPeriod(Icon appIcon)
        {
            _inConfigMode = false;
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            if (appIcon != null)
                Icon = appIcon;
        }
        /// <summary>
        /// Returns true and sets period to year * 100 plus the selected item's ID when OK is
        /// chosen, so an ID of 4 makes the last two digits 04. On Cancel, period keeps its incoming
        /// value. The form is disposed here because a modal dialog is not disposed when it closes.
        /// </summary>
        public static bool Init(string context, ref int period, Icon appIcon)
        {
            bool bOK = false;
            frmSelectPeriod actualForm = new frmSelectPeriod(appIcon);
            actualForm.labelContext.Text = context;
            if (actualForm.ShowDialog() == DialogResult.OK)
            {
                period = ((int)actualForm.nudYear.Value * 100) + ((ecmReference)actualForm.comboPeriod.SelectedItem).ID;
                bOK    = true;
            }
            actualForm.Dispose();
            return bOK;
        }
        //---EVENTS---//
        private void selectPeriodForm_Load(object sender, System.EventArgs e)
        {
            // The current period is read as text: the first four digits give the year, and the
            // remaining digits minus 1 give the dropdown index, so a value ending in 03 selects
            // index 2.
            int currentPeriod     = ecmContext.CommissionPeriodForDate(DateTime.Now);
            int periodValue       = int.Parse(currentPeriod.ToString().Substring(4))-1;
            int currentYearValue  = int.Parse(currentPeriod.ToString().Substring(0,4));
            // Raised so that assigning nudYear.Value, which fires ValueChanged, does not
            // repopulate the dropdown before it is filled below.
            _inConfigMode = true;
            //
            // Set up control
            //
            nudYear.Maximum = currentYearValue;
            // The maximum is set to the current year first, so later years cannot be chosen.
            nudYear.Value   = currentYearValue;
            //
            // Populate the Period dropdown
            //
            ecmContext.PopulatePeriodDropDown(comboPeriod,currentYearValue);
            // Relies on a period's position in the dropdown being its number minus 1.
            comboPeriod.SelectedIndex = periodValue;
            _inConfigMode = false;
        }
        private void nudYear_ValueChanged(object sender, System.EventArgs e)
        {
            if (!_inConfigMode)
            {
                // The same list position is kept when the year changes (the last one when the year has fewer periods).
                int selectedIndex    = comboPeriod.SelectedIndex;
                ecmContext.PopulatePeriodDropDown(comboPeriod, (int)nudYear.Value);
                // If the new year has no items, Math.Min gives -1 and nothing is selected, which
                // btnOK_Click then refuses.
                comboPeriod.SelectedIndex = Math.Min(selectedIndex, comboPeriod.Items.Count - 1);
            }
        }
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            // Init casts SelectedItem, so OK is refused until a period has been chosen.
            if (comboPeriod.SelectedIndex < 0)
            {
                MessageBox.Show("No period selected!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            // Init then returns false and leaves period unchanged.
            DialogResult = DialogResult.Cancel;
            Close();
        }
        private void frmSelectPeriod_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Key releases reach this handler through KeyPreview and are passed on with the
            // points-management help context.
            HelpSystem.CaptureAppKeys(sender, e, HelpSystem.ContextIDs.WinHelp_PointsManagement);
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
            nudYear = new System.Windows.Forms.NumericUpDown();
            comboPeriod = new System.Windows.Forms.ComboBox();
            labelPeriod = new System.Windows.Forms.Label();
            btnOK = new System.Windows.Forms.Button();
            btnCancel = new System.Windows.Forms.Button();
            labelContext = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.nudYear)).BeginInit();
            this.SuspendLayout();
            // 
            // nudYear
            // 
            nudYear.Location = new System.Drawing.Point(126, 54);
            nudYear.Maximum = new decimal(new int[] {
                3000,
                0,
                0,
                0});
            nudYear.Minimum = new decimal(new int[] {
                2005,
                0,
                0,
                0});
            nudYear.Name = "nudYear";
            nudYear.Size = new System.Drawing.Size(52, 20);
            nudYear.TabIndex = 3;
            nudYear.Value = new decimal(new int[] {
                2006,
                0,
                0,
                0});
            nudYear.ValueChanged += new System.EventHandler(nudYear_ValueChanged);
            // 
            // comboPeriod
            // 
            comboPeriod.FormattingEnabled = true;
            comboPeriod.Location = new System.Drawing.Point(184, 53);
            comboPeriod.Name = "comboPeriod";
            comboPeriod.Size = new System.Drawing.Size(75, 21);
            comboPeriod.TabIndex = 4;
            // 
            // labelPeriod
            // 
            labelPeriod.AutoSize = true;
            labelPeriod.Location = new System.Drawing.Point(25, 56);
            labelPeriod.Name = "labelPeriod";
            labelPeriod.Size = new System.Drawing.Size(95, 13);
            labelPeriod.TabIndex = 2;
            labelPeriod.Text = "Commission Period";
            // 
            // btnOK
            // 
            btnOK.Location = new System.Drawing.Point(124, 113);
            btnOK.Name = "btnOK";
            btnOK.Size = new System.Drawing.Size(75, 23);
            btnOK.TabIndex = 5;
            btnOK.Text = "&OK";
            btnOK.UseVisualStyleBackColor = true;
            btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            btnCancel.Location = new System.Drawing.Point(205, 113);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(75, 23);
            btnCancel.TabIndex = 6;
            btnCancel.Text = "&Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // labelContext
            // 
            labelContext.Location = new System.Drawing.Point(12, 13);
            labelContext.Name = "labelContext";
            labelContext.Size = new System.Drawing.Size(268, 23);
            labelContext.TabIndex = 1;
            labelContext.Text = "label1";
            labelContext.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // frmSelectPeriod
            // 
            this.AcceptButton = btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = btnCancel;
            this.ClientSize = new System.Drawing.Size(292, 148);
            this.Controls.Add(labelContext);
            this.Controls.Add(btnCancel);
            this.Controls.Add(btnOK);
            this.Controls.Add(nudYear);
            this.Controls.Add(comboPeriod);
            this.Controls.Add(labelPeriod);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSelectPeriod";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Select Commission Period";
            this.Load += new System.EventHandler(this.selectPeriodForm_Load);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmSelectPeriod_KeyUp);
            ((System.ComponentModel.ISupportInitialize)(this.nudYear)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
