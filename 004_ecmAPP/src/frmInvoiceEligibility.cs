/*
 * Runs a modal dialog that edits eligibility records, each keyed by an invoice type and a sales
 * group. When one item is selected in each of the two left-hand lists, that pair's records load
 * into the eligibility list and the editing controls appear. Selecting a record copies its period,
 * mode and days into the editors. The editors' change events reach userDataChanged, which calls
 * ControlVisibility to decide which of Add, Update and Delete are enabled. While code fills
 * controls itself, _inDataSetMode is raised so the change events those assignments fire are not
 * taken as user edits.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DG.Controls;

namespace ecmAPP
{
	///////////////////////////////////////////////////
	//
	public class frmInvoiceEligibility : Form
	{

		/// <summary>
		/// Held as an int so it can be compared directly with the ecmReference.ID values in the
		/// mode combo and with the mode tags stored on list rows.
		/// </summary>
		private const int EligibilityModeTimely = (int)ecmContext.EligibilityMode.Timely;

		/// <summary>
		/// True while the form sets control values itself. userDataChanged and both TextChanged
		/// handlers do nothing while it is set, so populating controls never enables Add or Update
		/// on its own.
		/// </summary>
		bool _inDataSetMode;
		


		private IContainer components;
		private DGCalc dgCalcDays;
		private ComboBox comboEligibility;
		private Label labelDays;
		private Label labelEligibility;
		private ListView listInvoiceGroups;
		private ColumnHeader columnHeader72;
		private ListView listInvoiceTypes;
		private ColumnHeader columnHeader71;
		private ListView listEligibility;
		private ColumnHeader columnHeader73;
		private ColumnHeader columnHeader74;
		private NumericUpDown nudEligibilityYear;
		private ComboBox comboEligibilityPeriod;
		private Label labelEligibilityPeriod;
		private Button btnUpdateEligibility;
		private Button btnAddEligibility;
		private Button btnDeleteEligibility;
		private Button btnClose;
		private ColumnHeader columnHeader1;
		private Button btnEditSalesGroups;

		///////////////////////////////////////
		//
		private frmInvoiceEligibility(Icon appIcon)
		{

			_inDataSetMode = false;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			//
			// Load up form icon
			//
			if (appIcon != null)
			{
				this.Icon = appIcon;
			}

		}

		/////////////////////////////////////////
		//
		public static void Init(Icon appIcon)
		{

			// The caller gets no result back; the DialogResult set by Close is discarded.
			frmInvoiceEligibility fForm = new frmInvoiceEligibility(appIcon);

			fForm.ShowDialog();

			// A form shown with ShowDialog is not disposed when it closes, so it must be disposed
			// explicitly here.
			fForm.Dispose();

		}

		/////////////////////////////////////////
		//
		private void frmInvoiceEligibility_Load(object sender, EventArgs e)
		{

			// Raised before populating, because filling lists and setting dgCalcDays fires change
			// events that would otherwise be counted as edits.
			_inDataSetMode = true;

			ecmContext.PopulateInvoiceTypes(this.listInvoiceTypes);

			// A width of -2 auto-sizes the column to its header. On the last column (as with
			// listEligibility's third), it stretches to fill the remaining width.
			this.listInvoiceTypes.Columns[0].Width = -2;

			ecmContext.PopulateSalesGroups(this.listInvoiceGroups);

			this.listInvoiceGroups.Columns[0].Width = -2;

			this.listEligibility.Columns[2].Width = -2;
			
			ecmContext.PopulateEligibilityModeDropDown(this.comboEligibility, 1);

			this.dgCalcDays.NumericValue = 0;

			_inDataSetMode = false;

			// No type or group is selected yet, so this hides the eligibility list and all editing
			// controls.
			ControlVisibility(false);

		}

		/////////////////////////////////////////
		//
		private void ControlVisibility(bool dataChanged)
		{

			// Recomputes control visibility and button enablement from scratch on every call. When
			// dataChanged is false (loads, selections, saves), Add and Update end up disabled.
			// They can be enabled only by a true call from userDataChanged.
			bool invoiceTypeSelected		= (this.listInvoiceTypes.SelectedIndices.Count > 0);
			bool invoiceGroupSelected		= (this.listInvoiceGroups.SelectedIndices.Count > 0);
			bool bothSelected				= (invoiceTypeSelected & invoiceGroupSelected);
			// & binds tighter than &&, so this reads as (bothSelected & index >= 0) && cast. The
			// ecmReference cast is skipped when the combo has no selection.
			bool isTimelyMode				= (bothSelected & (this.comboEligibility.SelectedIndex >= 0) && (((ecmReference)this.comboEligibility.SelectedItem).ID == EligibilityModeTimely));
			bool invoiceEligSelected		= (this.listEligibility.SelectedIndices.Count > 0);
			bool inputValidated			= false;
			bool periodChanged			= false;
					
			//
			// Setup visibility of controls
			//
			this.listEligibility.Visible = bothSelected;
			this.labelEligibilityPeriod.Visible = bothSelected;
			this.nudEligibilityYear.Visible = bothSelected;
			this.comboEligibilityPeriod.Visible = bothSelected;
			this.comboEligibility.Visible = bothSelected;
			this.labelEligibility.Visible = bothSelected;
			this.labelDays.Visible = bothSelected;
			this.dgCalcDays.Visible = bothSelected;
			this.btnDeleteEligibility.Visible = bothSelected;
			this.btnAddEligibility.Visible = bothSelected;
			this.btnUpdateEligibility.Visible = bothSelected;

			//
			// Enabled-state
			//
			this.dgCalcDays.Enabled = isTimelyMode;

			//
			// Button states
			//
			if (dataChanged)
			{
				//
				// Validation check on entered data
				//
				inputValidated = ((this.comboEligibilityPeriod.SelectedIndex >= 0) && !(this.comboEligibility.SelectedIndex < 0));

				// A period and a mode must both be chosen. Without that, inputValidated stays
				// false and neither Add nor Update can be enabled.
				if (inputValidated & bothSelected)
				{
					//
					// Get currently selected info (including new record)
					//
					int origEffectivePeriod	= invoiceEligSelected ? Int32.Parse(this.listEligibility.SelectedItems[0].Text) : 0;
					int origEligMode 		= invoiceEligSelected ? (int)this.listEligibility.SelectedItems[0].SubItems[1].Tag : 0;
					int origDays			= invoiceEligSelected ? (int)this.listEligibility.SelectedItems[0].SubItems[2].Tag : 0;
					int effectiveYear		= (int)this.nudEligibilityYear.Value;
					int effectivePeriod		= ((ecmReference)this.comboEligibilityPeriod.SelectedItem).ID;
					// Periods are encoded as year * 100 + period number. For example, year 2007
					// with period 5 gives 200705, the same form as the list's first column.
					int newEffectivePeriod	= (effectiveYear * 100) + effectivePeriod;
					int eligMode			= ((ecmReference)this.comboEligibility.SelectedItem).ID;
					int days				= (eligMode == EligibilityModeTimely) ? (int)this.dgCalcDays.NumericValue : 0;

					// A different period means a new record, which is the Add path; the same
					// period means an in-place edit, which is the Update path.
					periodChanged = !(origEffectivePeriod == newEffectivePeriod);

					if (!periodChanged)
					{
						// The period terms are equal here, so this reduces to whether the mode or
						// days differ from the selected record. Choosing the same values again
						// disables Update.
						dataChanged = ((origEffectivePeriod != newEffectivePeriod) || (origEligMode != eligMode) || (origDays != days));
					}
				}
			}
			// Add needs a changed period and Update needs an unchanged one, so the two are never
			// enabled together. Delete needs only a selected record.
			this.btnDeleteEligibility.Enabled	= (bothSelected & invoiceEligSelected);
			this.btnAddEligibility.Enabled		= (bothSelected & periodChanged & dataChanged & inputValidated);
			this.btnUpdateEligibility.Enabled	= (bothSelected & invoiceEligSelected & dataChanged & inputValidated && !periodChanged);
 
		}


		/////////////////////////////////////////
		//
		private void InvoiceEligibilitySelectionChanged(object sender, EventArgs e)
		{

			// Both left-hand lists share this handler, so it runs when either selection changes.
			// It also runs when a selection is cleared, in which case only ControlVisibility runs
			// and the editors are hidden.
			if (this.listInvoiceTypes.SelectedIndices.Count > 0 && this.listInvoiceGroups.SelectedIndices.Count > 0)
			{
				int currentInvoiceType	= (int)this.listInvoiceTypes.SelectedItems[0].Tag;
				int currentInvoiceGroup	= (int)this.listInvoiceGroups.SelectedItems[0].Tag;
				// The current date's period is split back into its parts. For example, 200911
				// gives year 2009 and month 11.
				int currentPeriod		= ecmContext.CommissionPeriodForDate(DateTime.Now);
				int currentYear			= currentPeriod / 100;
				int currentMonth			= currentPeriod - (currentYear * 100);

				//
				// Populate eligibilities list
				//
				ecmContext.PopulateInvoiceEligibilities(currentInvoiceType, currentInvoiceGroup, this.listEligibility);

				// Prime control.
				//
				_inDataSetMode = true;

				// The year must lie within the control's 2005–3000 range, or the Value setter
				// throws ArgumentOutOfRangeException. The ValueChanged event it fires is ignored
				// because the flag is set.
				this.nudEligibilityYear.Value = currentYear;
				ecmContext.PopulatePeriodDropDown(this.comboEligibilityPeriod, currentYear);
				Program.SelectDropDownItem(currentMonth, this.comboEligibilityPeriod);
				
				// The mode is left unchosen, which keeps inputValidated false until the user picks
				// one.
				this.comboEligibility.SelectedIndex = -1;

				_inDataSetMode = false;

			}
	
			ControlVisibility(false);

		}

		/////////////////////////////////////////
		//
		private void listEligibility_SelectedIndexChanged(object sender, EventArgs e)
		{

			_inDataSetMode = true;

			if (this.listEligibility.SelectedIndices.Count > 0)
			{
				// The row text holds the encoded period, and the second and third sub-item Tags
				// hold the mode and days as boxed ints. The casts assume every row was built that
				// way.
				int currentEffectivePeriod	= Int32.Parse(this.listEligibility.SelectedItems[0].Text);
				int currentYear				= currentEffectivePeriod / 100;
				int currentMonth				= currentEffectivePeriod - (currentYear * 100);
				int currentEligibility			= (int)this.listEligibility.SelectedItems[0].SubItems[1].Tag;
				int currentDays					= (int)this.listEligibility.SelectedItems[0].SubItems[2].Tag;

				this.nudEligibilityYear.Value = currentYear;
				ecmContext.PopulatePeriodDropDown(this.comboEligibilityPeriod, currentYear);
				Program.SelectDropDownItem(currentMonth, this.comboEligibilityPeriod);

				Program.SelectDropDownItem(currentEligibility, this.comboEligibility);
				this.dgCalcDays.NumericValue = currentDays;

			}
			else
			{
				int currentPeriod			= ecmContext.CommissionPeriodForDate(DateTime.Now);
				int currentYear				= currentPeriod / 100;
				int currentMonth				= currentPeriod - (currentYear * 100);

				// Issued is selected and then immediately cleared, so with no record selected the
				// mode combo ends with no selection.
				int currentEligibility		= (int)ecmContext.EligibilityMode.Issued; /// Default selection

				this.nudEligibilityYear.Value = currentYear;
				ecmContext.PopulatePeriodDropDown(this.comboEligibilityPeriod, currentYear);
				Program.SelectDropDownItem(currentMonth, this.comboEligibilityPeriod);

				Program.SelectDropDownItem(currentEligibility, this.comboEligibility);
				this.comboEligibility.SelectedIndex = -1; /// remove the cursor
			}

			_inDataSetMode = false;

			
			// Called with false because these values came from code, which leaves Add and Update
			// disabled until the user edits something.
			ControlVisibility(false);
		}

		private void comboEligibilityPeriod_TextChanged(object sender, EventArgs e)
		{
			// Matches typed text to a list item. The flag hides the selection change this causes,
			// so userDataChanged then runs exactly once.
			if (!_inDataSetMode)
			{
				_inDataSetMode = true;
				
				Program.SelectDropDownItem(this.comboEligibilityPeriod.Text, this.comboEligibilityPeriod);

				_inDataSetMode = false;

				userDataChanged(sender, e);
			}
		}

		/////////////////////////////////////////
		//
		private void comboEligibility_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Sets days-entry enablement immediately, even while _inDataSetMode is set, because
			// this handler does not check the flag.
			this.dgCalcDays.Enabled = ((this.comboEligibility.SelectedIndex > 0) && (((ecmReference)this.comboEligibility.SelectedItem).ID == EligibilityModeTimely));		
			
			userDataChanged(sender, e);
		}

		private void comboEligibility_TextChanged(object sender, EventArgs e)
		{
			if (!_inDataSetMode)
			{
				_inDataSetMode = true;
				
				Program.SelectDropDownItem(this.comboEligibility.Text, this.comboEligibility);

				_inDataSetMode = false;

				userDataChanged(sender, e);
			}
		}


		/////////////////////////////////////////
		//
		private void userDataChanged(object sender, EventArgs e)
		{

			// This is the single gate between control change events and ControlVisibility(true).
			if (!_inDataSetMode) {

				ControlVisibility(true);

        }

		}

		/////////////////////////////////////////
		//
		private void btnEditSalesGroups_Click(object sender, EventArgs e)
		{

			// The selected group is remembered by its text, because repopulating the list after
			// the sales-groups dialog clears the selection.
			string group = "";

			if (this.listInvoiceGroups.SelectedIndices.Count > 0)
			{
				group = this.listInvoiceGroups.SelectedItems[0].Text;
			}


			// This blocks until the sales-groups dialog closes, after which the group list is
			// reloaded to show any edits.
			frmSalesGroups.Init(this.Icon);

			/// Update lists.
			ecmContext.PopulateSalesGroups(this.listInvoiceGroups);

			if (group != "")
			{
				Program.SelectListEntry(group, this.listInvoiceGroups);
			}

		}

		/////////////////////////////////////////
		//
		private void btnDeleteEligibility_Click(object sender, EventArgs e)
		{

			// This refuses to remove a type/group pair's only record, so each pair shown keeps at
			// least one.
			if (this.listEligibility.Items.Count == 1)
			{
				MessageBox.Show("You cannot remove the last eligibility record!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			DialogResult result	= MessageBox.Show("Are you certain you wish to remove this eligibility record?", Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			if (result == DialogResult.Yes)
			{
				try
				{
					// Delete is enabled only when both lists and a record are selected, so these
					// indexers have an item to read.
					int currentInvoiceType	= (int)this.listInvoiceTypes.SelectedItems[0].Tag;
					int currentInvoiceGroup	= (int)this.listInvoiceGroups.SelectedItems[0].Tag;

					// The row's own Tag carries the record identifier used for deletion.
					ecmContext.DeleteInvoiceEligibility((int)this.listEligibility.SelectedItems[0].Tag);

					ecmContext.PopulateInvoiceEligibilities(currentInvoiceType, currentInvoiceGroup, this.listEligibility);
					
					// After the reload, this resets the editors from whatever selection the
					// refreshed list has, or to today's period if it has none.
					listEligibility_SelectedIndexChanged(sender, e);

					ControlVisibility(false);
				}
				catch (Exception ex)
				{
					MessageBox.Show("Failed to remove eligibility record: " + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}

		}

		private void btnAddEligibility_Click(object sender, EventArgs e)
		{

			int currentInvoiceType	= (int)this.listInvoiceTypes.SelectedItems[0].Tag;
			int currentInvoiceGroup	= (int)this.listInvoiceGroups.SelectedItems[0].Tag;
			int effectiveYear			= (int)this.nudEligibilityYear.Value;
			int effectivePeriod		= ((ecmReference)this.comboEligibilityPeriod.SelectedItem).ID;
			int newEffectivePeriod	= (effectiveYear * 100) + effectivePeriod;
			int eligMode				= ((ecmReference)this.comboEligibility.SelectedItem).ID;
			// Only Timely stores a day count; other modes save 0. The cast truncates dgCalcDays'
			// decimal value, so 30.7 becomes 30 and 0.5 becomes 0, which is then rejected.
			int days					= (eligMode == EligibilityModeTimely) ? (int)this.dgCalcDays.NumericValue : 0;
			bool inputValidated		= true;

			/// Validate that we haven't been passed silly day figures.
			if (eligMode == EligibilityModeTimely)
			{
				// Timely days must lie in 1..365; for example, 0 and 366 are both refused.
				if (days <= 0)
				{
					MessageBox.Show("Timely mode requires a positive number of days!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
					inputValidated = false;
				}
				else if (days > 365)
				{
					MessageBox.Show("Timely mode number of days cannot exceed 365!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
					inputValidated = false;
				}
			}

			if (inputValidated)
			{

				try
				{
					// The list is reloaded after the write so that the row text and tags reflect
					// the stored records.
					ecmContext.AddInvoiceEligibility(currentInvoiceType, currentInvoiceGroup, newEffectivePeriod, eligMode, days);
					ecmContext.PopulateInvoiceEligibilities(currentInvoiceType, currentInvoiceGroup, this.listEligibility);

					ControlVisibility(false);
				}
				catch (Exception ex)
				{
					MessageBox.Show("Failed to add eligibility record: " + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}



		}

		private void btnUpdateEligibility_Click(object sender, EventArgs e)
		{

			int currentInvoiceType		= (int)this.listInvoiceTypes.SelectedItems[0].Tag;
			int currentInvoiceGroup 		= (int)this.listInvoiceGroups.SelectedItems[0].Tag;
			int origEffectivePeriod  	= Int32.Parse(this.listEligibility.SelectedItems[0].Text);
			int origEligMode				= (int)this.listEligibility.SelectedItems[0].SubItems[1].Tag;
			int origDays					= (int)this.listEligibility.SelectedItems[0].SubItems[2].Tag;
			int currentEligibilityID		= (int)this.listEligibility.SelectedItems[0].Tag;
			int effectiveYear				= (int)this.nudEligibilityYear.Value;
			int effectivePeriod			= ((ecmReference)this.comboEligibilityPeriod.SelectedItem).ID;
			int newEffectivePeriod		= (effectiveYear * 100) + effectivePeriod;
			int eligMode					= ((ecmReference)this.comboEligibility.SelectedItem).ID;
			int days						= (eligMode == EligibilityModeTimely) ? (int)this.dgCalcDays.NumericValue : 0;
			bool inputValidated			= true;

			/// Validate input.
			if ((origEffectivePeriod == newEffectivePeriod) && (origEligMode == eligMode) && (origDays == days))
			{
				MessageBox.Show("No changes to save!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);

				inputValidated = false;
			}
			else
			{
				/// Validate that we haven't been passed silly day figures.
				if (eligMode == EligibilityModeTimely)
				{
					if (days <= 0)
					{
						MessageBox.Show("Timely mode requires a positive number of days!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
						inputValidated = false;
					}
					else if (days > 365)
					{
						MessageBox.Show("Timely mode number of days cannot exceed 365!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
						inputValidated = false;
					}
				}
			}			

			if (inputValidated)
			{

				/// If we need only to update the eligibility mode for a pre-existing effective period then just do an update
				/// on the pre-existing entry.
				if (origEffectivePeriod == newEffectivePeriod)
				{
					try
					{
						ecmContext.UpdateInvoiceEligibility(currentEligibilityID, eligMode, days);
						ecmContext.PopulateInvoiceEligibilities(currentInvoiceType, currentInvoiceGroup, this.listEligibility);

						ControlVisibility(false);
					}
					catch (Exception ex)
					{
						MessageBox.Show("Failed to update eligibility record: " + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
				else
				{
					/// Else change the effective period and add a new record.
					try
					{
						ecmContext.AddInvoiceEligibility(currentInvoiceType, currentInvoiceGroup, newEffectivePeriod, eligMode, days);
						ecmContext.PopulateInvoiceEligibilities(currentInvoiceType, currentInvoiceGroup, this.listEligibility);

						ControlVisibility(false);
					}
					catch (Exception ex)
					{
						MessageBox.Show("Failed to add eligibility record: " + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}

		}

		/////////////////////////////////////////
		//
		private void btnClose_Click(object sender, EventArgs e)
		{
			// This also closes the modal loop in Init, which then disposes the form.
			DialogResult = DialogResult.OK;
			Close();
		}

		/////////////////////////////////////////
		//
		private void frmInvoiceEligibility_KeyUp(object sender, KeyEventArgs e)
		{
			// KeyPreview is set on the form, so keys pressed in child controls reach this handler
			// too, and it passes the eligibility help context.
			DG.Utils.UI.HelpSystem.CaptureAppKeys(sender, e, DG.Utils.UI.HelpSystem.ContextIDs.DGCHelpEligibility);
		}


		///////////////////////////////////
		// List View event handling methods.
		//
		private void listView_DrawItem(object sender, DrawListViewItemEventArgs e)
		{

		}

		/// <summary>
		/// The lists are owner-drawn in Details view, so each cell is drawn here and the empty
		/// DrawItem handler draws nothing extra.
		/// </summary>
		private void listView_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
		{
       // A selected row is RoyalBlue while its list has focus and a focused item, and LightBlue
       // otherwise. An unselected row is white.
       ListView tList = (ListView)sender;
			Brush backBrush = Brushes.White;

			if (e.Item.Selected) {

				if (tList.Focused && tList.FocusedItem != null) {
					backBrush = Brushes.RoyalBlue;
        }
				else {
					backBrush = Brushes.LightBlue;
        }

      }

			e.Graphics.FillRectangle(backBrush, e.Bounds);
			// The text of a selected row is white on either blue, and the text of an unselected
			// row is black.
			e.Graphics.DrawString(e.SubItem.Text, 
						e.Item.Font, 
						(e.Item.Selected ? Brushes.White : Brushes.Black), 
						e.Bounds, 
						StringFormat.GenericDefault);

		}

		private void listView_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
		{
			// Column headers keep the standard look; only the cells are custom-drawn.
			e.DrawBackground();
			e.DrawText();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// InitializeComponent never assigns components, so it can be null here.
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
			this.dgCalcDays = new DG.Controls.DGCalc();
			this.comboEligibility = new System.Windows.Forms.ComboBox();
			this.labelDays = new System.Windows.Forms.Label();
			this.labelEligibility = new System.Windows.Forms.Label();
			this.listInvoiceGroups = new System.Windows.Forms.ListView();
			this.columnHeader72 = new System.Windows.Forms.ColumnHeader();
			this.listInvoiceTypes = new System.Windows.Forms.ListView();
			this.columnHeader71 = new System.Windows.Forms.ColumnHeader();
			this.listEligibility = new System.Windows.Forms.ListView();
			this.columnHeader73 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader74 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.nudEligibilityYear = new System.Windows.Forms.NumericUpDown();
			this.comboEligibilityPeriod = new System.Windows.Forms.ComboBox();
			this.labelEligibilityPeriod = new System.Windows.Forms.Label();
			this.btnUpdateEligibility = new System.Windows.Forms.Button();
			this.btnAddEligibility = new System.Windows.Forms.Button();
			this.btnDeleteEligibility = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.btnEditSalesGroups = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.dgCalcDays)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudEligibilityYear)).BeginInit();
			this.SuspendLayout();
			// 
			// dgCalcDays
			// 
			this.dgCalcDays.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.dgCalcDays.CalculatorVisible = false;
			this.dgCalcDays.CanBeEmpty = false;
			this.dgCalcDays.CtlEnabled = -1;
			this.dgCalcDays.DecimalPlaces = 4;
			this.dgCalcDays.IntegerRoundingMethod = DG.Controls.DGCalc.DGCalcIntegerRoundingMethod.RoundHalfAwayFromZero;
			this.dgCalcDays.Location = new System.Drawing.Point(302, 255);
			this.dgCalcDays.MinimumSize = new System.Drawing.Size(60, 22);
			this.dgCalcDays.Name = "dgCalcDays";
			this.dgCalcDays.NumericMaxValue = 999999999999D;
			this.dgCalcDays.NumericMinValue = -999999999999D;
			this.dgCalcDays.NumericValue = 0D;
			this.dgCalcDays.Padding = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.dgCalcDays.RightToModify = ((long)(0));
			this.dgCalcDays.RightToView = ((long)(0));
			this.dgCalcDays.Size = new System.Drawing.Size(60, 22);
			this.dgCalcDays.TabIndex = 29;
			this.dgCalcDays.TextFormat = DG.Controls.DGCalc.DGCalcNumericFormat.Number;
			this.dgCalcDays.UseThousandsSeparator = true;
			this.dgCalcDays.ValueChange += new System.EventHandler(this.userDataChanged);
			// 
			// comboEligibility
			// 
			this.comboEligibility.FormattingEnabled = true;
			this.comboEligibility.Location = new System.Drawing.Point(302, 228);
			this.comboEligibility.Name = "comboEligibility";
			this.comboEligibility.Size = new System.Drawing.Size(120, 21);
			this.comboEligibility.TabIndex = 26;
			this.comboEligibility.SelectedIndexChanged += new System.EventHandler(this.comboEligibility_SelectedIndexChanged);
			this.comboEligibility.TextChanged += new System.EventHandler(this.comboEligibility_TextChanged);
			// 
			// labelDays
			// 
			this.labelDays.AutoSize = true;
			this.labelDays.Location = new System.Drawing.Point(221, 261);
			this.labelDays.Name = "labelDays";
			this.labelDays.Size = new System.Drawing.Size(34, 13);
			this.labelDays.TabIndex = 27;
			this.labelDays.Text = "Days:";
			// 
			// labelEligibility
			// 
			this.labelEligibility.AutoSize = true;
			this.labelEligibility.Location = new System.Drawing.Point(221, 231);
			this.labelEligibility.Name = "labelEligibility";
			this.labelEligibility.Size = new System.Drawing.Size(49, 13);
			this.labelEligibility.TabIndex = 23;
			this.labelEligibility.Text = "Eligibility:";
			// 
			// listInvoiceGroups
			// 
			this.listInvoiceGroups.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader72});
			this.listInvoiceGroups.FullRowSelect = true;
			this.listInvoiceGroups.HideSelection = false;
			this.listInvoiceGroups.Location = new System.Drawing.Point(118, 12);
			this.listInvoiceGroups.MultiSelect = false;
			this.listInvoiceGroups.Name = "listInvoiceGroups";
			this.listInvoiceGroups.OwnerDraw = true;
			this.listInvoiceGroups.Size = new System.Drawing.Size(100, 180);
			this.listInvoiceGroups.TabIndex = 25;
			this.listInvoiceGroups.UseCompatibleStateImageBehavior = false;
			this.listInvoiceGroups.View = System.Windows.Forms.View.Details;
			this.listInvoiceGroups.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.listView_DrawColumnHeader);
			this.listInvoiceGroups.SelectedIndexChanged += new System.EventHandler(this.InvoiceEligibilitySelectionChanged);
			this.listInvoiceGroups.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.listView_DrawSubItem);
			this.listInvoiceGroups.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.listView_DrawItem);
			// 
			// columnHeader72
			// 
			this.columnHeader72.Text = "Sales Groups";
			this.columnHeader72.Width = 80;
			// 
			// listInvoiceTypes
			// 
			this.listInvoiceTypes.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader71});
			this.listInvoiceTypes.FullRowSelect = true;
			this.listInvoiceTypes.HideSelection = false;
			this.listInvoiceTypes.Location = new System.Drawing.Point(12, 12);
			this.listInvoiceTypes.MultiSelect = false;
			this.listInvoiceTypes.Name = "listInvoiceTypes";
			this.listInvoiceTypes.OwnerDraw = true;
			this.listInvoiceTypes.Size = new System.Drawing.Size(100, 180);
			this.listInvoiceTypes.TabIndex = 24;
			this.listInvoiceTypes.UseCompatibleStateImageBehavior = false;
			this.listInvoiceTypes.View = System.Windows.Forms.View.Details;
			this.listInvoiceTypes.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.listView_DrawColumnHeader);
			this.listInvoiceTypes.SelectedIndexChanged += new System.EventHandler(this.InvoiceEligibilitySelectionChanged);
			this.listInvoiceTypes.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.listView_DrawSubItem);
			this.listInvoiceTypes.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.listView_DrawItem);
			// 
			// columnHeader71
			// 
			this.columnHeader71.Text = "Invoice Types";
			this.columnHeader71.Width = 80;
			// 
			// listEligibility
			// 
			this.listEligibility.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader73,
            this.columnHeader74,
            this.columnHeader1});
			this.listEligibility.FullRowSelect = true;
			this.listEligibility.HideSelection = false;
			this.listEligibility.Location = new System.Drawing.Point(224, 12);
			this.listEligibility.MultiSelect = false;
			this.listEligibility.Name = "listEligibility";
			this.listEligibility.OwnerDraw = true;
			this.listEligibility.Size = new System.Drawing.Size(248, 180);
			this.listEligibility.TabIndex = 30;
			this.listEligibility.UseCompatibleStateImageBehavior = false;
			this.listEligibility.View = System.Windows.Forms.View.Details;
			this.listEligibility.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.listView_DrawColumnHeader);
			this.listEligibility.SelectedIndexChanged += new System.EventHandler(this.listEligibility_SelectedIndexChanged);
			this.listEligibility.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.listView_DrawSubItem);
			this.listEligibility.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.listView_DrawItem);
			// 
			// columnHeader73
			// 
			this.columnHeader73.Text = "Effective from period";
			this.columnHeader73.Width = 110;
			// 
			// columnHeader74
			// 
			this.columnHeader74.Text = "Eligibility";
			this.columnHeader74.Width = 70;
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Days";
			// 
			// nudEligibilityYear
			// 
			this.nudEligibilityYear.Location = new System.Drawing.Point(302, 202);
			this.nudEligibilityYear.Maximum = new decimal(new int[] {
            3000,
            0,
            0,
            0});
			this.nudEligibilityYear.Minimum = new decimal(new int[] {
            2005,
            0,
            0,
            0});
			this.nudEligibilityYear.Name = "nudEligibilityYear";
			this.nudEligibilityYear.Size = new System.Drawing.Size(52, 20);
			this.nudEligibilityYear.TabIndex = 31;
			this.nudEligibilityYear.Value = new decimal(new int[] {
            2006,
            0,
            0,
            0});
			this.nudEligibilityYear.ValueChanged += new System.EventHandler(this.userDataChanged);
			// 
			// comboEligibilityPeriod
			// 
			this.comboEligibilityPeriod.FormattingEnabled = true;
			this.comboEligibilityPeriod.Location = new System.Drawing.Point(357, 201);
			this.comboEligibilityPeriod.Name = "comboEligibilityPeriod";
			this.comboEligibilityPeriod.Size = new System.Drawing.Size(75, 21);
			this.comboEligibilityPeriod.TabIndex = 32;
			this.comboEligibilityPeriod.SelectedIndexChanged += new System.EventHandler(this.userDataChanged);
			this.comboEligibilityPeriod.TextChanged += new System.EventHandler(this.comboEligibilityPeriod_TextChanged);
			// 
			// labelEligibilityPeriod
			// 
			this.labelEligibilityPeriod.AutoSize = true;
			this.labelEligibilityPeriod.Location = new System.Drawing.Point(221, 206);
			this.labelEligibilityPeriod.Name = "labelEligibilityPeriod";
			this.labelEligibilityPeriod.Size = new System.Drawing.Size(75, 13);
			this.labelEligibilityPeriod.TabIndex = 33;
			this.labelEligibilityPeriod.Text = "Effective from:";
			// 
			// btnUpdateEligibility
			// 
			this.btnUpdateEligibility.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnUpdateEligibility.Location = new System.Drawing.Point(357, 291);
			this.btnUpdateEligibility.Name = "btnUpdateEligibility";
			this.btnUpdateEligibility.Size = new System.Drawing.Size(60, 23);
			this.btnUpdateEligibility.TabIndex = 36;
			this.btnUpdateEligibility.Text = "Update";
			this.btnUpdateEligibility.UseVisualStyleBackColor = true;
			this.btnUpdateEligibility.Click += new System.EventHandler(this.btnUpdateEligibility_Click);
			// 
			// btnAddEligibility
			// 
			this.btnAddEligibility.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnAddEligibility.Location = new System.Drawing.Point(291, 291);
			this.btnAddEligibility.Name = "btnAddEligibility";
			this.btnAddEligibility.Size = new System.Drawing.Size(60, 23);
			this.btnAddEligibility.TabIndex = 35;
			this.btnAddEligibility.Text = "Add";
			this.btnAddEligibility.UseVisualStyleBackColor = true;
			this.btnAddEligibility.Click += new System.EventHandler(this.btnAddEligibility_Click);
			// 
			// btnDeleteEligibility
			// 
			this.btnDeleteEligibility.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnDeleteEligibility.Location = new System.Drawing.Point(224, 291);
			this.btnDeleteEligibility.Name = "btnDeleteEligibility";
			this.btnDeleteEligibility.Size = new System.Drawing.Size(60, 23);
			this.btnDeleteEligibility.TabIndex = 34;
			this.btnDeleteEligibility.Text = "Delete";
			this.btnDeleteEligibility.UseVisualStyleBackColor = true;
			this.btnDeleteEligibility.Click += new System.EventHandler(this.btnDeleteEligibility_Click);
			// 
			// btnClose
			// 
			this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnClose.Location = new System.Drawing.Point(400, 331);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(75, 23);
			this.btnClose.TabIndex = 37;
			this.btnClose.Text = "Close";
			this.btnClose.UseVisualStyleBackColor = true;
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// btnEditSalesGroups
			// 
			this.btnEditSalesGroups.Location = new System.Drawing.Point(13, 291);
			this.btnEditSalesGroups.Name = "btnEditSalesGroups";
			this.btnEditSalesGroups.Size = new System.Drawing.Size(99, 23);
			this.btnEditSalesGroups.TabIndex = 38;
			this.btnEditSalesGroups.Text = "Edit Sales Groups";
			this.btnEditSalesGroups.UseVisualStyleBackColor = true;
			this.btnEditSalesGroups.Click += new System.EventHandler(this.btnEditSalesGroups_Click);
			// 
			// frmInvoiceEligibility
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(487, 366);
			this.Controls.Add(this.btnEditSalesGroups);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.btnUpdateEligibility);
			this.Controls.Add(this.btnAddEligibility);
			this.Controls.Add(this.btnDeleteEligibility);
			this.Controls.Add(this.nudEligibilityYear);
			this.Controls.Add(this.comboEligibilityPeriod);
			this.Controls.Add(this.labelEligibilityPeriod);
			this.Controls.Add(this.listEligibility);
			this.Controls.Add(this.dgCalcDays);
			this.Controls.Add(this.comboEligibility);
			this.Controls.Add(this.labelDays);
			this.Controls.Add(this.labelEligibility);
			this.Controls.Add(this.listInvoiceGroups);
			this.Controls.Add(this.listInvoiceTypes);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmInvoiceEligibility";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "e-automate Commissions Module - Invoice Eligibility";
			this.Load += new System.EventHandler(this.frmInvoiceEligibility_Load);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmInvoiceEligibility_KeyUp);
			((System.ComponentModel.ISupportInitialize)(this.dgCalcDays)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudEligibilityYear)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

        }
		#endregion

	}

}
