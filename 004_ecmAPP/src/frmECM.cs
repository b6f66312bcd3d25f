using System;
using System.Drawing;
using System.Windows.Forms;
using DG.Environment;

namespace ecmAPP
{
  /// <summary>The main window of the commission module.</summary>
  public class frmECM : Form
  {
    public frmECM(Icon appIcon)
    {
      InitializeComponent();
      if (appIcon != null)
      {
        this.Icon = appIcon;
      }
    }

    #region Windows Form Designer generated code
    private void InitializeComponent()
    {
      this.SuspendLayout();
      this.ClientSize = new System.Drawing.Size(800, 560);
      this.Name = "frmECM";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = Application.ProductName + " - " + Common.CompanyName;
      this.ResumeLayout(false);
    }
    #endregion
  }
}
