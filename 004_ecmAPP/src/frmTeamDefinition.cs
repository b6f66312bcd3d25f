/*
 * Shows a modal dialog that creates one sales team through ecmContext.AddSalesTeam. Load fills the
 * manager list and the reference drop-down from ecmContext. OK checks the name, then passes the
 * trimmed name, the selected manager's id (0 when none), the selected reference's ID and whether
 * Dollars is checked. Init reports true only when that call returned without throwing. KeyPreview
 * sends keys pressed in any control to the form's KeyUp, which hands them to HelpSystem.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using DG.Utils.UI;

namespace ecmAPP
{
    /// <summary>
    /// Defines a new sales team: its name, its manager (optional, the team tab can set it later),
    /// what the members' thresholds measure and how the manager's reward is paid.
    /// </summary>
    public class frmTeamDefinition : System.Windows.Forms.Form
    {
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.TextBox textTeamName;
        private System.Windows.Forms.ListView listManager;
        private System.Windows.Forms.ColumnHeader columnManager;
        private System.Windows.Forms.Label labelReference;
        private System.Windows.Forms.ComboBox comboReference;
        private System.Windows.Forms.RadioButton radioDollars;
        private System.Windows.Forms.RadioButton radioPercentage;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;

        private frmTeamDefinition(Icon appIcon)
        {
            InitializeComponent();
            if (appIcon != null)
                Icon = appIcon;
        }

        /// <summary>Shows the dialog; true when a team was created.</summary>
        public static bool Init(Icon appIcon)
        {
            frmTeamDefinition actualForm = new frmTeamDefinition(appIcon);
            // Only btnOK_Click sets DialogResult.OK. Cancel, Escape and closing the window all
            // give false. The explicit Dispose is needed because closing a modal form does not
            // dispose it.
            bool created = actualForm.ShowDialog() == DialogResult.OK;
            actualForm.Dispose();
            return created;
        }

        private void frmTeamDefinition_Load(object sender, System.EventArgs e)
        {
            // Load runs before the form first appears, so both lists are filled before the user
            // can pick from them.
            ecmContext.PopulateSalesReps(listManager);
            ecmContext.PopulateCommissionModeDropDown(comboReference, (int)ecmContext.CommissionMode.Revenue);
        }

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            // A name of only spaces is rejected. The name that gets stored is trimmed, while
            // MaxLength 50 limits the untrimmed text.
            if (textTeamName.Text.Trim().Length == 0)
            {
                MessageBox.Show("You must enter a team name!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Without a manager the team is kept for its details only until one is chosen.
            int managerID = listManager.SelectedItems.Count > 0 ? (int)listManager.SelectedItems[0].Tag : 0;
            // An exception from AddSalesTeam is shown as "Team not added", and the dialog stays
            // open for another try.
            try
            {
                // The two radio buttons share one container, so exactly one is checked: true
                // passes dollars and false passes percentage. If the drop-down has no selection,
                // SelectedItem is null, and the cast's member access throws inside this try.
                ecmContext.AddSalesTeam(textTeamName.Text.Trim(), managerID, ((ecmReference)comboReference.SelectedItem).ID, radioDollars.Checked);
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception x)
            {
                MessageBox.Show("Team not added: " + x.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void frmTeamDefinition_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // KeyPreview is set in InitializeComponent, so this runs for keys released in any
            // child control, not only on the form itself.
            HelpSystem.CaptureAppKeys(sender, e, HelpSystem.ContextIDs.edit_ecm_config);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            labelName = new System.Windows.Forms.Label();
            textTeamName = new System.Windows.Forms.TextBox();
            listManager = new System.Windows.Forms.ListView();
            columnManager = new System.Windows.Forms.ColumnHeader();
            labelReference = new System.Windows.Forms.Label();
            comboReference = new System.Windows.Forms.ComboBox();
            radioDollars = new System.Windows.Forms.RadioButton();
            radioPercentage = new System.Windows.Forms.RadioButton();
            btnOK = new System.Windows.Forms.Button();
            btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelName
            // 
            labelName.AutoSize = true;
            labelName.Location = new System.Drawing.Point(12, 15);
            labelName.Name = "labelName";
            labelName.TabIndex = 0;
            labelName.Text = "Team name";
            // 
            // textTeamName
            // 
            textTeamName.Location = new System.Drawing.Point(100, 12);
            textTeamName.MaxLength = 50;
            textTeamName.Name = "textTeamName";
            textTeamName.Size = new System.Drawing.Size(220, 20);
            textTeamName.TabIndex = 1;
            // 
            // listManager
            // 
            listManager.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { columnManager });
            listManager.FullRowSelect = true;
            listManager.HideSelection = false;
            listManager.Location = new System.Drawing.Point(12, 44);
            listManager.MultiSelect = false;
            listManager.Name = "listManager";
            listManager.Size = new System.Drawing.Size(308, 120);
            listManager.TabIndex = 2;
            listManager.View = System.Windows.Forms.View.Details;
            columnManager.Text = "Team manager";
            columnManager.Width = 280;
            // 
            // labelReference
            // 
            labelReference.AutoSize = true;
            labelReference.Location = new System.Drawing.Point(12, 179);
            labelReference.Name = "labelReference";
            labelReference.TabIndex = 3;
            labelReference.Text = "Reference";
            // 
            // comboReference
            // 
            comboReference.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboReference.Location = new System.Drawing.Point(100, 176);
            comboReference.Name = "comboReference";
            comboReference.Size = new System.Drawing.Size(120, 21);
            comboReference.TabIndex = 4;
            // 
            // radioDollars
            // 
            radioDollars.AutoSize = true;
            radioDollars.Checked = true;
            radioDollars.Location = new System.Drawing.Point(100, 207);
            radioDollars.Name = "radioDollars";
            radioDollars.TabIndex = 5;
            radioDollars.TabStop = true;
            radioDollars.Text = "Dollars";
            // 
            // radioPercentage
            // 
            radioPercentage.AutoSize = true;
            radioPercentage.Location = new System.Drawing.Point(180, 207);
            radioPercentage.Name = "radioPercentage";
            radioPercentage.TabIndex = 6;
            radioPercentage.Text = "Percentage";
            // 
            // btnOK
            // 
            btnOK.Location = new System.Drawing.Point(164, 240);
            btnOK.Name = "btnOK";
            btnOK.Size = new System.Drawing.Size(75, 23);
            btnOK.TabIndex = 7;
            btnOK.Text = "&Create";
            btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            btnCancel.Location = new System.Drawing.Point(245, 240);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(75, 23);
            btnCancel.TabIndex = 8;
            btnCancel.Text = "&Cancel";
            btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmTeamDefinition
            // 
            this.AcceptButton = btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = btnCancel;
            this.ClientSize = new System.Drawing.Size(332, 275);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { labelName, textTeamName, listManager, labelReference, comboReference, radioDollars, radioPercentage, btnOK, btnCancel });
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmTeamDefinition";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "New Sales Team";
            this.Load += new System.EventHandler(this.frmTeamDefinition_Load);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmTeamDefinition_KeyUp);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
