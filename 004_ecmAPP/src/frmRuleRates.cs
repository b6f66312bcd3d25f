/*
 * A modal dialog for viewing and editing the rate entries of one commission rule, opened only
 * through Init. On load it sets the period spinner's range and builds the list columns from the
 * rule's type. Quota rules get a fourth column and the rate-boost controls. It then fills the list
 * through ecmContext. Selecting a row copies its values into the edit controls, and Add, Update
 * and Delete check the input, call the matching ecmContext method and refill the list. The
 * _dataBeingUpdated flag is raised around programmatic control changes so that ControlVisibility,
 * which is wired to the input events, leaves button states alone until each change is finished.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using DG.Utils.UI;

namespace ecmAPP
{
    public class frmRuleRates : System.Windows.Forms.Form
    {
        /// <summary>
        /// The rule whose rates are shown; its ID, Type, PeriodTypeID, CategoryID and Name drive
        /// the layout, the checks and every ecmContext call.
        /// </summary>
        private ecmCommissionRule _rule;
        /// <summary>
        /// True while code is filling controls, since setting Text or Value fires the TextChanged
        /// and ValueChanged handlers that are routed to ControlVisibility.
        /// </summary>
        private bool _dataBeingUpdated;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.ListView listRuleRates;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton radioDollar;
        private System.Windows.Forms.RadioButton radioPercentage;
        private System.Windows.Forms.RadioButton radioRateAdjustment;
        private System.Windows.Forms.Label labelReward;
        private System.Windows.Forms.TextBox textReward;
        private System.Windows.Forms.TextBox textThreshold;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnCreate;
        private System.Windows.Forms.Button btnUpdate;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Label labelBoostPeriods;
        /// <summary>
        /// Number of periods a rate entry lasts; its range is 1 to the commission periods in the
        /// rule's period type, set on load.
        /// </summary>
        private System.Windows.Forms.NumericUpDown nudEffectivePeriods;

        //---PUBLIC METHODS---///
        private frmRuleRates(ecmCommissionRule rule, Icon appIcon)
        {
            _rule            = rule;
            _dataBeingUpdated = false;
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // A null icon keeps the form's default icon.
            if (appIcon != null)
                Icon = appIcon;
        }
        public static void Init(ecmCommissionRule rule, Icon appIcon)
        {
            // The using block disposes the form once the modal dialog closes; the dialog result is
            // not examined.
            using (frmRuleRates actualForm = new frmRuleRates(rule, appIcon))
                actualForm.ShowDialog();
        }
        //---EVENTS---//
        private void ruleRatesForm_Load(object sender, System.EventArgs e)
        {
            // Upper bound for the period spinner; the spinner also starts at this value.
            int numPeriods = ecmContext.CommissionPeriodsInRulePeriod(_rule.PeriodTypeID);
            // The title gains the rule name, its type and the product version, so the user can see
            // which rule is being edited.
            this.Text += " {"+ _rule.Name +" ("+ _rule.Type.ToString() +")}"+
                                 " ["+ Application.ProductVersion +"]";
            // Raised before the spinner is set, because assigning Value fires ValueChanged.
            _dataBeingUpdated = true;
            // Minimum and Maximum are set before Value because a NumericUpDown throws when Value
            // lies outside its range.
            nudEffectivePeriods.Minimum = 1;
            nudEffectivePeriods.Maximum = numPeriods;
            nudEffectivePeriods.Value   = numPeriods;
            //
            // Define the columns.
            //
            ColumnHeader newColumn1;

            newColumn1 = new ColumnHeader();
            newColumn1.Text = "Threshold";            
            // Quota rules split the width into quarters and other rules into thirds; for a
            // 300-pixel list that gives 75-pixel columns for a quota rule and 100-pixel columns
            // otherwise.
            newColumn1.Width = listRuleRates.Width / (_rule.Type == ecmContext.RuleType.Quota ? 4 : 3);
            listRuleRates.Columns.Add(newColumn1);
            ColumnHeader newColumn2;
            newColumn2 = new ColumnHeader();
            newColumn2.Text = "Reward Type";            
            newColumn2.Width = listRuleRates.Width / (_rule.Type == ecmContext.RuleType.Quota ? 4 : 3);
            listRuleRates.Columns.Add(newColumn2);
            ColumnHeader newColumn3;
            newColumn3 = new ColumnHeader();
            newColumn3.Text = "Reward Value";            
            // A width of -2 makes the last column size itself to fill what is left, so it is
            // Reward Value for non-quota rules and Period Count for quota rules.
            newColumn3.Width = (_rule.Type == ecmContext.RuleType.Quota ? listRuleRates.Width / 4 : -2);
            listRuleRates.Columns.Add(newColumn3);
            if (_rule.Type == ecmContext.RuleType.Quota)
            {
                ColumnHeader newColumn4;
                newColumn4 = new ColumnHeader();
                newColumn4.Text = "Period Count";            
                newColumn4.Width = -2;
                listRuleRates.Columns.Add(newColumn4);
            }
            //
            // Override the screen layout based on the type of rule that we are dealing with here...
            //
            radioDollar.Visible = true;
            // Dollar is the default reward type for a new entry.
            radioDollar.Checked = true;
            radioPercentage.Visible = true;
            // Rate boost and its period count are shown only for quota rules; for other rules they
            // are hidden, but the spinner value is still read when saving.
            radioRateAdjustment.Visible = _rule.Type == ecmContext.RuleType.Quota;
            labelBoostPeriods.Visible = _rule.Type == ecmContext.RuleType.Quota;
            nudEffectivePeriods.Visible = _rule.Type == ecmContext.RuleType.Quota;
            // RefreshEntryList clears the flag itself and then sets the button states, so the
            // buttons are configured before loading ends.
            RefreshEntryList();
            _dataBeingUpdated = false;
        }
        /// <summary>
        /// Refills the list from ecmContext and resets the inputs to a blank new-entry state; it
        /// runs after load and after each successful add, update or delete.
        /// </summary>
        private void RefreshEntryList()
        {
            //
            // Populate the list of rules
            //
            ecmContext.PopulateCommissionRuleRateList(listRuleRates, _rule.ID, _rule.Type);
            _dataBeingUpdated = true;
            textThreshold.Text = "";
            // The box is re-enabled because selecting a row locks it.
            textThreshold.Enabled = true;
            textReward.Text = "";
            _dataBeingUpdated = false;
            //
            // Configure button visibility
            //
            ControlVisibility();
        }
        /// <summary>
        /// An event-signature wrapper, so the radio buttons, text boxes and spinner can all share
        /// the same state logic.
        /// </summary>
        private void ControlVisibility(object sender, System.EventArgs e)
        {
            ControlVisibility();
        }
        private void ControlVisibility()
        {
            // Skipped while code fills the controls; each such caller calls this overload again
            // once the flag is cleared.
            if (!_dataBeingUpdated)
            {
                // With a row selected only Delete and Update apply, and with none only Add
                // applies; Add and Update also need both the threshold and reward text to be
                // non-empty.
                if (listRuleRates.SelectedItems.Count > 0)
                {
                    btnDelete.Enabled = true;
                    btnCreate.Enabled = false;
                    btnUpdate.Enabled = (textThreshold.Text.Length > 0 &&
                                         textReward.Text.Length > 0);
                }
                else
                {
                    btnDelete.Enabled = false;
                    btnCreate.Enabled = (textThreshold.Text.Length > 0 &&
                                         textReward.Text.Length > 0);
                    btnUpdate.Enabled = false;
                }                
                // The period count matters only for a rate boost, so the spinner can be edited
                // only while that option is checked.
                nudEffectivePeriods.Enabled = radioRateAdjustment.Checked;
            }
        }
        /// <summary>
        /// Copies the selected row into the edit controls, or clears them when the selection is
        /// removed.
        /// </summary>
        private void listRuleRates_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (listRuleRates.SelectedItems.Count > 0)
            {
                ListViewItem item = listRuleRates.SelectedItems[0];
                // The expected row layout: the item Tag holds the threshold as a double, sub-item
                // 1's Tag the reward type code as an int, sub-item 2 the reward text and, for
                // quota rules, sub-item 3's Tag the period count as an int.
                int rewardType    = (int)item.SubItems[1].Tag;
                _dataBeingUpdated = true;
                textThreshold.Text    = item.Text;
                // The threshold identifies the entry, and Update takes it from the row's Tag, so
                // the box is locked while a row is selected.
                textThreshold.Enabled = false;
                // Codes 1, 2 and 3 map to rate boost, dollar and percentage; any other code leaves
                // the current radio choice as it is.
                switch (rewardType)
                {
                    case 1:
                        radioRateAdjustment.Checked = true;
                        break;
                    case 2:
                        radioDollar.Checked = true;
                        break;
                    case 3:
                        radioPercentage.Checked = true;
                        break;
                }
                textReward.Text = item.SubItems[2].Text;

                //
                // Only quota rules have a boost period value
                //
                if (_rule.Type == ecmContext.RuleType.Quota)
                {
                    int numPeriods = (int)item.SubItems[3].Tag;
                    // A stored count above the spinner's maximum falls back to 1 instead of being
                    // assigned, because an out-of-range Value would throw.
                    nudEffectivePeriods.Value   = (numPeriods <= nudEffectivePeriods.Maximum ? numPeriods : 1);
                }
                else
                {
                    textReward.Text = item.SubItems[2].Text;
                }
                _dataBeingUpdated  = false;
            }
            else
            {
                _dataBeingUpdated = true;
                textThreshold.Text = "";
                textReward.Text    = "";
                // Clearing the selection returns the spinner to its default, which is the full
                // number of periods.
                nudEffectivePeriods.Value = nudEffectivePeriods.Maximum;
                textThreshold.Enabled      = true;
                _dataBeingUpdated = false;
            }
            //
            // Configure button states
            //
            ControlVisibility();
        }
        /// <summary>
        /// Delete is enabled only when a row is selected, so SelectedItems[0] exists here; the
        /// threshold is read before the confirmation prompt.
        /// </summary>
        private void btnDelete_Click(object sender, System.EventArgs e)
        {
            double threshold = (double)listRuleRates.SelectedItems[0].Tag;
            if (MessageBox.Show("Are you certain you wish to delete this entry?",Application.ProductName, 
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                try
                {
                    // On success the list is refilled; an exception is shown as an error and the
                    // list is left as it was.
                    ecmContext.DeleteCommissionRuleRateEntry(_rule.ID, 
                                                                threshold);
                    RefreshEntryList();
                }
                catch(Exception x)
                {
                    MessageBox.Show(x.Message,Application.ProductName,MessageBoxButtons.OK,MessageBoxIcon.Error);
                }
            }
        }
        /// <summary>
        /// Checks the inputs for a new entry and writes them to the ref parameters. The threshold
        /// and reward must parse as doubles, and the reward must not be negative. The reward goes
        /// into exactly one of the three reward outputs, chosen by the checked radio button, and
        /// the other two keep the caller's values. A rate boost is refused when the rule's
        /// CategoryID is 0. Each failure shows a warning and makes the method return false.
        /// </summary>
        private bool UserDataOK(ref double threshold, ref double dollarReward, ref double percentReward, ref double rateReward, ref int periodCount)
        {
            bool userDataisOK = true;
            double reward     = -1;
            //
            // Parse the threshold value
            //
            try
            {
                threshold = double.Parse(textThreshold.Text);
            }
            catch
            {
                MessageBox.Show("Threshold value is not valid!", Application.ProductName, MessageBoxButtons.OK,MessageBoxIcon.Warning);
                userDataisOK = false;
            }
            if (userDataisOK)
            {
                try
                {
                    reward = double.Parse(textReward.Text);
                    if (reward < 0)
                    {
                        MessageBox.Show(labelReward.Text +" value must be a positive value!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        userDataisOK = false;
                    }
                }
                catch
                {
                    MessageBox.Show(labelReward.Text +" value is not valid!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    userDataisOK = false;
                }
            }
            if (userDataisOK)
            {
                // For example, Percentage checked with reward text 2.5 sets percentReward to 2.5,
                // while dollarReward and rateReward stay at the caller's -1.
                if (radioDollar.Checked)
                    dollarReward = reward;
                else
                    if (radioPercentage.Checked)
                        percentReward = reward;
                    else
                        if (_rule.CategoryID == 0)
                        {
                            MessageBox.Show(labelReward.Text +" cannot be used unless the rule is associated with a specific commission category!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            userDataisOK = false;
                        }
                        else
                            rateReward       = reward;
            }
            if (userDataisOK)
            {
                // The spinner value is returned for every reward type; for non-quota rules the
                // spinner is hidden and stays at the maximum set on load.
                periodCount = (int)nudEffectivePeriods.Value;
            }
            return userDataisOK;
        }
        /// <summary>
        /// The -1 values mark reward types that were not chosen and are passed unchanged to
        /// AddCommissionRuleRateEntry, together with the spinner count.
        /// </summary>
        private void btnCreate_Click(object sender, System.EventArgs e)
        {
            double threshold     = -1;
            double dollarReward  = -1;
            double percentReward = -1;
            double rateReward    = -1;
            int periodCount      = 1;
            if (UserDataOK(ref threshold,ref dollarReward,ref percentReward,ref rateReward,ref periodCount))
            {
                //
                // Insert the rule rate entry
                //
                try
                {
                    // The arguments go in the order rate, dollar, percentage, which differs from
                    // the parameter order of UserDataOK.
                    ecmContext.AddCommissionRuleRateEntry(_rule.ID, 
                                                            threshold,
                                                            rateReward,
                                                            dollarReward,
                                                            percentReward,
                                                            periodCount);
                    //
                    // Refresh the current list of records
                    //
                    RefreshEntryList();
                }
                catch(Exception x)
                {
                    // After a failure the inputs stay filled, so the user can correct them and try
                    // again.
                    MessageBox.Show("Entry not added: "+ x.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
        /// <summary>
        /// Repeats the reward checks of UserDataOK, but takes the threshold from the selected row's
        /// Tag instead of the locked threshold box, so the entry's threshold stays the same.
        /// </summary>
        private void btnUpdate_Click(object sender, System.EventArgs e)
        {
            double threshold     = (double)listRuleRates.SelectedItems[0].Tag;
            double dollarReward  = -1;
            double percentReward = -1;
            double rateReward    = -1;
            int periodCount      = 1;
            double reward        = -1;
            bool dataOK;
            //
            // Validate any data provided...
            //
            dataOK = true;
            if (dataOK)
            {
                //
                // Check reward
                //
                try
                {
                    // A dollar reward is parsed with DG.DB.currency.Parse and cast to double;
                    // percentage and rate boost go through double.Parse, as in UserDataOK.
                    if (radioDollar.Checked)
                        reward = (double)DG.DB.currency.Parse(textReward.Text);
                    else
                        reward = double.Parse(textReward.Text);
                }
                catch
                {
                    MessageBox.Show(labelReward.Text +" value is not valid!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    dataOK = false;
                }
                // Zero is accepted; only negative rewards are refused.
                if (dataOK && reward < 0)
                {
                    MessageBox.Show(labelReward.Text +" value must be a positive value!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    dataOK = false;
                }
            }
            if (dataOK)
            {
                // As in UserDataOK, a rate boost needs the rule to be tied to a commission
                // category.
                if (radioDollar.Checked)
                    dollarReward = reward;
                else
                    if (radioPercentage.Checked)
                        percentReward = reward;
                    else
                        if (_rule.CategoryID == 0)
                        {
                            MessageBox.Show(labelReward.Text +" cannot be used unless the rule is associated with a specific commission category!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            dataOK = false;
                        }
                        else
                            rateReward = reward;
            }
            if (dataOK)
            {
                periodCount = (int)nudEffectivePeriods.Value;
            }
            if (dataOK)
            {
                //
                // Update the rule entry
                //
                try
                {
                    // Same argument order as the add call; the threshold passed is the one from
                    // the selected row.
                    ecmContext.UpdateCommissionRuleRateEntry(_rule.ID, 
                                                                threshold,
                                                                rateReward,
                                                                dollarReward,
                                                                percentReward,
                                                                periodCount);
                    //
                    // Refresh the current list of records
                    //
                    RefreshEntryList();
                }
                catch(Exception x)
                {
                    MessageBox.Show("Entry not updated: "+ x.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
        /// <summary>
        /// Reports OK to the caller before closing; Init ignores the result.
        /// </summary>
        private void btnExit_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }
        /// <summary>
        /// KeyPreview is on, so key releases anywhere in the form reach this handler and are passed
        /// to HelpSystem with this form's help context.
        /// </summary>
        private void frmRuleRates_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            HelpSystem.CaptureAppKeys(sender, e, HelpSystem.ContextIDs.WinHelp_PointsManagement);
        }
        /// <summary>
        /// Left empty, so rows are painted only through DrawSubItem, which handles every cell
        /// including the first column.
        /// </summary>
        private void listView_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
        }
        /// <summary>
        /// Paints one cell. A selected row gets a RoyalBlue background when the list has focus and
        /// a focused item, and LightBlue otherwise; unselected rows are white. The text is white on
        /// selected rows and black on others, in the item's font, laid out within the cell bounds.
        /// </summary>
        private void listView_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            ListView        senderList = (ListView)sender;
            Brush           bkBrush    = Brushes.White;
            
            // determine item color
            if (e.Item.Selected)
            {
                if (senderList.Focused && senderList.FocusedItem != null)
                    bkBrush = Brushes.RoyalBlue;
                else
                    bkBrush = Brushes.LightBlue;
            }
            // draw the cell background
            e.Graphics.FillRectangle(bkBrush,e.Bounds);

            e.Graphics.DrawString(e.SubItem.Text,e.Item.Font,e.Item.Selected ? Brushes.White : Brushes.Black,e.Bounds,StringFormat.GenericDefault);
        }
        /// <summary>
        /// Column headers keep the standard look.
        /// </summary>
        private void listView_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            e.DrawBackground();
            e.DrawText();
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // The designer container is disposed only on an explicit Dispose; the base form then
            // releases its own resources.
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
            listRuleRates = new System.Windows.Forms.ListView();
            label1 = new System.Windows.Forms.Label();
            radioDollar = new System.Windows.Forms.RadioButton();
            radioPercentage = new System.Windows.Forms.RadioButton();
            radioRateAdjustment = new System.Windows.Forms.RadioButton();
            labelReward = new System.Windows.Forms.Label();
            textReward = new System.Windows.Forms.TextBox();
            textThreshold = new System.Windows.Forms.TextBox();
            btnDelete = new System.Windows.Forms.Button();
            btnCreate = new System.Windows.Forms.Button();
            btnUpdate = new System.Windows.Forms.Button();
            btnExit = new System.Windows.Forms.Button();
            labelBoostPeriods = new System.Windows.Forms.Label();
            nudEffectivePeriods = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.nudEffectivePeriods)).BeginInit();
            this.SuspendLayout();
            // 
            // listRuleRates
            // 
            listRuleRates.FullRowSelect = true;
            listRuleRates.Location = new System.Drawing.Point(12, 12);
            listRuleRates.Name = "listRuleRates";
            listRuleRates.OwnerDraw = true;
            listRuleRates.Size = new System.Drawing.Size(300, 320);
            listRuleRates.TabIndex = 0;
            listRuleRates.UseCompatibleStateImageBehavior = false;
            listRuleRates.View = System.Windows.Forms.View.Details;
            listRuleRates.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.listView_DrawColumnHeader);
            listRuleRates.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.listView_DrawItem);
            listRuleRates.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.listView_DrawSubItem);
            listRuleRates.SelectedIndexChanged += new System.EventHandler(this.listRuleRates_SelectedIndexChanged);
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(333, 41);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(54, 13);
            label1.TabIndex = 1;
            label1.Text = "Threshold";
            // 
            // radioDollar
            // 
            radioDollar.AutoSize = true;
            radioDollar.Checked = true;
            radioDollar.Location = new System.Drawing.Point(336, 79);
            radioDollar.Name = "radioDollar";
            radioDollar.Size = new System.Drawing.Size(52, 17);
            radioDollar.TabIndex = 3;
            radioDollar.TabStop = true;
            radioDollar.Text = "Dollar";
            radioDollar.UseVisualStyleBackColor = true;
            radioDollar.Click += new System.EventHandler(ControlVisibility);
            // 
            // radioPercentage
            // 
            radioPercentage.AutoSize = true;
            radioPercentage.Location = new System.Drawing.Point(406, 79);
            radioPercentage.Name = "radioPercentage";
            radioPercentage.Size = new System.Drawing.Size(80, 17);
            radioPercentage.TabIndex = 4;
            radioPercentage.TabStop = true;
            radioPercentage.Text = "Percentage";
            radioPercentage.UseVisualStyleBackColor = true;
            radioPercentage.Click += new System.EventHandler(ControlVisibility);
            // 
            // radioRateAdjustment
            // 
            radioRateAdjustment.AutoSize = true;
            radioRateAdjustment.Location = new System.Drawing.Point(492, 79);
            radioRateAdjustment.Name = "radioRateAdjustment";
            radioRateAdjustment.Size = new System.Drawing.Size(78, 17);
            radioRateAdjustment.TabIndex = 5;
            radioRateAdjustment.TabStop = true;
            radioRateAdjustment.Text = "Rate Boost";
            radioRateAdjustment.UseVisualStyleBackColor = true;
            radioRateAdjustment.Click += new System.EventHandler(ControlVisibility);
            // 
            // labelReward
            // 
            labelReward.AutoSize = true;
            labelReward.Location = new System.Drawing.Point(336, 132);
            labelReward.Name = "labelReward";
            labelReward.Size = new System.Drawing.Size(44, 13);
            labelReward.TabIndex = 6;
            labelReward.Text = "Reward";
            // 
            // textReward
            // 
            textReward.Location = new System.Drawing.Point(393, 129);
            textReward.Name = "textReward";
            textReward.Size = new System.Drawing.Size(100, 20);
            textReward.TabIndex = 7;
            textReward.TextChanged += new System.EventHandler(ControlVisibility);
            // 
            // textThreshold
            // 
            textThreshold.Location = new System.Drawing.Point(393, 38);
            textThreshold.Name = "textThreshold";
            textThreshold.Size = new System.Drawing.Size(100, 20);
            textThreshold.TabIndex = 2;
            textThreshold.TextChanged += new System.EventHandler(ControlVisibility);
            // 
            // btnDelete
            // 
            btnDelete.Location = new System.Drawing.Point(336, 223);
            btnDelete.Name = "btnDelete";
            btnDelete.Size = new System.Drawing.Size(75, 23);
            btnDelete.TabIndex = 10;
            btnDelete.Text = "Delete";
            btnDelete.UseVisualStyleBackColor = true;
            btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnCreate
            // 
            btnCreate.Location = new System.Drawing.Point(428, 223);
            btnCreate.Name = "btnCreate";
            btnCreate.Size = new System.Drawing.Size(75, 23);
            btnCreate.TabIndex = 11;
            btnCreate.Text = "Add";
            btnCreate.UseVisualStyleBackColor = true;
            btnCreate.Click += new System.EventHandler(this.btnCreate_Click);
            // 
            // btnUpdate
            // 
            btnUpdate.Location = new System.Drawing.Point(521, 223);
            btnUpdate.Name = "btnUpdate";
            btnUpdate.Size = new System.Drawing.Size(75, 23);
            btnUpdate.TabIndex = 12;
            btnUpdate.Text = "Update";
            btnUpdate.UseVisualStyleBackColor = true;
            btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // btnExit
            // 
            btnExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            btnExit.Location = new System.Drawing.Point(521, 308);
            btnExit.Name = "btnExit";
            btnExit.Size = new System.Drawing.Size(75, 23);
            btnExit.TabIndex = 13;
            btnExit.Text = "Close";
            btnExit.UseVisualStyleBackColor = true;
            btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // labelBoostPeriods
            // 
            labelBoostPeriods.AutoSize = true;
            labelBoostPeriods.Location = new System.Drawing.Point(336, 158);
            labelBoostPeriods.Name = "labelBoostPeriods";
            labelBoostPeriods.Size = new System.Drawing.Size(72, 13);
            labelBoostPeriods.TabIndex = 8;
            labelBoostPeriods.Text = "Boost Periods";
            // 
            // nudEffectivePeriods
            // 
            nudEffectivePeriods.Location = new System.Drawing.Point(428, 155);
            nudEffectivePeriods.Name = "nudEffectivePeriods";
            nudEffectivePeriods.Size = new System.Drawing.Size(65, 20);
            nudEffectivePeriods.TabIndex = 9;
            nudEffectivePeriods.ValueChanged += new System.EventHandler(ControlVisibility);
            // 
            // frmRuleRates
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = btnExit;
            this.ClientSize = new System.Drawing.Size(603, 348);
            this.Controls.Add(nudEffectivePeriods);
            this.Controls.Add(labelBoostPeriods);
            this.Controls.Add(btnExit);
            this.Controls.Add(btnUpdate);
            this.Controls.Add(btnCreate);
            this.Controls.Add(btnDelete);
            this.Controls.Add(textThreshold);
            this.Controls.Add(textReward);
            this.Controls.Add(labelReward);
            this.Controls.Add(radioRateAdjustment);
            this.Controls.Add(radioPercentage);
            this.Controls.Add(radioDollar);
            this.Controls.Add(label1);
            this.Controls.Add(listRuleRates);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmRuleRates";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Commission Rule Rates Table";
            this.Load += new System.EventHandler(this.ruleRatesForm_Load);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmRuleRates_KeyUp);
            ((System.ComponentModel.ISupportInitialize)(this.nudEffectivePeriods)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
