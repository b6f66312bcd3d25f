using System;
using System.Drawing;
using System.Windows.Forms;

namespace DG.Utils.UI
{
    /// <summary>
    /// Tells the user when the licence (or beta period) ends. From the drop-dead date on the
    /// application does not run; before it the user is warned unless the stored ignore flag is set.
    /// </summary>
    public class frmExpiryWarning : Form
    {
        /// <summary>The setting that, when set, stops the warning before the drop-dead date.</summary>
        public const string IgnorePropertyName = "IgnoreExpirationWarning";

        private Label lblMessage;
        private Button btnOK;

        private frmExpiryWarning(string message, Icon appIcon)
        {
            InitializeComponent();
            lblMessage.Text = message;
            if (appIcon != null)
                this.Icon = appIcon;
        }

        /// <summary>Returns whether the application may go on running.</summary>
        public static bool Init(bool isBeta, DateTime dropDead, AuProperties settings, Icon appIcon)
        {
            string what = isBeta ? "This beta version" : "The licence of " + Application.ProductName;
            DateTime lastDay = dropDead.Date.AddDays(-1.0);

            if (DateTime.Today >= dropDead.Date)
            {
                Show(what + " expired on " + lastDay.ToShortDateString() + ". The application will now close.", appIcon);
                return false;
            }
            if (settings == null || settings.GetString(IgnorePropertyName).Length == 0)
            {
                Show(what + " expires after " + lastDay.ToShortDateString() + ".", appIcon);
            }
            return true;
        }

        private static void Show(string message, Icon appIcon)
        {
            using (frmExpiryWarning form = new frmExpiryWarning(message, appIcon))
            {
                form.ShowDialog();
            }
        }

        private void InitializeComponent()
        {
            this.lblMessage = new Label();
            this.btnOK = new Button();
            this.SuspendLayout();
            this.lblMessage.Location = new Point(12, 12);
            this.lblMessage.Size = new Size(360, 60);
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(297, 80);
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.Text = "OK";
            this.AcceptButton = this.btnOK;
            this.ClientSize = new Size(384, 115);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Expiration Warning";
            this.ResumeLayout(false);
        }
    }
}
