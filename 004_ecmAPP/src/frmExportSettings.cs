/*
 * Shows a modal dialog that collects a file path and passes it, trimmed, to
 * ecmContext.ExportConfigurationSettings. Init builds the form, runs it modally and disposes it;
 * Browse fills the text box from a save dialog, and Export checks the path, runs the export and
 * closes the form with OK only when the export did not throw. After a failure the form stays open,
 * so the path can be corrected and Export pressed again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ecmAPP
{
    /// <summary>
    /// Writes the commission configuration to a settings file (*.ecm) that Import on the
    /// configuration window reads back.
    /// </summary>
    public class frmExportSettings : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label labelContext;
        private System.Windows.Forms.TextBox textFileName;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.Button btnCancel;

        private frmExportSettings(Icon appIcon)
        {
            InitializeComponent();
            if (appIcon != null)
                Icon = appIcon;
        }

        public static void Init(Icon appIcon)
        {
            // ShowDialog does not dispose a modal form when it closes, so the using block releases
            // it once the modal loop returns.
            using (frmExportSettings form = new frmExportSettings(appIcon))
            {
                form.ShowDialog();
            }
        }

        private void btnBrowse_Click(object sender, System.EventArgs e)
        {
            using (SaveFileDialog sfDialog = new SaveFileDialog())
            {
                // With AddExtension on, a name typed without an extension gets ".ecm" added.
                sfDialog.AddExtension = true;
                sfDialog.DefaultExt = "ecm";
                // Starting from the current text lets a path that was typed by hand be refined in
                // the dialog.
                sfDialog.FileName = textFileName.Text;
                sfDialog.Filter = "Settings file (*.ecm)|*.ecm|All files (*.*)|*.*";
                sfDialog.Title = "Specify the configuration settings file to write...";
                if (sfDialog.ShowDialog() == DialogResult.OK)
                    textFileName.Text = sfDialog.FileName;
            }
        }

        private void btnExport_Click(object sender, System.EventArgs e)
        {
            // A path of only spaces counts as empty. The same trimmed text is what gets exported
            // and echoed in the message.
            if (textFileName.Text.Trim().Length == 0)
            {
                MessageBox.Show("You must specify a settings file!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }
            // Both paths below reset the cursor before their message box, so no box appears under
            // the wait cursor.
            Cursor = Cursors.WaitCursor;
            try
            {
                ecmContext.ExportConfigurationSettings(textFileName.Text.Trim());
                Cursor = Cursors.Default;
                MessageBox.Show("Configuration settings exported to [" + textFileName.Text.Trim() + "].", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception x)
            {
                Cursor = Cursors.Default;
                MessageBox.Show("Failed to export configuration settings: " + x.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            labelContext = new System.Windows.Forms.Label();
            textFileName = new System.Windows.Forms.TextBox();
            btnBrowse = new System.Windows.Forms.Button();
            btnExport = new System.Windows.Forms.Button();
            btnCancel = new System.Windows.Forms.Button();
            SuspendLayout();
            //
            // labelContext
            //
            labelContext.Location = new System.Drawing.Point(12, 9);
            labelContext.Name = "labelContext";
            labelContext.Size = new System.Drawing.Size(400, 20);
            labelContext.TabIndex = 0;
            labelContext.Text = "Export the commission configuration settings to the file:";
            //
            // textFileName
            //
            textFileName.Location = new System.Drawing.Point(12, 32);
            textFileName.Name = "textFileName";
            textFileName.Size = new System.Drawing.Size(364, 20);
            textFileName.TabIndex = 1;
            //
            // btnBrowse
            //
            btnBrowse.Location = new System.Drawing.Point(382, 30);
            btnBrowse.Name = "btnBrowse";
            btnBrowse.Size = new System.Drawing.Size(30, 23);
            btnBrowse.TabIndex = 2;
            btnBrowse.Text = "...";
            btnBrowse.Click += new System.EventHandler(btnBrowse_Click);
            //
            // btnExport
            //
            btnExport.Location = new System.Drawing.Point(256, 66);
            btnExport.Name = "btnExport";
            btnExport.Size = new System.Drawing.Size(75, 23);
            btnExport.TabIndex = 3;
            btnExport.Text = "Export";
            btnExport.Click += new System.EventHandler(btnExport_Click);
            //
            // btnCancel
            //
            btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            btnCancel.Location = new System.Drawing.Point(337, 66);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(75, 23);
            btnCancel.TabIndex = 4;
            btnCancel.Text = "Cancel";
            btnCancel.Click += new System.EventHandler(btnCancel_Click);
            //
            // frmExportSettings
            //
            AcceptButton = btnExport;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(424, 101);
            Controls.Add(labelContext);
            Controls.Add(textFileName);
            Controls.Add(btnBrowse);
            Controls.Add(btnExport);
            Controls.Add(btnCancel);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmExportSettings";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Export Configuration Settings";
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
    }
}
