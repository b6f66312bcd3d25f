using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;

namespace ecmAPP
{
	public partial class frmConfiguration : System.Windows.Forms.Form
	{
		private void InitializeComponent()
		{
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader36 = new System.Windows.Forms.ColumnHeader();
			this.btnCancel = new System.Windows.Forms.Button();
			this.tabConfigurationAdvanced = new System.Windows.Forms.TabControl();
			this.CommissionRules = new System.Windows.Forms.TabPage();
			this.label13 = new System.Windows.Forms.Label();
			this.comboCRExternalActivity = new System.Windows.Forms.ComboBox();
			this.radioCRSumGP = new System.Windows.Forms.RadioButton();
			this.radioCRSumRevenue = new System.Windows.Forms.RadioButton();
			this.radioCRExternalActivity = new System.Windows.Forms.RadioButton();
			this.groupCRSalesReps = new System.Windows.Forms.GroupBox();
			this.btnCRClearSalesReps = new System.Windows.Forms.Button();
			this.btnCRUpdateSalesReps = new System.Windows.Forms.Button();
			this.listCRSalesReps = new System.Windows.Forms.ListView();
			this.columnHeader33 = new System.Windows.Forms.ColumnHeader();
			this.dgCalcCRHurdle = new DG.Controls.DGCalc();
			this.labelCRHurdle = new System.Windows.Forms.Label();
			this.btnCRShowTable = new System.Windows.Forms.Button();
			this.checkCRNeverExpires = new System.Windows.Forms.CheckBox();
			this.nudCRYearTo = new System.Windows.Forms.NumericUpDown();
			this.comboCRPeriodTo = new System.Windows.Forms.ComboBox();
			this.label25 = new System.Windows.Forms.Label();
			this.nudCRYearFrom = new System.Windows.Forms.NumericUpDown();
			this.comboCRPeriodFrom = new System.Windows.Forms.ComboBox();
			this.label26 = new System.Windows.Forms.Label();
			this.comboCRCategory = new System.Windows.Forms.ComboBox();
			this.label24 = new System.Windows.Forms.Label();
			this.comboCRPeriodType = new System.Windows.Forms.ComboBox();
			this.label23 = new System.Windows.Forms.Label();
			this.comboCRSQLQuery = new System.Windows.Forms.ComboBox();
			this.labelCRSQLQuery = new System.Windows.Forms.Label();
			this.textCRRuleName = new System.Windows.Forms.TextBox();
			this.label22 = new System.Windows.Forms.Label();
			this.comboCRRuleType = new System.Windows.Forms.ComboBox();
			this.label21 = new System.Windows.Forms.Label();
			this.btnCRUpdate = new System.Windows.Forms.Button();
			this.btnCRCreate = new System.Windows.Forms.Button();
			this.btnCRDelete = new System.Windows.Forms.Button();
			this.listCRRules = new System.Windows.Forms.ListView();
			this.columnHeader44 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader45 = new System.Windows.Forms.ColumnHeader();
			this.radioCRSumGPO = new System.Windows.Forms.RadioButton();
			this.ContractBaseDates = new System.Windows.Forms.TabPage();
			this.labelCBAction = new System.Windows.Forms.Label();
			this.labelCBDate = new System.Windows.Forms.Label();
			this.btnCBUpdateBaseDate = new System.Windows.Forms.Button();
			this.textCBMajor = new System.Windows.Forms.TextBox();
			this.dtpCBDate = new System.Windows.Forms.DateTimePicker();
			this.labelCBMajor = new System.Windows.Forms.Label();
			this.btnCBCreateBaseDate = new System.Windows.Forms.Button();
			this.btnCBDeleteBaseDate = new System.Windows.Forms.Button();
			this.listCBBaseDates = new System.Windows.Forms.ListView();
			this.columnHeader46 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader47 = new System.Windows.Forms.ColumnHeader();
			this.ContractAgeRates = new System.Windows.Forms.TabPage();
			this.dgCalcCARTAge = new DG.Controls.DGCalc();
			this.dgCalcCARTRate = new DG.Controls.DGCalc();
			this.btnCARateUpdate = new System.Windows.Forms.Button();
			this.btnCARateCreate = new System.Windows.Forms.Button();
			this.btnCARateDelete = new System.Windows.Forms.Button();
			this.labelCARTRate = new System.Windows.Forms.Label();
			this.labelCARTAge = new System.Windows.Forms.Label();
			this.listCARRates = new System.Windows.Forms.ListView();
			this.columnHeader51 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader52 = new System.Windows.Forms.ColumnHeader();
			this.nudCARTYear = new System.Windows.Forms.NumericUpDown();
			this.btnCARTableUpdate = new System.Windows.Forms.Button();
			this.comboCARTPeriod = new System.Windows.Forms.ComboBox();
			this.labelCART = new System.Windows.Forms.Label();
			this.listCARContractCodes = new System.Windows.Forms.ListView();
			this.columnHeader50 = new System.Windows.Forms.ColumnHeader();
			this.btnCARTableCreate = new System.Windows.Forms.Button();
			this.btnCARTableDelete = new System.Windows.Forms.Button();
			this.listCARTables = new System.Windows.Forms.ListView();
			this.columnHeader48 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader49 = new System.Windows.Forms.ColumnHeader();
			this.RecurringAdHocs = new System.Windows.Forms.TabPage();
			this.labelRAHReference = new System.Windows.Forms.Label();
			this.btnRAHUpdate = new System.Windows.Forms.Button();
			this.nudRAHLastYear = new System.Windows.Forms.NumericUpDown();
			this.comboRAHLastPeriod = new System.Windows.Forms.ComboBox();
			this.labelRAHLastPeriod = new System.Windows.Forms.Label();
			this.nudRAHFirstYear = new System.Windows.Forms.NumericUpDown();
			this.comboRAHFirstPeriod = new System.Windows.Forms.ComboBox();
			this.labelRAHFirstPeriod = new System.Windows.Forms.Label();
			this.labelRAHCommission = new System.Windows.Forms.Label();
			this.lkupRAHInvoice = new DG.Controls.DGLookup();
			this.dgCalcRAHCommission = new DG.Controls.DGCalc();
			this.listRAHSalesReps = new System.Windows.Forms.ListView();
			this.columnHeader65 = new System.Windows.Forms.ColumnHeader();
			this.textRAHDescription = new System.Windows.Forms.TextBox();
			this.labelRAHDescription = new System.Windows.Forms.Label();
			this.btnRAHCreate = new System.Windows.Forms.Button();
			this.btnRAHDelete = new System.Windows.Forms.Button();
			this.listRAHList = new System.Windows.Forms.ListView();
			this.columnHeader58 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader64 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader60 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader61 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader62 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader63 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader69 = new System.Windows.Forms.ColumnHeader();
			this.ContractReassignments = new System.Windows.Forms.TabPage();
			this.labelCORNumber = new System.Windows.Forms.Label();
			this.textCORMajor = new System.Windows.Forms.TextBox();
			this.labelCORDate = new System.Windows.Forms.Label();
			this.dgCalcCORRate = new DG.Controls.DGCalc();
			this.listCORSalesReps = new System.Windows.Forms.ListView();
			this.columnHeader57 = new System.Windows.Forms.ColumnHeader();
			this.labelCORRate = new System.Windows.Forms.Label();
			this.btnCORUpdate = new System.Windows.Forms.Button();
			this.dtpCOREffective = new System.Windows.Forms.DateTimePicker();
			this.labelCORMajor = new System.Windows.Forms.Label();
			this.btnCORCreate = new System.Windows.Forms.Button();
			this.btnCORDelete = new System.Windows.Forms.Button();
			this.listCORContractReassignments = new System.Windows.Forms.ListView();
			this.columnHeader53 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader56 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader54 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader55 = new System.Windows.Forms.ColumnHeader();
			this.label27 = new System.Windows.Forms.Label();
			this.radioButton1 = new System.Windows.Forms.RadioButton();
			this.radioButton2 = new System.Windows.Forms.RadioButton();
			this.radioButton3 = new System.Windows.Forms.RadioButton();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
			this.label28 = new System.Windows.Forms.Label();
			this.numericUpDown2 = new System.Windows.Forms.NumericUpDown();
			this.label29 = new System.Windows.Forms.Label();
			this.label30 = new System.Windows.Forms.Label();
			this.label31 = new System.Windows.Forms.Label();
			this.label32 = new System.Windows.Forms.Label();
			this.label33 = new System.Windows.Forms.Label();
			this.label34 = new System.Windows.Forms.Label();
			this.columnHeader59 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader66 = new System.Windows.Forms.ColumnHeader();
			this.ExternalActivities = new System.Windows.Forms.TabPage();
			this.nudEAYearTo = new System.Windows.Forms.NumericUpDown();
			this.comboEAPeriodTo = new System.Windows.Forms.ComboBox();
			this.label20 = new System.Windows.Forms.Label();
			this.nudEAYearFrom = new System.Windows.Forms.NumericUpDown();
			this.comboEAPeriodFrom = new System.Windows.Forms.ComboBox();
			this.label12 = new System.Windows.Forms.Label();
			this.textEAUnits = new System.Windows.Forms.TextBox();
			this.textEAName = new System.Windows.Forms.TextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.btnEAUpdate = new System.Windows.Forms.Button();
			this.btnEACreate = new System.Windows.Forms.Button();
			this.btnEADelete = new System.Windows.Forms.Button();
			this.listEAActivities = new System.Windows.Forms.ListView();
			this.columnHeader40 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader41 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader42 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader43 = new System.Windows.Forms.ColumnHeader();
			this.ManagementTeams = new System.Windows.Forms.TabPage();
			this.groupMTTeamDetails = new System.Windows.Forms.GroupBox();
			this.listMTManager = new System.Windows.Forms.ListView();
			this.columnHeader19 = new System.Windows.Forms.ColumnHeader();
			this.btnMTUpdateTeamDetails = new System.Windows.Forms.Button();
			this.groupMTReward = new System.Windows.Forms.GroupBox();
			this.radioMTRewPercentage = new System.Windows.Forms.RadioButton();
			this.radioMTRewDollars = new System.Windows.Forms.RadioButton();
			this.groupMTReference = new System.Windows.Forms.GroupBox();
			this.radioMTRefGP = new System.Windows.Forms.RadioButton();
			this.radioMTRefGPO = new System.Windows.Forms.RadioButton();
			this.radioMTRefRevenue = new System.Windows.Forms.RadioButton();
			this.btnMTEditMembers = new System.Windows.Forms.Button();
			this.btnMTEditDetails = new System.Windows.Forms.Button();
			this.btnMTAddMember = new System.Windows.Forms.Button();
			this.btnMTDeleteMember = new System.Windows.Forms.Button();
			this.btnMTAddTeam = new System.Windows.Forms.Button();
			this.btnMTDeleteTeam = new System.Windows.Forms.Button();
			this.listMTTeams = new System.Windows.Forms.ListView();
			this.columnHeader28 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader18 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader20 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader67 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader68 = new System.Windows.Forms.ColumnHeader();
			this.listMTMembers = new System.Windows.Forms.ListView();
			this.columnHeader27 = new System.Windows.Forms.ColumnHeader();
			this.listMTMemberDetails = new System.Windows.Forms.ListView();
			this.columnHeader24 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader25 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader26 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader30 = new System.Windows.Forms.ColumnHeader();
			this.groupMTMemberDetails = new System.Windows.Forms.GroupBox();
			this.label10 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.comboMTDetailCategory = new System.Windows.Forms.ComboBox();
			this.dgCalcMTDetailThreshold = new DG.Controls.DGCalc();
			this.dgCalcMTDetailReward = new DG.Controls.DGCalc();
			this.btnMTDeleteDetail = new System.Windows.Forms.Button();
			this.nudMTDetailYear = new System.Windows.Forms.NumericUpDown();
			this.comboMTDetailPeriod = new System.Windows.Forms.ComboBox();
			this.labelMTPeriod = new System.Windows.Forms.Label();
			this.btnMTAddDetails = new System.Windows.Forms.Button();
			this.btnMTUpdateDetails = new System.Windows.Forms.Button();
			this.SalesTeams = new System.Windows.Forms.TabPage();
			this.groupSTSplits = new System.Windows.Forms.GroupBox();
			this.btnSTDeleteDetails = new System.Windows.Forms.Button();
			this.comboSTCategory = new System.Windows.Forms.ComboBox();
			this.dgCalcSTSplitRate = new DG.Controls.DGCalc();
			this.nudSTYear = new System.Windows.Forms.NumericUpDown();
			this.comboSTPeriod = new System.Windows.Forms.ComboBox();
			this.btnSTAddDetails = new System.Windows.Forms.Button();
			this.btnSTUpdateDetails = new System.Windows.Forms.Button();
			this.label14 = new System.Windows.Forms.Label();
			this.listSTDetails = new System.Windows.Forms.ListView();
			this.columnHeader15 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader16 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader17 = new System.Windows.Forms.ColumnHeader();
			this.btnSTAddMember = new System.Windows.Forms.Button();
			this.btnSTDeleteMember = new System.Windows.Forms.Button();
			this.btnSTAddTeam = new System.Windows.Forms.Button();
			this.btnSTDeleteTeam = new System.Windows.Forms.Button();
			this.listSTMembers = new System.Windows.Forms.ListView();
			this.columnHeader14 = new System.Windows.Forms.ColumnHeader();
			this.listSTTeams = new System.Windows.Forms.ListView();
			this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
			this.SalesPeople = new System.Windows.Forms.TabPage();
			this.dgCalcSRRate = new DG.Controls.DGCalc();
			this.nudSRYear = new System.Windows.Forms.NumericUpDown();
			this.comboSRPeriod = new System.Windows.Forms.ComboBox();
			this.labelSRPeriod = new System.Windows.Forms.Label();
			this.listSRCategory = new System.Windows.Forms.ListView();
			this.columnHeader39 = new System.Windows.Forms.ColumnHeader();
			this.btnSRUpdate = new System.Windows.Forms.Button();
			this.btnSRAdd = new System.Windows.Forms.Button();
			this.btnSRDelete = new System.Windows.Forms.Button();
			this.labelSRRate = new System.Windows.Forms.Label();
			this.listSRRates = new System.Windows.Forms.ListView();
			this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader70 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
			this.listSRReps = new System.Windows.Forms.ListView();
			this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
			this.RateTables = new System.Windows.Forms.TabPage();
			this.dgCalcRTSupplyRate = new DG.Controls.DGCalc();
			this.dgCalcRTRate = new DG.Controls.DGCalc();
			this.nudRTYear = new System.Windows.Forms.NumericUpDown();
			this.comboRTPeriod = new System.Windows.Forms.ComboBox();
			this.labelRTPeriod = new System.Windows.Forms.Label();
			this.listRTQualifier = new System.Windows.Forms.ListView();
			this.columnHeader38 = new System.Windows.Forms.ColumnHeader();
			this.listRTCommissionType = new System.Windows.Forms.ListView();
			this.columnHeader37 = new System.Windows.Forms.ColumnHeader();
			this.labelRTSupplyRate = new System.Windows.Forms.Label();
			this.btnRTUpdate = new System.Windows.Forms.Button();
			this.btnRTAdd = new System.Windows.Forms.Button();
			this.btnRTDelete = new System.Windows.Forms.Button();
			this.labelRTRate = new System.Windows.Forms.Label();
			this.listRTRates = new System.Windows.Forms.ListView();
			this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
			this.CategoryMappings = new System.Windows.Forms.TabPage();
			this.nudCMYear = new System.Windows.Forms.NumericUpDown();
			this.listCMQualifier = new System.Windows.Forms.ListView();
			this.columnHeader35 = new System.Windows.Forms.ColumnHeader();
			this.listCMCommissionType = new System.Windows.Forms.ListView();
			this.columnHeader34 = new System.Windows.Forms.ColumnHeader();
			this.btnCMUpdate = new System.Windows.Forms.Button();
			this.btnCMAdd = new System.Windows.Forms.Button();
			this.btnCMDelete = new System.Windows.Forms.Button();
			this.comboCMPeriod = new System.Windows.Forms.ComboBox();
			this.labelCMCategory = new System.Windows.Forms.Label();
			this.comboCMCategory = new System.Windows.Forms.ComboBox();
			this.labelCMPeriod = new System.Windows.Forms.Label();
			this.listCMMappings = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.InvoiceModes = new System.Windows.Forms.TabPage();
			this.btnIMAdd = new System.Windows.Forms.Button();
			this.btnIMDelete = new System.Windows.Forms.Button();
			this.nudIMYear = new System.Windows.Forms.NumericUpDown();
			this.comboIMPeriod = new System.Windows.Forms.ComboBox();
			this.labelIMPeriod = new System.Windows.Forms.Label();
			this.listIMDetails = new System.Windows.Forms.ListView();
			this.columnHeader73 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader74 = new System.Windows.Forms.ColumnHeader();
			this.listIMGroups = new System.Windows.Forms.ListView();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.btnEditSalesGroups = new System.Windows.Forms.Button();
			this.btnIMUpdate = new System.Windows.Forms.Button();
			this.comboIMMode = new System.Windows.Forms.ComboBox();
			this.labelIMMode = new System.Windows.Forms.Label();
			this.listIMCommissionType = new System.Windows.Forms.ListView();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.General = new System.Windows.Forms.TabPage();
			this.btnCommissionReps = new System.Windows.Forms.Button();
			this.cbApplyInvoiceLevelDiscounts = new System.Windows.Forms.CheckBox();
			this.btnEditEligibilities = new System.Windows.Forms.Button();
			this.btnEditPeriodFrequency = new System.Windows.Forms.Button();
			this.lblPeriodFrequency = new System.Windows.Forms.Label();
			this.btnSalesGroups = new System.Windows.Forms.Button();
			this.btnImportConfiguration = new System.Windows.Forms.Button();
			this.btnExportConfiguration = new System.Windows.Forms.Button();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.btnUpdateCategory = new System.Windows.Forms.Button();
			this.textShortName = new System.Windows.Forms.TextBox();
			this.textLongName = new System.Windows.Forms.TextBox();
			this.labelShortName = new System.Windows.Forms.Label();
			this.labelLongName = new System.Windows.Forms.Label();
			this.listCategories = new System.Windows.Forms.ListView();
			this.columnHeader31 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader32 = new System.Windows.Forms.ColumnHeader();
			this.btnSave = new System.Windows.Forms.Button();
			this.radioACV = new System.Windows.Forms.RadioButton();
			this.radioContactInvoices = new System.Windows.Forms.RadioButton();
			this.label2 = new System.Windows.Forms.Label();
			this.tabConfigurationBasic = new System.Windows.Forms.TabControl();
			this.btnConfigMode = new System.Windows.Forms.Button();
			this.columnHeader21 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader22 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader29 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader23 = new System.Windows.Forms.ColumnHeader();
			this.tabConfigurationAdvanced.SuspendLayout();
			this.CommissionRules.SuspendLayout();
			this.groupCRSalesReps.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgCalcCRHurdle)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudCRYearTo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudCRYearFrom)).BeginInit();
			this.ContractBaseDates.SuspendLayout();
			this.ContractAgeRates.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgCalcCARTAge)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dgCalcCARTRate)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudCARTYear)).BeginInit();
			this.RecurringAdHocs.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudRAHLastYear)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudRAHFirstYear)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lkupRAHInvoice)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dgCalcRAHCommission)).BeginInit();
			this.ContractReassignments.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgCalcCORRate)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown2)).BeginInit();
			this.ExternalActivities.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudEAYearTo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudEAYearFrom)).BeginInit();
			this.ManagementTeams.SuspendLayout();
			this.groupMTTeamDetails.SuspendLayout();
			this.groupMTReward.SuspendLayout();
			this.groupMTReference.SuspendLayout();
			this.groupMTMemberDetails.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgCalcMTDetailThreshold)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dgCalcMTDetailReward)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudMTDetailYear)).BeginInit();
			this.SalesTeams.SuspendLayout();
			this.groupSTSplits.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgCalcSTSplitRate)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudSTYear)).BeginInit();
			this.SalesPeople.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgCalcSRRate)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudSRYear)).BeginInit();
			this.RateTables.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgCalcRTSupplyRate)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dgCalcRTRate)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudRTYear)).BeginInit();
			this.CategoryMappings.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudCMYear)).BeginInit();
			this.InvoiceModes.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudIMYear)).BeginInit();
			this.General.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.tabConfigurationBasic.SuspendLayout();
			this.SuspendLayout();
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "Effective From Period";
			this.columnHeader5.Width = 122;
			// 
			// columnHeader6
			// 
			this.columnHeader6.Text = "Category";
			this.columnHeader6.Width = 122;
			// 
			// columnHeader36
			// 
			this.columnHeader36.Text = "Commission Type";
			this.columnHeader36.Width = 120;
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(573, 506);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 202;
			this.btnCancel.Text = "Close";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// tabConfigurationAdvanced
			// 
			this.tabConfigurationAdvanced.Controls.Add(this.CommissionRules);
			this.tabConfigurationAdvanced.Controls.Add(this.ContractBaseDates);
			this.tabConfigurationAdvanced.Controls.Add(this.ContractAgeRates);
			this.tabConfigurationAdvanced.Controls.Add(this.RecurringAdHocs);
			this.tabConfigurationAdvanced.Controls.Add(this.ContractReassignments);
			this.tabConfigurationAdvanced.Location = new System.Drawing.Point(0, 0);
			this.tabConfigurationAdvanced.Name = "tabConfigurationAdvanced";
			this.tabConfigurationAdvanced.SelectedIndex = 0;
			this.tabConfigurationAdvanced.Size = new System.Drawing.Size(652, 500);
			this.tabConfigurationAdvanced.TabIndex = 203;
			// 
			// CommissionRules
			// 
			this.CommissionRules.Controls.Add(this.label13);
			this.CommissionRules.Controls.Add(this.comboCRExternalActivity);
			this.CommissionRules.Controls.Add(this.radioCRSumGP);
			this.CommissionRules.Controls.Add(this.radioCRSumRevenue);
			this.CommissionRules.Controls.Add(this.radioCRExternalActivity);
			this.CommissionRules.Controls.Add(this.groupCRSalesReps);
			this.CommissionRules.Controls.Add(this.dgCalcCRHurdle);
			this.CommissionRules.Controls.Add(this.labelCRHurdle);
			this.CommissionRules.Controls.Add(this.btnCRShowTable);
			this.CommissionRules.Controls.Add(this.checkCRNeverExpires);
			this.CommissionRules.Controls.Add(this.nudCRYearTo);
			this.CommissionRules.Controls.Add(this.comboCRPeriodTo);
			this.CommissionRules.Controls.Add(this.label25);
			this.CommissionRules.Controls.Add(this.nudCRYearFrom);
			this.CommissionRules.Controls.Add(this.comboCRPeriodFrom);
			this.CommissionRules.Controls.Add(this.label26);
			this.CommissionRules.Controls.Add(this.comboCRCategory);
			this.CommissionRules.Controls.Add(this.label24);
			this.CommissionRules.Controls.Add(this.comboCRPeriodType);
			this.CommissionRules.Controls.Add(this.label23);
			this.CommissionRules.Controls.Add(this.comboCRSQLQuery);
			this.CommissionRules.Controls.Add(this.labelCRSQLQuery);
			this.CommissionRules.Controls.Add(this.textCRRuleName);
			this.CommissionRules.Controls.Add(this.label22);
			this.CommissionRules.Controls.Add(this.comboCRRuleType);
			this.CommissionRules.Controls.Add(this.label21);
			this.CommissionRules.Controls.Add(this.btnCRUpdate);
			this.CommissionRules.Controls.Add(this.btnCRCreate);
			this.CommissionRules.Controls.Add(this.btnCRDelete);
			this.CommissionRules.Controls.Add(this.listCRRules);
			this.CommissionRules.Controls.Add(this.radioCRSumGPO);
			this.CommissionRules.Location = new System.Drawing.Point(4, 22);
			this.CommissionRules.Name = "CommissionRules";
			this.CommissionRules.Size = new System.Drawing.Size(644, 474);
			this.CommissionRules.TabIndex = 11;
			this.CommissionRules.Text = "Commission Rules";
			this.CommissionRules.UseVisualStyleBackColor = true;
			this.CommissionRules.Enter += new System.EventHandler(this.Rules_Enter);
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(193, 157);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(108, 13);
			this.label13.TabIndex = 94;
			this.label13.Text = "Evaluation reference:";
			// 
			// comboCRExternalActivity
			// 
			this.comboCRExternalActivity.FormattingEnabled = true;
			this.comboCRExternalActivity.Location = new System.Drawing.Point(297, 177);
			this.comboCRExternalActivity.Name = "comboCRExternalActivity";
			this.comboCRExternalActivity.Size = new System.Drawing.Size(121, 21);
			this.comboCRExternalActivity.TabIndex = 90;
			this.comboCRExternalActivity.SelectedIndexChanged += new System.EventHandler(this.RulesVisibilityControl);
			// 
			// radioCRSumGP
			// 
			this.radioCRSumGP.AutoSize = true;
			this.radioCRSumGP.Location = new System.Drawing.Point(193, 223);
			this.radioCRSumGP.Name = "radioCRSumGP";
			this.radioCRSumGP.Size = new System.Drawing.Size(114, 17);
			this.radioCRSumGP.TabIndex = 92;
			this.radioCRSumGP.TabStop = true;
			this.radioCRSumGP.Text = "Sum of Gross profit";
			this.radioCRSumGP.UseVisualStyleBackColor = true;
			this.radioCRSumGP.Click += new System.EventHandler(this.radioCR_CheckedChanged);
			// 
			// radioCRSumRevenue
			// 
			this.radioCRSumRevenue.AutoSize = true;
			this.radioCRSumRevenue.Location = new System.Drawing.Point(193, 200);
			this.radioCRSumRevenue.Name = "radioCRSumRevenue";
			this.radioCRSumRevenue.Size = new System.Drawing.Size(105, 17);
			this.radioCRSumRevenue.TabIndex = 91;
			this.radioCRSumRevenue.TabStop = true;
			this.radioCRSumRevenue.Text = "Sum of Revenue";
			this.radioCRSumRevenue.UseVisualStyleBackColor = true;
			this.radioCRSumRevenue.Click += new System.EventHandler(this.radioCR_CheckedChanged);
			// 
			// radioCRExternalActivity
			// 
			this.radioCRExternalActivity.AutoSize = true;
			this.radioCRExternalActivity.Location = new System.Drawing.Point(193, 177);
			this.radioCRExternalActivity.Name = "radioCRExternalActivity";
			this.radioCRExternalActivity.Size = new System.Drawing.Size(100, 17);
			this.radioCRExternalActivity.TabIndex = 89;
			this.radioCRExternalActivity.TabStop = true;
			this.radioCRExternalActivity.Text = "External Activity";
			this.radioCRExternalActivity.UseVisualStyleBackColor = true;
			this.radioCRExternalActivity.Click += new System.EventHandler(this.radioCR_CheckedChanged);
			// 
			// groupCRSalesReps
			// 
			this.groupCRSalesReps.Controls.Add(this.btnCRClearSalesReps);
			this.groupCRSalesReps.Controls.Add(this.btnCRUpdateSalesReps);
			this.groupCRSalesReps.Controls.Add(this.listCRSalesReps);
			this.groupCRSalesReps.Location = new System.Drawing.Point(436, 197);
			this.groupCRSalesReps.Name = "groupCRSalesReps";
			this.groupCRSalesReps.Size = new System.Drawing.Size(198, 274);
			this.groupCRSalesReps.TabIndex = 22;
			this.groupCRSalesReps.TabStop = false;
			this.groupCRSalesReps.Text = "Rule Restrictions";
			// 
			// btnCRClearSalesReps
			// 
			this.btnCRClearSalesReps.Location = new System.Drawing.Point(6, 244);
			this.btnCRClearSalesReps.Name = "btnCRClearSalesReps";
			this.btnCRClearSalesReps.Size = new System.Drawing.Size(75, 23);
			this.btnCRClearSalesReps.TabIndex = 0;
			this.btnCRClearSalesReps.Text = "Clear All";
			this.btnCRClearSalesReps.UseVisualStyleBackColor = true;
			this.btnCRClearSalesReps.Click += new System.EventHandler(this.btnCRClearSalesReps_Click);
			// 
			// btnCRUpdateSalesReps
			// 
			this.btnCRUpdateSalesReps.Location = new System.Drawing.Point(90, 244);
			this.btnCRUpdateSalesReps.Name = "btnCRUpdateSalesReps";
			this.btnCRUpdateSalesReps.Size = new System.Drawing.Size(75, 23);
			this.btnCRUpdateSalesReps.TabIndex = 25;
			this.btnCRUpdateSalesReps.Text = "Update";
			this.btnCRUpdateSalesReps.UseVisualStyleBackColor = true;
			this.btnCRUpdateSalesReps.Click += new System.EventHandler(this.btnCRUpdateSalesReps_Click);
			// 
			// listCRSalesReps
			// 
			this.listCRSalesReps.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader33});
			this.listCRSalesReps.FullRowSelect = true;
			this.listCRSalesReps.HideSelection = false;
			this.listCRSalesReps.Location = new System.Drawing.Point(6, 22);
			this.listCRSalesReps.Name = "listCRSalesReps";
			this.listCRSalesReps.OwnerDraw = true;
			this.listCRSalesReps.Size = new System.Drawing.Size(185, 216);
			this.listCRSalesReps.TabIndex = 23;
			this.listCRSalesReps.UseCompatibleStateImageBehavior = false;
			this.listCRSalesReps.View = System.Windows.Forms.View.Details;
			this.listCRSalesReps.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.listView_DrawColumnHeader);
			this.listCRSalesReps.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.listView_DrawItem);
			this.listCRSalesReps.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.listView_DrawSubItem);
			this.listCRSalesReps.SelectedIndexChanged += new System.EventHandler(this.listCRSalesReps_SelectedIndexChanged);
			// 
			// columnHeader33
			// 
			this.columnHeader33.Text = "Sales People";
			// 
			// dgCalcCRHurdle
			// 
			this.dgCalcCRHurdle.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.dgCalcCRHurdle.CalculatorVisible = false;
			this.dgCalcCRHurdle.CanBeEmpty = false;
			this.dgCalcCRHurdle.CtlEnabled = -1;
			this.dgCalcCRHurdle.DecimalPlaces = 4;
			this.dgCalcCRHurdle.IntegerRoundingMethod = DG.Controls.DGCalc.DGCalcIntegerRoundingMethod.ddNearest;
			this.dgCalcCRHurdle.Location = new System.Drawing.Point(501, 132);
			this.dgCalcCRHurdle.MinimumSize = new System.Drawing.Size(60, 22);
			this.dgCalcCRHurdle.Name = "dgCalcCRHurdle";
			this.dgCalcCRHurdle.NumericMaxValue = 999999999999D;
			this.dgCalcCRHurdle.NumericMinValue = -999999999999D;
			this.dgCalcCRHurdle.NumericValue = 0;
			this.dgCalcCRHurdle.Padding = new System.Windows.Forms.Padding(2);
			this.dgCalcCRHurdle.RightToModify = ((long)(0));
			this.dgCalcCRHurdle.RightToView = ((long)(0));
			this.dgCalcCRHurdle.Size = new System.Drawing.Size(107, 22);
			this.dgCalcCRHurdle.TabIndex = 12;
			this.dgCalcCRHurdle.TextFormat = DG.Controls.DGCalc.DGCalcNumericFormat.TextGeneral;
			this.dgCalcCRHurdle.UseThousandsSeparator = true;
			this.dgCalcCRHurdle.ValueChange += new System.EventHandler(this.RulesVisibilityControl);
			// 
			// labelCRHurdle
			// 
			this.labelCRHurdle.AutoSize = true;
			this.labelCRHurdle.Location = new System.Drawing.Point(421, 135);
			this.labelCRHurdle.Name = "labelCRHurdle";
			this.labelCRHurdle.Size = new System.Drawing.Size(79, 13);
			this.labelCRHurdle.TabIndex = 88;
			this.labelCRHurdle.Text = "Hurdle amount:";
			// 
			// btnCRShowTable
			// 
			this.btnCRShowTable.Location = new System.Drawing.Point(513, 164);
			this.btnCRShowTable.Name = "btnCRShowTable";
			this.btnCRShowTable.Size = new System.Drawing.Size(121, 23);
			this.btnCRShowTable.TabIndex = 21;
			this.btnCRShowTable.Text = "Show Rate Table";
			this.btnCRShowTable.UseVisualStyleBackColor = true;
			this.btnCRShowTable.Click += new System.EventHandler(this.btnCRShowTable_Click);
			// 
			// checkCRNeverExpires
			// 
			this.checkCRNeverExpires.AutoSize = true;
			this.checkCRNeverExpires.Location = new System.Drawing.Point(424, 82);
			this.checkCRNeverExpires.Name = "checkCRNeverExpires";
			this.checkCRNeverExpires.Size = new System.Drawing.Size(91, 17);
			this.checkCRNeverExpires.TabIndex = 9;
			this.checkCRNeverExpires.Text = "Never expires";
			this.checkCRNeverExpires.UseVisualStyleBackColor = true;
			this.checkCRNeverExpires.CheckedChanged += new System.EventHandler(this.checkCRNeverExpires_CheckedChanged);
			// 
			// nudCRYearTo
			// 
			this.nudCRYearTo.Location = new System.Drawing.Point(501, 105);
			this.nudCRYearTo.Maximum = new decimal(new int[] {
			3000,
			0,
			0,
			0});
			this.nudCRYearTo.Minimum = new decimal(new int[] {
			2005,
			0,
			0,
			0});
			this.nudCRYearTo.Name = "nudCRYearTo";
			this.nudCRYearTo.Size = new System.Drawing.Size(52, 20);
			this.nudCRYearTo.TabIndex = 10;
			this.nudCRYearTo.Value = new decimal(new int[] {
			2006,
			0,
			0,
			0});
			this.nudCRYearTo.ValueChanged += new System.EventHandler(this.nudCRYearTo_ValueChanged);
			// 
			// comboCRPeriodTo
			// 
			this.comboCRPeriodTo.FormattingEnabled = true;
			this.comboCRPeriodTo.Location = new System.Drawing.Point(559, 104);
			this.comboCRPeriodTo.Name = "comboCRPeriodTo";
			this.comboCRPeriodTo.Size = new System.Drawing.Size(75, 21);
			this.comboCRPeriodTo.TabIndex = 11;
			this.comboCRPeriodTo.SelectedIndexChanged += new System.EventHandler(this.RulesVisibilityControl);
			// 
			// label25
			// 
			this.label25.AutoSize = true;
			this.label25.Location = new System.Drawing.Point(421, 107);
			this.label25.Name = "label25";
			this.label25.Size = new System.Drawing.Size(64, 13);
			this.label25.TabIndex = 86;
			this.label25.Text = "Effective to:";
			// 
			// nudCRYearFrom
			// 
			this.nudCRYearFrom.Location = new System.Drawing.Point(501, 55);
			this.nudCRYearFrom.Maximum = new decimal(new int[] {
			3000,
			0,
			0,
			0});
			this.nudCRYearFrom.Minimum = new decimal(new int[] {
			2005,
			0,
			0,
			0});
			this.nudCRYearFrom.Name = "nudCRYearFrom";
			this.nudCRYearFrom.Size = new System.Drawing.Size(52, 20);
			this.nudCRYearFrom.TabIndex = 7;
			this.nudCRYearFrom.Value = new decimal(new int[] {
			2006,
			0,
			0,
			0});
			this.nudCRYearFrom.ValueChanged += new System.EventHandler(this.nudCRYearFrom_ValueChanged);
			// 
			// comboCRPeriodFrom
			// 
			this.comboCRPeriodFrom.FormattingEnabled = true;
			this.comboCRPeriodFrom.Location = new System.Drawing.Point(559, 54);
			this.comboCRPeriodFrom.Name = "comboCRPeriodFrom";
			this.comboCRPeriodFrom.Size = new System.Drawing.Size(75, 21);
			this.comboCRPeriodFrom.TabIndex = 8;
			this.comboCRPeriodFrom.SelectedIndexChanged += new System.EventHandler(this.RulesVisibilityControl);
			// 
			// label26
			// 
			this.label26.AutoSize = true;
			this.label26.Location = new System.Drawing.Point(421, 58);
			this.label26.Name = "label26";
			this.label26.Size = new System.Drawing.Size(75, 13);
			this.label26.TabIndex = 83;
			this.label26.Text = "Effective from:";
			// 
			// comboCRCategory
			// 
			this.comboCRCategory.FormattingEnabled = true;
			this.comboCRCategory.Location = new System.Drawing.Point(501, 28);
			this.comboCRCategory.Name = "comboCRCategory";
			this.comboCRCategory.Size = new System.Drawing.Size(133, 21);
			this.comboCRCategory.TabIndex = 6;
			this.comboCRCategory.SelectedIndexChanged += new System.EventHandler(this.RulesVisibilityControl);
			// 
			// label24
			// 
			this.label24.AutoSize = true;
			this.label24.Location = new System.Drawing.Point(433, 31);
			this.label24.Name = "label24";
			this.label24.Size = new System.Drawing.Size(52, 13);
			this.label24.TabIndex = 19;
			this.label24.Text = "Category:";
			// 
			// comboCRPeriodType
			// 
			this.comboCRPeriodType.FormattingEnabled = true;
			this.comboCRPeriodType.Location = new System.Drawing.Point(252, 109);
			this.comboCRPeriodType.Name = "comboCRPeriodType";
			this.comboCRPeriodType.Size = new System.Drawing.Size(121, 21);
			this.comboCRPeriodType.TabIndex = 5;
			this.comboCRPeriodType.SelectedIndexChanged += new System.EventHandler(this.RulesVisibilityControl);
			// 
			// label23
			// 
			this.label23.AutoSize = true;
			this.label23.Location = new System.Drawing.Point(190, 112);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(63, 13);
			this.label23.TabIndex = 17;
			this.label23.Text = "Period type:";
			// 
			// comboCRSQLQuery
			// 
			this.comboCRSQLQuery.FormattingEnabled = true;
			this.comboCRSQLQuery.Location = new System.Drawing.Point(252, 82);
			this.comboCRSQLQuery.Name = "comboCRSQLQuery";
			this.comboCRSQLQuery.Size = new System.Drawing.Size(160, 21);
			this.comboCRSQLQuery.TabIndex = 4;
			this.comboCRSQLQuery.SelectedIndexChanged += new System.EventHandler(this.RulesVisibilityControl);
			// 
			// labelCRSQLQuery
			// 
			this.labelCRSQLQuery.AutoSize = true;
			this.labelCRSQLQuery.Location = new System.Drawing.Point(190, 85);
			this.labelCRSQLQuery.Name = "labelCRSQLQuery";
			this.labelCRSQLQuery.Size = new System.Drawing.Size(61, 13);
			this.labelCRSQLQuery.TabIndex = 15;
			this.labelCRSQLQuery.Text = "Rule query:";
			// 
			// textCRRuleName
			// 
			this.textCRRuleName.Location = new System.Drawing.Point(252, 56);
			this.textCRRuleName.MaxLength = 32;
			this.textCRRuleName.Name = "textCRRuleName";
			this.textCRRuleName.Size = new System.Drawing.Size(100, 20);
			this.textCRRuleName.TabIndex = 3;
			this.textCRRuleName.TextChanged += new System.EventHandler(this.RulesVisibilityControl);
			// 
			// label22
			// 
			this.label22.AutoSize = true;
			this.label22.Location = new System.Drawing.Point(190, 59);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(61, 13);
			this.label22.TabIndex = 13;
			this.label22.Text = "Rule name:";
			// 
			// comboCRRuleType
			// 
			this.comboCRRuleType.FormattingEnabled = true;
			this.comboCRRuleType.Location = new System.Drawing.Point(252, 28);
			this.comboCRRuleType.Name = "comboCRRuleType";
			this.comboCRRuleType.Size = new System.Drawing.Size(121, 21);
			this.comboCRRuleType.TabIndex = 1;
			this.comboCRRuleType.SelectedIndexChanged += new System.EventHandler(this.comboCRRuleType_SelectedIndexChanged);
			// 
			// label21
			// 
			this.label21.AutoSize = true;
			this.label21.Location = new System.Drawing.Point(190, 31);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(55, 13);
			this.label21.TabIndex = 0;
			this.label21.Text = "Rule type:";
			// 
			// btnCRUpdate
			// 
			this.btnCRUpdate.Location = new System.Drawing.Point(273, 269);
			this.btnCRUpdate.Name = "btnCRUpdate";
			this.btnCRUpdate.Size = new System.Drawing.Size(75, 23);
			this.btnCRUpdate.TabIndex = 20;
			this.btnCRUpdate.Text = "Update";
			this.btnCRUpdate.UseVisualStyleBackColor = true;
			this.btnCRUpdate.Click += new System.EventHandler(this.btnCRUpdate_Click);
			// 
			// btnCRCreate
			// 
			this.btnCRCreate.Location = new System.Drawing.Point(193, 269);
			this.btnCRCreate.Name = "btnCRCreate";
			this.btnCRCreate.Size = new System.Drawing.Size(75, 23);
			this.btnCRCreate.TabIndex = 19;
			this.btnCRCreate.Text = "Add";
			this.btnCRCreate.UseVisualStyleBackColor = true;
			this.btnCRCreate.Click += new System.EventHandler(this.btnCRCreate_Click);
			// 
			// btnCRDelete
			// 
			this.btnCRDelete.Location = new System.Drawing.Point(8, 438);
			this.btnCRDelete.Name = "btnCRDelete";
			this.btnCRDelete.Size = new System.Drawing.Size(75, 23);
			this.btnCRDelete.TabIndex = 19;
			this.btnCRDelete.Text = "Delete";
			this.btnCRDelete.UseVisualStyleBackColor = true;
			this.btnCRDelete.Click += new System.EventHandler(this.btnCRDelete_Click);
			// 
			// listCRRules
			// 
			this.listCRRules.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader44,
			this.columnHeader45});
			this.listCRRules.FullRowSelect = true;
			this.listCRRules.HideSelection = false;
			this.listCRRules.Location = new System.Drawing.Point(4, 10);
			this.listCRRules.MultiSelect = false;
			this.listCRRules.Name = "listCRRules";
			this.listCRRules.OwnerDraw = true;
			this.listCRRules.Size = new System.Drawing.Size(180, 422);
			this.listCRRules.TabIndex = 0;
			this.listCRRules.UseCompatibleStateImageBehavior = false;
			this.listCRRules.View = System.Windows.Forms.View.Details;
			this.listCRRules.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.listView_DrawColumnHeader);
			this.listCRRules.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.listView_DrawItem);
			this.listCRRules.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.listView_DrawSubItem);
			this.listCRRules.SelectedIndexChanged += new System.EventHandler(this.listCRRules_SelectedIndexChanged);
			// 
			// columnHeader44
			// 
			this.columnHeader44.Text = "Rule";
			this.columnHeader44.Width = 100;
			// 
			// columnHeader45
			// 
			this.columnHeader45.Text = "Type";
			// 
			// radioCRSumGPO
			// 
			this.radioCRSumGPO.AutoSize = true;
			this.radioCRSumGPO.Location = new System.Drawing.Point(193, 246);
			this.radioCRSumGPO.Name = "radioCRSumGPO";
			this.radioCRSumGPO.Size = new System.Drawing.Size(152, 17);
			this.radioCRSumGPO.TabIndex = 93;
			this.radioCRSumGPO.TabStop = true;
			this.radioCRSumGPO.Text = "Sum of Gross profit outcost";
			this.radioCRSumGPO.UseVisualStyleBackColor = true;
			this.radioCRSumGPO.Click += new System.EventHandler(this.radioCR_CheckedChanged);
			// 
			// ContractBaseDates
			// 
			this.ContractBaseDates.Controls.Add(this.labelCBAction);
			this.ContractBaseDates.Controls.Add(this.labelCBDate);
			this.ContractBaseDates.Controls.Add(this.btnCBUpdateBaseDate);
			this.ContractBaseDates.Controls.Add(this.textCBMajor);
			this.ContractBaseDates.Controls.Add(this.dtpCBDate);
			this.ContractBaseDates.Controls.Add(this.labelCBMajor);
			this.ContractBaseDates.Controls.Add(this.btnCBCreateBaseDate);
			this.ContractBaseDates.Controls.Add(this.btnCBDeleteBaseDate);
			this.ContractBaseDates.Controls.Add(this.listCBBaseDates);
			this.ContractBaseDates.Location = new System.Drawing.Point(4, 22);
			this.ContractBaseDates.Name = "ContractBaseDates";
			this.ContractBaseDates.Size = new System.Drawing.Size(644, 474);
			this.ContractBaseDates.TabIndex = 12;
			this.ContractBaseDates.Text = "Contractual Date";
			this.ContractBaseDates.UseVisualStyleBackColor = true;
			this.ContractBaseDates.Enter += new System.EventHandler(this.ContractsBaseDates_Enter);
			// 
			// labelCBAction
			// 
			this.labelCBAction.Location = new System.Drawing.Point(190, 10);
			this.labelCBAction.Name = "labelCBAction";
			this.labelCBAction.Size = new System.Drawing.Size(332, 23);
			this.labelCBAction.TabIndex = 12;
			this.labelCBAction.Text = "Action";
			this.labelCBAction.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelCBDate
			// 
			this.labelCBDate.AutoSize = true;
			this.labelCBDate.Location = new System.Drawing.Point(190, 64);
			this.labelCBDate.Name = "labelCBDate";
			this.labelCBDate.Size = new System.Drawing.Size(88, 13);
			this.labelCBDate.TabIndex = 11;
			this.labelCBDate.Text = "Contractual date:";
			// 
			// btnCBUpdateBaseDate
			// 
			this.btnCBUpdateBaseDate.Location = new System.Drawing.Point(193, 86);
			this.btnCBUpdateBaseDate.Name = "btnCBUpdateBaseDate";
			this.btnCBUpdateBaseDate.Size = new System.Drawing.Size(76, 23);
			this.btnCBUpdateBaseDate.TabIndex = 10;
			this.btnCBUpdateBaseDate.Text = "Add New or Update";
			this.btnCBUpdateBaseDate.UseVisualStyleBackColor = true;
			this.btnCBUpdateBaseDate.Click += new System.EventHandler(this.btnCBUpdateBaseDate_Click);
			// 
			// textCBMajor
			// 
			this.textCBMajor.Location = new System.Drawing.Point(319, 34);
			this.textCBMajor.Name = "textCBMajor";
			this.textCBMajor.Size = new System.Drawing.Size(48, 20);
			this.textCBMajor.TabIndex = 8;
			this.textCBMajor.TextChanged += new System.EventHandler(this.cbControlVisibility);
			// 
			// dtpCBDate
			// 
			this.dtpCBDate.Location = new System.Drawing.Point(319, 60);
			this.dtpCBDate.Name = "dtpCBDate";
			this.dtpCBDate.Size = new System.Drawing.Size(200, 20);
			this.dtpCBDate.TabIndex = 9;
			this.dtpCBDate.ValueChanged += new System.EventHandler(this.cbControlVisibility);
			// 
			// labelCBMajor
			// 
			this.labelCBMajor.AutoSize = true;
			this.labelCBMajor.Location = new System.Drawing.Point(190, 40);
			this.labelCBMajor.Name = "labelCBMajor";
			this.labelCBMajor.Size = new System.Drawing.Size(122, 13);
			this.labelCBMajor.TabIndex = 7;
			this.labelCBMajor.Text = "Contract number (major):";
			this.labelCBMajor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btnCBCreateBaseDate
			// 
			this.btnCBCreateBaseDate.Location = new System.Drawing.Point(109, 336);
			this.btnCBCreateBaseDate.Name = "btnCBCreateBaseDate";
			this.btnCBCreateBaseDate.Size = new System.Drawing.Size(75, 23);
			this.btnCBCreateBaseDate.TabIndex = 6;
			this.btnCBCreateBaseDate.Text = "Add...";
			this.btnCBCreateBaseDate.UseVisualStyleBackColor = true;
			this.btnCBCreateBaseDate.Click += new System.EventHandler(this.btnCBCreateBaseDate_Click);
			// 
			// btnCBDeleteBaseDate
			// 
			this.btnCBDeleteBaseDate.Location = new System.Drawing.Point(4, 336);
			this.btnCBDeleteBaseDate.Name = "btnCBDeleteBaseDate";
			this.btnCBDeleteBaseDate.Size = new System.Drawing.Size(75, 23);
			this.btnCBDeleteBaseDate.TabIndex = 5;
			this.btnCBDeleteBaseDate.Text = "Delete";
			this.btnCBDeleteBaseDate.UseVisualStyleBackColor = true;
			this.btnCBDeleteBaseDate.Click += new System.EventHandler(this.btnCBDeleteBaseDate_Click);
			// 
			// listCBBaseDates
			// 
			this.listCBBaseDates.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader46,
			this.columnHeader47});
			this.listCBBaseDates.FullRowSelect = true;
			this.listCBBaseDates.HideSelection = false;
			this.listCBBaseDates.Location = new System.Drawing.Point(4, 10);
			this.listCBBaseDates.MultiSelect = false;
			this.listCBBaseDates.Name = "listCBBaseDates";
			this.listCBBaseDates.OwnerDraw = true;
			this.listCBBaseDates.Size = new System.Drawing.Size(180, 320);
			this.listCBBaseDates.TabIndex = 4;
			this.listCBBaseDates.UseCompatibleStateImageBehavior = false;
			this.listCBBaseDates.View = System.Windows.Forms.View.Details;
			this.listCBBaseDates.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.listView_DrawColumnHeader);
			this.listCBBaseDates.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.listView_DrawItem);
			this.listCBBaseDates.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.listView_DrawSubItem);
			this.listCBBaseDates.SelectedIndexChanged += new System.EventHandler(this.listCBBaseDates_SelectedIndexChanged);
			// 
			// columnHeader46
			// 
			this.columnHeader46.Text = "Contract number";
			this.columnHeader46.Width = 90;
			// 
			// columnHeader47
			// 
			this.columnHeader47.Text = "Contractual date";
			// 
			// ContractAgeRates
			// 
			this.ContractAgeRates.Controls.Add(this.dgCalcCARTAge);
			this.ContractAgeRates.Controls.Add(this.dgCalcCARTRate);
			this.ContractAgeRates.Controls.Add(this.btnCARateUpdate);
			this.ContractAgeRates.Controls.Add(this.btnCARateCreate);
			this.ContractAgeRates.Controls.Add(this.btnCARateDelete);
			this.ContractAgeRates.Controls.Add(this.labelCARTRate);
			this.ContractAgeRates.Controls.Add(this.labelCARTAge);
			this.ContractAgeRates.Controls.Add(this.listCARRates);
			this.ContractAgeRates.Controls.Add(this.nudCARTYear);
			this.ContractAgeRates.Controls.Add(this.btnCARTableUpdate);
			this.ContractAgeRates.Controls.Add(this.comboCARTPeriod);
			this.ContractAgeRates.Controls.Add(this.labelCART);
			this.ContractAgeRates.Controls.Add(this.listCARContractCodes);
			this.ContractAgeRates.Controls.Add(this.btnCARTableCreate);
			this.ContractAgeRates.Controls.Add(this.btnCARTableDelete);
			this.ContractAgeRates.Controls.Add(this.listCARTables);
			this.ContractAgeRates.Location = new System.Drawing.Point(4, 22);
			this.ContractAgeRates.Name = "ContractAgeRates";
			this.ContractAgeRates.Size = new System.Drawing.Size(644, 474);
			this.ContractAgeRates.TabIndex = 13;
			this.ContractAgeRates.Text = "Contract Age";
			this.ContractAgeRates.UseVisualStyleBackColor = true;
			this.ContractAgeRates.Enter += new System.EventHandler(this.ContractAgeRates_Enter);
			// 
			// dgCalcCARTAge
			// 
			this.dgCalcCARTAge.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.dgCalcCARTAge.CalculatorVisible = false;
			this.dgCalcCARTAge.CanBeEmpty = false;
			this.dgCalcCARTAge.CtlEnabled = -1;
			this.dgCalcCARTAge.DecimalPlaces = 4;
			this.dgCalcCARTAge.IntegerRoundingMethod = DG.Controls.DGCalc.DGCalcIntegerRoundingMethod.ddNearest;
			this.dgCalcCARTAge.Location = new System.Drawing.Point(437, 231);
			this.dgCalcCARTAge.MinimumSize = new System.Drawing.Size(60, 22);
			this.dgCalcCARTAge.Name = "dgCalcCARTAge";
			this.dgCalcCARTAge.NumericMaxValue = 999999999999D;
			this.dgCalcCARTAge.NumericMinValue = -999999999999D;
			this.dgCalcCARTAge.NumericValue = 0;
			this.dgCalcCARTAge.Padding = new System.Windows.Forms.Padding(2);
			this.dgCalcCARTAge.RightToModify = ((long)(0));
			this.dgCalcCARTAge.RightToView = ((long)(0));
			this.dgCalcCARTAge.Size = new System.Drawing.Size(97, 22);
			this.dgCalcCARTAge.TabIndex = 8;
			this.dgCalcCARTAge.TextFormat = DG.Controls.DGCalc.DGCalcNumericFormat.Numeric;
			this.dgCalcCARTAge.UseThousandsSeparator = true;
			this.dgCalcCARTAge.ValueChange += new System.EventHandler(this.carrControlVisibility);
			// 
			// dgCalcCARTRate
			// 
			this.dgCalcCARTRate.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.dgCalcCARTRate.CalculatorVisible = false;
			this.dgCalcCARTRate.CanBeEmpty = false;
			this.dgCalcCARTRate.CtlEnabled = -1;
			this.dgCalcCARTRate.DecimalPlaces = 4;
			this.dgCalcCARTRate.IntegerRoundingMethod = DG.Controls.DGCalc.DGCalcIntegerRoundingMethod.ddNearest;
			this.dgCalcCARTRate.Location = new System.Drawing.Point(437, 259);
			this.dgCalcCARTRate.MinimumSize = new System.Drawing.Size(60, 22);
			this.dgCalcCARTRate.Name = "dgCalcCARTRate";
			this.dgCalcCARTRate.NumericMaxValue = 999999999999D;
			this.dgCalcCARTRate.NumericMinValue = -999999999999D;
			this.dgCalcCARTRate.NumericValue = 0;
			this.dgCalcCARTRate.Padding = new System.Windows.Forms.Padding(2);
			this.dgCalcCARTRate.RightToModify = ((long)(0));
			this.dgCalcCARTRate.RightToView = ((long)(0));
			this.dgCalcCARTRate.Size = new System.Drawing.Size(97, 22);
			this.dgCalcCARTRate.TabIndex = 9;
			this.dgCalcCARTRate.TextFormat = DG.Controls.DGCalc.DGCalcNumericFormat.TextGeneral;
			this.dgCalcCARTRate.UseThousandsSeparator = true;
			this.dgCalcCARTRate.ValueChange += new System.EventHandler(this.carrControlVisibility);
			// 
			// btnCARateUpdate
			// 
			this.btnCARateUpdate.Location = new System.Drawing.Point(464, 287);
			this.btnCARateUpdate.Name = "btnCARateUpdate";
			this.btnCARateUpdate.Size = new System.Drawing.Size(66, 23);
			this.btnCARateUpdate.TabIndex = 14;
			this.btnCARateUpdate.Text = "Update";
			this.btnCARateUpdate.UseVisualStyleBackColor = true;
			this.btnCARateUpdate.Click += new System.EventHandler(this.btnCARateUpdate_Click);
			// 
			// btnCARateCreate
			// 
			this.btnCARateCreate.Location = new System.Drawing.Point(392, 287);
			this.btnCARateCreate.Name = "btnCARateCreate";
			this.btnCARateCreate.Size = new System.Drawing.Size(66, 23);
			this.btnCARateCreate.TabIndex = 13;
			this.btnCARateCreate.Text = "Add";
			this.btnCARateCreate.UseVisualStyleBackColor = true;
			this.btnCARateCreate.Click += new System.EventHandler(this.btnCARateCreate_Click);
			// 
			// btnCARateDelete
			// 
			this.btnCARateDelete.Location = new System.Drawing.Point(320, 288);
			this.btnCARateDelete.Name = "btnCARateDelete";
			this.btnCARateDelete.Size = new System.Drawing.Size(66, 23);
			this.btnCARateDelete.TabIndex = 12;
			this.btnCARateDelete.Text = "Remove";
			this.btnCARateDelete.UseVisualStyleBackColor = true;
			this.btnCARateDelete.Click += new System.EventHandler(this.btnCARateDelete_Click);
			// 
			// labelCARTRate
			// 
			this.labelCARTRate.Location = new System.Drawing.Point(357, 257);
			this.labelCARTRate.Name = "labelCARTRate";
			this.labelCARTRate.Size = new System.Drawing.Size(80, 23);
			this.labelCARTRate.TabIndex = 10;
			this.labelCARTRate.Text = "Rate:";
			this.labelCARTRate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelCARTAge
			// 
			this.labelCARTAge.Location = new System.Drawing.Point(357, 231);
			this.labelCARTAge.Name = "labelCARTAge";
			this.labelCARTAge.Size = new System.Drawing.Size(80, 23);
			this.labelCARTAge.TabIndex = 8;
			this.labelCARTAge.Text = "Age in months:";
			this.labelCARTAge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// listCARRates
			// 
			this.listCARRates.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader51,
			this.columnHeader52});
			this.listCARRates.FullRowSelect = true;
			this.listCARRates.HideSelection = false;
			this.listCARRates.Location = new System.Drawing.Point(317, 10);
			this.listCARRates.MultiSelect = false;
			this.listCARRates.Name = "listCARRates";
			this.listCARRates.OwnerDraw = true;
			this.listCARRates.Size = new System.Drawing.Size(220, 215);
			this.listCARRates.TabIndex = 7;
			this.listCARRates.UseCompatibleStateImageBehavior = false;
			this.listCARRates.View = System.Windows.Forms.View.Details;
			this.listCARRates.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.listView_DrawColumnHeader);
			this.listCARRates.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.listView_DrawItem);
			this.listCARRates.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.listView_DrawSubItem);
			this.listCARRates.SelectedIndexChanged += new System.EventHandler(this.listCARRates_SelectedIndexChanged);
			// 
			// columnHeader51
			// 
			this.columnHeader51.Text = "Age (in months)";
			this.columnHeader51.Width = 100;
			// 
			// columnHeader52
			// 
			this.columnHeader52.Text = "Rate";
			this.columnHeader52.Width = 100;
			// 
			// nudCARTYear
			// 
			this.nudCARTYear.Location = new System.Drawing.Point(193, 259);
			this.nudCARTYear.Maximum = new decimal(new int[] {
			3000,
			0,
			0,
			0});
			this.nudCARTYear.Minimum = new decimal(new int[] {
			2005,
			0,
			0,
			0});
			this.nudCARTYear.Name = "nudCARTYear";
			this.nudCARTYear.Size = new System.Drawing.Size(52, 20);
			this.nudCARTYear.TabIndex = 4;
			this.nudCARTYear.Value = new decimal(new int[] {
			2006,
			0,
			0,
			0});
			this.nudCARTYear.ValueChanged += new System.EventHandler(this.nudCARTYear_ValueChanged);
			// 
			// btnCARTableUpdate
			// 
			this.btnCARTableUpdate.Location = new System.Drawing.Point(193, 285);
			this.btnCARTableUpdate.Name = "btnCARTableUpdate";
			this.btnCARTableUpdate.Size = new System.Drawing.Size(75, 23);
			this.btnCARTableUpdate.TabIndex = 6;
			this.btnCARTableUpdate.Text = "Update";
			this.btnCARTableUpdate.UseVisualStyleBackColor = true;
			this.btnCARTableUpdate.Click += new System.EventHandler(this.btnCARTableUpdate_Click);
			// 
			// comboCARTPeriod
			// 
			this.comboCARTPeriod.FormattingEnabled = true;
			this.comboCARTPeriod.Location = new System.Drawing.Point(251, 258);
			this.comboCARTPeriod.Name = "comboCARTPeriod";
			this.comboCARTPeriod.Size = new System.Drawing.Size(75, 21);
			this.comboCARTPeriod.TabIndex = 5;
			this.comboCARTPeriod.SelectedIndexChanged += new System.EventHandler(this.cartControlVisibility);
			// 
			// labelCART
			// 
			this.labelCART.Location = new System.Drawing.Point(190, 230);
			this.labelCART.Name = "labelCART";
			this.labelCART.Size = new System.Drawing.Size(78, 20);
			this.labelCART.TabIndex = 4;
			this.labelCART.Text = "Effective from:";
			this.labelCART.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// listCARContractCodes
			// 
			this.listCARContractCodes.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader50});
			this.listCARContractCodes.FullRowSelect = true;
			this.listCARContractCodes.HideSelection = false;
			this.listCARContractCodes.Location = new System.Drawing.Point(190, 10);
			this.listCARContractCodes.MultiSelect = false;
			this.listCARContractCodes.Name = "listCARContractCodes";
			this.listCARContractCodes.OwnerDraw = true;
			this.listCARContractCodes.Size = new System.Drawing.Size(121, 215);
			this.listCARContractCodes.TabIndex = 3;
			this.listCARContractCodes.UseCompatibleStateImageBehavior = false;
			this.listCARContractCodes.View = System.Windows.Forms.View.Details;
			this.listCARContractCodes.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.listView_DrawColumnHeader);
			this.listCARContractCodes.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.listView_DrawItem);
			this.listCARContractCodes.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.listView_DrawSubItem);
			this.listCARContractCodes.SelectedIndexChanged += new System.EventHandler(this.cartControlVisibility);
			// 
			// columnHeader50
			// 
			this.columnHeader50.Text = "Contract type";
			this.columnHeader50.Width = 101;
			// 
			// btnCARTableCreate
			// 
			this.btnCARTableCreate.Location = new System.Drawing.Point(109, 336);
			this.btnCARTableCreate.Name = "btnCARTableCreate";
			this.btnCARTableCreate.Size = new System.Drawing.Size(75, 23);
			this.btnCARTableCreate.TabIndex = 2;
			this.btnCARTableCreate.Text = "Create";
			this.btnCARTableCreate.UseVisualStyleBackColor = true;
			this.btnCARTableCreate.Click += new System.EventHandler(this.btnCARTableCreate_Click);
			// 
			// btnCARTableDelete
			// 
			this.btnCARTableDelete.Location = new System.Drawing.Point(8, 336);
			this.btnCARTableDelete.Name = "btnCARTableDelete";
			this.btnCARTableDelete.Size = new System.Drawing.Size(75, 23);
			this.btnCARTableDelete.TabIndex = 1;
			this.btnCARTableDelete.Text = "Delete";
			this.btnCARTableDelete.UseVisualStyleBackColor = true;
			this.btnCARTableDelete.Click += new System.EventHandler(this.btnCARTableDelete_Click);
			// 
			// listCARTables
			// 
			this.listCARTables.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader48,
			this.columnHeader49});
			this.listCARTables.FullRowSelect = true;
			this.listCARTables.HideSelection = false;
			this.listCARTables.Location = new System.Drawing.Point(4, 10);
			this.listCARTables.MultiSelect = false;
			this.listCARTables.Name = "listCARTables";
			this.listCARTables.OwnerDraw = true;
			this.listCARTables.Size = new System.Drawing.Size(180, 320);
			this.listCARTables.TabIndex = 0;
			this.listCARTables.UseCompatibleStateImageBehavior = false;
			this.listCARTables.View = System.Windows.Forms.View.Details;
			this.listCARTables.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.listView_DrawColumnHeader);
			this.listCARTables.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.listView_DrawItem);
			this.listCARTables.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.listView_DrawSubItem);
			this.listCARTables.SelectedIndexChanged += new System.EventHandler(this.listCARTables_SelectedIndexChanged);
			// 
			// columnHeader48
			// 
			this.columnHeader48.Text = "Contract type";
			this.columnHeader48.Width = 80;
			// 
			// columnHeader49
			// 
			this.columnHeader49.Text = "Effective from";
			// 
			// RecurringAdHocs
			// 
			this.RecurringAdHocs.Controls.Add(this.labelRAHReference);
			this.RecurringAdHocs.Controls.Add(this.btnRAHUpdate);
			this.RecurringAdHocs.Controls.Add(this.nudRAHLastYear);
			this.RecurringAdHocs.Controls.Add(this.comboRAHLastPeriod);
			this.RecurringAdHocs.Controls.Add(this.labelRAHLastPeriod);
			this.RecurringAdHocs.Controls.Add(this.nudRAHFirstYear);
			this.RecurringAdHocs.Controls.Add(this.comboRAHFirstPeriod);
			this.RecurringAdHocs.Controls.Add(this.labelRAHFirstPeriod);
			this.RecurringAdHocs.Controls.Add(this.labelRAHCommission);
			this.RecurringAdHocs.Controls.Add(this.lkupRAHInvoice);
			this.RecurringAdHocs.Controls.Add(this.dgCalcRAHCommission);
			this.RecurringAdHocs.Controls.Add(this.listRAHSalesReps);
			this.RecurringAdHocs.Controls.Add(this.textRAHDescription);
			this.RecurringAdHocs.Controls.Add(this.labelRAHDescription);
			this.RecurringAdHocs.Controls.Add(this.btnRAHCreate);
			this.RecurringAdHocs.Controls.Add(this.btnRAHDelete);
			this.RecurringAdHocs.Controls.Add(this.listRAHList);
			this.RecurringAdHocs.Location = new System.Drawing.Point(4, 22);
			this.RecurringAdHocs.Name = "RecurringAdHocs";
			this.RecurringAdHocs.Size = new System.Drawing.Size(644, 474);
			this.RecurringAdHocs.TabIndex = 15;
			this.RecurringAdHocs.Text = "Recurring Ad Hocs";
			this.RecurringAdHocs.UseVisualStyleBackColor = true;
			this.RecurringAdHocs.Enter += new System.EventHandler(this.RecurringAdHocs_Enter);
			// 
			// labelRAHReference
			// 
			this.labelRAHReference.Location = new System.Drawing.Point(275, 353);
			this.labelRAHReference.Name = "labelRAHReference";
			this.labelRAHReference.Size = new System.Drawing.Size(245, 23);
			this.labelRAHReference.TabIndex = 204;
			this.labelRAHReference.Text = "Optional invoice reference:";
			this.labelRAHReference.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// btnRAHUpdate
			// 
			this.btnRAHUpdate.Location = new System.Drawing.Point(559, 285);
			this.btnRAHUpdate.Name = "btnRAHUpdate";
			this.btnRAHUpdate.Size = new System.Drawing.Size(75, 23);
			this.btnRAHUpdate.TabIndex = 4;
			this.btnRAHUpdate.Text = "Update";
			this.btnRAHUpdate.UseVisualStyleBackColor = true;
			this.btnRAHUpdate.Click += new System.EventHandler(this.btnRAHUpdate_Click);
			// 
			// nudRAHLastYear
			// 
			this.nudRAHLastYear.Location = new System.Drawing.Point(340, 329);
			this.nudRAHLastYear.Maximum = new decimal(new int[] {
			3000,
			0,
			0,
			0});
			this.nudRAHLastYear.Minimum = new decimal(new int[] {
			2005,
			0,
			0,
			0});
			this.nudRAHLastYear.Name = "nudRAHLastYear";
			this.nudRAHLastYear.Size = new System.Drawing.Size(52, 20);
			this.nudRAHLastYear.TabIndex = 16;
			this.nudRAHLastYear.Value = new decimal(new int[] {
			2006,
			0,
			0,
			0});
			this.nudRAHLastYear.ValueChanged += new System.EventHandler(this.nudRAHLastYear_ValueChanged);
			// 
			// comboRAHLastPeriod
			// 
			this.comboRAHLastPeriod.FormattingEnabled = true;
			this.comboRAHLastPeriod.Location = new System.Drawing.Point(398, 329);
			this.comboRAHLastPeriod.Name = "comboRAHLastPeriod";
			this.comboRAHLastPeriod.Size = new System.Drawing.Size(75, 21);
			this.comboRAHLastPeriod.TabIndex = 17;
			this.comboRAHLastPeriod.SelectedIndexChanged += new System.EventHandler(this.rahUserInputsChanged);
			// 
			// labelRAHLastPeriod
			// 
			this.labelRAHLastPeriod.AutoSize = true;
			this.labelRAHLastPeriod.Location = new System.Drawing.Point(274, 331);
			this.labelRAHLastPeriod.Name = "labelRAHLastPeriod";
			this.labelRAHLastPeriod.Size = new System.Drawing.Size(62, 13);
			this.labelRAHLastPeriod.TabIndex = 15;
			this.labelRAHLastPeriod.Text = "Last period:";
			// 
			// nudRAHFirstYear
			// 
			this.nudRAHFirstYear.Location = new System.Drawing.Point(340, 303);
			this.nudRAHFirstYear.Maximum = new decimal(new int[] {
			3000,
			0,
			0,
			0});
			this.nudRAHFirstYear.Minimum = new decimal(new int[] {
			2005,
			0,
			0,
			0});
			this.nudRAHFirstYear.Name = "nudRAHFirstYear";
			this.nudRAHFirstYear.Size = new System.Drawing.Size(52, 20);
			this.nudRAHFirstYear.TabIndex = 13;
			this.nudRAHFirstYear.Value = new decimal(new int[] {
			2006,
			0,
			0,
			0});
			this.nudRAHFirstYear.ValueChanged += new System.EventHandler(this.nudRAHFirstYear_ValueChanged);
			// 
			// comboRAHFirstPeriod
			// 
			this.comboRAHFirstPeriod.FormattingEnabled = true;
			this.comboRAHFirstPeriod.Location = new System.Drawing.Point(398, 302);
			this.comboRAHFirstPeriod.Name = "comboRAHFirstPeriod";
			this.comboRAHFirstPeriod.Size = new System.Drawing.Size(75, 21);
			this.comboRAHFirstPeriod.TabIndex = 14;
			this.comboRAHFirstPeriod.SelectedIndexChanged += new System.EventHandler(this.rahUserInputsChanged);
			// 
			// labelRAHFirstPeriod
			// 
			this.labelRAHFirstPeriod.AutoSize = true;
			this.labelRAHFirstPeriod.Location = new System.Drawing.Point(275, 305);
			this.labelRAHFirstPeriod.Name = "labelRAHFirstPeriod";
			this.labelRAHFirstPeriod.Size = new System.Drawing.Size(61, 13);
			this.labelRAHFirstPeriod.TabIndex = 12;
			this.labelRAHFirstPeriod.Text = "First period:";
			// 
			// labelRAHCommission
			// 
			this.labelRAHCommission.AutoSize = true;
			this.labelRAHCommission.Location = new System.Drawing.Point(272, 276);
			this.labelRAHCommission.Name = "labelRAHCommission";
			this.labelRAHCommission.Size = new System.Drawing.Size(65, 13);
			this.labelRAHCommission.TabIndex = 10;
			this.labelRAHCommission.Text = "Commission:";
			// 
			// lkupRAHInvoice
			// 
			this.lkupRAHInvoice.Location = new System.Drawing.Point(275, 379);
			this.lkupRAHInvoice.Name = "lkupRAHInvoice";
			this.lkupRAHInvoice.Padding = new System.Windows.Forms.Padding(2);
			this.lkupRAHInvoice.RightToModify = ((long)(0));
			this.lkupRAHInvoice.RightToView = ((long)(0));
			this.lkupRAHInvoice.Size = new System.Drawing.Size(245, 21);
			this.lkupRAHInvoice.TabIndex = 203;
			this.lkupRAHInvoice.LookupID += new DG.Controls.DGLookup.DGLookupIDEventHandler(this.lkupRAHInvoice_LookupID);
			// 
			// dgCalcRAHCommission
			// 
			this.dgCalcRAHCommission.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.dgCalcRAHCommission.CalculatorVisible = false;
			this.dgCalcRAHCommission.CanBeEmpty = false;
			this.dgCalcRAHCommission.CtlEnabled = -1;
			this.dgCalcRAHCommission.DecimalPlaces = 2;
			this.dgCalcRAHCommission.IntegerRoundingMethod = DG.Controls.DGCalc.DGCalcIntegerRoundingMethod.ddNearest;
			this.dgCalcRAHCommission.Location = new System.Drawing.Point(340, 271);
			this.dgCalcRAHCommission.MinimumSize = new System.Drawing.Size(60, 22);
			this.dgCalcRAHCommission.Name = "dgCalcRAHCommission";
			this.dgCalcRAHCommission.NumericMaxValue = 999999999999D;
			this.dgCalcRAHCommission.NumericMinValue = -999999999999D;
			this.dgCalcRAHCommission.NumericValue = 0;
			this.dgCalcRAHCommission.Padding = new System.Windows.Forms.Padding(2);
			this.dgCalcRAHCommission.RightToModify = ((long)(0));
			this.dgCalcRAHCommission.RightToView = ((long)(0));
			this.dgCalcRAHCommission.Size = new System.Drawing.Size(91, 22);
			this.dgCalcRAHCommission.TabIndex = 10;
			this.dgCalcRAHCommission.TextFormat = DG.Controls.DGCalc.DGCalcNumericFormat.Number;
			this.dgCalcRAHCommission.UseThousandsSeparator = true;
			this.dgCalcRAHCommission.ValueChange += new System.EventHandler(this.rahUserInputsChanged);
			// 
			// listRAHSalesReps
			// 
			this.listRAHSalesReps.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader65});
			this.listRAHSalesReps.FullRowSelect = true;
			this.listRAHSalesReps.HideSelection = false;
			this.listRAHSalesReps.Location = new System.Drawing.Point(10, 261);
			this.listRAHSalesReps.MultiSelect = false;
			this.listRAHSalesReps.Name = "listRAHSalesReps";
			this.listRAHSalesReps.OwnerDraw = true;
			this.listRAHSalesReps.Size = new System.Drawing.Size(256, 203);
			this.listRAHSalesReps.TabIndex = 9;
			this.listRAHSalesReps.UseCompatibleStateImageBehavior = false;
			this.listRAHSalesReps.View = System.Windows.Forms.View.Details;
			this.listRAHSalesReps.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.listView_DrawColumnHeader);
			this.listRAHSalesReps.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.listView_DrawItem);
			this.listRAHSalesReps.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.listView_DrawSubItem);
			this.listRAHSalesReps.SelectedIndexChanged += new System.EventHandler(this.rahUserInputsChanged);
			// 
			// columnHeader65
			// 
			this.columnHeader65.Text = "Sales person";
			this.columnHeader65.Width = 240;
			// 
			// textRAHDescription
			// 
			this.textRAHDescription.Location = new System.Drawing.Point(74, 228);
			this.textRAHDescription.Name = "textRAHDescription";
			this.textRAHDescription.Size = new System.Drawing.Size(459, 20);
			this.textRAHDescription.TabIndex = 8;
			this.textRAHDescription.TextChanged += new System.EventHandler(this.rahUserInputsChanged);
			// 
			// labelRAHDescription
			// 
			this.labelRAHDescription.AutoSize = true;
			this.labelRAHDescription.Location = new System.Drawing.Point(8, 232);
			this.labelRAHDescription.Name = "labelRAHDescription";
			this.labelRAHDescription.Size = new System.Drawing.Size(63, 13);
			this.labelRAHDescription.TabIndex = 7;
			this.labelRAHDescription.Text = "Description:";
			// 
			// btnRAHCreate
			// 
			this.btnRAHCreate.Location = new System.Drawing.Point(559, 256);
			this.btnRAHCreate.Name = "btnRAHCreate";
			this.btnRAHCreate.Size = new System.Drawing.Size(75, 23);
			this.btnRAHCreate.TabIndex = 3;
			this.btnRAHCreate.Text = "Add...";
			this.btnRAHCreate.UseVisualStyleBackColor = true;
			this.btnRAHCreate.Click += new System.EventHandler(this.btnRAHCreate_Click);
			// 
			// btnRAHDelete
			// 
			this.btnRAHDelete.Location = new System.Drawing.Point(559, 227);
			this.btnRAHDelete.Name = "btnRAHDelete";
			this.btnRAHDelete.Size = new System.Drawing.Size(75, 23);
			this.btnRAHDelete.TabIndex = 2;
			this.btnRAHDelete.Text = "Delete";
			this.btnRAHDelete.UseVisualStyleBackColor = true;
			this.btnRAHDelete.Click += new System.EventHandler(this.btnRAHDelete_Click);
			// 
			// listRAHList
			// 
			this.listRAHList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader58,
			this.columnHeader64,
			this.columnHeader60,
			this.columnHeader61,
			this.columnHeader62,
			this.columnHeader63,
			this.columnHeader69});
			this.listRAHList.FullRowSelect = true;
			this.listRAHList.HideSelection = false;
			this.listRAHList.Location = new System.Drawing.Point(4, 10);
			this.listRAHList.MultiSelect = false;
			this.listRAHList.Name = "listRAHList";
			this.listRAHList.OwnerDraw = true;
			this.listRAHList.Size = new System.Drawing.Size(630, 210);
			this.listRAHList.TabIndex = 1;
			this.listRAHList.UseCompatibleStateImageBehavior = false;
			this.listRAHList.View = System.Windows.Forms.View.Details;
			this.listRAHList.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.listView_DrawColumnHeader);
			this.listRAHList.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.listView_DrawItem);
			this.listRAHList.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.listView_DrawSubItem);
			this.listRAHList.SelectedIndexChanged += new System.EventHandler(this.listRAHList_SelectedIndexChanged);
			// 
			// columnHeader58
			// 
			this.columnHeader58.Text = "ID";
			this.columnHeader58.Width = 0;
			// 
			// columnHeader64
			// 
			this.columnHeader64.Text = "Description";
			this.columnHeader64.Width = 100;
			// 
			// columnHeader60
			// 
			this.columnHeader60.Text = "Sales person";
			this.columnHeader60.Width = 80;
			// 
			// columnHeader61
			// 
			this.columnHeader61.Text = "Commission";
			this.columnHeader61.Width = 70;
			// 
			// columnHeader62
			// 
			this.columnHeader62.Text = "First period";
			this.columnHeader62.Width = 70;
			// 
			// columnHeader63
			// 
			this.columnHeader63.Text = "Last period";
			this.columnHeader63.Width = 70;
			// 
			// columnHeader69
			// 
			this.columnHeader69.Text = "Invoice reference";
			this.columnHeader69.Width = 90;
			// 
			// ContractReassignments
			// 
			this.ContractReassignments.Controls.Add(this.labelCORNumber);
			this.ContractReassignments.Controls.Add(this.textCORMajor);
			this.ContractReassignments.Controls.Add(this.labelCORDate);
			this.ContractReassignments.Controls.Add(this.dgCalcCORRate);
			this.ContractReassignments.Controls.Add(this.listCORSalesReps);
			this.ContractReassignments.Controls.Add(this.labelCORRate);
			this.ContractReassignments.Controls.Add(this.btnCORUpdate);
			this.ContractReassignments.Controls.Add(this.dtpCOREffective);
			this.ContractReassignments.Controls.Add(this.labelCORMajor);
			this.ContractReassignments.Controls.Add(this.btnCORCreate);
			this.ContractReassignments.Controls.Add(this.btnCORDelete);
			this.ContractReassignments.Controls.Add(this.listCORContractReassignments);
			this.ContractReassignments.Location = new System.Drawing.Point(4, 22);
			this.ContractReassignments.Name = "ContractReassignments";
			this.ContractReassignments.Size = new System.Drawing.Size(644, 474);
			this.ContractReassignments.TabIndex = 14;
			this.ContractReassignments.Text = "Contract Reassigns";
			this.ContractReassignments.UseVisualStyleBackColor = true;
			this.ContractReassignments.Enter += new System.EventHandler(this.ContractReassignments_Enter);
			// 
			// labelCORNumber
			// 
			this.labelCORNumber.AutoSize = true;
			this.labelCORNumber.Location = new System.Drawing.Point(332, 39);
			this.labelCORNumber.Name = "labelCORNumber";
			this.labelCORNumber.Size = new System.Drawing.Size(88, 13);
			this.labelCORNumber.TabIndex = 12;
			this.labelCORNumber.Text = "Contract number:";
			// 
			// textCORMajor
			// 
			this.textCORMajor.Location = new System.Drawing.Point(428, 36);
			this.textCORMajor.MaxLength = 16;
			this.textCORMajor.Name = "textCORMajor";
			this.textCORMajor.Size = new System.Drawing.Size(61, 20);
			this.textCORMajor.TabIndex = 5;
			this.textCORMajor.TextChanged += new System.EventHandler(this.corControlVisibility);
			// 
			// labelCORDate
			// 
			this.labelCORDate.Location = new System.Drawing.Point(332, 59);
			this.labelCORDate.Name = "labelCORDate";
			this.labelCORDate.Size = new System.Drawing.Size(79, 23);
			this.labelCORDate.TabIndex = 11;
			this.labelCORDate.Text = "Effective from:";
			this.labelCORDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dgCalcCORRate
			// 
			this.dgCalcCORRate.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.dgCalcCORRate.CalculatorVisible = false;
			this.dgCalcCORRate.CanBeEmpty = false;
			this.dgCalcCORRate.CtlEnabled = -1;
			this.dgCalcCORRate.DecimalPlaces = 4;
			this.dgCalcCORRate.IntegerRoundingMethod = DG.Controls.DGCalc.DGCalcIntegerRoundingMethod.ddNearest;
			this.dgCalcCORRate.Location = new System.Drawing.Point(429, 88);
			this.dgCalcCORRate.MinimumSize = new System.Drawing.Size(60, 22);
			this.dgCalcCORRate.Name = "dgCalcCORRate";
			this.dgCalcCORRate.NumericMaxValue = 999999999999D;
			this.dgCalcCORRate.NumericMinValue = -999999999999D;
			this.dgCalcCORRate.NumericValue = 0;
			this.dgCalcCORRate.Padding = new System.Windows.Forms.Padding(2);
			this.dgCalcCORRate.RightToModify = ((long)(0));
			this.dgCalcCORRate.RightToView = ((long)(0));
			this.dgCalcCORRate.Size = new System.Drawing.Size(60, 22);
			this.dgCalcCORRate.TabIndex = 7;
			this.dgCalcCORRate.TextFormat = DG.Controls.DGCalc.DGCalcNumericFormat.TextGeneral;
			this.dgCalcCORRate.UseThousandsSeparator = true;
			this.dgCalcCORRate.ValueChange += new System.EventHandler(this.corControlVisibility);
			// 
			// listCORSalesReps
			// 
			this.listCORSalesReps.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader57});
			this.listCORSalesReps.FullRowSelect = true;
			this.listCORSalesReps.HideSelection = false;
			this.listCORSalesReps.Location = new System.Drawing.Point(335, 116);
			this.listCORSalesReps.MultiSelect = false;
			this.listCORSalesReps.Name = "listCORSalesReps";
			this.listCORSalesReps.OwnerDraw = true;
			this.listCORSalesReps.Size = new System.Drawing.Size(200, 323);
			this.listCORSalesReps.TabIndex = 8;
			this.listCORSalesReps.UseCompatibleStateImageBehavior = false;
			this.listCORSalesReps.View = System.Windows.Forms.View.Details;
			this.listCORSalesReps.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.listView_DrawColumnHeader);
			this.listCORSalesReps.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.listView_DrawItem);
			this.listCORSalesReps.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.listView_DrawSubItem);
			this.listCORSalesReps.SelectedIndexChanged += new System.EventHandler(this.corControlVisibility);
			// 
			// columnHeader57
			// 
			this.columnHeader57.Text = "Sales Person";
			this.columnHeader57.Width = 180;
			// 
			// labelCORRate
			// 
			this.labelCORRate.AutoSize = true;
			this.labelCORRate.Location = new System.Drawing.Point(332, 92);
			this.labelCORRate.Name = "labelCORRate";
			this.labelCORRate.Size = new System.Drawing.Size(87, 13);
			this.labelCORRate.TabIndex = 10;
			this.labelCORRate.Text = "Rate adjustment:";
			// 
			// btnCORUpdate
			// 
			this.btnCORUpdate.Location = new System.Drawing.Point(335, 445);
			this.btnCORUpdate.Name = "btnCORUpdate";
			this.btnCORUpdate.Size = new System.Drawing.Size(76, 23);
			this.btnCORUpdate.TabIndex = 9;
			this.btnCORUpdate.Text = "Add New or Update";
			this.btnCORUpdate.UseVisualStyleBackColor = true;
			this.btnCORUpdate.Click += new System.EventHandler(this.btnCORUpdate_Click);
			// 
			// dtpCOREffective
			// 
			this.dtpCOREffective.Location = new System.Drawing.Point(428, 62);
			this.dtpCOREffective.Name = "dtpCOREffective";
			this.dtpCOREffective.Size = new System.Drawing.Size(200, 20);
			this.dtpCOREffective.TabIndex = 6;
			this.dtpCOREffective.ValueChanged += new System.EventHandler(this.corControlVisibility);
			// 
			// labelCORMajor
			// 
			this.labelCORMajor.Location = new System.Drawing.Point(335, 10);
			this.labelCORMajor.Name = "labelCORMajor";
			this.labelCORMajor.Size = new System.Drawing.Size(285, 23);
			this.labelCORMajor.TabIndex = 4;
			this.labelCORMajor.Text = "Please enter a contract number (major):";
			this.labelCORMajor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btnCORCreate
			// 
			this.btnCORCreate.Location = new System.Drawing.Point(85, 445);
			this.btnCORCreate.Name = "btnCORCreate";
			this.btnCORCreate.Size = new System.Drawing.Size(75, 23);
			this.btnCORCreate.TabIndex = 3;
			this.btnCORCreate.Text = "Add...";
			this.btnCORCreate.UseVisualStyleBackColor = true;
			this.btnCORCreate.Click += new System.EventHandler(this.btnCORCreate_Click);
			// 
			// btnCORDelete
			// 
			this.btnCORDelete.Location = new System.Drawing.Point(4, 445);
			this.btnCORDelete.Name = "btnCORDelete";
			this.btnCORDelete.Size = new System.Drawing.Size(75, 23);
			this.btnCORDelete.TabIndex = 2;
			this.btnCORDelete.Text = "Delete";
			this.btnCORDelete.UseVisualStyleBackColor = true;
			this.btnCORDelete.Click += new System.EventHandler(this.btnCORDelete_Click);
			// 
			// listCORContractReassignments
			// 
			this.listCORContractReassignments.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader53,
			this.columnHeader56,
			this.columnHeader54,
			this.columnHeader55});
			this.listCORContractReassignments.FullRowSelect = true;
			this.listCORContractReassignments.HideSelection = false;
			this.listCORContractReassignments.Location = new System.Drawing.Point(4, 10);
			this.listCORContractReassignments.MultiSelect = false;
			this.listCORContractReassignments.Name = "listCORContractReassignments";
			this.listCORContractReassignments.OwnerDraw = true;
			this.listCORContractReassignments.Size = new System.Drawing.Size(325, 429);
			this.listCORContractReassignments.TabIndex = 1;
			this.listCORContractReassignments.UseCompatibleStateImageBehavior = false;
			this.listCORContractReassignments.View = System.Windows.Forms.View.Details;
			this.listCORContractReassignments.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.listView_DrawColumnHeader);
			this.listCORContractReassignments.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.listView_DrawItem);
			this.listCORContractReassignments.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.listView_DrawSubItem);
			this.listCORContractReassignments.SelectedIndexChanged += new System.EventHandler(this.listCORContractReassignments_SelectedIndexChanged);
			// 
			// columnHeader53
			// 
			this.columnHeader53.Text = "Contract Number";
			this.columnHeader53.Width = 90;
			// 
			// columnHeader56
			// 
			this.columnHeader56.Text = "Effective From";
			this.columnHeader56.Width = 80;
			// 
			// columnHeader54
			// 
			this.columnHeader54.Text = "Sales Person";
			// 
			// columnHeader55
			// 
			this.columnHeader55.Text = "Rate";
			// 
			// label27
			// 
			this.label27.AutoSize = true;
			this.label27.Location = new System.Drawing.Point(431, 135);
			this.label27.Name = "label27";
			this.label27.Size = new System.Drawing.Size(77, 13);
			this.label27.TabIndex = 88;
			this.label27.Text = "Hurdle Amount";
			// 
			// radioButton1
			// 
			this.radioButton1.AutoSize = true;
			this.radioButton1.Location = new System.Drawing.Point(16, 130);
			this.radioButton1.Name = "radioButton1";
			this.radioButton1.Size = new System.Drawing.Size(115, 17);
			this.radioButton1.TabIndex = 17;
			this.radioButton1.TabStop = true;
			this.radioButton1.Text = "Sum of Gross profit";
			this.radioButton1.UseVisualStyleBackColor = true;
			// 
			// radioButton2
			// 
			this.radioButton2.AutoSize = true;
			this.radioButton2.Location = new System.Drawing.Point(16, 80);
			this.radioButton2.Name = "radioButton2";
			this.radioButton2.Size = new System.Drawing.Size(105, 17);
			this.radioButton2.TabIndex = 16;
			this.radioButton2.TabStop = true;
			this.radioButton2.Text = "Sum of Revenue";
			this.radioButton2.UseVisualStyleBackColor = true;
			// 
			// radioButton3
			// 
			this.radioButton3.AutoSize = true;
			this.radioButton3.Location = new System.Drawing.Point(16, 30);
			this.radioButton3.Name = "radioButton3";
			this.radioButton3.Size = new System.Drawing.Size(100, 17);
			this.radioButton3.TabIndex = 14;
			this.radioButton3.TabStop = true;
			this.radioButton3.Text = "External Activity";
			this.radioButton3.UseVisualStyleBackColor = true;
			// 
			// checkBox1
			// 
			this.checkBox1.AutoSize = true;
			this.checkBox1.Location = new System.Drawing.Point(514, 82);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new System.Drawing.Size(92, 17);
			this.checkBox1.TabIndex = 9;
			this.checkBox1.Text = "Never Expires";
			this.checkBox1.UseVisualStyleBackColor = true;
			// 
			// numericUpDown1
			// 
			this.numericUpDown1.Location = new System.Drawing.Point(513, 105);
			this.numericUpDown1.Maximum = new decimal(new int[] {
			3000,
			0,
			0,
			0});
			this.numericUpDown1.Minimum = new decimal(new int[] {
			2005,
			0,
			0,
			0});
			this.numericUpDown1.Name = "numericUpDown1";
			this.numericUpDown1.Size = new System.Drawing.Size(52, 20);
			this.numericUpDown1.TabIndex = 10;
			this.numericUpDown1.Value = new decimal(new int[] {
			2006,
			0,
			0,
			0});
			// 
			// label28
			// 
			this.label28.AutoSize = true;
			this.label28.Location = new System.Drawing.Point(443, 107);
			this.label28.Name = "label28";
			this.label28.Size = new System.Drawing.Size(65, 13);
			this.label28.TabIndex = 86;
			this.label28.Text = "Effective To";
			// 
			// numericUpDown2
			// 
			this.numericUpDown2.Location = new System.Drawing.Point(513, 55);
			this.numericUpDown2.Maximum = new decimal(new int[] {
			3000,
			0,
			0,
			0});
			this.numericUpDown2.Minimum = new decimal(new int[] {
			2005,
			0,
			0,
			0});
			this.numericUpDown2.Name = "numericUpDown2";
			this.numericUpDown2.Size = new System.Drawing.Size(52, 20);
			this.numericUpDown2.TabIndex = 7;
			this.numericUpDown2.Value = new decimal(new int[] {
			2006,
			0,
			0,
			0});
			// 
			// label29
			// 
			this.label29.AutoSize = true;
			this.label29.Location = new System.Drawing.Point(433, 58);
			this.label29.Name = "label29";
			this.label29.Size = new System.Drawing.Size(75, 13);
			this.label29.TabIndex = 83;
			this.label29.Text = "Effective From";
			// 
			// label30
			// 
			this.label30.AutoSize = true;
			this.label30.Location = new System.Drawing.Point(459, 31);
			this.label30.Name = "label30";
			this.label30.Size = new System.Drawing.Size(49, 13);
			this.label30.TabIndex = 19;
			this.label30.Text = "Category";
			// 
			// label31
			// 
			this.label31.AutoSize = true;
			this.label31.Location = new System.Drawing.Point(205, 112);
			this.label31.Name = "label31";
			this.label31.Size = new System.Drawing.Size(64, 13);
			this.label31.TabIndex = 17;
			this.label31.Text = "Period Type";
			// 
			// label32
			// 
			this.label32.AutoSize = true;
			this.label32.Location = new System.Drawing.Point(205, 85);
			this.label32.Name = "label32";
			this.label32.Size = new System.Drawing.Size(60, 13);
			this.label32.TabIndex = 15;
			this.label32.Text = "Rule Query";
			// 
			// label33
			// 
			this.label33.AutoSize = true;
			this.label33.Location = new System.Drawing.Point(205, 59);
			this.label33.Name = "label33";
			this.label33.Size = new System.Drawing.Size(60, 13);
			this.label33.TabIndex = 13;
			this.label33.Text = "Rule Name";
			// 
			// label34
			// 
			this.label34.AutoSize = true;
			this.label34.Location = new System.Drawing.Point(205, 31);
			this.label34.Name = "label34";
			this.label34.Size = new System.Drawing.Size(56, 13);
			this.label34.TabIndex = 11;
			this.label34.Text = "Rule Type";
			// 
			// columnHeader59
			// 
			this.columnHeader59.Text = "Rule";
			this.columnHeader59.Width = 100;
			// 
			// columnHeader66
			// 
			this.columnHeader66.Text = "Type";
			// 
			// ExternalActivities
			// 
			this.ExternalActivities.Controls.Add(this.nudEAYearTo);
			this.ExternalActivities.Controls.Add(this.comboEAPeriodTo);
			this.ExternalActivities.Controls.Add(this.label20);
			this.ExternalActivities.Controls.Add(this.nudEAYearFrom);
			this.ExternalActivities.Controls.Add(this.comboEAPeriodFrom);
			this.ExternalActivities.Controls.Add(this.label12);
			this.ExternalActivities.Controls.Add(this.textEAUnits);
			this.ExternalActivities.Controls.Add(this.textEAName);
			this.ExternalActivities.Controls.Add(this.label8);
			this.ExternalActivities.Controls.Add(this.label7);
			this.ExternalActivities.Controls.Add(this.btnEAUpdate);
			this.ExternalActivities.Controls.Add(this.btnEACreate);
			this.ExternalActivities.Controls.Add(this.btnEADelete);
			this.ExternalActivities.Controls.Add(this.listEAActivities);
			this.ExternalActivities.Location = new System.Drawing.Point(4, 22);
			this.ExternalActivities.Name = "ExternalActivities";
			this.ExternalActivities.Size = new System.Drawing.Size(644, 474);
			this.ExternalActivities.TabIndex = 9;
			this.ExternalActivities.Text = "External Activities";
			this.ExternalActivities.UseVisualStyleBackColor = true;
			this.ExternalActivities.Enter += new System.EventHandler(this.ExternalActivities_Enter);
			// 
			// nudEAYearTo
			// 
			this.nudEAYearTo.Location = new System.Drawing.Point(493, 92);
			this.nudEAYearTo.Maximum = new decimal(new int[] {
			3000,
			0,
			0,
			0});
			this.nudEAYearTo.Minimum = new decimal(new int[] {
			2005,
			0,
			0,
			0});
			this.nudEAYearTo.Name = "nudEAYearTo";
			this.nudEAYearTo.Size = new System.Drawing.Size(52, 20);
			this.nudEAYearTo.TabIndex = 6;
			this.nudEAYearTo.Value = new decimal(new int[] {
			2006,
			0,
			0,
			0});
			this.nudEAYearTo.ValueChanged += new System.EventHandler(this.nudEAYearTo_ValueChanged);
			// 
			// comboEAPeriodTo
			// 
			this.comboEAPeriodTo.FormattingEnabled = true;
			this.comboEAPeriodTo.Location = new System.Drawing.Point(548, 91);
			this.comboEAPeriodTo.Name = "comboEAPeriodTo";
			this.comboEAPeriodTo.Size = new System.Drawing.Size(75, 21);
			this.comboEAPeriodTo.TabIndex = 7;
			this.comboEAPeriodTo.SelectedIndexChanged += new System.EventHandler(this.eaControlVisibiity);
			// 
			// label20
			// 
			this.label20.AutoSize = true;
			this.label20.Location = new System.Drawing.Point(414, 94);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(64, 13);
			this.label20.TabIndex = 80;
			this.label20.Text = "Effective to:";
			// 
			// nudEAYearFrom
			// 
			this.nudEAYearFrom.Location = new System.Drawing.Point(493, 65);
			this.nudEAYearFrom.Maximum = new decimal(new int[] {
			3000,
			0,
			0,
			0});
			this.nudEAYearFrom.Minimum = new decimal(new int[] {
			2005,
			0,
			0,
			0});
			this.nudEAYearFrom.Name = "nudEAYearFrom";
			this.nudEAYearFrom.Size = new System.Drawing.Size(52, 20);
			this.nudEAYearFrom.TabIndex = 4;
			this.nudEAYearFrom.Value = new decimal(new int[] {
			2006,
			0,
			0,
			0});
			this.nudEAYearFrom.ValueChanged += new System.EventHandler(this.nudEAYearFrom_ValueChanged);
			// 
			// comboEAPeriodFrom
			// 
			this.comboEAPeriodFrom.FormattingEnabled = true;
			this.comboEAPeriodFrom.Location = new System.Drawing.Point(548, 64);
			this.comboEAPeriodFrom.Name = "comboEAPeriodFrom";
			this.comboEAPeriodFrom.Size = new System.Drawing.Size(75, 21);
			this.comboEAPeriodFrom.TabIndex = 5;
			this.comboEAPeriodFrom.SelectedIndexChanged += new System.EventHandler(this.eaControlVisibiity);
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(414, 71);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(75, 13);
			this.label12.TabIndex = 77;
			this.label12.Text = "Effective from:";
			// 
			// textEAUnits
			// 
			this.textEAUnits.Location = new System.Drawing.Point(493, 39);
			this.textEAUnits.MaxLength = 15;
			this.textEAUnits.Name = "textEAUnits";
			this.textEAUnits.Size = new System.Drawing.Size(100, 20);
			this.textEAUnits.TabIndex = 3;
			this.textEAUnits.TextChanged += new System.EventHandler(this.eaControlVisibiity);
			// 
			// textEAName
			// 
			this.textEAName.Location = new System.Drawing.Point(493, 13);
			this.textEAName.MaxLength = 32;
			this.textEAName.Name = "textEAName";
			this.textEAName.Size = new System.Drawing.Size(100, 20);
			this.textEAName.TabIndex = 2;
			this.textEAName.TextChanged += new System.EventHandler(this.eaControlVisibiity);
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(414, 43);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(78, 13);
			this.label8.TabIndex = 12;
			this.label8.Text = "Name for units:";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(414, 13);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(73, 13);
			this.label7.TabIndex = 10;
			this.label7.Text = "Activity name:";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btnEAUpdate
			// 
			this.btnEAUpdate.Location = new System.Drawing.Point(414, 448);
			this.btnEAUpdate.Name = "btnEAUpdate";
			this.btnEAUpdate.Size = new System.Drawing.Size(75, 23);
			this.btnEAUpdate.TabIndex = 10;
			this.btnEAUpdate.Text = "Update";
			this.btnEAUpdate.UseVisualStyleBackColor = true;
			this.btnEAUpdate.Click += new System.EventHandler(this.btnEAUpdate_Click);
			// 
			// btnEACreate
			// 
			this.btnEACreate.Location = new System.Drawing.Point(414, 419);
			this.btnEACreate.Name = "btnEACreate";
			this.btnEACreate.Size = new System.Drawing.Size(75, 23);
			this.btnEACreate.TabIndex = 9;
			this.btnEACreate.Text = "Add";
			this.btnEACreate.UseVisualStyleBackColor = true;
			this.btnEACreate.Click += new System.EventHandler(this.btnEACreate_Click);
			// 
			// btnEADelete
			// 
			this.btnEADelete.Location = new System.Drawing.Point(414, 390);
			this.btnEADelete.Name = "btnEADelete";
			this.btnEADelete.Size = new System.Drawing.Size(76, 23);
			this.btnEADelete.TabIndex = 8;
			this.btnEADelete.Text = "Delete";
			this.btnEADelete.UseVisualStyleBackColor = true;
			this.btnEADelete.Click += new System.EventHandler(this.btnEADelete_Click);
			// 
			// listEAActivities
			// 
			this.listEAActivities.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader40,
			this.columnHeader41,
			this.columnHeader42,
			this.columnHeader43});
			this.listEAActivities.FullRowSelect = true;
			this.listEAActivities.HideSelection = false;
			this.listEAActivities.Location = new System.Drawing.Point(8, 8);
			this.listEAActivities.MultiSelect = false;
			this.listEAActivities.Name = "listEAActivities";
			this.listEAActivities.OwnerDraw = true;
			this.listEAActivities.Size = new System.Drawing.Size(400, 463);
			this.listEAActivities.TabIndex = 1;
			this.listEAActivities.UseCompatibleStateImageBehavior = false;
			this.listEAActivities.View = System.Windows.Forms.View.Details;
			this.listEAActivities.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.listView_DrawColumnHeader);
			this.listEAActivities.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.listView_DrawItem);
			this.listEAActivities.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.listView_DrawSubItem);
			this.listEAActivities.SelectedIndexChanged += new System.EventHandler(this.listEAActivities_SelectedIndexChanged);
			// 
			// columnHeader40
			// 
			this.columnHeader40.Text = "External activity";
			this.columnHeader40.Width = 160;
			// 
			// columnHeader41
			// 
			this.columnHeader41.Text = "Units";
			this.columnHeader41.Width = 100;
			// 
			// columnHeader42
			// 
			this.columnHeader42.Text = "From";
			this.columnHeader42.Width = 70;
			// 
			// columnHeader43
			// 
			this.columnHeader43.Text = "To";
			this.columnHeader43.Width = 70;
			// 
			// ManagementTeams
			// 
			this.ManagementTeams.Controls.Add(this.groupMTTeamDetails);
			this.ManagementTeams.Controls.Add(this.btnMTEditMembers);
			this.ManagementTeams.Controls.Add(this.btnMTEditDetails);
			this.ManagementTeams.Controls.Add(this.btnMTAddMember);
			this.ManagementTeams.Controls.Add(this.btnMTDeleteMember);
			this.ManagementTeams.Controls.Add(this.btnMTAddTeam);
			this.ManagementTeams.Controls.Add(this.btnMTDeleteTeam);
			this.ManagementTeams.Controls.Add(this.listMTTeams);
			this.ManagementTeams.Controls.Add(this.listMTMembers);
			this.ManagementTeams.Controls.Add(this.listMTMemberDetails);
			this.ManagementTeams.Controls.Add(this.groupMTMemberDetails);
			this.ManagementTeams.Location = new System.Drawing.Point(4, 22);
			this.ManagementTeams.Name = "ManagementTeams";
			this.ManagementTeams.Size = new System.Drawing.Size(644, 474);
			this.ManagementTeams.TabIndex = 7;
			this.ManagementTeams.Text = "SalesTeams";
			this.ManagementTeams.UseVisualStyleBackColor = true;
			this.ManagementTeams.Enter += new System.EventHandler(this.ManagementTeams_Enter);
			// 
			// groupMTTeamDetails
			// 
			this.groupMTTeamDetails.Controls.Add(this.listMTManager);
			this.groupMTTeamDetails.Controls.Add(this.btnMTUpdateTeamDetails);
			this.groupMTTeamDetails.Controls.Add(this.groupMTReward);
			this.groupMTTeamDetails.Controls.Add(this.groupMTReference);
			this.groupMTTeamDetails.Location = new System.Drawing.Point(10, 201);
			this.groupMTTeamDetails.Name = "groupMTTeamDetails";
			this.groupMTTeamDetails.Size = new System.Drawing.Size(449, 249);
			this.groupMTTeamDetails.TabIndex = 9;
			this.groupMTTeamDetails.TabStop = false;
			this.groupMTTeamDetails.Text = "Team Details";
			// 
			// listMTManager
			// 
			this.listMTManager.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader19});
			this.listMTManager.FullRowSelect = true;
			this.listMTManager.HideSelection = false;
			this.listMTManager.Location = new System.Drawing.Point(6, 19);
			this.listMTManager.MultiSelect = false;
			this.listMTManager.Name = "listMTManager";
			this.listMTManager.OwnerDraw = true;
			this.listMTManager.Size = new System.Drawing.Size(180, 224);
			this.listMTManager.TabIndex = 10;
			this.listMTManager.UseCompatibleStateImageBehavior = false;
			this.listMTManager.View = System.Windows.Forms.View.Details;
			this.listMTManager.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.listView_DrawColumnHeader);
			this.listMTManager.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.listView_DrawItem);
			this.listMTManager.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.listView_DrawSubItem);
			this.listMTManager.SelectedIndexChanged += new System.EventHandler(this.ChangedMTTeamDetails);
			// 
			// columnHeader19
			// 
			this.columnHeader19.Text = "Team manager";
			this.columnHeader19.Width = 120;
			// 
			// btnMTUpdateTeamDetails
			// 
			this.btnMTUpdateTeamDetails.Location = new System.Drawing.Point(322, 220);
			this.btnMTUpdateTeamDetails.Name = "btnMTUpdateTeamDetails";
			this.btnMTUpdateTeamDetails.Size = new System.Drawing.Size(120, 23);
			this.btnMTUpdateTeamDetails.TabIndex = 18;
			this.btnMTUpdateTeamDetails.Text = "Update Team Details";
			this.btnMTUpdateTeamDetails.UseVisualStyleBackColor = true;
			this.btnMTUpdateTeamDetails.Click += new System.EventHandler(this.btnMTUpdateTeamDetails_Click);
			// 
			// groupMTReward
			// 
			this.groupMTReward.Controls.Add(this.radioMTRewPercentage);
			this.groupMTReward.Controls.Add(this.radioMTRewDollars);
			this.groupMTReward.Location = new System.Drawing.Point(215, 143);
			this.groupMTReward.Name = "groupMTReward";
			this.groupMTReward.Size = new System.Drawing.Size(100, 100);
			this.groupMTReward.TabIndex = 15;
			this.groupMTReward.TabStop = false;
			this.groupMTReward.Text = "Reward Type";
			// 
			// radioMTRewPercentage
			// 
			this.radioMTRewPercentage.AutoSize = true;
			this.radioMTRewPercentage.Checked = true;
			this.radioMTRewPercentage.Location = new System.Drawing.Point(15, 56);
			this.radioMTRewPercentage.Name = "radioMTRewPercentage";
			this.radioMTRewPercentage.Size = new System.Drawing.Size(80, 17);
			this.radioMTRewPercentage.TabIndex = 17;
			this.radioMTRewPercentage.TabStop = true;
			this.radioMTRewPercentage.Text = "Percentage";
			this.radioMTRewPercentage.UseVisualStyleBackColor = true;
			this.radioMTRewPercentage.Click += new System.EventHandler(this.ChangedMTTeamDetails);
			// 
			// radioMTRewDollars
			// 
			this.radioMTRewDollars.AutoSize = true;
			this.radioMTRewDollars.Location = new System.Drawing.Point(15, 33);
			this.radioMTRewDollars.Name = "radioMTRewDollars";
			this.radioMTRewDollars.Size = new System.Drawing.Size(57, 17);
			this.radioMTRewDollars.TabIndex = 16;
			this.radioMTRewDollars.Text = "Dollars";
			this.radioMTRewDollars.UseVisualStyleBackColor = true;
			this.radioMTRewDollars.Click += new System.EventHandler(this.ChangedMTTeamDetails);
			// 
			// groupMTReference
			// 
			this.groupMTReference.Controls.Add(this.radioMTRefGP);
			this.groupMTReference.Controls.Add(this.radioMTRefGPO);
			this.groupMTReference.Controls.Add(this.radioMTRefRevenue);
			this.groupMTReference.Location = new System.Drawing.Point(215, 19);
			this.groupMTReference.Name = "groupMTReference";
			this.groupMTReference.Size = new System.Drawing.Size(133, 100);
			this.groupMTReference.TabIndex = 11;
			this.groupMTReference.TabStop = false;
			this.groupMTReference.Text = "Reference";
			// 
			// radioMTRefGP
			// 
			this.radioMTRefGP.AutoSize = true;
			this.radioMTRefGP.Location = new System.Drawing.Point(11, 45);
			this.radioMTRefGP.Name = "radioMTRefGP";
			this.radioMTRefGP.Size = new System.Drawing.Size(78, 17);
			this.radioMTRefGP.TabIndex = 13;
			this.radioMTRefGP.Text = "Gross profit";
			this.radioMTRefGP.UseVisualStyleBackColor = true;
			this.radioMTRefGP.Click += new System.EventHandler(this.ChangedMTTeamDetails);
			// 
			// radioMTRefGPO
			// 
			this.radioMTRefGPO.AutoSize = true;
			this.radioMTRefGPO.Location = new System.Drawing.Point(11, 68);
			this.radioMTRefGPO.Name = "radioMTRefGPO";
			this.radioMTRefGPO.Size = new System.Drawing.Size(117, 17);
			this.radioMTRefGPO.TabIndex = 14;
			this.radioMTRefGPO.Text = "Gross Profit outcost";
			this.radioMTRefGPO.UseVisualStyleBackColor = true;
			this.radioMTRefGPO.Click += new System.EventHandler(this.ChangedMTTeamDetails);
			// 
			// radioMTRefRevenue
			// 
			this.radioMTRefRevenue.AutoSize = true;
			this.radioMTRefRevenue.Checked = true;
			this.radioMTRefRevenue.Location = new System.Drawing.Point(11, 22);
			this.radioMTRefRevenue.Name = "radioMTRefRevenue";
			this.radioMTRefRevenue.Size = new System.Drawing.Size(69, 17);
			this.radioMTRefRevenue.TabIndex = 12;
			this.radioMTRefRevenue.TabStop = true;
			this.radioMTRefRevenue.Text = "Revenue";
			this.radioMTRefRevenue.UseVisualStyleBackColor = true;
			this.radioMTRefRevenue.Click += new System.EventHandler(this.ChangedMTTeamDetails);
			// 
			// btnMTEditMembers
			// 
			this.btnMTEditMembers.Location = new System.Drawing.Point(543, 164);
			this.btnMTEditMembers.Name = "btnMTEditMembers";
			this.btnMTEditMembers.Size = new System.Drawing.Size(93, 23);
			this.btnMTEditMembers.TabIndex = 5;
			this.btnMTEditMembers.Text = "Edit Members";
			this.btnMTEditMembers.UseVisualStyleBackColor = true;
			this.btnMTEditMembers.Click += new System.EventHandler(this.btnMTEditMembers_Click);
			// 
			// btnMTEditDetails
			// 
			this.btnMTEditDetails.Location = new System.Drawing.Point(444, 165);
			this.btnMTEditDetails.Name = "btnMTEditDetails";
			this.btnMTEditDetails.Size = new System.Drawing.Size(93, 23);
			this.btnMTEditDetails.TabIndex = 4;
			this.btnMTEditDetails.Text = "Edit Details";
			this.btnMTEditDetails.UseVisualStyleBackColor = true;
			this.btnMTEditDetails.Click += new System.EventHandler(this.btnMTEditDetails_Click);
			// 
			// btnMTAddMember
			// 
			this.btnMTAddMember.Location = new System.Drawing.Point(115, 443);
			this.btnMTAddMember.Name = "btnMTAddMember";
			this.btnMTAddMember.Size = new System.Drawing.Size(75, 23);
			this.btnMTAddMember.TabIndex = 8;
			this.btnMTAddMember.Text = "Add...";
			this.btnMTAddMember.UseVisualStyleBackColor = true;
			this.btnMTAddMember.Click += new System.EventHandler(this.btnMTAddMember_Click);
			// 
			// btnMTDeleteMember
			// 
			this.btnMTDeleteMember.Location = new System.Drawing.Point(10, 443);
			this.btnMTDeleteMember.Name = "btnMTDeleteMember";
			this.btnMTDeleteMember.Size = new System.Drawing.Size(75, 23);
			this.btnMTDeleteMember.TabIndex = 7;
			this.btnMTDeleteMember.Text = "Remove";
			this.btnMTDeleteMember.UseVisualStyleBackColor = true;
			this.btnMTDeleteMember.Click += new System.EventHandler(this.btnMTDeleteMember_Click);
			// 
			// btnMTAddTeam
			// 
			this.btnMTAddTeam.Location = new System.Drawing.Point(89, 164);
			this.btnMTAddTeam.Name = "btnMTAddTeam";
			this.btnMTAddTeam.Size = new System.Drawing.Size(75, 23);
			this.btnMTAddTeam.TabIndex = 3;
			this.btnMTAddTeam.Text = "Add...";
			this.btnMTAddTeam.UseVisualStyleBackColor = true;
			this.btnMTAddTeam.Click += new System.EventHandler(this.btnMTAddTeam_Click);
			// 
			// btnMTDeleteTeam
			// 
			this.btnMTDeleteTeam.Location = new System.Drawing.Point(8, 164);
			this.btnMTDeleteTeam.Name = "btnMTDeleteTeam";
			this.btnMTDeleteTeam.Size = new System.Drawing.Size(75, 23);
			this.btnMTDeleteTeam.TabIndex = 2;
			this.btnMTDeleteTeam.Text = "Delete";
			this.btnMTDeleteTeam.UseVisualStyleBackColor = true;
			this.btnMTDeleteTeam.Click += new System.EventHandler(this.btnMTDeleteTeam_Click);
			// 
			// listMTTeams
			// 
			this.listMTTeams.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader28,
			this.columnHeader18,
			this.columnHeader20,
			this.columnHeader67,
			this.columnHeader68});
			this.listMTTeams.FullRowSelect = true;
			this.listMTTeams.HideSelection = false;
			this.listMTTeams.Location = new System.Drawing.Point(8, 8);
			this.listMTTeams.MultiSelect = false;
			this.listMTTeams.Name = "listMTTeams";
			this.listMTTeams.OwnerDraw = true;
			this.listMTTeams.Size = new System.Drawing.Size(630, 150);
			this.listMTTeams.TabIndex = 1;
			this.listMTTeams.UseCompatibleStateImageBehavior = false;
			this.listMTTeams.View = System.Windows.Forms.View.Details;
			this.listMTTeams.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.listView_DrawColumnHeader);
			this.listMTTeams.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.listView_DrawItem);
			this.listMTTeams.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.listView_DrawSubItem);
			this.listMTTeams.SelectedIndexChanged += new System.EventHandler(this.listMTTeams_SelectedIndexChanged);
			// 
			// columnHeader28
			// 
			this.columnHeader28.Text = "Sales team";
			this.columnHeader28.Width = 126;
			// 
			// columnHeader18
			// 
			this.columnHeader18.Text = "Manager";
			this.columnHeader18.Width = 126;
			// 
			// columnHeader20
			// 
			this.columnHeader20.Text = "Team type";
			this.columnHeader20.Width = 126;
			// 
			// columnHeader67
			// 
			this.columnHeader67.Text = "Reference";
			this.columnHeader67.Width = 126;
			// 
			// columnHeader68
			// 
			this.columnHeader68.Text = "Reward type";
			this.columnHeader68.Width = 122;
			// 
			// listMTMembers
			// 
			this.listMTMembers.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader27});
			this.listMTMembers.FullRowSelect = true;
			this.listMTMembers.HideSelection = false;
			this.listMTMembers.Location = new System.Drawing.Point(10, 199);
			this.listMTMembers.Name = "listMTMembers";
			this.listMTMembers.OwnerDraw = true;
			this.listMTMembers.Size = new System.Drawing.Size(180, 238);
			this.listMTMembers.TabIndex = 6;
			this.listMTMembers.UseCompatibleStateImageBehavior = false;
			this.listMTMembers.View = System.Windows.Forms.View.Details;
			this.listMTMembers.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.listView_DrawColumnHeader);
			this.listMTMembers.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.listView_DrawItem);
			this.listMTMembers.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.listView_DrawSubItem);
			this.listMTMembers.SelectedIndexChanged += new System.EventHandler(this.listMTMembers_SelectedIndexChanged);
			// 
			// columnHeader27
			// 
			this.columnHeader27.Text = "Team member";
			this.columnHeader27.Width = 120;
			// 
			// listMTMemberDetails
			// 
			this.listMTMemberDetails.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader24,
			this.columnHeader25,
			this.columnHeader26,
			this.columnHeader30});
			this.listMTMemberDetails.FullRowSelect = true;
			this.listMTMemberDetails.HideSelection = false;
			this.listMTMemberDetails.Location = new System.Drawing.Point(198, 201);
			this.listMTMemberDetails.MultiSelect = false;
			this.listMTMemberDetails.Name = "listMTMemberDetails";
			this.listMTMemberDetails.OwnerDraw = true;
			this.listMTMemberDetails.Size = new System.Drawing.Size(258, 138);
			this.listMTMemberDetails.TabIndex = 9;
			this.listMTMemberDetails.UseCompatibleStateImageBehavior = false;
			this.listMTMemberDetails.View = System.Windows.Forms.View.Details;
			this.listMTMemberDetails.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.listView_DrawColumnHeader);
			this.listMTMemberDetails.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.listView_DrawItem);
			this.listMTMemberDetails.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.listView_DrawSubItem);
			this.listMTMemberDetails.SelectedIndexChanged += new System.EventHandler(this.listMTDetails_SelectedIndexChanged);
			// 
			// columnHeader24
			// 
			this.columnHeader24.Text = "From";
			// 
			// columnHeader25
			// 
			this.columnHeader25.Text = "Category";
			this.columnHeader25.Width = 70;
			// 
			// columnHeader26
			// 
			this.columnHeader26.Text = "Threshold";
			this.columnHeader26.Width = 64;
			// 
			// columnHeader30
			// 
			this.columnHeader30.Text = "Reward";
			// 
			// groupMTMemberDetails
			// 
			this.groupMTMemberDetails.Controls.Add(this.label10);
			this.groupMTMemberDetails.Controls.Add(this.label9);
			this.groupMTMemberDetails.Controls.Add(this.comboMTDetailCategory);
			this.groupMTMemberDetails.Controls.Add(this.dgCalcMTDetailThreshold);
			this.groupMTMemberDetails.Controls.Add(this.dgCalcMTDetailReward);
			this.groupMTMemberDetails.Controls.Add(this.btnMTDeleteDetail);
			this.groupMTMemberDetails.Controls.Add(this.nudMTDetailYear);
			this.groupMTMemberDetails.Controls.Add(this.comboMTDetailPeriod);
			this.groupMTMemberDetails.Controls.Add(this.labelMTPeriod);
			this.groupMTMemberDetails.Controls.Add(this.btnMTAddDetails);
			this.groupMTMemberDetails.Controls.Add(this.btnMTUpdateDetails);
			this.groupMTMemberDetails.Location = new System.Drawing.Point(200, 345);
			this.groupMTMemberDetails.Name = "groupMTMemberDetails";
			this.groupMTMemberDetails.Size = new System.Drawing.Size(434, 120);
			this.groupMTMemberDetails.TabIndex = 10;
			this.groupMTMemberDetails.TabStop = false;
			this.groupMTMemberDetails.Text = "Details: Thresholds and performance rates";
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(278, 31);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(44, 13);
			this.label10.TabIndex = 80;
			this.label10.Text = "Reward";
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(117, 31);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(54, 13);
			this.label9.TabIndex = 79;
			this.label9.Text = "Threshold";
			// 
			// comboMTDetailCategory
			// 
			this.comboMTDetailCategory.FormattingEnabled = true;
			this.comboMTDetailCategory.Location = new System.Drawing.Point(6, 28);
			this.comboMTDetailCategory.Name = "comboMTDetailCategory";
			this.comboMTDetailCategory.Size = new System.Drawing.Size(105, 21);
			this.comboMTDetailCategory.TabIndex = 11;
			this.comboMTDetailCategory.SelectedIndexChanged += new System.EventHandler(this.DataMTChanged);
			// 
			// dgCalcMTDetailThreshold
			// 
			this.dgCalcMTDetailThreshold.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.dgCalcMTDetailThreshold.CalculatorVisible = false;
			this.dgCalcMTDetailThreshold.CanBeEmpty = false;
			this.dgCalcMTDetailThreshold.CtlEnabled = -1;
			this.dgCalcMTDetailThreshold.DecimalPlaces = 4;
			this.dgCalcMTDetailThreshold.IntegerRoundingMethod = DG.Controls.DGCalc.DGCalcIntegerRoundingMethod.ddNearest;
			this.dgCalcMTDetailThreshold.Location = new System.Drawing.Point(173, 28);
			this.dgCalcMTDetailThreshold.MinimumSize = new System.Drawing.Size(60, 22);
			this.dgCalcMTDetailThreshold.Name = "dgCalcMTDetailThreshold";
			this.dgCalcMTDetailThreshold.NumericMaxValue = 999999999999D;
			this.dgCalcMTDetailThreshold.NumericMinValue = -999999999999D;
			this.dgCalcMTDetailThreshold.NumericValue = 0;
			this.dgCalcMTDetailThreshold.Padding = new System.Windows.Forms.Padding(2);
			this.dgCalcMTDetailThreshold.RightToModify = ((long)(0));
			this.dgCalcMTDetailThreshold.RightToView = ((long)(0));
			this.dgCalcMTDetailThreshold.Size = new System.Drawing.Size(94, 22);
			this.dgCalcMTDetailThreshold.TabIndex = 12;
			this.dgCalcMTDetailThreshold.TextFormat = DG.Controls.DGCalc.DGCalcNumericFormat.Numeric;
			this.dgCalcMTDetailThreshold.UseThousandsSeparator = true;
			this.dgCalcMTDetailThreshold.ValueChange += new System.EventHandler(this.DataMTChanged);
			// 
			// dgCalcMTDetailReward
			// 
			this.dgCalcMTDetailReward.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.dgCalcMTDetailReward.CalculatorVisible = false;
			this.dgCalcMTDetailReward.CanBeEmpty = false;
			this.dgCalcMTDetailReward.CtlEnabled = -1;
			this.dgCalcMTDetailReward.DecimalPlaces = 4;
			this.dgCalcMTDetailReward.IntegerRoundingMethod = DG.Controls.DGCalc.DGCalcIntegerRoundingMethod.ddNearest;
			this.dgCalcMTDetailReward.Location = new System.Drawing.Point(328, 28);
			this.dgCalcMTDetailReward.MinimumSize = new System.Drawing.Size(60, 22);
			this.dgCalcMTDetailReward.Name = "dgCalcMTDetailReward";
			this.dgCalcMTDetailReward.NumericMaxValue = 999999999999D;
			this.dgCalcMTDetailReward.NumericMinValue = -999999999999D;
			this.dgCalcMTDetailReward.NumericValue = 0;
			this.dgCalcMTDetailReward.Padding = new System.Windows.Forms.Padding(2);
			this.dgCalcMTDetailReward.RightToModify = ((long)(0));
			this.dgCalcMTDetailReward.RightToView = ((long)(0));
			this.dgCalcMTDetailReward.Size = new System.Drawing.Size(94, 22);
			this.dgCalcMTDetailReward.TabIndex = 13;
			this.dgCalcMTDetailReward.TextFormat = DG.Controls.DGCalc.DGCalcNumericFormat.TextGeneral;
			this.dgCalcMTDetailReward.UseThousandsSeparator = true;
			this.dgCalcMTDetailReward.ValueChange += new System.EventHandler(this.DataMTChanged);
			// 
			// btnMTDeleteDetail
			// 
			this.btnMTDeleteDetail.Location = new System.Drawing.Point(9, 87);
			this.btnMTDeleteDetail.Name = "btnMTDeleteDetail";
			this.btnMTDeleteDetail.Size = new System.Drawing.Size(75, 23);
			this.btnMTDeleteDetail.TabIndex = 16;
			this.btnMTDeleteDetail.Text = "Delete";
			this.btnMTDeleteDetail.UseVisualStyleBackColor = true;
			this.btnMTDeleteDetail.Click += new System.EventHandler(this.btnMTDeleteDetail_Click);
			// 
			// nudMTDetailYear
			// 
			this.nudMTDetailYear.Location = new System.Drawing.Point(270, 57);
			this.nudMTDetailYear.Maximum = new decimal(new int[] {
			3000,
			0,
			0,
			0});
			this.nudMTDetailYear.Minimum = new decimal(new int[] {
			2005,
			0,
			0,
			0});
			this.nudMTDetailYear.Name = "nudMTDetailYear";
			this.nudMTDetailYear.Size = new System.Drawing.Size(52, 20);
			this.nudMTDetailYear.TabIndex = 14;
			this.nudMTDetailYear.Value = new decimal(new int[] {
			2006,
			0,
			0,
			0});
			this.nudMTDetailYear.ValueChanged += new System.EventHandler(this.nudMTYear_ValueChanged);
			// 
			// comboMTDetailPeriod
			// 
			this.comboMTDetailPeriod.FormattingEnabled = true;
			this.comboMTDetailPeriod.Location = new System.Drawing.Point(328, 56);
			this.comboMTDetailPeriod.Name = "comboMTDetailPeriod";
			this.comboMTDetailPeriod.Size = new System.Drawing.Size(75, 21);
			this.comboMTDetailPeriod.TabIndex = 15;
			this.comboMTDetailPeriod.SelectedIndexChanged += new System.EventHandler(this.DataMTChanged);
			// 
			// labelMTPeriod
			// 
			this.labelMTPeriod.AutoSize = true;
			this.labelMTPeriod.Location = new System.Drawing.Point(190, 60);
			this.labelMTPeriod.Name = "labelMTPeriod";
			this.labelMTPeriod.Size = new System.Drawing.Size(72, 13);
			this.labelMTPeriod.TabIndex = 77;
			this.labelMTPeriod.Text = "Effective from";
			// 
			// btnMTAddDetails
			// 
			this.btnMTAddDetails.Location = new System.Drawing.Point(173, 87);
			this.btnMTAddDetails.Name = "btnMTAddDetails";
			this.btnMTAddDetails.Size = new System.Drawing.Size(75, 23);
			this.btnMTAddDetails.TabIndex = 18;
			this.btnMTAddDetails.Text = "Add";
			this.btnMTAddDetails.UseVisualStyleBackColor = true;
			this.btnMTAddDetails.Click += new System.EventHandler(this.btnMTAddDetails_Click);
			// 
			// btnMTUpdateDetails
			// 
			this.btnMTUpdateDetails.Location = new System.Drawing.Point(90, 87);
			this.btnMTUpdateDetails.Name = "btnMTUpdateDetails";
			this.btnMTUpdateDetails.Size = new System.Drawing.Size(75, 23);
			this.btnMTUpdateDetails.TabIndex = 17;
			this.btnMTUpdateDetails.Text = "Update";
			this.btnMTUpdateDetails.UseVisualStyleBackColor = true;
			this.btnMTUpdateDetails.Click += new System.EventHandler(this.btnMTUpdateDetails_Click);
			// 
			// SalesTeams
			// 
			this.SalesTeams.Controls.Add(this.groupSTSplits);
			this.SalesTeams.Controls.Add(this.listSTDetails);
			this.SalesTeams.Controls.Add(this.btnSTAddMember);
			this.SalesTeams.Controls.Add(this.btnSTDeleteMember);
			this.SalesTeams.Controls.Add(this.btnSTAddTeam);
			this.SalesTeams.Controls.Add(this.btnSTDeleteTeam);
			this.SalesTeams.Controls.Add(this.listSTMembers);
			this.SalesTeams.Controls.Add(this.listSTTeams);
			this.SalesTeams.Location = new System.Drawing.Point(4, 22);
			this.SalesTeams.Name = "SalesTeams";
			this.SalesTeams.Size = new System.Drawing.Size(644, 474);
			this.SalesTeams.TabIndex = 6;
			this.SalesTeams.Text = "Sales Splits";
			this.SalesTeams.UseVisualStyleBackColor = true;
			this.SalesTeams.Enter += new System.EventHandler(this.SalesTeams_Enter);
			// 
			// groupSTSplits
			// 
			this.groupSTSplits.Controls.Add(this.btnSTDeleteDetails);
			this.groupSTSplits.Controls.Add(this.comboSTCategory);
			this.groupSTSplits.Controls.Add(this.dgCalcSTSplitRate);
			this.groupSTSplits.Controls.Add(this.nudSTYear);
			this.groupSTSplits.Controls.Add(this.comboSTPeriod);
			this.groupSTSplits.Controls.Add(this.btnSTAddDetails);
			this.groupSTSplits.Controls.Add(this.btnSTUpdateDetails);
			this.groupSTSplits.Controls.Add(this.label14);
			this.groupSTSplits.Location = new System.Drawing.Point(380, 152);
			this.groupSTSplits.Name = "groupSTSplits";
			this.groupSTSplits.Size = new System.Drawing.Size(258, 144);
			this.groupSTSplits.TabIndex = 8;
			this.groupSTSplits.TabStop = false;
			this.groupSTSplits.Text = "Details: Split rates";
			// 
			// btnSTDeleteDetails
			// 
			this.btnSTDeleteDetails.Location = new System.Drawing.Point(6, 105);
			this.btnSTDeleteDetails.Name = "btnSTDeleteDetails";
			this.btnSTDeleteDetails.Size = new System.Drawing.Size(75, 23);
			this.btnSTDeleteDetails.TabIndex = 13;
			this.btnSTDeleteDetails.Text = "&Delete";
			this.btnSTDeleteDetails.UseVisualStyleBackColor = true;
			this.btnSTDeleteDetails.Click += new System.EventHandler(this.btnSTDeleteDetails_Click);
			// 
			// comboSTCategory
			// 
			this.comboSTCategory.FormattingEnabled = true;
			this.comboSTCategory.Location = new System.Drawing.Point(22, 20);
			this.comboSTCategory.Name = "comboSTCategory";
			this.comboSTCategory.Size = new System.Drawing.Size(105, 21);
			this.comboSTCategory.TabIndex = 9;
			this.comboSTCategory.SelectedIndexChanged += new System.EventHandler(this.stDetailsChanged);
			// 
			// dgCalcSTSplitRate
			// 
			this.dgCalcSTSplitRate.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.dgCalcSTSplitRate.CalculatorVisible = false;
			this.dgCalcSTSplitRate.CanBeEmpty = false;
			this.dgCalcSTSplitRate.CtlEnabled = -1;
			this.dgCalcSTSplitRate.DecimalPlaces = 4;
			this.dgCalcSTSplitRate.IntegerRoundingMethod = DG.Controls.DGCalc.DGCalcIntegerRoundingMethod.ddNearest;
			this.dgCalcSTSplitRate.Location = new System.Drawing.Point(133, 19);
			this.dgCalcSTSplitRate.MinimumSize = new System.Drawing.Size(60, 22);
			this.dgCalcSTSplitRate.Name = "dgCalcSTSplitRate";
			this.dgCalcSTSplitRate.NumericMaxValue = 999999999999D;
			this.dgCalcSTSplitRate.NumericMinValue = -999999999999D;
			this.dgCalcSTSplitRate.NumericValue = 0;
			this.dgCalcSTSplitRate.Padding = new System.Windows.Forms.Padding(2);
			this.dgCalcSTSplitRate.RightToModify = ((long)(0));
			this.dgCalcSTSplitRate.RightToView = ((long)(0));
			this.dgCalcSTSplitRate.Size = new System.Drawing.Size(96, 22);
			this.dgCalcSTSplitRate.TabIndex = 10;
			this.dgCalcSTSplitRate.TextFormat = DG.Controls.DGCalc.DGCalcNumericFormat.TextGeneral;
			this.dgCalcSTSplitRate.UseThousandsSeparator = true;
			this.dgCalcSTSplitRate.ValueChange += new System.EventHandler(this.stDetailsChanged);
			// 
			// nudSTYear
			// 
			this.nudSTYear.Location = new System.Drawing.Point(101, 63);
			this.nudSTYear.Maximum = new decimal(new int[] {
			3000,
			0,
			0,
			0});
			this.nudSTYear.Minimum = new decimal(new int[] {
			2005,
			0,
			0,
			0});
			this.nudSTYear.Name = "nudSTYear";
			this.nudSTYear.Size = new System.Drawing.Size(52, 20);
			this.nudSTYear.TabIndex = 11;
			this.nudSTYear.Value = new decimal(new int[] {
			2006,
			0,
			0,
			0});
			this.nudSTYear.ValueChanged += new System.EventHandler(this.nudSTYear_ValueChanged);
			// 
			// comboSTPeriod
			// 
			this.comboSTPeriod.FormattingEnabled = true;
			this.comboSTPeriod.Location = new System.Drawing.Point(159, 63);
			this.comboSTPeriod.Name = "comboSTPeriod";
			this.comboSTPeriod.Size = new System.Drawing.Size(75, 21);
			this.comboSTPeriod.TabIndex = 12;
			this.comboSTPeriod.SelectedIndexChanged += new System.EventHandler(this.stDetailsChanged);
			// 
			// btnSTAddDetails
			// 
			this.btnSTAddDetails.Location = new System.Drawing.Point(87, 105);
			this.btnSTAddDetails.Name = "btnSTAddDetails";
			this.btnSTAddDetails.Size = new System.Drawing.Size(75, 23);
			this.btnSTAddDetails.TabIndex = 14;
			this.btnSTAddDetails.Text = "Add";
			this.btnSTAddDetails.UseVisualStyleBackColor = true;
			this.btnSTAddDetails.Click += new System.EventHandler(this.btnSTAddDetails_Click);
			// 
			// btnSTUpdateDetails
			// 
			this.btnSTUpdateDetails.Location = new System.Drawing.Point(168, 105);
			this.btnSTUpdateDetails.Name = "btnSTUpdateDetails";
			this.btnSTUpdateDetails.Size = new System.Drawing.Size(75, 23);
			this.btnSTUpdateDetails.TabIndex = 15;
			this.btnSTUpdateDetails.Text = "Update";
			this.btnSTUpdateDetails.UseVisualStyleBackColor = true;
			this.btnSTUpdateDetails.Click += new System.EventHandler(this.btnSTUpdateDetails_Click);
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.Location = new System.Drawing.Point(20, 66);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(75, 13);
			this.label14.TabIndex = 74;
			this.label14.Text = "Effective from:";
			// 
			// listSTDetails
			// 
			this.listSTDetails.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader15,
			this.columnHeader16,
			this.columnHeader17});
			this.listSTDetails.FullRowSelect = true;
			this.listSTDetails.HideSelection = false;
			this.listSTDetails.Location = new System.Drawing.Point(380, 8);
			this.listSTDetails.MultiSelect = false;
			this.listSTDetails.Name = "listSTDetails";
			this.listSTDetails.OwnerDraw = true;
			this.listSTDetails.Size = new System.Drawing.Size(258, 138);
			this.listSTDetails.TabIndex = 7;
			this.listSTDetails.UseCompatibleStateImageBehavior = false;
			this.listSTDetails.View = System.Windows.Forms.View.Details;
			this.listSTDetails.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.listView_DrawColumnHeader);
			this.listSTDetails.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.listView_DrawItem);
			this.listSTDetails.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.listView_DrawSubItem);
			this.listSTDetails.SelectedIndexChanged += new System.EventHandler(this.listSTDetails_SelectedIndexChanged);
			// 
			// columnHeader15
			// 
			this.columnHeader15.Text = "From";
			this.columnHeader15.Width = 56;
			// 
			// columnHeader16
			// 
			this.columnHeader16.Text = "Category";
			this.columnHeader16.Width = 120;
			// 
			// columnHeader17
			// 
			this.columnHeader17.Text = "Rate";
			this.columnHeader17.Width = 75;
			// 
			// btnSTAddMember
			// 
			this.btnSTAddMember.Location = new System.Drawing.Point(275, 336);
			this.btnSTAddMember.Name = "btnSTAddMember";
			this.btnSTAddMember.Size = new System.Drawing.Size(106, 23);
			this.btnSTAddMember.TabIndex = 6;
			this.btnSTAddMember.Text = "Add Member(s)...";
			this.btnSTAddMember.UseVisualStyleBackColor = true;
			this.btnSTAddMember.Click += new System.EventHandler(this.btnSTAddMember_Click);
			// 
			// btnSTDeleteMember
			// 
			this.btnSTDeleteMember.Location = new System.Drawing.Point(194, 336);
			this.btnSTDeleteMember.Name = "btnSTDeleteMember";
			this.btnSTDeleteMember.Size = new System.Drawing.Size(75, 23);
			this.btnSTDeleteMember.TabIndex = 5;
			this.btnSTDeleteMember.Text = "Remove";
			this.btnSTDeleteMember.UseVisualStyleBackColor = true;
			this.btnSTDeleteMember.Click += new System.EventHandler(this.btnSTDeleteMember_Click);
			// 
			// btnSTAddTeam
			// 
			this.btnSTAddTeam.Location = new System.Drawing.Point(89, 336);
			this.btnSTAddTeam.Name = "btnSTAddTeam";
			this.btnSTAddTeam.Size = new System.Drawing.Size(75, 23);
			this.btnSTAddTeam.TabIndex = 3;
			this.btnSTAddTeam.Text = "Add...";
			this.btnSTAddTeam.UseVisualStyleBackColor = true;
			this.btnSTAddTeam.Click += new System.EventHandler(this.btnSTAddTeam_Click);
			// 
			// btnSTDeleteTeam
			// 
			this.btnSTDeleteTeam.Location = new System.Drawing.Point(8, 336);
			this.btnSTDeleteTeam.Name = "btnSTDeleteTeam";
			this.btnSTDeleteTeam.Size = new System.Drawing.Size(75, 23);
			this.btnSTDeleteTeam.TabIndex = 2;
			this.btnSTDeleteTeam.Text = "Delete";
			this.btnSTDeleteTeam.UseVisualStyleBackColor = true;
			this.btnSTDeleteTeam.Click += new System.EventHandler(this.btnSTDeleteTeam_Click);
			// 
			// listSTMembers
			// 
			this.listSTMembers.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader14});
			this.listSTMembers.FullRowSelect = true;
			this.listSTMembers.HideSelection = false;
			this.listSTMembers.Location = new System.Drawing.Point(194, 8);
			this.listSTMembers.MultiSelect = false;
			this.listSTMembers.Name = "listSTMembers";
			this.listSTMembers.OwnerDraw = true;
			this.listSTMembers.Size = new System.Drawing.Size(180, 320);
			this.listSTMembers.TabIndex = 4;
			this.listSTMembers.UseCompatibleStateImageBehavior = false;
			this.listSTMembers.View = System.Windows.Forms.View.Details;
			this.listSTMembers.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.listView_DrawColumnHeader);
			this.listSTMembers.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.listView_DrawItem);
			this.listSTMembers.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.listView_DrawSubItem);
			this.listSTMembers.SelectedIndexChanged += new System.EventHandler(this.listSTMembers_SelectedIndexChanged);
			// 
			// columnHeader14
			// 
			this.columnHeader14.Text = "Split member";
			this.columnHeader14.Width = 120;
			// 
			// listSTTeams
			// 
			this.listSTTeams.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader13});
			this.listSTTeams.FullRowSelect = true;
			this.listSTTeams.HideSelection = false;
			this.listSTTeams.Location = new System.Drawing.Point(8, 8);
			this.listSTTeams.MultiSelect = false;
			this.listSTTeams.Name = "listSTTeams";
			this.listSTTeams.OwnerDraw = true;
			this.listSTTeams.Size = new System.Drawing.Size(180, 320);
			this.listSTTeams.TabIndex = 1;
			this.listSTTeams.UseCompatibleStateImageBehavior = false;
			this.listSTTeams.View = System.Windows.Forms.View.Details;
			this.listSTTeams.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.listView_DrawColumnHeader);
			this.listSTTeams.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.listView_DrawItem);
			this.listSTTeams.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.listView_DrawSubItem);
			this.listSTTeams.SelectedIndexChanged += new System.EventHandler(this.listSTTeams_SelectedIndexChanged);
			// 
			// columnHeader13
			// 
			this.columnHeader13.Text = "Sales splits";
			this.columnHeader13.Width = 120;
			// 
			// SalesPeople
			// 
			this.SalesPeople.Controls.Add(this.dgCalcSRRate);
			this.SalesPeople.Controls.Add(this.nudSRYear);
			this.SalesPeople.Controls.Add(this.comboSRPeriod);
			this.SalesPeople.Controls.Add(this.labelSRPeriod);
			this.SalesPeople.Controls.Add(this.listSRCategory);
			this.SalesPeople.Controls.Add(this.btnSRUpdate);
			this.SalesPeople.Controls.Add(this.btnSRAdd);
			this.SalesPeople.Controls.Add(this.btnSRDelete);
			this.SalesPeople.Controls.Add(this.labelSRRate);
			this.SalesPeople.Controls.Add(this.listSRRates);
			this.SalesPeople.Controls.Add(this.listSRReps);
			this.SalesPeople.Location = new System.Drawing.Point(4, 22);
			this.SalesPeople.Name = "SalesPeople";
			this.SalesPeople.Size = new System.Drawing.Size(644, 474);
			this.SalesPeople.TabIndex = 4;
			this.SalesPeople.Text = "Sales People";
			this.SalesPeople.UseVisualStyleBackColor = true;
			this.SalesPeople.Enter += new System.EventHandler(this.SalesPeople_Enter);
			// 
			// dgCalcSRRate
			// 
			this.dgCalcSRRate.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.dgCalcSRRate.CalculatorVisible = false;
			this.dgCalcSRRate.CanBeEmpty = false;
			this.dgCalcSRRate.CtlEnabled = -1;
			this.dgCalcSRRate.DecimalPlaces = 4;
			this.dgCalcSRRate.IntegerRoundingMethod = DG.Controls.DGCalc.DGCalcIntegerRoundingMethod.ddNearest;
			this.dgCalcSRRate.Location = new System.Drawing.Point(465, 216);
			this.dgCalcSRRate.MinimumSize = new System.Drawing.Size(60, 22);
			this.dgCalcSRRate.Name = "dgCalcSRRate";
			this.dgCalcSRRate.NumericMaxValue = 999999999999D;
			this.dgCalcSRRate.NumericMinValue = -999999999999D;
			this.dgCalcSRRate.NumericValue = 0;
			this.dgCalcSRRate.Padding = new System.Windows.Forms.Padding(2);
			this.dgCalcSRRate.RightToModify = ((long)(0));
			this.dgCalcSRRate.RightToView = ((long)(0));
			this.dgCalcSRRate.Size = new System.Drawing.Size(95, 22);
			this.dgCalcSRRate.TabIndex = 6;
			this.dgCalcSRRate.TextFormat = DG.Controls.DGCalc.DGCalcNumericFormat.TextGeneral;
			this.dgCalcSRRate.UseThousandsSeparator = true;
			this.dgCalcSRRate.ValueChange += new System.EventHandler(this.srDetailChanged);
			// 
			// nudSRYear
			// 
			this.nudSRYear.Location = new System.Drawing.Point(465, 190);
			this.nudSRYear.Maximum = new decimal(new int[] {
			3000,
			0,
			0,
			0});
			this.nudSRYear.Minimum = new decimal(new int[] {
			2005,
			0,
			0,
			0});
			this.nudSRYear.Name = "nudSRYear";
			this.nudSRYear.Size = new System.Drawing.Size(52, 20);
			this.nudSRYear.TabIndex = 4;
			this.nudSRYear.Value = new decimal(new int[] {
			2006,
			0,
			0,
			0});
			this.nudSRYear.ValueChanged += new System.EventHandler(this.nudSRYear_ValueChanged);
			// 
			// comboSRPeriod
			// 
			this.comboSRPeriod.FormattingEnabled = true;
			this.comboSRPeriod.Location = new System.Drawing.Point(519, 189);
			this.comboSRPeriod.Name = "comboSRPeriod";
			this.comboSRPeriod.Size = new System.Drawing.Size(75, 21);
			this.comboSRPeriod.TabIndex = 5;
			this.comboSRPeriod.SelectedIndexChanged += new System.EventHandler(this.srDetailChanged);
			// 
			// labelSRPeriod
			// 
			this.labelSRPeriod.AutoSize = true;
			this.labelSRPeriod.Location = new System.Drawing.Point(387, 192);
			this.labelSRPeriod.Name = "labelSRPeriod";
			this.labelSRPeriod.Size = new System.Drawing.Size(75, 13);
			this.labelSRPeriod.TabIndex = 35;
			this.labelSRPeriod.Text = "Effective from:";
			// 
			// listSRCategory
			// 
			this.listSRCategory.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader39});
			this.listSRCategory.FullRowSelect = true;
			this.listSRCategory.HideSelection = false;
			this.listSRCategory.Location = new System.Drawing.Point(204, 8);
			this.listSRCategory.MultiSelect = false;
			this.listSRCategory.Name = "listSRCategory";
			this.listSRCategory.OwnerDraw = true;
			this.listSRCategory.Size = new System.Drawing.Size(180, 225);
			this.listSRCategory.TabIndex = 2;
			this.listSRCategory.UseCompatibleStateImageBehavior = false;
			this.listSRCategory.View = System.Windows.Forms.View.Details;
			this.listSRCategory.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.listView_DrawColumnHeader);
			this.listSRCategory.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.listView_DrawItem);
			this.listSRCategory.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.listView_DrawSubItem);
			this.listSRCategory.SelectedIndexChanged += new System.EventHandler(this.listSRCategory_SelectedIndexChanged);
			// 
			// columnHeader39
			// 
			this.columnHeader39.Text = "Commission Category";
			this.columnHeader39.Width = 160;
			// 
			// btnSRUpdate
			// 
			this.btnSRUpdate.Location = new System.Drawing.Point(552, 244);
			this.btnSRUpdate.Name = "btnSRUpdate";
			this.btnSRUpdate.Size = new System.Drawing.Size(75, 23);
			this.btnSRUpdate.TabIndex = 9;
			this.btnSRUpdate.Text = "&Update";
			this.btnSRUpdate.UseVisualStyleBackColor = true;
			this.btnSRUpdate.Click += new System.EventHandler(this.btnSRUpdate_Click);
			// 
			// btnSRAdd
			// 
			this.btnSRAdd.Location = new System.Drawing.Point(471, 244);
			this.btnSRAdd.Name = "btnSRAdd";
			this.btnSRAdd.Size = new System.Drawing.Size(75, 23);
			this.btnSRAdd.TabIndex = 8;
			this.btnSRAdd.Text = "&Add";
			this.btnSRAdd.UseVisualStyleBackColor = true;
			this.btnSRAdd.Click += new System.EventHandler(this.btnSRAdd_Click);
			// 
			// btnSRDelete
			// 
			this.btnSRDelete.Location = new System.Drawing.Point(390, 244);
			this.btnSRDelete.Name = "btnSRDelete";
			this.btnSRDelete.Size = new System.Drawing.Size(75, 23);
			this.btnSRDelete.TabIndex = 7;
			this.btnSRDelete.Text = "&Delete";
			this.btnSRDelete.UseVisualStyleBackColor = true;
			this.btnSRDelete.Click += new System.EventHandler(this.btnSRDelete_Click);
			// 
			// labelSRRate
			// 
			this.labelSRRate.AutoSize = true;
			this.labelSRRate.Location = new System.Drawing.Point(387, 220);
			this.labelSRRate.Name = "labelSRRate";
			this.labelSRRate.Size = new System.Drawing.Size(33, 13);
			this.labelSRRate.TabIndex = 24;
			this.labelSRRate.Text = "Rate:";
			// 
			// listSRRates
			// 
			this.listSRRates.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader10,
			this.columnHeader70,
			this.columnHeader11});
			this.listSRRates.FullRowSelect = true;
			this.listSRRates.HideSelection = false;
			this.listSRRates.Location = new System.Drawing.Point(390, 8);
			this.listSRRates.MultiSelect = false;
			this.listSRRates.Name = "listSRRates";
			this.listSRRates.OwnerDraw = true;
			this.listSRRates.Size = new System.Drawing.Size(248, 171);
			this.listSRRates.TabIndex = 3;
			this.listSRRates.UseCompatibleStateImageBehavior = false;
			this.listSRRates.View = System.Windows.Forms.View.Details;
			this.listSRRates.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.listView_DrawColumnHeader);
			this.listSRRates.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.listView_DrawItem);
			this.listSRRates.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.listView_DrawSubItem);
			this.listSRRates.SelectedIndexChanged += new System.EventHandler(this.listSRRates_SelectedIndexChanged);
			// 
			// columnHeader10
			// 
			this.columnHeader10.Text = "Effective From Period";
			this.columnHeader10.Width = 114;
			// 
			// columnHeader70
			// 
			this.columnHeader70.Text = "Type";
			this.columnHeader70.Width = 40;
			// 
			// columnHeader11
			// 
			this.columnHeader11.Text = "Rate";
			this.columnHeader11.Width = 122;
			// 
			// listSRReps
			// 
			this.listSRReps.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader12});
			this.listSRReps.FullRowSelect = true;
			this.listSRReps.HideSelection = false;
			this.listSRReps.Location = new System.Drawing.Point(8, 8);
			this.listSRReps.MultiSelect = false;
			this.listSRReps.Name = "listSRReps";
			this.listSRReps.OwnerDraw = true;
			this.listSRReps.Size = new System.Drawing.Size(190, 463);
			this.listSRReps.TabIndex = 1;
			this.listSRReps.UseCompatibleStateImageBehavior = false;
			this.listSRReps.View = System.Windows.Forms.View.Details;
			this.listSRReps.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.listView_DrawColumnHeader);
			this.listSRReps.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.listView_DrawItem);
			this.listSRReps.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.listView_DrawSubItem);
			this.listSRReps.SelectedIndexChanged += new System.EventHandler(this.listSRReps_SelectedIndexChanged);
			// 
			// columnHeader12
			// 
			this.columnHeader12.Text = "Sales Person";
			this.columnHeader12.Width = 120;
			// 
			// RateTables
			// 
			this.RateTables.Controls.Add(this.dgCalcRTSupplyRate);
			this.RateTables.Controls.Add(this.dgCalcRTRate);
			this.RateTables.Controls.Add(this.nudRTYear);
			this.RateTables.Controls.Add(this.comboRTPeriod);
			this.RateTables.Controls.Add(this.labelRTPeriod);
			this.RateTables.Controls.Add(this.listRTQualifier);
			this.RateTables.Controls.Add(this.listRTCommissionType);
			this.RateTables.Controls.Add(this.labelRTSupplyRate);
			this.RateTables.Controls.Add(this.btnRTUpdate);
			this.RateTables.Controls.Add(this.btnRTAdd);
			this.RateTables.Controls.Add(this.btnRTDelete);
			this.RateTables.Controls.Add(this.labelRTRate);
			this.RateTables.Controls.Add(this.listRTRates);
			this.RateTables.Location = new System.Drawing.Point(4, 22);
			this.RateTables.Name = "RateTables";
			this.RateTables.Size = new System.Drawing.Size(644, 474);
			this.RateTables.TabIndex = 5;
			this.RateTables.Text = "Rate Tables";
			this.RateTables.UseVisualStyleBackColor = true;
			this.RateTables.Enter += new System.EventHandler(this.RateTables_Enter);
			// 
			// dgCalcRTSupplyRate
			// 
			this.dgCalcRTSupplyRate.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.dgCalcRTSupplyRate.CalculatorVisible = false;
			this.dgCalcRTSupplyRate.CanBeEmpty = false;
			this.dgCalcRTSupplyRate.CtlEnabled = -1;
			this.dgCalcRTSupplyRate.DecimalPlaces = 4;
			this.dgCalcRTSupplyRate.IntegerRoundingMethod = DG.Controls.DGCalc.DGCalcIntegerRoundingMethod.ddNearest;
			this.dgCalcRTSupplyRate.Location = new System.Drawing.Point(471, 243);
			this.dgCalcRTSupplyRate.MinimumSize = new System.Drawing.Size(60, 22);
			this.dgCalcRTSupplyRate.Name = "dgCalcRTSupplyRate";
			this.dgCalcRTSupplyRate.NumericMaxValue = 999999999999D;
			this.dgCalcRTSupplyRate.NumericMinValue = -999999999999D;
			this.dgCalcRTSupplyRate.NumericValue = 0;
			this.dgCalcRTSupplyRate.Padding = new System.Windows.Forms.Padding(2);
			this.dgCalcRTSupplyRate.RightToModify = ((long)(0));
			this.dgCalcRTSupplyRate.RightToView = ((long)(0));
			this.dgCalcRTSupplyRate.Size = new System.Drawing.Size(94, 22);
			this.dgCalcRTSupplyRate.TabIndex = 7;
			this.dgCalcRTSupplyRate.TextFormat = DG.Controls.DGCalc.DGCalcNumericFormat.TextGeneral;
			this.dgCalcRTSupplyRate.UseThousandsSeparator = true;
			this.dgCalcRTSupplyRate.ValueChange += new System.EventHandler(this.rtDetailChanged);
			// 
			// dgCalcRTRate
			// 
			this.dgCalcRTRate.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.dgCalcRTRate.CalculatorVisible = false;
			this.dgCalcRTRate.CanBeEmpty = false;
			this.dgCalcRTRate.CtlEnabled = -1;
			this.dgCalcRTRate.DecimalPlaces = 4;
			this.dgCalcRTRate.IntegerRoundingMethod = DG.Controls.DGCalc.DGCalcIntegerRoundingMethod.ddNearest;
			this.dgCalcRTRate.Location = new System.Drawing.Point(471, 215);
			this.dgCalcRTRate.MinimumSize = new System.Drawing.Size(60, 22);
			this.dgCalcRTRate.Name = "dgCalcRTRate";
			this.dgCalcRTRate.NumericMaxValue = 999999999999D;
			this.dgCalcRTRate.NumericMinValue = -999999999999D;
			this.dgCalcRTRate.NumericValue = 0;
			this.dgCalcRTRate.Padding = new System.Windows.Forms.Padding(2);
			this.dgCalcRTRate.RightToModify = ((long)(0));
			this.dgCalcRTRate.RightToView = ((long)(0));
			this.dgCalcRTRate.Size = new System.Drawing.Size(94, 22);
			this.dgCalcRTRate.TabIndex = 6;
			this.dgCalcRTRate.TextFormat = DG.Controls.DGCalc.DGCalcNumericFormat.TextGeneral;
			this.dgCalcRTRate.UseThousandsSeparator = true;
			this.dgCalcRTRate.ValueChange += new System.EventHandler(this.rtDetailChanged);
			// 
			// nudRTYear
			// 
			this.nudRTYear.Location = new System.Drawing.Point(471, 189);
			this.nudRTYear.Maximum = new decimal(new int[] {
			3000,
			0,
			0,
			0});
			this.nudRTYear.Minimum = new decimal(new int[] {
			2005,
			0,
			0,
			0});
			this.nudRTYear.Name = "nudRTYear";
			this.nudRTYear.Size = new System.Drawing.Size(52, 20);
			this.nudRTYear.TabIndex = 4;
			this.nudRTYear.Value = new decimal(new int[] {
			2006,
			0,
			0,
			0});
			this.nudRTYear.ValueChanged += new System.EventHandler(this.nudRTYear_ValueChanged);
			// 
			// comboRTPeriod
			// 
			this.comboRTPeriod.FormattingEnabled = true;
			this.comboRTPeriod.Location = new System.Drawing.Point(525, 188);
			this.comboRTPeriod.Name = "comboRTPeriod";
			this.comboRTPeriod.Size = new System.Drawing.Size(75, 21);
			this.comboRTPeriod.TabIndex = 5;
			this.comboRTPeriod.SelectedIndexChanged += new System.EventHandler(this.rtDetailChanged);
			// 
			// labelRTPeriod
			// 
			this.labelRTPeriod.AutoSize = true;
			this.labelRTPeriod.Location = new System.Drawing.Point(390, 193);
			this.labelRTPeriod.Name = "labelRTPeriod";
			this.labelRTPeriod.Size = new System.Drawing.Size(75, 13);
			this.labelRTPeriod.TabIndex = 32;
			this.labelRTPeriod.Text = "Effective from:";
			// 
			// listRTQualifier
			// 
			this.listRTQualifier.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader38});
			this.listRTQualifier.FullRowSelect = true;
			this.listRTQualifier.HideSelection = false;
			this.listRTQualifier.Location = new System.Drawing.Point(204, 8);
			this.listRTQualifier.MultiSelect = false;
			this.listRTQualifier.Name = "listRTQualifier";
			this.listRTQualifier.OwnerDraw = true;
			this.listRTQualifier.Size = new System.Drawing.Size(180, 463);
			this.listRTQualifier.TabIndex = 2;
			this.listRTQualifier.UseCompatibleStateImageBehavior = false;
			this.listRTQualifier.View = System.Windows.Forms.View.Details;
			this.listRTQualifier.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.listView_DrawColumnHeader);
			this.listRTQualifier.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.listView_DrawItem);
			this.listRTQualifier.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.listView_DrawSubItem);
			this.listRTQualifier.SelectedIndexChanged += new System.EventHandler(this.listRTQualifier_SelectedIndexChanged);
			// 
			// columnHeader38
			// 
			this.columnHeader38.Text = "Qualifier";
			// 
			// listRTCommissionType
			// 
			this.listRTCommissionType.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader37});
			this.listRTCommissionType.FullRowSelect = true;
			this.listRTCommissionType.HideSelection = false;
			this.listRTCommissionType.Location = new System.Drawing.Point(8, 8);
			this.listRTCommissionType.MultiSelect = false;
			this.listRTCommissionType.Name = "listRTCommissionType";
			this.listRTCommissionType.OwnerDraw = true;
			this.listRTCommissionType.Size = new System.Drawing.Size(190, 463);
			this.listRTCommissionType.TabIndex = 1;
			this.listRTCommissionType.UseCompatibleStateImageBehavior = false;
			this.listRTCommissionType.View = System.Windows.Forms.View.Details;
			this.listRTCommissionType.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.listView_DrawColumnHeader);
			this.listRTCommissionType.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.listView_DrawItem);
			this.listRTCommissionType.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.listView_DrawSubItem);
			this.listRTCommissionType.SelectedIndexChanged += new System.EventHandler(this.listRTCommissionType_SelectedIndexChanged);
			// 
			// columnHeader37
			// 
			this.columnHeader37.Text = "Commission type";
			this.columnHeader37.Width = 120;
			// 
			// labelRTSupplyRate
			// 
			this.labelRTSupplyRate.AutoSize = true;
			this.labelRTSupplyRate.Location = new System.Drawing.Point(390, 249);
			this.labelRTSupplyRate.Name = "labelRTSupplyRate";
			this.labelRTSupplyRate.Size = new System.Drawing.Size(63, 13);
			this.labelRTSupplyRate.TabIndex = 27;
			this.labelRTSupplyRate.Text = "Supply rate:";
			this.labelRTSupplyRate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btnRTUpdate
			// 
			this.btnRTUpdate.Location = new System.Drawing.Point(555, 271);
			this.btnRTUpdate.Name = "btnRTUpdate";
			this.btnRTUpdate.Size = new System.Drawing.Size(75, 23);
			this.btnRTUpdate.TabIndex = 10;
			this.btnRTUpdate.Text = "&Update";
			this.btnRTUpdate.UseVisualStyleBackColor = true;
			this.btnRTUpdate.Click += new System.EventHandler(this.btnRTUpdate_Click);
			// 
			// btnRTAdd
			// 
			this.btnRTAdd.Location = new System.Drawing.Point(474, 271);
			this.btnRTAdd.Name = "btnRTAdd";
			this.btnRTAdd.Size = new System.Drawing.Size(75, 23);
			this.btnRTAdd.TabIndex = 9;
			this.btnRTAdd.Text = "&Add";
			this.btnRTAdd.UseVisualStyleBackColor = true;
			this.btnRTAdd.Click += new System.EventHandler(this.btnRTAdd_Click);
			// 
			// btnRTDelete
			// 
			this.btnRTDelete.Location = new System.Drawing.Point(393, 271);
			this.btnRTDelete.Name = "btnRTDelete";
			this.btnRTDelete.Size = new System.Drawing.Size(75, 23);
			this.btnRTDelete.TabIndex = 8;
			this.btnRTDelete.Text = "&Delete";
			this.btnRTDelete.UseVisualStyleBackColor = true;
			this.btnRTDelete.Click += new System.EventHandler(this.btnRTDelete_Click);
			// 
			// labelRTRate
			// 
			this.labelRTRate.AutoSize = true;
			this.labelRTRate.Location = new System.Drawing.Point(390, 221);
			this.labelRTRate.Name = "labelRTRate";
			this.labelRTRate.Size = new System.Drawing.Size(33, 13);
			this.labelRTRate.TabIndex = 22;
			this.labelRTRate.Text = "Rate:";
			// 
			// listRTRates
			// 
			this.listRTRates.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader7,
			this.columnHeader8,
			this.columnHeader9});
			this.listRTRates.FullRowSelect = true;
			this.listRTRates.HideSelection = false;
			this.listRTRates.Location = new System.Drawing.Point(390, 8);
			this.listRTRates.MultiSelect = false;
			this.listRTRates.Name = "listRTRates";
			this.listRTRates.OwnerDraw = true;
			this.listRTRates.Size = new System.Drawing.Size(248, 171);
			this.listRTRates.TabIndex = 3;
			this.listRTRates.UseCompatibleStateImageBehavior = false;
			this.listRTRates.View = System.Windows.Forms.View.Details;
			this.listRTRates.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.listView_DrawColumnHeader);
			this.listRTRates.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.listView_DrawItem);
			this.listRTRates.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.listView_DrawSubItem);
			this.listRTRates.SelectedIndexChanged += new System.EventHandler(this.listRTRates_SelectedIndexChanged);
			// 
			// columnHeader7
			// 
			this.columnHeader7.Text = "Effective from";
			this.columnHeader7.Width = 100;
			// 
			// columnHeader8
			// 
			this.columnHeader8.Text = "Rate";
			// 
			// columnHeader9
			// 
			this.columnHeader9.Text = "Supply rate";
			this.columnHeader9.Width = 84;
			// 
			// CategoryMappings
			// 
			this.CategoryMappings.Controls.Add(this.nudCMYear);
			this.CategoryMappings.Controls.Add(this.listCMQualifier);
			this.CategoryMappings.Controls.Add(this.listCMCommissionType);
			this.CategoryMappings.Controls.Add(this.btnCMUpdate);
			this.CategoryMappings.Controls.Add(this.btnCMAdd);
			this.CategoryMappings.Controls.Add(this.btnCMDelete);
			this.CategoryMappings.Controls.Add(this.comboCMPeriod);
			this.CategoryMappings.Controls.Add(this.labelCMCategory);
			this.CategoryMappings.Controls.Add(this.comboCMCategory);
			this.CategoryMappings.Controls.Add(this.labelCMPeriod);
			this.CategoryMappings.Controls.Add(this.listCMMappings);
			this.CategoryMappings.Location = new System.Drawing.Point(4, 22);
			this.CategoryMappings.Name = "CategoryMappings";
			this.CategoryMappings.Size = new System.Drawing.Size(644, 474);
			this.CategoryMappings.TabIndex = 8;
			this.CategoryMappings.Text = "Category Mappings";
			this.CategoryMappings.UseVisualStyleBackColor = true;
			this.CategoryMappings.Enter += new System.EventHandler(this.CategoryMappings_Enter);
			// 
			// nudCMYear
			// 
			this.nudCMYear.Location = new System.Drawing.Point(471, 203);
			this.nudCMYear.Maximum = new decimal(new int[] {
			3000,
			0,
			0,
			0});
			this.nudCMYear.Minimum = new decimal(new int[] {
			2005,
			0,
			0,
			0});
			this.nudCMYear.Name = "nudCMYear";
			this.nudCMYear.Size = new System.Drawing.Size(52, 20);
			this.nudCMYear.TabIndex = 4;
			this.nudCMYear.Value = new decimal(new int[] {
			2006,
			0,
			0,
			0});
			this.nudCMYear.ValueChanged += new System.EventHandler(this.nudCMYear_ValueChanged);
			// 
			// listCMQualifier
			// 
			this.listCMQualifier.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader35});
			this.listCMQualifier.FullRowSelect = true;
			this.listCMQualifier.HideSelection = false;
			this.listCMQualifier.Location = new System.Drawing.Point(204, 8);
			this.listCMQualifier.MultiSelect = false;
			this.listCMQualifier.Name = "listCMQualifier";
			this.listCMQualifier.OwnerDraw = true;
			this.listCMQualifier.Size = new System.Drawing.Size(180, 463);
			this.listCMQualifier.TabIndex = 2;
			this.listCMQualifier.UseCompatibleStateImageBehavior = false;
			this.listCMQualifier.View = System.Windows.Forms.View.Details;
			this.listCMQualifier.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.listView_DrawColumnHeader);
			this.listCMQualifier.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.listView_DrawItem);
			this.listCMQualifier.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.listView_DrawSubItem);
			this.listCMQualifier.SelectedIndexChanged += new System.EventHandler(this.listCMQualifier_SelectedIndexChanged);
			// 
			// columnHeader35
			// 
			this.columnHeader35.Text = "Qualifier";
			// 
			// listCMCommissionType
			// 
			this.listCMCommissionType.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader34});
			this.listCMCommissionType.FullRowSelect = true;
			this.listCMCommissionType.HideSelection = false;
			this.listCMCommissionType.Location = new System.Drawing.Point(8, 8);
			this.listCMCommissionType.MultiSelect = false;
			this.listCMCommissionType.Name = "listCMCommissionType";
			this.listCMCommissionType.OwnerDraw = true;
			this.listCMCommissionType.Size = new System.Drawing.Size(190, 463);
			this.listCMCommissionType.TabIndex = 1;
			this.listCMCommissionType.UseCompatibleStateImageBehavior = false;
			this.listCMCommissionType.View = System.Windows.Forms.View.Details;
			this.listCMCommissionType.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.listView_DrawColumnHeader);
			this.listCMCommissionType.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.listView_DrawItem);
			this.listCMCommissionType.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.listView_DrawSubItem);
			this.listCMCommissionType.SelectedIndexChanged += new System.EventHandler(this.listCMCommissionType_SelectedIndexChanged);
			// 
			// columnHeader34
			// 
			this.columnHeader34.Text = "Commission type";
			this.columnHeader34.Width = 120;
			// 
			// btnCMUpdate
			// 
			this.btnCMUpdate.Location = new System.Drawing.Point(555, 257);
			this.btnCMUpdate.Name = "btnCMUpdate";
			this.btnCMUpdate.Size = new System.Drawing.Size(75, 23);
			this.btnCMUpdate.TabIndex = 9;
			this.btnCMUpdate.Text = "&Update";
			this.btnCMUpdate.UseVisualStyleBackColor = true;
			this.btnCMUpdate.Click += new System.EventHandler(this.btnCMUpdate_Click);
			// 
			// btnCMAdd
			// 
			this.btnCMAdd.Location = new System.Drawing.Point(474, 257);
			this.btnCMAdd.Name = "btnCMAdd";
			this.btnCMAdd.Size = new System.Drawing.Size(75, 23);
			this.btnCMAdd.TabIndex = 8;
			this.btnCMAdd.Text = "&Add";
			this.btnCMAdd.UseVisualStyleBackColor = true;
			this.btnCMAdd.Click += new System.EventHandler(this.btnCMAdd_Click);
			// 
			// btnCMDelete
			// 
			this.btnCMDelete.Location = new System.Drawing.Point(393, 257);
			this.btnCMDelete.Name = "btnCMDelete";
			this.btnCMDelete.Size = new System.Drawing.Size(75, 23);
			this.btnCMDelete.TabIndex = 7;
			this.btnCMDelete.Text = "&Delete";
			this.btnCMDelete.UseVisualStyleBackColor = true;
			this.btnCMDelete.Click += new System.EventHandler(this.btnCMDelete_Click);
			// 
			// comboCMPeriod
			// 
			this.comboCMPeriod.FormattingEnabled = true;
			this.comboCMPeriod.Location = new System.Drawing.Point(526, 203);
			this.comboCMPeriod.Name = "comboCMPeriod";
			this.comboCMPeriod.Size = new System.Drawing.Size(75, 21);
			this.comboCMPeriod.TabIndex = 5;
			this.comboCMPeriod.SelectedIndexChanged += new System.EventHandler(this.cmDetailChanged);
			// 
			// labelCMCategory
			// 
			this.labelCMCategory.AutoSize = true;
			this.labelCMCategory.Location = new System.Drawing.Point(390, 233);
			this.labelCMCategory.Name = "labelCMCategory";
			this.labelCMCategory.Size = new System.Drawing.Size(52, 13);
			this.labelCMCategory.TabIndex = 8;
			this.labelCMCategory.Text = "Category:";
			// 
			// comboCMCategory
			// 
			this.comboCMCategory.FormattingEnabled = true;
			this.comboCMCategory.Location = new System.Drawing.Point(471, 230);
			this.comboCMCategory.Name = "comboCMCategory";
			this.comboCMCategory.Size = new System.Drawing.Size(130, 21);
			this.comboCMCategory.TabIndex = 6;
			this.comboCMCategory.SelectedIndexChanged += new System.EventHandler(this.cmDetailChanged);
			this.comboCMCategory.TextChanged += new System.EventHandler(this.comboCMCategory_TextChanged);
			// 
			// labelCMPeriod
			// 
			this.labelCMPeriod.AutoSize = true;
			this.labelCMPeriod.Location = new System.Drawing.Point(390, 206);
			this.labelCMPeriod.Name = "labelCMPeriod";
			this.labelCMPeriod.Size = new System.Drawing.Size(75, 13);
			this.labelCMPeriod.TabIndex = 6;
			this.labelCMPeriod.Text = "Effective from:";
			// 
			// listCMMappings
			// 
			this.listCMMappings.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader1,
			this.columnHeader2});
			this.listCMMappings.FullRowSelect = true;
			this.listCMMappings.HideSelection = false;
			this.listCMMappings.Location = new System.Drawing.Point(390, 8);
			this.listCMMappings.MultiSelect = false;
			this.listCMMappings.Name = "listCMMappings";
			this.listCMMappings.OwnerDraw = true;
			this.listCMMappings.Size = new System.Drawing.Size(248, 190);
			this.listCMMappings.TabIndex = 3;
			this.listCMMappings.UseCompatibleStateImageBehavior = false;
			this.listCMMappings.View = System.Windows.Forms.View.Details;
			this.listCMMappings.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.listView_DrawColumnHeader);
			this.listCMMappings.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.listView_DrawItem);
			this.listCMMappings.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.listView_DrawSubItem);
			this.listCMMappings.SelectedIndexChanged += new System.EventHandler(this.listMappings_SelectedIndexChanged);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Effective from period";
			this.columnHeader1.Width = 122;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Category";
			this.columnHeader2.Width = 122;
			// 
			// InvoiceModes
			// 
			this.InvoiceModes.Controls.Add(this.btnIMAdd);
			this.InvoiceModes.Controls.Add(this.btnIMDelete);
			this.InvoiceModes.Controls.Add(this.nudIMYear);
			this.InvoiceModes.Controls.Add(this.comboIMPeriod);
			this.InvoiceModes.Controls.Add(this.labelIMPeriod);
			this.InvoiceModes.Controls.Add(this.listIMDetails);
			this.InvoiceModes.Controls.Add(this.listIMGroups);
			this.InvoiceModes.Controls.Add(this.btnEditSalesGroups);
			this.InvoiceModes.Controls.Add(this.btnIMUpdate);
			this.InvoiceModes.Controls.Add(this.comboIMMode);
			this.InvoiceModes.Controls.Add(this.labelIMMode);
			this.InvoiceModes.Controls.Add(this.listIMCommissionType);
			this.InvoiceModes.Location = new System.Drawing.Point(4, 22);
			this.InvoiceModes.Name = "InvoiceModes";
			this.InvoiceModes.Size = new System.Drawing.Size(644, 474);
			this.InvoiceModes.TabIndex = 3;
			this.InvoiceModes.Text = "Invoice Modes";
			this.InvoiceModes.UseVisualStyleBackColor = true;
			this.InvoiceModes.Enter += new System.EventHandler(this.InvoiceModes_Enter);
			// 
			// btnIMAdd
			// 
			this.btnIMAdd.Location = new System.Drawing.Point(471, 269);
			this.btnIMAdd.Name = "btnIMAdd";
			this.btnIMAdd.Size = new System.Drawing.Size(75, 23);
			this.btnIMAdd.TabIndex = 8;
			this.btnIMAdd.Text = "&Add";
			this.btnIMAdd.UseVisualStyleBackColor = true;
			this.btnIMAdd.Click += new System.EventHandler(this.btnIMAdd_Click);
			// 
			// btnIMDelete
			// 
			this.btnIMDelete.Location = new System.Drawing.Point(390, 269);
			this.btnIMDelete.Name = "btnIMDelete";
			this.btnIMDelete.Size = new System.Drawing.Size(75, 23);
			this.btnIMDelete.TabIndex = 7;
			this.btnIMDelete.Text = "&Delete";
			this.btnIMDelete.UseVisualStyleBackColor = true;
			this.btnIMDelete.Click += new System.EventHandler(this.btnIMDelete_Click);
			// 
			// nudIMYear
			// 
			this.nudIMYear.Location = new System.Drawing.Point(471, 185);
			this.nudIMYear.Maximum = new decimal(new int[] {
			3000,
			0,
			0,
			0});
			this.nudIMYear.Minimum = new decimal(new int[] {
			2005,
			0,
			0,
			0});
			this.nudIMYear.Name = "nudIMYear";
			this.nudIMYear.Size = new System.Drawing.Size(52, 20);
			this.nudIMYear.TabIndex = 4;
			this.nudIMYear.Value = new decimal(new int[] {
			2006,
			0,
			0,
			0});
			this.nudIMYear.ValueChanged += new System.EventHandler(this.dataIMChanged);
			// 
			// comboIMPeriod
			// 
			this.comboIMPeriod.FormattingEnabled = true;
			this.comboIMPeriod.Location = new System.Drawing.Point(526, 184);
			this.comboIMPeriod.Name = "comboIMPeriod";
			this.comboIMPeriod.Size = new System.Drawing.Size(75, 21);
			this.comboIMPeriod.TabIndex = 5;
			this.comboIMPeriod.SelectedIndexChanged += new System.EventHandler(this.dataIMChanged);
			// 
			// labelIMPeriod
			// 
			this.labelIMPeriod.AutoSize = true;
			this.labelIMPeriod.Location = new System.Drawing.Point(390, 189);
			this.labelIMPeriod.Name = "labelIMPeriod";
			this.labelIMPeriod.Size = new System.Drawing.Size(75, 13);
			this.labelIMPeriod.TabIndex = 10;
			this.labelIMPeriod.Text = "Effective from:";
			// 
			// listIMDetails
			// 
			this.listIMDetails.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader73,
			this.columnHeader74});
			this.listIMDetails.FullRowSelect = true;
			this.listIMDetails.HideSelection = false;
			this.listIMDetails.Location = new System.Drawing.Point(390, 8);
			this.listIMDetails.MultiSelect = false;
			this.listIMDetails.Name = "listIMDetails";
			this.listIMDetails.OwnerDraw = true;
			this.listIMDetails.Size = new System.Drawing.Size(248, 171);
			this.listIMDetails.TabIndex = 3;
			this.listIMDetails.UseCompatibleStateImageBehavior = false;
			this.listIMDetails.View = System.Windows.Forms.View.Details;
			this.listIMDetails.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.listView_DrawColumnHeader);
			this.listIMDetails.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.listView_DrawItem);
			this.listIMDetails.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.listView_DrawSubItem);
			this.listIMDetails.SelectedIndexChanged += new System.EventHandler(this.listIMDetails_SelectedIndexChanged);
			// 
			// columnHeader73
			// 
			this.columnHeader73.Text = "Effective from period";
			this.columnHeader73.Width = 110;
			// 
			// columnHeader74
			// 
			this.columnHeader74.Text = "Mode";
			// 
			// listIMGroups
			// 
			this.listIMGroups.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader4});
			this.listIMGroups.FullRowSelect = true;
			this.listIMGroups.HideSelection = false;
			this.listIMGroups.Location = new System.Drawing.Point(204, 8);
			this.listIMGroups.MultiSelect = false;
			this.listIMGroups.Name = "listIMGroups";
			this.listIMGroups.OwnerDraw = true;
			this.listIMGroups.Size = new System.Drawing.Size(180, 346);
			this.listIMGroups.TabIndex = 1;
			this.listIMGroups.UseCompatibleStateImageBehavior = false;
			this.listIMGroups.View = System.Windows.Forms.View.Details;
			this.listIMGroups.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.listView_DrawColumnHeader);
			this.listIMGroups.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.listView_DrawItem);
			this.listIMGroups.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.listView_DrawSubItem);
			this.listIMGroups.SelectedIndexChanged += new System.EventHandler(this.listIM_SelectedIndexChanged);
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "Sales Groups";
			this.columnHeader4.Width = 148;
			// 
			// btnEditSalesGroups
			// 
			this.btnEditSalesGroups.Location = new System.Drawing.Point(204, 360);
			this.btnEditSalesGroups.Name = "btnEditSalesGroups";
			this.btnEditSalesGroups.Size = new System.Drawing.Size(110, 23);
			this.btnEditSalesGroups.TabIndex = 2;
			this.btnEditSalesGroups.Text = "Edit Sales Groups...";
			this.btnEditSalesGroups.UseVisualStyleBackColor = true;
			this.btnEditSalesGroups.Click += new System.EventHandler(this.btnEditSalesGroups_Click);
			// 
			// btnIMUpdate
			// 
			this.btnIMUpdate.Location = new System.Drawing.Point(552, 269);
			this.btnIMUpdate.Name = "btnIMUpdate";
			this.btnIMUpdate.Size = new System.Drawing.Size(75, 23);
			this.btnIMUpdate.TabIndex = 9;
			this.btnIMUpdate.Text = "&Update";
			this.btnIMUpdate.UseVisualStyleBackColor = true;
			this.btnIMUpdate.Click += new System.EventHandler(this.btnIMUpdate_Click);
			// 
			// comboIMMode
			// 
			this.comboIMMode.FormattingEnabled = true;
			this.comboIMMode.Location = new System.Drawing.Point(390, 242);
			this.comboIMMode.Name = "comboIMMode";
			this.comboIMMode.Size = new System.Drawing.Size(244, 21);
			this.comboIMMode.TabIndex = 6;
			this.comboIMMode.SelectedIndexChanged += new System.EventHandler(this.dataIMChanged);
			// 
			// labelIMMode
			// 
			this.labelIMMode.AutoSize = true;
			this.labelIMMode.Location = new System.Drawing.Point(387, 227);
			this.labelIMMode.Name = "labelIMMode";
			this.labelIMMode.Size = new System.Drawing.Size(74, 13);
			this.labelIMMode.TabIndex = 2;
			this.labelIMMode.Text = "Invoice mode:";
			this.labelIMMode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// listIMCommissionType
			// 
			this.listIMCommissionType.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader3});
			this.listIMCommissionType.FullRowSelect = true;
			this.listIMCommissionType.HideSelection = false;
			this.listIMCommissionType.Location = new System.Drawing.Point(8, 8);
			this.listIMCommissionType.MultiSelect = false;
			this.listIMCommissionType.Name = "listIMCommissionType";
			this.listIMCommissionType.OwnerDraw = true;
			this.listIMCommissionType.Size = new System.Drawing.Size(190, 463);
			this.listIMCommissionType.TabIndex = 0;
			this.listIMCommissionType.UseCompatibleStateImageBehavior = false;
			this.listIMCommissionType.View = System.Windows.Forms.View.Details;
			this.listIMCommissionType.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.listView_DrawColumnHeader);
			this.listIMCommissionType.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.listView_DrawItem);
			this.listIMCommissionType.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.listView_DrawSubItem);
			this.listIMCommissionType.SelectedIndexChanged += new System.EventHandler(this.listIM_SelectedIndexChanged);
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Commission type";
			this.columnHeader3.Width = 148;
			// 
			// General
			// 
			this.General.Controls.Add(this.btnCommissionReps);
			this.General.Controls.Add(this.cbApplyInvoiceLevelDiscounts);
			this.General.Controls.Add(this.btnEditEligibilities);
			this.General.Controls.Add(this.btnEditPeriodFrequency);
			this.General.Controls.Add(this.lblPeriodFrequency);
			this.General.Controls.Add(this.btnSalesGroups);
			this.General.Controls.Add(this.btnImportConfiguration);
			this.General.Controls.Add(this.btnExportConfiguration);
			this.General.Controls.Add(this.groupBox3);
			this.General.Controls.Add(this.btnSave);
			this.General.Controls.Add(this.radioACV);
			this.General.Controls.Add(this.radioContactInvoices);
			this.General.Controls.Add(this.label2);
			this.General.Location = new System.Drawing.Point(4, 22);
			this.General.Name = "General";
			this.General.Padding = new System.Windows.Forms.Padding(3);
			this.General.Size = new System.Drawing.Size(644, 474);
			this.General.TabIndex = 1;
			this.General.Text = "General";
			this.General.UseVisualStyleBackColor = true;
			this.General.Enter += new System.EventHandler(this.General_Enter);
			this.General.Validating += new System.ComponentModel.CancelEventHandler(this.General_Validating);
			// 
			// btnCommissionReps
			// 
			this.btnCommissionReps.Location = new System.Drawing.Point(11, 405);
			this.btnCommissionReps.Name = "btnCommissionReps";
			this.btnCommissionReps.Size = new System.Drawing.Size(173, 23);
			this.btnCommissionReps.TabIndex = 11;
			this.btnCommissionReps.Text = "&Assign Invoice Commission Reps";
			this.btnCommissionReps.UseVisualStyleBackColor = true;
			this.btnCommissionReps.Click += new System.EventHandler(this.btnCommissionReps_Click);
			// 
			// cbApplyInvoiceLevelDiscounts
			// 
			this.cbApplyInvoiceLevelDiscounts.AutoSize = true;
			this.cbApplyInvoiceLevelDiscounts.Location = new System.Drawing.Point(179, 261);
			this.cbApplyInvoiceLevelDiscounts.Name = "cbApplyInvoiceLevelDiscounts";
			this.cbApplyInvoiceLevelDiscounts.Size = new System.Drawing.Size(162, 17);
			this.cbApplyInvoiceLevelDiscounts.TabIndex = 8;
			this.cbApplyInvoiceLevelDiscounts.Text = "Apply invoice level discounts";
			this.cbApplyInvoiceLevelDiscounts.UseVisualStyleBackColor = true;
			this.cbApplyInvoiceLevelDiscounts.CheckStateChanged += new System.EventHandler(this.GeneralMayHaveChanges);
			// 
			// btnEditEligibilities
			// 
			this.btnEditEligibilities.Location = new System.Drawing.Point(179, 60);
			this.btnEditEligibilities.Name = "btnEditEligibilities";
			this.btnEditEligibilities.Size = new System.Drawing.Size(127, 23);
			this.btnEditEligibilities.TabIndex = 3;
			this.btnEditEligibilities.Text = "Edit Invoice Eligibilities";
			this.btnEditEligibilities.UseVisualStyleBackColor = true;
			this.btnEditEligibilities.Click += new System.EventHandler(this.btnEditEligibilities_Click);
			// 
			// btnEditPeriodFrequency
			// 
			this.btnEditPeriodFrequency.Location = new System.Drawing.Point(179, 10);
			this.btnEditPeriodFrequency.Name = "btnEditPeriodFrequency";
			this.btnEditPeriodFrequency.Size = new System.Drawing.Size(127, 23);
			this.btnEditPeriodFrequency.TabIndex = 2;
			this.btnEditPeriodFrequency.Text = "Edit Period Frequency";
			this.btnEditPeriodFrequency.UseVisualStyleBackColor = true;
			this.btnEditPeriodFrequency.Click += new System.EventHandler(this.btnEditPeriodFrequency_Click);
			// 
			// lblPeriodFrequency
			// 
			this.lblPeriodFrequency.Location = new System.Drawing.Point(8, 10);
			this.lblPeriodFrequency.Name = "lblPeriodFrequency";
			this.lblPeriodFrequency.Size = new System.Drawing.Size(166, 61);
			this.lblPeriodFrequency.TabIndex = 1;
			this.lblPeriodFrequency.Text = "label1";
			// 
			// btnSalesGroups
			// 
			this.btnSalesGroups.Location = new System.Drawing.Point(179, 115);
			this.btnSalesGroups.Name = "btnSalesGroups";
			this.btnSalesGroups.Size = new System.Drawing.Size(110, 23);
			this.btnSalesGroups.TabIndex = 4;
			this.btnSalesGroups.Text = "Edit Sales Groups...";
			this.btnSalesGroups.UseVisualStyleBackColor = true;
			this.btnSalesGroups.Click += new System.EventHandler(this.btnSalesGroups_Click);
			// 
			// btnImportConfiguration
			// 
			this.btnImportConfiguration.Location = new System.Drawing.Point(520, 405);
			this.btnImportConfiguration.Name = "btnImportConfiguration";
			this.btnImportConfiguration.Size = new System.Drawing.Size(114, 23);
			this.btnImportConfiguration.TabIndex = 13;
			this.btnImportConfiguration.Text = "Import configuration";
			this.btnImportConfiguration.UseVisualStyleBackColor = true;
			this.btnImportConfiguration.Click += new System.EventHandler(this.btnImportConfiguration_Click);
			// 
			// btnExportConfiguration
			// 
			this.btnExportConfiguration.Location = new System.Drawing.Point(381, 405);
			this.btnExportConfiguration.Name = "btnExportConfiguration";
			this.btnExportConfiguration.Size = new System.Drawing.Size(114, 23);
			this.btnExportConfiguration.TabIndex = 12;
			this.btnExportConfiguration.Text = "Export configuration";
			this.btnExportConfiguration.UseVisualStyleBackColor = true;
			this.btnExportConfiguration.Click += new System.EventHandler(this.btnExportConfiguration_Click);
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.btnUpdateCategory);
			this.groupBox3.Controls.Add(this.textShortName);
			this.groupBox3.Controls.Add(this.textLongName);
			this.groupBox3.Controls.Add(this.labelShortName);
			this.groupBox3.Controls.Add(this.labelLongName);
			this.groupBox3.Controls.Add(this.listCategories);
			this.groupBox3.Location = new System.Drawing.Point(381, 10);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(253, 328);
			this.groupBox3.TabIndex = 9;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Commission Categories";
			// 
			// btnUpdateCategory
			// 
			this.btnUpdateCategory.Location = new System.Drawing.Point(6, 299);
			this.btnUpdateCategory.Name = "btnUpdateCategory";
			this.btnUpdateCategory.Size = new System.Drawing.Size(99, 23);
			this.btnUpdateCategory.TabIndex = 5;
			this.btnUpdateCategory.Text = "Update Category";
			this.btnUpdateCategory.UseVisualStyleBackColor = true;
			this.btnUpdateCategory.Click += new System.EventHandler(this.btnUpdateCategory_Click);
			// 
			// textShortName
			// 
			this.textShortName.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.textShortName.Location = new System.Drawing.Point(78, 273);
			this.textShortName.MaxLength = 4;
			this.textShortName.Name = "textShortName";
			this.textShortName.Size = new System.Drawing.Size(61, 20);
			this.textShortName.TabIndex = 4;
			// 
			// textLongName
			// 
			this.textLongName.Location = new System.Drawing.Point(78, 247);
			this.textLongName.MaxLength = 32;
			this.textLongName.Name = "textLongName";
			this.textLongName.Size = new System.Drawing.Size(165, 20);
			this.textLongName.TabIndex = 3;
			// 
			// labelShortName
			// 
			this.labelShortName.AutoSize = true;
			this.labelShortName.Location = new System.Drawing.Point(3, 276);
			this.labelShortName.Name = "labelShortName";
			this.labelShortName.Size = new System.Drawing.Size(66, 13);
			this.labelShortName.TabIndex = 2;
			this.labelShortName.Text = "Short Name:";
			// 
			// labelLongName
			// 
			this.labelLongName.AutoSize = true;
			this.labelLongName.Location = new System.Drawing.Point(3, 250);
			this.labelLongName.Name = "labelLongName";
			this.labelLongName.Size = new System.Drawing.Size(65, 13);
			this.labelLongName.TabIndex = 1;
			this.labelLongName.Text = "Long Name:";
			// 
			// listCategories
			// 
			this.listCategories.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader31,
			this.columnHeader32});
			this.listCategories.FullRowSelect = true;
			this.listCategories.HideSelection = false;
			this.listCategories.Location = new System.Drawing.Point(6, 21);
			this.listCategories.MultiSelect = false;
			this.listCategories.Name = "listCategories";
			this.listCategories.OwnerDraw = true;
			this.listCategories.Size = new System.Drawing.Size(241, 209);
			this.listCategories.TabIndex = 0;
			this.listCategories.UseCompatibleStateImageBehavior = false;
			this.listCategories.View = System.Windows.Forms.View.Details;
			this.listCategories.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.listView_DrawColumnHeader);
			this.listCategories.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.listView_DrawItem);
			this.listCategories.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.listView_DrawSubItem);
			this.listCategories.SelectedIndexChanged += new System.EventHandler(this.listCategories_SelectedIndexChanged);
			// 
			// columnHeader31
			// 
			this.columnHeader31.Text = "Long Name";
			this.columnHeader31.Width = 168;
			// 
			// columnHeader32
			// 
			this.columnHeader32.Text = "Short Name";
			this.columnHeader32.Width = 68;
			// 
			// btnSave
			// 
			this.btnSave.Location = new System.Drawing.Point(180, 315);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(88, 23);
			this.btnSave.TabIndex = 10;
			this.btnSave.Text = "&Save Setting";
			this.btnSave.UseVisualStyleBackColor = true;
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// radioACV
			// 
			this.radioACV.AutoSize = true;
			this.radioACV.Location = new System.Drawing.Point(179, 205);
			this.radioACV.Name = "radioACV";
			this.radioACV.Size = new System.Drawing.Size(129, 17);
			this.radioACV.TabIndex = 7;
			this.radioACV.TabStop = true;
			this.radioACV.Text = "Annual contract value";
			this.radioACV.UseVisualStyleBackColor = true;
			this.radioACV.Click += new System.EventHandler(this.GeneralMayHaveChanges);
			// 
			// radioContactInvoices
			// 
			this.radioContactInvoices.AutoSize = true;
			this.radioContactInvoices.Location = new System.Drawing.Point(179, 182);
			this.radioContactInvoices.Name = "radioContactInvoices";
			this.radioContactInvoices.Size = new System.Drawing.Size(89, 17);
			this.radioContactInvoices.TabIndex = 6;
			this.radioContactInvoices.TabStop = true;
			this.radioContactInvoices.Text = "Invoice value";
			this.radioContactInvoices.UseVisualStyleBackColor = true;
			this.radioContactInvoices.Click += new System.EventHandler(this.GeneralMayHaveChanges);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(8, 184);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(133, 13);
			this.label2.TabIndex = 5;
			this.label2.Text = "Contract processing mode:";
			// 
			// tabConfigurationBasic
			// 
			this.tabConfigurationBasic.Controls.Add(this.General);
			this.tabConfigurationBasic.Controls.Add(this.InvoiceModes);
			this.tabConfigurationBasic.Controls.Add(this.CategoryMappings);
			this.tabConfigurationBasic.Controls.Add(this.RateTables);
			this.tabConfigurationBasic.Controls.Add(this.SalesPeople);
			this.tabConfigurationBasic.Controls.Add(this.SalesTeams);
			this.tabConfigurationBasic.Controls.Add(this.ManagementTeams);
			this.tabConfigurationBasic.Controls.Add(this.ExternalActivities);
			this.tabConfigurationBasic.Dock = System.Windows.Forms.DockStyle.Top;
			this.tabConfigurationBasic.Location = new System.Drawing.Point(0, 0);
			this.tabConfigurationBasic.Multiline = true;
			this.tabConfigurationBasic.Name = "tabConfigurationBasic";
			this.tabConfigurationBasic.SelectedIndex = 0;
			this.tabConfigurationBasic.Size = new System.Drawing.Size(652, 500);
			this.tabConfigurationBasic.TabIndex = 1;
			// 
			// btnConfigMode
			// 
			this.btnConfigMode.Location = new System.Drawing.Point(4, 506);
			this.btnConfigMode.Name = "btnConfigMode";
			this.btnConfigMode.Size = new System.Drawing.Size(75, 23);
			this.btnConfigMode.TabIndex = 204;
			this.btnConfigMode.Text = "config mode";
			this.btnConfigMode.UseVisualStyleBackColor = true;
			this.btnConfigMode.Click += new System.EventHandler(this.btnConfigMode_Click);
			// 
			// columnHeader21
			// 
			this.columnHeader21.Text = "From";
			// 
			// columnHeader22
			// 
			this.columnHeader22.Text = "Category";
			this.columnHeader22.Width = 70;
			// 
			// columnHeader29
			// 
			this.columnHeader29.Text = "Threshold";
			this.columnHeader29.Width = 64;
			// 
			// columnHeader23
			// 
			this.columnHeader23.Text = "Reward";
			// 
			// frmConfiguration
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(652, 535);
			this.Controls.Add(this.btnConfigMode);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.tabConfigurationBasic);
			this.Controls.Add(this.tabConfigurationAdvanced);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmConfiguration";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Configure e-automate Commission Module";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmConfiguration_FormClosing);
			this.Load += new System.EventHandler(this.ecmConfigForm_Load);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmConfiguration_KeyUp);
			this.tabConfigurationAdvanced.ResumeLayout(false);
			this.CommissionRules.ResumeLayout(false);
			this.CommissionRules.PerformLayout();
			this.groupCRSalesReps.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dgCalcCRHurdle)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudCRYearTo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudCRYearFrom)).EndInit();
			this.ContractBaseDates.ResumeLayout(false);
			this.ContractBaseDates.PerformLayout();
			this.ContractAgeRates.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dgCalcCARTAge)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dgCalcCARTRate)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudCARTYear)).EndInit();
			this.RecurringAdHocs.ResumeLayout(false);
			this.RecurringAdHocs.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudRAHLastYear)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudRAHFirstYear)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lkupRAHInvoice)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dgCalcRAHCommission)).EndInit();
			this.ContractReassignments.ResumeLayout(false);
			this.ContractReassignments.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgCalcCORRate)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown2)).EndInit();
			this.ExternalActivities.ResumeLayout(false);
			this.ExternalActivities.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudEAYearTo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudEAYearFrom)).EndInit();
			this.ManagementTeams.ResumeLayout(false);
			this.groupMTTeamDetails.ResumeLayout(false);
			this.groupMTReward.ResumeLayout(false);
			this.groupMTReward.PerformLayout();
			this.groupMTReference.ResumeLayout(false);
			this.groupMTReference.PerformLayout();
			this.groupMTMemberDetails.ResumeLayout(false);
			this.groupMTMemberDetails.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgCalcMTDetailThreshold)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dgCalcMTDetailReward)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudMTDetailYear)).EndInit();
			this.SalesTeams.ResumeLayout(false);
			this.groupSTSplits.ResumeLayout(false);
			this.groupSTSplits.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgCalcSTSplitRate)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudSTYear)).EndInit();
			this.SalesPeople.ResumeLayout(false);
			this.SalesPeople.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgCalcSRRate)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudSRYear)).EndInit();
			this.RateTables.ResumeLayout(false);
			this.RateTables.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgCalcRTSupplyRate)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dgCalcRTRate)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudRTYear)).EndInit();
			this.CategoryMappings.ResumeLayout(false);
			this.CategoryMappings.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudCMYear)).EndInit();
			this.InvoiceModes.ResumeLayout(false);
			this.InvoiceModes.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudIMYear)).EndInit();
			this.General.ResumeLayout(false);
			this.General.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.tabConfigurationBasic.ResumeLayout(false);
			this.ResumeLayout(false);
		}
}
}
