/*
 * Provides the commission configuration dialog, split into a basic and an advanced tab control,
 * with a button that switches which one is visible. On load it works out the commission period for
 * today, notes whether any active periods have already been processed, and fills every period
 * drop-down for the current year. The General tab loads its settings the first time it is entered
 * and marks itself loaded through its Tag; ResetTabStates clears those marks so pages reload.
 * Edits on General set _userEnteredChange, which controls the Save and Cancel buttons and triggers
 * a save-or-discard prompt when leaving the tab, cancelling or closing. IsValidRateValue and
 * IsValidThresholdValue check DGCalc input before values are stored.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using ApplicationCompliance;
using Microsoft.Win32;
using DG.Controls;

namespace ecmAPP
{
	public partial class frmConfiguration : System.Windows.Forms.Form
	{
		/// <summary>
		/// True while the basic tab control is shown; btnConfigMode_Click flips it together with
		/// the visibility of both tab controls.
		/// </summary>
		private bool _inBasicMode = true;
		
		/// <summary>
		/// Set in the Load handler when at least one active commission period has been processed;
		/// while true the period frequency cannot be edited.
		/// </summary>
		private bool _havePeriodData = false;
		/// <summary>
		/// Set by GeneralMayHaveChanges and cleared after the General tab loads, after a successful
		/// save and on cancel; it drives the Save/Cancel buttons and the discard prompts.
		/// </summary>
		private bool _userEnteredChange = false;
		/// <summary>
		/// True only while General_Enter copies stored settings into the controls, so the change
		/// events those assignments raise are not counted as user edits.
		/// </summary>
		private bool _inSetupMode = false;
		/// <summary>
		/// Zero-based index of the current period within its year, derived by
		/// PrepareFrequencyDropDowns.
		/// </summary>
		private int _currentPeriodIndex;
		private int _currentYear;
		
		private TeamEditMode _teamEditMode = TeamEditMode.Normal;
		private int _newMemberPeriod = 0;
		private int _newTeamLeader = 0;
		
		private bool _editingSalesTeamDetails = false;
		private ColumnHeader columnHeader5;
		private ColumnHeader columnHeader6;
		private ColumnHeader columnHeader36;
		private Button btnCancel;
		private TabControl tabConfigurationAdvanced;
		private TabPage CommissionRules;
		private Label label27;
		private RadioButton radioButton1;
		private RadioButton radioButton2;
		private RadioButton radioButton3;
		private CheckBox checkBox1;
		private NumericUpDown numericUpDown1;
		private Label label28;
		private NumericUpDown numericUpDown2;
		private Label label29;
		private Label label30;
		private Label label31;
		private Label label32;
		private Label label33;
		private Label label34;
		private ColumnHeader columnHeader59;
		private ColumnHeader columnHeader66;
		private TabPage ContractBaseDates;
		private Button btnCBUpdateBaseDate;
		private TextBox textCBMajor;
		private DateTimePicker dtpCBDate;
		private Label labelCBMajor;
		private Button btnCBCreateBaseDate;
		private Button btnCBDeleteBaseDate;
		private ListView listCBBaseDates;
		private ColumnHeader columnHeader46;
		private ColumnHeader columnHeader47;
		private TabPage ContractAgeRates;
		private Button btnCARateUpdate;
		private Button btnCARateCreate;
		private Button btnCARateDelete;
		private Label labelCARTRate;
		private Label labelCARTAge;
		private ListView listCARRates;
		private ColumnHeader columnHeader51;
		private ColumnHeader columnHeader52;
		private NumericUpDown nudCARTYear;
		private Button btnCARTableUpdate;
		private ComboBox comboCARTPeriod;
		private Label labelCART;
		private ListView listCARContractCodes;
		private ColumnHeader columnHeader50;
		private Button btnCARTableCreate;
		private Button btnCARTableDelete;
		private ListView listCARTables;
		private ColumnHeader columnHeader48;
		private ColumnHeader columnHeader49;
		private TabPage ContractReassignments;
		private ListView listCORSalesReps;
		private ColumnHeader columnHeader57;
		private TextBox textCORMajor;
		private Label labelCORRate;
		private Button btnCORUpdate;
		private DateTimePicker dtpCOREffective;
		private Label labelCORMajor;
		private Button btnCORCreate;
		private Button btnCORDelete;
		private ListView listCORContractReassignments;
		private ColumnHeader columnHeader53;
		private ColumnHeader columnHeader56;
		private ColumnHeader columnHeader54;
		private ColumnHeader columnHeader55;
		private TabPage ExternalActivities;
		private NumericUpDown nudEAYearTo;
		private ComboBox comboEAPeriodTo;
		private Label label20;
		private NumericUpDown nudEAYearFrom;
		private ComboBox comboEAPeriodFrom;
		private Label label12;
		private TextBox textEAUnits;
		private TextBox textEAName;
		private Label label8;
		private Label label7;
		private Button btnEAUpdate;
		private Button btnEACreate;
		private Button btnEADelete;
		private ListView listEAActivities;
		private ColumnHeader columnHeader40;
		private ColumnHeader columnHeader41;
		private ColumnHeader columnHeader42;
		private ColumnHeader columnHeader43;
		private TabPage ManagementTeams;
		private Button btnMTAddMember;
		private Button btnMTDeleteMember;
		private Button btnMTAddTeam;
		private Button btnMTDeleteTeam;
		private ListView listMTMembers;
		private ColumnHeader columnHeader27;
		private ListView listMTTeams;
		private ColumnHeader columnHeader28;
		private TabPage SalesTeams;
		private GroupBox groupSTSplits;
		private ListView listSTDetails;
		private ColumnHeader columnHeader15;
		private ColumnHeader columnHeader16;
		private ColumnHeader columnHeader17;
		private Button btnSTAddMember;
		private Button btnSTDeleteMember;
		private Button btnSTAddTeam;
		private Button btnSTDeleteTeam;
		private ListView listSTMembers;
		private ColumnHeader columnHeader14;
		private ListView listSTTeams;
		private ColumnHeader columnHeader13;
		private TabPage SalesPeople;
		private NumericUpDown nudSRYear;
		private ComboBox comboSRPeriod;
		private Label labelSRPeriod;
		private ListView listSRCategory;
		private ColumnHeader columnHeader39;
		private Button btnSRUpdate;
		private Button btnSRAdd;
		private Button btnSRDelete;
		private Label labelSRRate;
		private ListView listSRRates;
		private ColumnHeader columnHeader10;
		private ColumnHeader columnHeader11;
		private ListView listSRReps;
		private ColumnHeader columnHeader12;
		private TabPage RateTables;
		private NumericUpDown nudRTYear;
		private ComboBox comboRTPeriod;
		private Label labelRTPeriod;
		private ListView listRTQualifier;
		private ColumnHeader columnHeader38;
		private ListView listRTCommissionType;
		private ColumnHeader columnHeader37;
		private Label labelRTSupplyRate;
		private Button btnRTUpdate;
		private Button btnRTAdd;
		private Button btnRTDelete;
		private Label labelRTRate;
		private ListView listRTRates;
		private ColumnHeader columnHeader7;
		private ColumnHeader columnHeader8;
		private ColumnHeader columnHeader9;
		private TabPage CategoryMappings;
		private NumericUpDown nudCMYear;
		private ListView listCMQualifier;
		private ColumnHeader columnHeader35;
		private ListView listCMCommissionType;
		private ColumnHeader columnHeader34;
		private Button btnCMUpdate;
		private Button btnCMAdd;
		private Button btnCMDelete;
		private ComboBox comboCMPeriod;
		private Label labelCMCategory;
		private ComboBox comboCMCategory;
		private Label labelCMPeriod;
		private ListView listCMMappings;
		private ColumnHeader columnHeader1;
		private ColumnHeader columnHeader2;
		private TabPage InvoiceModes;
		private Button btnIMUpdate;
		private ComboBox comboIMMode;
		private Label labelIMMode;
		private TabPage General;
		private RadioButton radioACV;
		private RadioButton radioContactInvoices;
		private Label label2;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// InitializeComponent must run before the icon is assigned; when appIcon is null the
		/// designer's icon is kept.
		/// </summary>
		public frmConfiguration(Icon appIcon)
		{
			InitializeComponent();

			if (appIcon != null)
			{
				this.Icon = appIcon;
			}
		}
		
		/// <summary>
		/// The dialog always opens in basic mode, matching the initial value of _inBasicMode.
		/// </summary>
		private void ecmConfigForm_Load(object sender, System.EventArgs e)
		{
			this.Text = this.Text + " [" + Application.ProductVersion + "]";

			// Period numbers are read later as a four-digit year followed by the period number
			// within that year.
			int period = ecmContext.CommissionPeriodForDate(DateTime.Now);
			
			// Only the count of active processed periods matters here; any non-zero count locks
			// the period frequency button in GeneralControlVisibility.
			_havePeriodData = 0 < ecmContext.NumberOfActiveCommissionPeriodsProcessed();
			
			PrepareFrequencyDropDowns(period);

			tabConfigurationAdvanced.Visible = false;
			btnConfigMode.Text = "Advanced";
		}

		/// <summary>
		/// Splits the period number at its fifth digit, e.g. 202403 gives _currentYear 2024 and
		/// _currentPeriodIndex 2. A period with fewer than five digits makes Substring throw before
		/// the try block is reached.
		/// </summary>
		private void PrepareFrequencyDropDowns(int period)
		{
			_currentPeriodIndex = int.Parse(period.ToString().Substring(4)) - 1;
			_currentYear = int.Parse(period.ToString().Substring(0, 4));

			// If one drop-down fails to populate, the calls after it are skipped and only the
			// first error is shown.
			try
			{
				ecmContext.PopulatePeriodDropDown(comboIMPeriod, _currentYear);
				ecmContext.PopulatePeriodDropDown(comboCMPeriod, _currentYear);
				ecmContext.PopulatePeriodDropDown(comboRTPeriod, _currentYear);
				ecmContext.PopulatePeriodDropDown(comboSRPeriod, _currentYear);
				ecmContext.PopulatePeriodDropDown(comboSTPeriod, _currentYear);
				ecmContext.PopulatePeriodDropDown(comboMTDetailPeriod, _currentYear);
				ecmContext.PopulatePeriodDropDown(comboEAPeriodFrom, _currentYear);
				ecmContext.PopulatePeriodDropDown(comboEAPeriodTo, _currentYear);
				ecmContext.PopulatePeriodDropDown(comboCARTPeriod, _currentYear);
				ecmContext.PopulatePeriodDropDown(comboRAHFirstPeriod, _currentYear);
				ecmContext.PopulatePeriodDropDown(comboRAHLastPeriod, _currentYear);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		
		/// <summary>
		/// Toggles between the two tab controls and relabels the button with the mode it will
		/// switch to next.
		/// </summary>
		private void btnConfigMode_Click(object sender, System.EventArgs e)
		{
		    _editingSalesTeamDetails = true;
		    
			if (_inBasicMode)
			{
				_inBasicMode = false;
				
				tabConfigurationBasic.Visible = false;
				tabConfigurationAdvanced.Visible = true;
				
				// Focuses the first advanced page so keyboard input lands inside the newly shown
				// tab control.
				this.CommissionRules.Focus();

				btnConfigMode.Text = "Basic";
			}
			else
			{
				_inBasicMode = true;
				
				tabConfigurationBasic.Visible = true;
				tabConfigurationAdvanced.Visible = false;
			
				btnConfigMode.Text = "Advanced";
			}
		}


		#region Form Event Handling

		/// <summary>
		/// Runs the same save-or-discard prompt as Cancel whenever the form closes, including by
		/// the window's close box.
		/// </summary>
		private void frmConfiguration_FormClosing(object sender, FormClosingEventArgs e)
		{
			HandleSaveOrDiscard(sender, e);
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Close raises FormClosing, which would run this prompt a second time; once answered
			// here, the edits are saved or discarded, so it is not asked again.
			HandleSaveOrDiscard(sender, e);
			_userEnteredChange = false;
			DialogResult = DialogResult.Cancel;
			this.Close();
		}
		
		/// <summary>
		/// Prompts only when the General tab (index 0 of the basic control) is selected and unsaved
		/// edits exist. Answering Yes does nothing here, so the edits are dropped; answering No
		/// saves through btnSave_Click with the same sender and event arguments.
		/// </summary>
		private void HandleSaveOrDiscard(object sender, EventArgs e)
		{
			if (tabConfigurationBasic.SelectedIndex == 0 && _userEnteredChange && MessageBox.Show("Changes have been entered; do you wish to discard those changes?" + Environment.NewLine + Environment.NewLine +
			    "Pressing 'No' will automatically save the changes", Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
			{
				btnSave_Click(sender, e);
			}
		}
		
		#endregion
		
		#region Common Pre-Save Validation
		
		/// <summary>
		/// Reads the control's value and assigns rateValue only on success, so on failure the
		/// caller's variable keeps its old value. With restricted set, the value must lie in 0.0 to
		/// 1.0, e.g. 1.5 is rejected; without it 1.5 passes and only negatives fail. Either way
		/// anything above 999999.9999 is rejected, and an exception from reading NumericValue is
		/// reported as not a valid number. Each failure shows one warning and returns false.
		/// </summary>
		private bool IsValidRateValue(DGCalc container, string context, ref double rateValue, bool restricted)
		{
			bool isValid = false;
			
			try
			{
				double rawRate = container.NumericValue;

				if (restricted && (0.0 > rawRate || 1.0 < rawRate))
				{
					MessageBox.Show(context + " must be between 0.0 and 1.0!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				else if (!restricted && 0.0 > rawRate)
				{
					MessageBox.Show(context + " must be greater than or equal to 0.0!" + Environment.NewLine + rawRate.ToString(), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				else if (999999.9999 < rawRate)
				{
					MessageBox.Show(context + " value is too large!" + Environment.NewLine + rawRate.ToString(), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				else
				{
					rateValue = rawRate;
					isValid = true;
				}
			}
			catch (Exception)
			{
				MessageBox.Show(context + " is not a valid number!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			
			return isValid;
		}

		/// <summary>
		/// Same checks as IsValidRateValue without the 0.0 to 1.0 option: the value must be from
		/// 0.0 to 999999.9999, and thresholdValue is written only when it passes.
		/// </summary>
		private bool IsValidThresholdValue(DGCalc container, string context, ref double thresholdValue)
		{
			bool isValid = false;
			
			try
			{
				double rawThreshold = container.NumericValue;

				if (0.0 > rawThreshold)
				{
					MessageBox.Show(context + " must be greater than or equal to 0.0!" + rawThreshold.ToString(), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				else if (999999.9999 < rawThreshold)
				{
					MessageBox.Show(context + " value is too large!" + Environment.NewLine + rawThreshold.ToString(), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				else
				{
					thresholdValue = rawThreshold;
					isValid = true;
				}
			}
			catch (Exception)
			{
				MessageBox.Show(context + " is not a valid number!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			
			return isValid;
		}

		/// <summary>
		/// A null Tag marks a page as not loaded, so its Enter handler reloads it from stored data
		/// next time. General is cleared only when resetGeneral is true, which lets pending General
		/// edits survive; advanced pages are cleared unconditionally.
		/// </summary>
		private void ResetTabStates(bool resetGeneral)
		{
			foreach (TabPage tabPage in tabConfigurationBasic.TabPages)
			{
				if (resetGeneral || tabPage.Name != "General")
				{
					tabPage.Tag = null;
				}
			}

			foreach (TabPage tabPage in tabConfigurationAdvanced.TabPages)
			{
				tabPage.Tag = null;
			}
		}
		#endregion
		
		#region General
		
		/// <summary>
		/// Loads the General settings only on the first entry after the page's Tag was cleared;
		/// later entries keep whatever is on screen, including unsaved edits.
		/// </summary>
		private void General_Enter(object sender, System.EventArgs e)
		{
			TabPage currentTabPage = tabConfigurationBasic.TabPages["General"];
			
			if (currentTabPage.Tag == null)
			{
				// The finally block resets the flag even if reading configuration throws, so later
				// user edits are still tracked.
				_inSetupMode = true;
				try
				{
					lblPeriodFrequency.Text = ecmConfiguration.Instance.CommissionPeriod;
					// The two radio buttons are set to opposite states, so exactly one of them
					// reflects the stored UseACV setting.
					radioContactInvoices.Checked = !ecmConfiguration.Instance.UseACV;
					radioACV.Checked = ecmConfiguration.Instance.UseACV;

				    cbApplyInvoiceLevelDiscounts.CheckState = ecmConfiguration.Instance.ApplyInvoiceLevelDiscounts
				                                                   ? CheckState.Checked
				                                                   : CheckState.Unchecked;

					RefreshCommissionCategories();
				}
				finally
				{
					_inSetupMode = false;
				}

				// Clears any pending-change flag left from before a reload, e.g. after
				// General_Validating discarded edits by clearing the Tag.
				_userEnteredChange = false;
				GeneralControlVisibility();

				// Marks the page as loaded so re-entering it does not overwrite edits in progress.
				currentTabPage.Tag = true;
			}
		}
		
		/// <summary>
		/// Fires when focus leaves the General page with unsaved edits. No saves them; Yes clears
		/// the Tag so the next entry reloads the stored values, and re-enables Cancel. The event is
		/// never cancelled, so focus always moves on.
		/// </summary>
		private void General_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (_userEnteredChange)
			{
				if (MessageBox.Show("Changes have been entered; do you wish to discard those changes?" + Environment.NewLine + Environment.NewLine +
				    "Pressing 'No' will automatically save the changes", Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				{
					btnSave_Click(sender, e);
				}
				else
				{
					General.Tag = null;
					btnCancel.Enabled = true;
				}
			}
		}

		/// <summary>
		/// Import is allowed only before any commission period has been processed and before any
		/// external activity data exists. Save and Cancel are enabled in opposite states, so only
		/// one is usable at a time.
		/// </summary>
		private void GeneralControlVisibility()
		{
			btnExportConfiguration.Visible = true;
			btnExportConfiguration.Enabled = true;
			
			btnImportConfiguration.Visible = true;
			btnImportConfiguration.Enabled = ecmContext.NumberOfCommissionPeriodsProcessed() == 0 && !ecmContext.ExternalActivityDataEntered();
			
			btnEditPeriodFrequency.Enabled = !_havePeriodData;

			btnSave.Enabled = _userEnteredChange;
			btnCancel.Enabled = !_userEnteredChange;
		}
		
		/// <summary>
		/// Shared change handler for the General controls; ignores events raised while
		/// General_Enter is filling them.
		/// </summary>
		private void GeneralMayHaveChanges(object sender, System.EventArgs e)
		{
			if (!_inSetupMode)
			{
				_userEnteredChange = true;
				GeneralControlVisibility();
			}
		}

		/// <summary>
		/// When the period dialog reports a change, the drop-downs are rebuilt for today's period
		/// under the new frequency and every page except General is marked for reload. The
		/// frequency label is refreshed whether or not anything changed.
		/// </summary>
		private void btnEditPeriodFrequency_Click(object sender, EventArgs e)
		{
			if (frmConfigPeriod.Init(this.Icon))
			{
				PrepareFrequencyDropDowns(ecmContext.CommissionPeriodForDate(DateTime.Now));
				ResetTabStates(false);
			}

			lblPeriodFrequency.Text = ecmConfiguration.Instance.CommissionPeriod;
		}

		/// <summary>
		/// Persists the invoice-level discount flag and the ACV choice in one call. If it throws,
		/// the error is shown and _userEnteredChange stays set, so Save remains enabled for another
		/// attempt; the cursor is restored either way.
		/// </summary>
		private void btnSave_Click(object sender, System.EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;

			try
			{
			    ecmConfiguration.Instance.SaveACVMode(cbApplyInvoiceLevelDiscounts.CheckState == CheckState.Checked, radioACV.Checked);
				
				_userEnteredChange = false;
				GeneralControlVisibility();
			}
			catch (Exception ex)
			{
				MessageBox.Show("Save error: " + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}
		
		#region Commission Category Events
		
		/// <summary>
		/// Refills the category list, then updates the edit controls to match the new selection
		/// state.
		/// </summary>
		private void RefreshCommissionCategories()
		{
			ecmContext.PopulateComissionCategoriesList(listCategories);
			ControlCategoryVisibility();
		}

		/// <summary>
		/// Copies the selected category's long name and second column into the edit boxes. The
		/// item's Tag must be an int or the cast throws. With nothing selected the boxes keep their
		/// last text but are disabled.
		/// </summary>
		private void listCategories_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (listCategories.SelectedItems.Count > 0)
			{
				ListViewItem item = listCategories.SelectedItems[0];
				int categoryID = (int)item.Tag;
				textLongName.Text = item.Text;
				textShortName.Text = item.SubItems[1].Text;
			}
			
			ControlCategoryVisibility();
		}

		/// <summary>
		/// Name editing and the update button are available only while a category is selected.
		/// </summary>
		private void ControlCategoryVisibility()
		{
			bool state = listCategories.SelectedItems.Count > 0;

			textLongName.Enabled = state;
			textShortName.Enabled = state;
			btnUpdateCategory.Enabled = state;
		}
		
		#endregion

		#endregion
		
		private System.Windows.Forms.ColumnHeader columnHeader44;
		private System.Windows.Forms.ColumnHeader columnHeader45;
		private GroupBox groupCRSalesReps;
		private Button btnCRUpdateSalesReps;
		private ListView listCRSalesReps;
		private ColumnHeader columnHeader33;
		private ColumnHeader columnHeader69;
		private TabPage RecurringAdHocs;
		private Button btnRAHUpdate;
		private NumericUpDown nudRAHLastYear;
		private ComboBox comboRAHLastPeriod;
		private Label labelRAHLastPeriod;
		private NumericUpDown nudRAHFirstYear;
		private ComboBox comboRAHFirstPeriod;
		private Label labelRAHFirstPeriod;
		private Label labelRAHCommission;
		private Label labelRAHReference;
		private ListView listRAHSalesReps;
		private ColumnHeader columnHeader65;
		private DGLookup lkupRAHInvoice;
		private TextBox textRAHDescription;
		private Label labelRAHDescription;
		private Button btnRAHCreate;
		private Button btnRAHDelete;
		private ListView listRAHList;
		private ColumnHeader columnHeader58;
		private ColumnHeader columnHeader64;
		private ColumnHeader columnHeader60;
		private ColumnHeader columnHeader61;
		private ColumnHeader columnHeader62;
		private ColumnHeader columnHeader63;
		private Button btnConfigMode;
		private Button btnCRClearSalesReps;
		private System.Windows.Forms.Label labelCORDate;
		/// <summary>
		/// HandleSaveOrDiscard treats index 0 of this control as the General page, and
		/// General_Enter looks that page up by the name "General".
		/// </summary>
		private System.Windows.Forms.TabControl tabConfigurationBasic;
		private System.Windows.Forms.TextBox textCRRuleName;
		private System.Windows.Forms.Label labelCRHurdle;
		/// <summary>
		/// DGCalc inputs expose NumericValue, which IsValidRateValue and IsValidThresholdValue read
		/// and range-check.
		/// </summary>
		private DGCalc dgCalcRTSupplyRate;
		private DGCalc dgCalcRTRate;
		private DGCalc dgCalcSRRate;
		private DGCalc dgCalcCRHurdle;
		private DGCalc dgCalcCARTRate;
		private DGCalc dgCalcCORRate;
		private DGCalc dgCalcRAHCommission;
		private DGCalc dgCalcCARTAge;
		private Button btnCRShowTable;
		private CheckBox checkCRNeverExpires;
		private NumericUpDown nudCRYearTo;
		private System.Windows.Forms.ComboBox comboCRPeriodTo;
		private System.Windows.Forms.Label label25;
		private NumericUpDown nudCRYearFrom;
		private System.Windows.Forms.ComboBox comboCRPeriodFrom;
		private System.Windows.Forms.Label label26;
		private System.Windows.Forms.ComboBox comboCRCategory;
		private System.Windows.Forms.Label label24;
		private System.Windows.Forms.ComboBox comboCRPeriodType;
		private System.Windows.Forms.Label label23;
		private System.Windows.Forms.ComboBox comboCRSQLQuery;
		private System.Windows.Forms.Label labelCRSQLQuery;
		private System.Windows.Forms.Label label22;
		private System.Windows.Forms.ComboBox comboCRRuleType;
		private System.Windows.Forms.Label label21;
		private System.Windows.Forms.Button btnCRUpdate;
		private System.Windows.Forms.Button btnCRCreate;
		private System.Windows.Forms.Button btnCRDelete;
		private System.Windows.Forms.ListView listCRRules;
		private ColumnHeader columnHeader18;
		private GroupBox groupMTTeamDetails;
		private ListView listMTManager;
		private ColumnHeader columnHeader19;
		private GroupBox groupMTReward;
		private RadioButton radioMTRewPercentage;
		private RadioButton radioMTRewDollars;
		private GroupBox groupMTReference;
		private RadioButton radioMTRefGP;
		private RadioButton radioMTRefGPO;
		private RadioButton radioMTRefRevenue;
		private Button btnMTEditMembers;
		private Button btnMTEditDetails;
		private ColumnHeader columnHeader20;
		private ColumnHeader columnHeader67;
		private ColumnHeader columnHeader68;
		private Button btnMTUpdateTeamDetails;
		private ColumnHeader columnHeader21;
		private ColumnHeader columnHeader22;
		private ColumnHeader columnHeader29;
		private ColumnHeader columnHeader23;
		private ListView listMTMemberDetails;
		private ColumnHeader columnHeader24;
		private ColumnHeader columnHeader25;
		private ColumnHeader columnHeader26;
		private ColumnHeader columnHeader30;
		private GroupBox groupMTMemberDetails;
		private DGCalc dgCalcMTDetailThreshold;
		private DGCalc dgCalcMTDetailReward;
		private Button btnMTDeleteDetail;
		private NumericUpDown nudMTDetailYear;
		private ComboBox comboMTDetailPeriod;
		private Label labelMTPeriod;
		private Button btnMTAddDetails;
		private Button btnMTUpdateDetails;
		private Label label10;
		private Label label9;
		private ComboBox comboMTDetailCategory;
		private GroupBox groupBox3;
		private Button btnSalesGroups;
		private Button btnEditSalesGroups;
		/// <summary>
		/// Each item carries the category ID as an int in its Tag, with the short name in the
		/// second column.
		/// </summary>
		private ListView listCategories;
		private ColumnHeader columnHeader31;
		private ColumnHeader columnHeader32;
		private Button btnUpdateCategory;
		private TextBox textShortName;
		private TextBox textLongName;
		private Label labelShortName;
		private Label labelLongName;
		private ColumnHeader columnHeader70;
		private ComboBox comboSTCategory;
		private DGCalc dgCalcSTSplitRate;
		private NumericUpDown nudSTYear;
		private ComboBox comboSTPeriod;
		private Button btnSTAddDetails;
		private Button btnSTUpdateDetails;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Label labelCORNumber;
		private System.Windows.Forms.Label labelCBAction;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.RadioButton radioCRSumGPO;
		private System.Windows.Forms.ComboBox comboCRExternalActivity;
		private System.Windows.Forms.RadioButton radioCRSumGP;
		private System.Windows.Forms.RadioButton radioCRSumRevenue;
		private System.Windows.Forms.RadioButton radioCRExternalActivity;
		private System.Windows.Forms.Label labelCBDate;
		private System.Windows.Forms.Button btnImportConfiguration;
		private System.Windows.Forms.Button btnExportConfiguration;
		private ListView listIMCommissionType;
		private ColumnHeader columnHeader3;
		private ListView listIMGroups;
		private ColumnHeader columnHeader4;
		private ListView listIMDetails;
		private ColumnHeader columnHeader73;
		private ColumnHeader columnHeader74;
		private NumericUpDown nudIMYear;
		private ComboBox comboIMPeriod;
		private Label labelIMPeriod;
		private Button btnIMAdd;
		private Button btnIMDelete;
		/// <summary>
		/// Enabled only while no active commission period has been processed, as set by
		/// GeneralControlVisibility.
		/// </summary>
		private Button btnEditPeriodFrequency;
		private Label lblPeriodFrequency;
		private Button btnEditEligibilities;
		private Button btnSTDeleteDetails;
		/// <summary>
		/// Its checked state is saved through SaveACVMode together with the ACV radio choice.
		/// </summary>
		private CheckBox cbApplyInvoiceLevelDiscounts;
		private Button btnCommissionReps;
		/// <summary>
		/// Enabled only while General has unsaved changes; a successful save disables it again.
		/// </summary>
		private Button btnSave;
	}
}
