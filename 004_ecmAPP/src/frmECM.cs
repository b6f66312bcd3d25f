/*
 * Main window of the module, where the period drop-down drives the rest: its SelectedIndexChanged
 * runs RefreshContext, which reads the period's state, refills the sales rep and invoice lists and
 * enables the period commands to match. Process, Finalize and Unfinalize call ecmContext for the
 * selected period and then refill the drop-down with that period reselected. The other commands
 * open modal screens for the selected period, rep or invoice, and some reload the lists
 * afterwards.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DG.Environment;
using DG.Utils.UI;

namespace ecmAPP
{
  /// <summary>
  /// The main window of the commission module: the commission period and its state, the sales
  /// reps with their commissions and the invoices of the period, and the commands that open the
  /// module's screens and process, finalize or unfinalize the period.
  /// </summary>
  public class frmECM : Form
  {
    private Icon _appIcon;
    private MenuStrip menuMain;
    private ToolStripMenuItem menuPeriod;
    private ToolStripMenuItem menuProcess;
    private ToolStripMenuItem menuFinalize;
    private ToolStripMenuItem menuUnfinalize;
    private ToolStripMenuItem menuAdHoc;
    private ToolStripMenuItem menuMissingMappings;
    private ToolStripMenuItem menuExit;
    private ToolStripMenuItem menuSalesRep;
    private ToolStripMenuItem menuPayables;
    private ToolStripMenuItem menuDraws;
    private ToolStripMenuItem menuActivityData;
    private ToolStripMenuItem menuInvoice;
    private ToolStripMenuItem menuInvoiceAdHoc;
    private ToolStripMenuItem menuReassign;
    private ToolStripMenuItem menuTools;
    private ToolStripMenuItem menuConfiguration;
    private ToolStripMenuItem menuHelp;
    private ToolStripMenuItem menuAbout;
    private Label labelPeriod;
    private ComboBox comboPeriod;
    private Label labelState;
    private SplitContainer splitLists;
    private ListView listSalesReps;
    private ListView listInvoices;
    private StatusStrip statusMain;
    private ToolStripStatusLabel labelProgress;

    public frmECM(Icon appIcon)
    {
      _appIcon = appIcon;
      InitializeComponent();
      if (appIcon != null)
      {
        this.Icon = appIcon;
      }
    }

    private int CurrentPeriod
    {
      // Returns 0 when nothing is selected, for example when the drop-down is empty, so callers
      // then pass period 0 on to ecmContext.
      get { return comboPeriod.SelectedIndex < 0 ? 0 : ((ecmReference)comboPeriod.SelectedItem).ID; }
    }

    private void frmECM_Load(object sender, EventArgs e)
    {
      // Starts on the period ecmContext reports as last processed.
      RefreshPeriods(ecmContext.LastCommissionPeriodProcessed());
    }

    /// <summary>Refills the periods and selects one (the first, the latest, when it is not there).</summary>
    private void RefreshPeriods(int period)
    {
      ecmContext.PopulateCommissionPeriodDropDown(comboPeriod);
      Program.SelectDropDownItem(period, comboPeriod);
      // If no entry matched the ID, the first one is chosen, so a period is selected whenever any
      // exist. On an empty list nothing is selected and CurrentPeriod stays 0.
      if (comboPeriod.SelectedIndex < 0 && comboPeriod.Items.Count > 0)
      {
        comboPeriod.SelectedIndex = 0;
      }
    }

    private void RefreshContext(object sender, EventArgs e)
    {
      int period = CurrentPeriod;
      ecmContext.CommissionPeriodState state = ecmContext.CommissionPeriodStatus(period);

      labelState.Text = state.ToString();
      ecmContext.PopulateSalesRepCommissions(listSalesReps, period);
      ecmContext.PopulatePeriodInvoices(listInvoices, period);

      // Process is allowed unless the period is Finalized, Finalize only when it is Processed, and
      // Unfinalize only when it is Finalized. An Open period therefore offers just Process.
      menuProcess.Enabled = state != ecmContext.CommissionPeriodState.Finalized;
      menuFinalize.Enabled = state == ecmContext.CommissionPeriodState.Processed;
      menuUnfinalize.Enabled = state == ecmContext.CommissionPeriodState.Finalized;
      // Re-applies the list-dependent menu states after the lists were refilled.
      SelectionChanged(sender, e);
    }

    private void SelectionChanged(object sender, EventArgs e)
    {
      menuPayables.Enabled = listSalesReps.SelectedItems.Count > 0;
      menuInvoiceAdHoc.Enabled = listInvoices.SelectedItems.Count > 0;
      menuReassign.Enabled = listInvoices.SelectedItems.Count > 0;
    }

    private void UpdateProgress(string progressText)
    {
      labelProgress.Text = progressText;
      // Refresh repaints the status bar at once, because processing runs inside the click handler
      // and the message loop could not paint until the handler returns.
      statusMain.Refresh();
    }

    #region Period commands

    private void menuProcess_Click(object sender, EventArgs e)
    {
      int period = CurrentPeriod;

      // Missing mappings first: the payables of unmapped lines would be left out.
      frmMissingMappings.Init(period, _appIcon);
      this.Cursor = Cursors.WaitCursor;
      try
      {
        // The UpdateProgress delegate lets ecmContext write progress text into the status bar
        // while it works.
        ecmContext.ProcessCommissionPeriod(period, new UpdateProgressText(UpdateProgress));
        UpdateProgress("Commission period " + period.ToString() + " processed.");
      }
      catch (Exception ex)
      {
        MessageBox.Show("Processing failed: " + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
      finally
      {
        this.Cursor = Cursors.Default;
      }
      // Runs whether or not processing failed, refilling the drop-down and reselecting this
      // period.
      RefreshPeriods(period);
    }

    private void menuFinalize_Click(object sender, EventArgs e)
    {
      FinalizePeriod(false);
    }

    private void menuUnfinalize_Click(object sender, EventArgs e)
    {
      FinalizePeriod(true);
    }

    private void FinalizePeriod(bool unFinalize)
    {
      int period = CurrentPeriod;
      int baseCount, otherCount;

      if (MessageBox.Show((unFinalize ? "Unfinalize" : "Finalize") + " commission period " + period.ToString() + "?", Application.ProductName,
                          MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
      {
        return;
      }
      try
      {
        if (unFinalize)
        {
          ecmContext.UnfinalizeCommissionPeriod(period, out baseCount, out otherCount);
        }
        else
        {
          ecmContext.FinalizeCommissionPeriod(period, out baseCount, out otherCount);
        }
        // Reached only when the finalize or unfinalize call returned without throwing. The counts
        // it set through its out parameters are passed on together with the direction.
        Program.CallHomeWithData(period, baseCount, otherCount, unFinalize);
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
      RefreshPeriods(period);
    }

    private void menuAdHoc_Click(object sender, EventArgs e)
    {
      frmAdHocEntry.Init(CurrentPeriod, _appIcon);
      RefreshContext(sender, e);
    }

    private void menuMissingMappings_Click(object sender, EventArgs e)
    {
      frmMissingMappings.Init(CurrentPeriod, _appIcon);
    }

    #endregion

    #region Screens

    private void menuPayables_Click(object sender, EventArgs e)
    {
      // Also wired to the sales rep list's DoubleClick. The selected item's Tag is cast to int and
      // passed with its Text.
      ListViewItem rep = listSalesReps.SelectedItems[0];
      frmSalesRepPayables.Init(CurrentPeriod, (int)rep.Tag, rep.Text, _appIcon);
      RefreshContext(sender, e);
    }

    private void menuDraws_Click(object sender, EventArgs e)
    {
      frmDraws.Init(_appIcon);
    }

    private void menuActivityData_Click(object sender, EventArgs e)
    {
      frmActivityDataEntry.Init(_appIcon);
    }

    private void menuInvoiceAdHoc_Click(object sender, EventArgs e)
    {
      ListViewItem invoice = listInvoices.SelectedItems[0];
      frmAdHocEntry.Init(CurrentPeriod, (int)invoice.Tag, 0.0, _appIcon);
      RefreshContext(sender, e);
    }

    private void menuReassign_Click(object sender, EventArgs e)
    {
      ListViewItem invoice = listInvoices.SelectedItems[0];
      // The lists are reloaded only when the reassign dialog returns true.
      if (frmReassignInvoice.Init((int)invoice.Tag, invoice.Text, CurrentPeriod, _appIcon))
      {
        RefreshContext(sender, e);
      }
    }

    private void menuConfiguration_Click(object sender, EventArgs e)
    {
      using (frmConfiguration configuration = new frmConfiguration(_appIcon))
      {
        configuration.ShowDialog();
      }
      // Refills the drop-down after configuration closes and keeps the current period selected if
      // it is still listed.
      RefreshPeriods(CurrentPeriod);
    }

    private void menuAbout_Click(object sender, EventArgs e)
    {
      frmAbout.Init(_appIcon);
    }

    private void menuExit_Click(object sender, EventArgs e)
    {
      this.Close();
    }

    private void frmECM_KeyUp(object sender, KeyEventArgs e)
    {
      // KeyPreview is set in InitializeComponent, so key releases reach the form before the
      // focused control. They are then handed to HelpSystem with this form's context ID.
      HelpSystem.CaptureAppKeys(sender, e, HelpSystem.ContextIDs.frmECM);
    }

    #endregion

    #region Windows Form Designer generated code
    private void InitializeComponent()
    {
      this.menuMain = new MenuStrip();
      this.menuPeriod = new ToolStripMenuItem("&Period");
      this.menuProcess = new ToolStripMenuItem("&Process", null, new EventHandler(this.menuProcess_Click));
      this.menuFinalize = new ToolStripMenuItem("&Finalize", null, new EventHandler(this.menuFinalize_Click));
      this.menuUnfinalize = new ToolStripMenuItem("&Unfinalize", null, new EventHandler(this.menuUnfinalize_Click));
      this.menuAdHoc = new ToolStripMenuItem("&Ad hoc entries...", null, new EventHandler(this.menuAdHoc_Click));
      this.menuMissingMappings = new ToolStripMenuItem("&Missing mappings...", null, new EventHandler(this.menuMissingMappings_Click));
      this.menuExit = new ToolStripMenuItem("E&xit", null, new EventHandler(this.menuExit_Click));
      this.menuSalesRep = new ToolStripMenuItem("&Sales rep");
      this.menuPayables = new ToolStripMenuItem("&Payables...", null, new EventHandler(this.menuPayables_Click));
      this.menuDraws = new ToolStripMenuItem("&Draws...", null, new EventHandler(this.menuDraws_Click));
      this.menuActivityData = new ToolStripMenuItem("Activity &data entry...", null, new EventHandler(this.menuActivityData_Click));
      this.menuInvoice = new ToolStripMenuItem("&Invoice");
      this.menuInvoiceAdHoc = new ToolStripMenuItem("&Ad hoc entries...", null, new EventHandler(this.menuInvoiceAdHoc_Click));
      this.menuReassign = new ToolStripMenuItem("&Reassign...", null, new EventHandler(this.menuReassign_Click));
      this.menuTools = new ToolStripMenuItem("&Tools");
      this.menuConfiguration = new ToolStripMenuItem("&Configuration...", null, new EventHandler(this.menuConfiguration_Click));
      this.menuHelp = new ToolStripMenuItem("&Help");
      this.menuAbout = new ToolStripMenuItem("&About...", null, new EventHandler(this.menuAbout_Click));
      this.labelPeriod = new Label();
      this.comboPeriod = new ComboBox();
      this.labelState = new Label();
      this.splitLists = new SplitContainer();
      this.listSalesReps = new ListView();
      this.listInvoices = new ListView();
      this.statusMain = new StatusStrip();
      this.labelProgress = new ToolStripStatusLabel();
      this.SuspendLayout();
      //
      // menuMain
      //
      this.menuPeriod.DropDownItems.AddRange(new ToolStripItem[] { this.menuProcess, this.menuFinalize, this.menuUnfinalize, new ToolStripSeparator(), this.menuAdHoc, this.menuMissingMappings, new ToolStripSeparator(), this.menuExit });
      this.menuSalesRep.DropDownItems.AddRange(new ToolStripItem[] { this.menuPayables, this.menuDraws, this.menuActivityData });
      this.menuInvoice.DropDownItems.AddRange(new ToolStripItem[] { this.menuInvoiceAdHoc, this.menuReassign });
      this.menuTools.DropDownItems.AddRange(new ToolStripItem[] { this.menuConfiguration });
      this.menuHelp.DropDownItems.AddRange(new ToolStripItem[] { this.menuAbout });
      this.menuMain.Items.AddRange(new ToolStripItem[] { this.menuPeriod, this.menuSalesRep, this.menuInvoice, this.menuTools, this.menuHelp });
      //
      // labelPeriod, comboPeriod, labelState
      //
      this.labelPeriod.AutoSize = true;
      this.labelPeriod.Location = new Point(12, 36);
      this.labelPeriod.Text = "Commission period:";
      this.comboPeriod.DropDownStyle = ComboBoxStyle.DropDownList;
      this.comboPeriod.Location = new Point(130, 32);
      this.comboPeriod.Size = new Size(160, 21);
      this.comboPeriod.SelectedIndexChanged += new EventHandler(this.RefreshContext);
      this.labelState.AutoSize = true;
      this.labelState.Location = new Point(300, 36);
      //
      // splitLists
      //
      this.splitLists.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this.splitLists.Location = new Point(12, 62);
      this.splitLists.Size = new Size(776, 470);
      this.splitLists.SplitterDistance = 330;
      this.splitLists.Panel1.Controls.Add(this.listSalesReps);
      this.splitLists.Panel2.Controls.Add(this.listInvoices);
      //
      // listSalesReps
      //
      this.listSalesReps.Columns.Add("Sales rep", 150);
      this.listSalesReps.Columns.Add("Commission", 85, HorizontalAlignment.Right);
      this.listSalesReps.Columns.Add("Eligible", 85, HorizontalAlignment.Right);
      this.listSalesReps.Dock = DockStyle.Fill;
      this.listSalesReps.FullRowSelect = true;
      this.listSalesReps.HideSelection = false;
      this.listSalesReps.MultiSelect = false;
      this.listSalesReps.View = View.Details;
      this.listSalesReps.SelectedIndexChanged += new EventHandler(this.SelectionChanged);
      this.listSalesReps.DoubleClick += new EventHandler(this.menuPayables_Click);
      //
      // listInvoices
      //
      this.listInvoices.Columns.Add("Invoice", 90);
      this.listInvoices.Columns.Add("Sales rep", 130);
      this.listInvoices.Columns.Add("Revenue", 85, HorizontalAlignment.Right);
      this.listInvoices.Columns.Add("Commission", 85, HorizontalAlignment.Right);
      this.listInvoices.Dock = DockStyle.Fill;
      this.listInvoices.FullRowSelect = true;
      this.listInvoices.HideSelection = false;
      this.listInvoices.MultiSelect = false;
      this.listInvoices.View = View.Details;
      this.listInvoices.SelectedIndexChanged += new EventHandler(this.SelectionChanged);
      //
      // statusMain
      //
      this.statusMain.Items.Add(this.labelProgress);
      //
      // frmECM
      //
      this.ClientSize = new Size(800, 560);
      this.Controls.Add(this.splitLists);
      this.Controls.Add(this.labelState);
      this.Controls.Add(this.comboPeriod);
      this.Controls.Add(this.labelPeriod);
      this.Controls.Add(this.statusMain);
      this.Controls.Add(this.menuMain);
      this.KeyPreview = true;
      this.MainMenuStrip = this.menuMain;
      this.Name = "frmECM";
      this.StartPosition = FormStartPosition.CenterScreen;
      this.Text = Application.ProductName + " - " + Common.CompanyName;
      this.Load += new EventHandler(this.frmECM_Load);
      this.KeyUp += new KeyEventHandler(this.frmECM_KeyUp);
      this.ResumeLayout(false);
      this.PerformLayout();
    }
    #endregion
  }
}
