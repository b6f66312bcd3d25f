/*
 * A modal dialog that shows a grid of draw figures for one chosen sales rep across six commission
 * periods, with that rep's notes beside it. On load, the period columns and nine fixed rows are
 * built, and the rep list is filled. Selecting a rep fetches rows 0, 1, 2, 4 and 7 from ecmContext
 * for each period. UpdateCalculations then derives the other rows left to right, carrying each
 * period's closing figure into the next period's opening balance, and saves the final carried
 * balance. Clicking an editable cell opens frmDrawEntries for that period and entry type, then
 * refreshes that cell and recalculates. Row indices throughout depend on the order rows are added
 * in PrepareDrawDisplay.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using DG.DB;
using DG.Utils.UI;

using static ecmAPP.ecmContext;

namespace ecmAPP {
  public class frmDraws : Form {
    /// <summary>
    /// Last processed period; UpdateCalculations also saves the forwarded balance under this
    /// period.
    /// </summary>
    private int _commissionPeriod;
    /// <summary>
    /// This field and _maxPeriod are the period numbers of columns 1 and 6, set by
    /// PrepareDrawDisplay on Load. They bound the per-period fetch loop.
    /// </summary>
    private int _oldestPeriod;
    private int _maxPeriod;
    /// <summary>
    /// Set when any value lookup throws during a refresh and cleared on each rep selection. While
    /// it is set, UpdateCalculations skips saving the forwarded balance.
    /// </summary>
    private bool _retrievalFailed;
    private System.ComponentModel.IContainer components = null;
    private ListView listSalesReps;
    private ColumnHeader columnHeader1;
    private ListView listDraws;
    private ColumnHeader columnHeader2;
    private ColumnHeader columnHeader3;
    private ColumnHeader columnHeader4;
    private ColumnHeader columnHeader5;
    private ColumnHeader columnHeader6;
    private ColumnHeader columnHeader7;
    private ColumnHeader columnHeader8;
    private TextBox textDrawNotes;
    private Label labelSalesRepNotes;
    private Button btnExportToPayroll;
    private Button btnSave;
    private Button btnCancel;

    private frmDraws(Icon appIcon) {
      _commissionPeriod = ecmContext.LastCommissionPeriodProcessed();
      _oldestPeriod = _commissionPeriod;
      _maxPeriod = _commissionPeriod;

      InitializeComponent();

      if (appIcon != null) {
        this.Icon = appIcon;
      }
    }

    /// <summary>
    /// The constructor is private, so this is the only way to open the form; it blocks until the
    /// dialog closes and then disposes it.
    /// </summary>
    public static void Init(Icon appIcon) {
      frmDraws f = new frmDraws(appIcon);
      f.ShowDialog();
      f.Dispose();
    }

    private void frmDraws_Load(object sender, EventArgs e) {
      PrepareDrawDisplay();

      ecmContext.PopulateSalesReps(listSalesReps);

      ControlVisibility();
    }

    /// <summary>
    /// Runs after notes are loaded or saved, so it switches Save off again after the TextChanged
    /// event that filling the notes box raises.
    /// </summary>
    private void ControlVisibility() {
      bool itemSelected = listSalesReps.SelectedItems.Count > 0;

      labelSalesRepNotes.Visible = itemSelected;
      textDrawNotes.Visible = itemSelected;
      listDraws.Visible = itemSelected;
      btnSave.Visible = itemSelected;

      btnExportToPayroll.Visible = false;

      if (itemSelected) {
        btnSave.Enabled = false;
        btnExportToPayroll.Enabled = false;
      }
    }

    /// <summary>
    /// Starts one period past the last processed one in column 6, then steps back one period per
    /// column to column 1. Each column's Tag holds its period number for later lookups and entry
    /// forms.
    /// </summary>
    private void PrepareDrawDisplay() {
      int testPeriod = ecmContext.NextCommissionPeriod(_commissionPeriod);

      _maxPeriod = testPeriod;
      listDraws.Columns[6].Text = testPeriod.ToString();
      listDraws.Columns[6].Tag = testPeriod;

      testPeriod = ecmContext.PreviousCommissionPeriod(testPeriod);
      listDraws.Columns[5].Text = testPeriod.ToString();
      listDraws.Columns[5].Tag = testPeriod;

      testPeriod = ecmContext.PreviousCommissionPeriod(testPeriod);
      listDraws.Columns[4].Text = testPeriod.ToString();
      listDraws.Columns[4].Tag = testPeriod;

      testPeriod = ecmContext.PreviousCommissionPeriod(testPeriod);
      listDraws.Columns[3].Text = testPeriod.ToString();
      listDraws.Columns[3].Tag = testPeriod;

      testPeriod = ecmContext.PreviousCommissionPeriod(testPeriod);
      listDraws.Columns[2].Text = testPeriod.ToString();
      listDraws.Columns[2].Tag = testPeriod;

      testPeriod = ecmContext.PreviousCommissionPeriod(testPeriod);
      listDraws.Columns[1].Text = testPeriod.ToString();
      listDraws.Columns[1].Tag = testPeriod;

      _oldestPeriod = testPeriod;

      // The order gives the indices 0–8 used elsewhere: only the Draw row is editable in the
      // future column.
      AddDefaultDetailRow("Beginning balance:", true);
      AddDefaultDetailRow("Draw:", false, true);
      AddDefaultDetailRow("Commissions:", true);
      AddDefaultDetailRow("Net:", true);
      AddDefaultDetailRow("Reconciliation:", false);
      AddDefaultDetailRow("Payable:", true);
      AddDefaultDetailRow("Balance forward:", true);
      AddDefaultDetailRow("Non-recoverable:", false);
      AddDefaultDetailRow("Adjusted forward:", true);
    }

    private void AddDefaultDetailRow(string title, bool readOnly) {
      AddDefaultDetailRow(title, readOnly, false);
    }
    
    /// <summary>
    /// Each of the six value cells gets a bool Tag marking it editable. Read-only rows are locked
    /// in every column. Other rows are editable only in column 5, and also in column 6 when
    /// futureEditable is set. So Draw is editable in columns 5–6, and Reconciliation and
    /// Non-recoverable only in column 5. UseItemStyleForSubItems must be false for per-cell colours
    /// to show.
    /// </summary>
    private void AddDefaultDetailRow(string title, bool readOnly, bool futureEditable) {
      ListViewItem lvi = new ListViewItem(title);

      lvi.Name = title;
      lvi.UseItemStyleForSubItems = false;
      lvi.SubItems[0].BackColor = Color.Beige;

      for (int c = 1; c < 7; c++) {
        lvi.SubItems.Add(new ListViewItem.ListViewSubItem(lvi, "$0.00"));
        lvi.SubItems[c].Tag = false;

        if (readOnly) {
          lvi.SubItems[c].BackColor = Color.Aquamarine;
        }
        else if (c == 5 || (c == 6 && futureEditable)) {
          lvi.SubItems[c].BackColor = Color.White;
          lvi.SubItems[c].Tag = true;
        }
        else {
          lvi.SubItems[c].BackColor = Color.Teal;
        }
      }

      listDraws.Items.Add(lvi);
    }

    private void UpdateCellValue(int row, int column, int period, int salesRepID, DrawEntryType entryType) {
      UpdateCellValue(row, column, period, salesRepID, entryType, true);
    }

    /// <summary>
    /// The cell is rewritten, and the later columns recalculated, only when the fetched value
    /// differs from the text already shown. An unchanged value therefore triggers no recalculation
    /// and no save.
    /// </summary>
    private void UpdateCellValue(int row, int column, int period, int salesRepID, DrawEntryType entryType, bool updateCalculations) {
      currency cCalculated = 0;
      // cCalculated stays 0 when the lookup throws or the type is unexpected, so the cell then
      // shows $0.00; after a lookup that throws, the rep's forwarded balance is not saved.
      currency initialValue = currency.Parse(listDraws.Items[row].SubItems[column].Text);
      
      try {
        switch (entryType) {
          case DrawEntryType.BeginningBalance:
            // The opening balance is what was forwarded out of the period before this one.
            cCalculated = ecmContext.DrawForwardedAmount(ecmContext.PreviousCommissionPeriod(period), salesRepID);

            break;

          case DrawEntryType.Draw:
            cCalculated = ecmContext.DrawEntryTypeTotal(period, salesRepID, entryType);

            break;

          case DrawEntryType.Commission:
            cCalculated = ecmContext.SalesRepCommissions(period, salesRepID);

            break;

          case DrawEntryType.Reconciliation:
            cCalculated = ecmContext.DrawEntryTypeTotal(period, salesRepID, entryType);
            break;

          case DrawEntryType.NonRecoverable:
            cCalculated = ecmContext.DrawEntryTypeTotal(period, salesRepID, entryType);

            break;

          default:
            MessageBox.Show("Internal error: unexpected entry type (" + entryType.ToString() + "/" + entryType.ToString("D") + ")!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);

            break;
        }
      }
      catch (Exception ex) {
        MessageBox.Show("Failed to retrieve " + entryType.ToString() + " value for period " + period + ": " + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        _retrievalFailed = true;
      }

      if (initialValue != cCalculated) {
        listDraws.Items[row].SubItems[column].Text = cCalculated.ToString();

        if (updateCalculations) {
          UpdateCalculations(column);
        }
      }
    }

    /// <summary>
    /// Carries a running total c through the columns, starting from this column's opening balance.
    /// Example: opening −500, draw −200, commissions 300 gives a net of −400. With reconciliation
    /// 0, payable is −400; it is not positive, so it forwards −400. Non-recoverable 100 then makes
    /// the adjusted total −300, which becomes the next column's opening balance.
    /// </summary>
    private void UpdateCalculations(int column) {
      currency c = currency.Parse(listDraws.Items[0].SubItems[column].Text);
      // Column 6's opening balance before the loop overwrites it. The loop stops at column 5, so
      // column 6 receives only its opening balance and none of its derived rows are recomputed.
      currency c_orig = currency.Parse(listDraws.Items[0].SubItems[6].Text);

      for (int i = column; i < 6; i++) {
        c = c + currency.Parse(listDraws.Items[1].SubItems[i].Text);
        c = c + currency.Parse(listDraws.Items[2].SubItems[i].Text);
        listDraws.Items[3].SubItems[i].Text = c.ToString();
        c = c + currency.Parse(listDraws.Items[4].SubItems[i].Text);
        listDraws.Items[5].SubItems[i].Text = c.ToString();

        // A positive payable is paid out, so nothing is forwarded from it.
        if (c > 0) {
          c = 0;
        }

        listDraws.Items[6].SubItems[i].Text = c.ToString();

        c = c + currency.Parse(listDraws.Items[7].SubItems[i].Text);
        listDraws.Items[8].SubItems[i].Text = c.ToString();

        if (i < 6) {
          listDraws.Items[0].SubItems[i + 1].Text = c.ToString();
        }
      }

      // Saves only when the carried balance into column 6 has changed and every lookup succeeded,
      // keyed by the selected rep's int Tag.
      if (c_orig != c && !_retrievalFailed) {
        try {
          ecmContext.UpdateForwardedDraw(_commissionPeriod, (int)listSalesReps.SelectedItems[0].Tag, c);
        }
        catch (Exception ex) {
          MessageBox.Show("Failed to save forwarded balance:" + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
      }
    }

    private void listSalesReps_SelectedIndexChanged(object sender, EventArgs e) {
      if (listSalesReps.SelectedItems.Count > 0) {
        int salesRepID = (int)listSalesReps.SelectedItems[0].Tag;
        _retrievalFailed = false;

        ecmContext.PopulateDrawNotes(salesRepID, textDrawNotes);

        int period;
        int column;

        // Relies on NextCommissionPeriod producing increasing numbers so the walk ends after
        // _maxPeriod, with column tracking period one-for-one.
        for (period = _oldestPeriod, column = 1; period <= _maxPeriod; period = ecmContext.NextCommissionPeriod(period), column++) {
          // Only column 1's fetched opening balance matters. UpdateCalculations(1) afterwards
          // overwrites the opening balances of columns 2–6 with carried values.
          UpdateCellValue(0, column, period, salesRepID, DrawEntryType.BeginningBalance, false);
          UpdateCellValue(1, column, period, salesRepID, DrawEntryType.Draw, false);
          UpdateCellValue(2, column, period, salesRepID, DrawEntryType.Commission, false);
          UpdateCellValue(4, column, period, salesRepID, DrawEntryType.Reconciliation, false);
          UpdateCellValue(7, column, period, salesRepID, DrawEntryType.NonRecoverable, false);
        }

        // Each cell was filled without recalculating, so a single pass from column 1 derives every
        // column.
        UpdateCalculations(1);
      }

      ControlVisibility();
    }

    private void textDrawNotes_TextChanged(object sender, EventArgs e) {
      // Fires for programmatic loads too; ControlVisibility turns Save back off after loading.
      btnSave.Enabled = true;
    }

    private void btnSave_Click(object sender, EventArgs e) {
      try {
        ecmContext.UpdateDrawNotes((int)listSalesReps.SelectedItems[0].Tag, textDrawNotes.Text);

        ControlVisibility();
      }
      catch (Exception ex) {
        MessageBox.Show("Failed to update draw notes: " + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }

    /// <summary>
    /// Hit-tests by scanning rows, then columns from 1 so the title column never matches, and stops
    /// at the first cell whose bounds contain the click.
    /// </summary>
    private void listDraws_MouseDown(object sender, MouseEventArgs e) {
      ListViewItem item;
      int rowCount = listDraws.Items.Count;
      int columnCount = listDraws.Columns.Count;
      int i = 0;
      int j;
      int mouseRow = -1;
      int mouseColumn = -1;

      while (i < rowCount && mouseRow < 0) {
        item = listDraws.Items[i];

        for (j = 1; j < columnCount && mouseRow < 0; j++) {
          if (item.SubItems[j].Bounds.Contains(e.Location)) {
            mouseRow = i;
            mouseColumn = j;
          }
        }

        i++;
      }

      // Only cells tagged editable in AddDefaultDetailRow proceed; with the rows built here, those
      // are rows 1, 4 and 7.
      if (mouseRow >= 0 && (bool)listDraws.Items[mouseRow].SubItems[mouseColumn].Tag) {
        DrawEntryType entryType;

        switch (mouseRow) {
          case 7:
            entryType = DrawEntryType.NonRecoverable;
            break;

          case 4:
            entryType = DrawEntryType.Reconciliation;
            break;

          case 1:
            entryType = DrawEntryType.Draw;
            break;

          default:
            entryType = DrawEntryType.Unspecified;

            break;
        }

        bool validDrawType = true;

        // Row 6 is the balance forward. Entry is refused when nothing is owed and nothing has been
        // entered yet. For example, balance 0 and entry $0.00 is blocked, while a balance of −250
        // allows entry. An existing non-zero entry can still be opened.
        if (entryType == DrawEntryType.NonRecoverable) {
          currency currentBalance = currency.Parse(listDraws.Items[mouseRow - 1].SubItems[mouseColumn].Text);
          currency previousTotal = currency.Parse(listDraws.Items[mouseRow].SubItems[mouseColumn].Text);

          if (currentBalance >= 0 && previousTotal == 0) {
            MessageBox.Show("Cannot enter recoverable amounts as there is no draw balance to recover!",
              Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            validDrawType = false;
          }
        }

        if (validDrawType) {
          frmDrawEntries.Init((int)listDraws.Columns[mouseColumn].Tag, (int)listSalesReps.SelectedItems[0].Tag, listSalesReps.SelectedItems[0].Text, entryType, this.Icon);
          // Re-reads the clicked cell after the entry form returns and, if it changed,
          // recalculates from that column onward.
          UpdateCellValue(mouseRow, mouseColumn, (int)listDraws.Columns[mouseColumn].Tag, (int)listSalesReps.SelectedItems[0].Tag, entryType);
        }
      }
    }

    private void btnCancel_Click(object sender, EventArgs e) {
      this.DialogResult = DialogResult.Cancel;
      Close();
    }

    private void frmDraw_KeyUp(object sender, KeyEventArgs e) {
      // KeyPreview is set, so the form sees key presses before its child controls.
      HelpSystem.CaptureAppKeys(sender, e, HelpSystem.ContextIDs.ecm_DrawsCorrection);
    }

    /// <summary>
    /// Left empty so that, for the owner-drawn rep list, all painting happens in
    /// listView_DrawSubItem.
    /// </summary>
    private void listView_DrawItem(object sender, DrawListViewItemEventArgs e) {

    }

    /// <summary>
    /// Wired only to listSalesReps, the owner-drawn list. A selected row is dark blue while the
    /// list has focus and light blue otherwise.
    /// </summary>
    private void listView_DrawSubItem(object sender, DrawListViewSubItemEventArgs e) {
      ListView lv = (ListView)sender;
      Brush brush = Brushes.White;

      if (e.Item.Selected) {
        if (lv.Focused && lv.FocusedItem != null) {
          brush = Brushes.RoyalBlue;
        }
        else {
          brush = Brushes.LightBlue;
        }
      }

      e.Graphics.FillRectangle(brush, e.Bounds);
      e.Graphics.DrawString(e.SubItem.Text, e.Item.Font,
                 e.Item.Selected ? Brushes.White : Brushes.Black, e.Bounds, StringFormat.GenericDefault);
    }

    private void listView_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e) {
      e.DrawBackground();
      e.DrawText();
    }
    
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// The numeric period headers here are replaced by PrepareDrawDisplay. listDraws is not
    /// owner-drawn, so its per-cell back colours appear through native drawing.
    /// </summary>
    private void InitializeComponent() {
      this.listSalesReps = new System.Windows.Forms.ListView();
      this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
      this.listDraws = new System.Windows.Forms.ListView();
      this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
      this.textDrawNotes = new System.Windows.Forms.TextBox();
      this.labelSalesRepNotes = new System.Windows.Forms.Label();
      this.btnExportToPayroll = new System.Windows.Forms.Button();
      this.btnSave = new System.Windows.Forms.Button();
      this.btnCancel = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // listSalesReps
      // 
      this.listSalesReps.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
      this.listSalesReps.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
      this.listSalesReps.HideSelection = false;
      this.listSalesReps.Location = new System.Drawing.Point(12, 12);
      this.listSalesReps.Name = "listSalesReps";
      this.listSalesReps.OwnerDraw = true;
      this.listSalesReps.Size = new System.Drawing.Size(180, 360);
      this.listSalesReps.TabIndex = 0;
      this.listSalesReps.UseCompatibleStateImageBehavior = false;
      this.listSalesReps.View = System.Windows.Forms.View.Details;
      this.listSalesReps.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.listView_DrawColumnHeader);
      this.listSalesReps.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.listView_DrawItem);
      this.listSalesReps.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.listView_DrawSubItem);
      this.listSalesReps.SelectedIndexChanged += new System.EventHandler(this.listSalesReps_SelectedIndexChanged);
      // 
      // columnHeader1
      // 
      this.columnHeader1.Text = "Select sales person";
      this.columnHeader1.Width = 176;
      // 
      // listDraws
      // 
      this.listDraws.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.listDraws.AutoArrange = false;
      this.listDraws.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader6,
            this.columnHeader7,
            this.columnHeader8});
      this.listDraws.Font = new System.Drawing.Font("Verdana", 9.75F);
      this.listDraws.GridLines = true;
      this.listDraws.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
      this.listDraws.HideSelection = false;
      this.listDraws.Location = new System.Drawing.Point(12, 378);
      this.listDraws.MultiSelect = false;
      this.listDraws.Name = "listDraws";
      this.listDraws.Size = new System.Drawing.Size(835, 213);
      this.listDraws.TabIndex = 3;
      this.listDraws.UseCompatibleStateImageBehavior = false;
      this.listDraws.View = System.Windows.Forms.View.Details;
      this.listDraws.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listDraws_MouseDown);
      // 
      // columnHeader2
      // 
      this.columnHeader2.Text = "";
      this.columnHeader2.Width = 160;
      // 
      // columnHeader3
      // 
      this.columnHeader3.Text = "-4";
      this.columnHeader3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.columnHeader3.Width = 107;
      // 
      // columnHeader4
      // 
      this.columnHeader4.Text = "-3";
      this.columnHeader4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.columnHeader4.Width = 107;
      // 
      // columnHeader5
      // 
      this.columnHeader5.Text = "-2";
      this.columnHeader5.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.columnHeader5.Width = 107;
      // 
      // columnHeader6
      // 
      this.columnHeader6.Text = "-1";
      this.columnHeader6.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.columnHeader6.Width = 107;
      // 
      // columnHeader7
      // 
      this.columnHeader7.Text = "current";
      this.columnHeader7.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.columnHeader7.Width = 107;
      // 
      // columnHeader8
      // 
      this.columnHeader8.Text = "next";
      this.columnHeader8.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.columnHeader8.Width = 107;
      // 
      // textDrawNotes
      // 
      this.textDrawNotes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.textDrawNotes.Font = new System.Drawing.Font("Verdana", 9.75F);
      this.textDrawNotes.Location = new System.Drawing.Point(199, 31);
      this.textDrawNotes.Multiline = true;
      this.textDrawNotes.Name = "textDrawNotes";
      this.textDrawNotes.Size = new System.Drawing.Size(648, 341);
      this.textDrawNotes.TabIndex = 2;
      this.textDrawNotes.TextChanged += new System.EventHandler(this.textDrawNotes_TextChanged);
      // 
      // labelSalesRepNotes
      // 
      this.labelSalesRepNotes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.labelSalesRepNotes.Font = new System.Drawing.Font("Verdana", 9.75F);
      this.labelSalesRepNotes.Location = new System.Drawing.Point(229, 9);
      this.labelSalesRepNotes.Name = "labelSalesRepNotes";
      this.labelSalesRepNotes.Size = new System.Drawing.Size(618, 19);
      this.labelSalesRepNotes.TabIndex = 1;
      this.labelSalesRepNotes.Text = "Sales person notes:";
      this.labelSalesRepNotes.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // btnExportToPayroll
      // 
      this.btnExportToPayroll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.btnExportToPayroll.Location = new System.Drawing.Point(199, 597);
      this.btnExportToPayroll.Name = "btnExportToPayroll";
      this.btnExportToPayroll.Size = new System.Drawing.Size(100, 23);
      this.btnExportToPayroll.TabIndex = 5;
      this.btnExportToPayroll.Text = "Save to Payroll";
      this.btnExportToPayroll.UseVisualStyleBackColor = true;
      // 
      // btnSave
      // 
      this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnSave.Location = new System.Drawing.Point(566, 597);
      this.btnSave.Name = "btnSave";
      this.btnSave.Size = new System.Drawing.Size(75, 23);
      this.btnSave.TabIndex = 4;
      this.btnSave.Text = "Save";
      this.btnSave.UseVisualStyleBackColor = true;
      this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
      // 
      // btnCancel
      // 
      this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnCancel.Location = new System.Drawing.Point(772, 597);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(75, 23);
      this.btnCancel.TabIndex = 6;
      this.btnCancel.Text = "Close";
      this.btnCancel.UseVisualStyleBackColor = true;
      this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
      // 
      // frmDraws
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.btnCancel;
      this.ClientSize = new System.Drawing.Size(859, 632);
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.btnSave);
      this.Controls.Add(this.btnExportToPayroll);
      this.Controls.Add(this.labelSalesRepNotes);
      this.Controls.Add(this.textDrawNotes);
      this.Controls.Add(this.listDraws);
      this.Controls.Add(this.listSalesReps);
      this.KeyPreview = true;
      this.MinimumSize = new System.Drawing.Size(875, 670);
      this.Name = "frmDraws";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "e-automate Commission Module - Draws";
      this.Load += new System.EventHandler(this.frmDraws_Load);
      this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmDraw_KeyUp);
      this.ResumeLayout(false);
      this.PerformLayout();

    }
  }
}
