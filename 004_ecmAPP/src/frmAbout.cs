/*
 * Shows a modal about box with the product image and text built from the product name, version,
 * company and licence state. Init is the only way to open it, since the constructor is private.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DG.Environment;

namespace ecmAPP
{
  /// <summary>About box: the product image, the version and when the licence expires.</summary>
  public class frmAbout : Form
  {
    private PictureBox pictureAbout;
    private Label labelAbout;
    private Button btnOK;

    private frmAbout(Icon appIcon)
    {
      InitializeComponent();
      if (appIcon != null)
      {
        this.Icon = appIcon;
      }
      pictureAbout.Image = Program.AboutImage;
      // The beta line appears only in beta mode. The last line gives either the licence expiry
      // date or says that the licence does not expire.
      labelAbout.Text = Application.ProductName + Environment.NewLine +
                        "Version " + Common.ExecutingAppVersionString(3) + Environment.NewLine +
                        Common.CompanyName + Environment.NewLine + Environment.NewLine +
                        (Program.InBetaMode ? "Beta period ends " + Program.BetaPeriodExpiration.ToShortDateString() + Environment.NewLine : "") +
                        (Program.HasExpiration ? "Licence expires " + Program.ApplicationExpiration.ToShortDateString() : "Licence does not expire");
    }

    public static void Init(Icon appIcon)
    {
      frmAbout f = new frmAbout(appIcon);
      f.ShowDialog();
      f.Dispose();
    }

    #region Windows Form Designer generated code
    private void InitializeComponent()
    {
      this.pictureAbout = new PictureBox();
      this.labelAbout = new Label();
      this.btnOK = new Button();
      this.SuspendLayout();
      this.pictureAbout.Location = new Point(12, 12);
      this.pictureAbout.Size = new Size(96, 96);
      this.pictureAbout.SizeMode = PictureBoxSizeMode.Zoom;
      this.labelAbout.Location = new Point(120, 12);
      this.labelAbout.Size = new Size(260, 96);
      this.btnOK.DialogResult = DialogResult.OK;
      this.btnOK.Location = new Point(305, 118);
      this.btnOK.Size = new Size(75, 23);
      this.btnOK.Text = "OK";
      this.AcceptButton = this.btnOK;
      this.ClientSize = new Size(392, 153);
      this.Controls.Add(this.pictureAbout);
      this.Controls.Add(this.labelAbout);
      this.Controls.Add(this.btnOK);
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.StartPosition = FormStartPosition.CenterParent;
      this.Text = "About " + Application.ProductName;
      this.ResumeLayout(false);
    }
    #endregion
  }
}
