-- ECM schema: the commission module's tables (CT*) in the company database, with their seed rows.
-- frmSchemaLoad fills the tokens before it runs the script: @Type<n>Rate is the default rate of
-- commission type n, @Rate<n> the default sales person rate of commission category n.

-- Configuration ---------------------------------------------------------------------------------
CREATE TABLE CTPeriodTypes (
    PeriodTypeID    int          NOT NULL PRIMARY KEY,
    Name            varchar(30)  NOT NULL
);
GO
INSERT INTO CTPeriodTypes (PeriodTypeID, Name) VALUES (1, 'Weekly');
INSERT INTO CTPeriodTypes (PeriodTypeID, Name) VALUES (2, 'Two weekly');
INSERT INTO CTPeriodTypes (PeriodTypeID, Name) VALUES (3, 'Monthly');
GO
CREATE TABLE CTWeekStartModes (
    WeekStartModeID int          NOT NULL PRIMARY KEY,
    Name            varchar(30)  NOT NULL,
    LongName        varchar(100) NOT NULL
);
GO
INSERT INTO CTWeekStartModes (WeekStartModeID, Name, LongName) VALUES (1, 'First full week', 'Period 1 is the first week that starts in the year');
INSERT INTO CTWeekStartModes (WeekStartModeID, Name, LongName) VALUES (2, 'First partial week', 'Period 1 is the week that holds January 1');
INSERT INTO CTWeekStartModes (WeekStartModeID, Name, LongName) VALUES (3, 'First day of year', 'Period 1 starts on January 1');
GO
CREATE TABLE CTConfig (
    Version                 varchar(10)  NOT NULL,
    ApplyInvoiceDiscounts   bit          NOT NULL,
    UseAnnualContractValue  bit          NOT NULL,
    FrequencyID             int          NOT NULL,
    WeekStartModeID         int          NOT NULL,
    RollingPeriods          bit          NOT NULL,
    FirstDayOfWeek          int          NOT NULL,
    PayPeriodBias           int          NOT NULL,
    UpdaterID               varchar(20)  NOT NULL,
    LastUpdate              datetime     NOT NULL
);
GO
INSERT INTO CTConfig (Version, ApplyInvoiceDiscounts, UseAnnualContractValue, FrequencyID, WeekStartModeID, RollingPeriods, FirstDayOfWeek, PayPeriodBias, UpdaterID, LastUpdate)
VALUES ('4.5', 0, 0, 3, 1, 0, 1, 0, 'admin', CURRENT_TIMESTAMP);
GO

-- Commission categories and types ---------------------------------------------------------------
CREATE TABLE CTCommissionCategories (
    CategoryID      int          NOT NULL PRIMARY KEY,
    Name            varchar(32)  NOT NULL,
    ShortName       varchar(4)   NOT NULL,
    DefaultRate     decimal(9,6) NOT NULL
);
GO
INSERT INTO CTCommissionCategories (CategoryID, Name, ShortName, DefaultRate) VALUES (1, 'Hardware', 'HW', @Rate1);
INSERT INTO CTCommissionCategories (CategoryID, Name, ShortName, DefaultRate) VALUES (2, 'Supplies', 'SUP', @Rate2);
INSERT INTO CTCommissionCategories (CategoryID, Name, ShortName, DefaultRate) VALUES (3, 'Service', 'SVC', @Rate3);
INSERT INTO CTCommissionCategories (CategoryID, Name, ShortName, DefaultRate) VALUES (4, 'Contracts', 'CTR', @Rate4);
INSERT INTO CTCommissionCategories (CategoryID, Name, ShortName, DefaultRate) VALUES (5, 'Software', 'SFTW', @Rate5);
INSERT INTO CTCommissionCategories (CategoryID, Name, ShortName, DefaultRate) VALUES (6, 'Consulting', 'CONS', @Rate6);
INSERT INTO CTCommissionCategories (CategoryID, Name, ShortName, DefaultRate) VALUES (7, 'Other', 'OTH', @Rate7);
INSERT INTO CTCommissionCategories (CategoryID, Name, ShortName, DefaultRate) VALUES (8, 'Other 2', 'OTH2', @Rate8);
INSERT INTO CTCommissionCategories (CategoryID, Name, ShortName, DefaultRate) VALUES (9, 'Other 3', 'OTH3', @Rate9);
INSERT INTO CTCommissionCategories (CategoryID, Name, ShortName, DefaultRate) VALUES (10, 'Other 4', 'OTH4', @Rate10);
GO
CREATE TABLE CTInvoiceTypes (
    InvoiceTypeID   int          NOT NULL PRIMARY KEY,
    Name            varchar(30)  NOT NULL
);
GO
INSERT INTO CTInvoiceTypes (InvoiceTypeID, Name) VALUES (1, 'Sales');
INSERT INTO CTInvoiceTypes (InvoiceTypeID, Name) VALUES (2, 'Service');
INSERT INTO CTInvoiceTypes (InvoiceTypeID, Name) VALUES (3, 'Contract');
INSERT INTO CTInvoiceTypes (InvoiceTypeID, Name) VALUES (4, 'Other');
GO
CREATE TABLE CTCommissionTypes (
    CommissionTypeID int          NOT NULL PRIMARY KEY,
    Name             varchar(40)  NOT NULL,
    InvoiceTypeID    int          NOT NULL,
    DefaultRate      decimal(9,6) NOT NULL
);
GO
INSERT INTO CTCommissionTypes (CommissionTypeID, Name, InvoiceTypeID, DefaultRate) VALUES (1, 'Sales invoice', 1, @Type1Rate);
INSERT INTO CTCommissionTypes (CommissionTypeID, Name, InvoiceTypeID, DefaultRate) VALUES (2, 'Standard credit memo', 1, 1.0);
INSERT INTO CTCommissionTypes (CommissionTypeID, Name, InvoiceTypeID, DefaultRate) VALUES (3, 'Service invoice', 2, @Type3Rate);
INSERT INTO CTCommissionTypes (CommissionTypeID, Name, InvoiceTypeID, DefaultRate) VALUES (4, 'Contract invoice', 3, @Type4Rate);
INSERT INTO CTCommissionTypes (CommissionTypeID, Name, InvoiceTypeID, DefaultRate) VALUES (5, 'Voided invoice', 4, @Type5Rate);
INSERT INTO CTCommissionTypes (CommissionTypeID, Name, InvoiceTypeID, DefaultRate) VALUES (6, 'SO shipment', 1, @Type6Rate);
INSERT INTO CTCommissionTypes (CommissionTypeID, Name, InvoiceTypeID, DefaultRate) VALUES (20, 'Ad hoc', 4, @Type20Rate);
GO

-- Eligibility ----------------------------------------------------------------------------------
CREATE TABLE CTEligibilityModes (
    EligibilityModeID int         NOT NULL PRIMARY KEY,
    Name              varchar(30) NOT NULL
);
GO
INSERT INTO CTEligibilityModes (EligibilityModeID, Name) VALUES (1, 'None');
INSERT INTO CTEligibilityModes (EligibilityModeID, Name) VALUES (2, 'Issued');
INSERT INTO CTEligibilityModes (EligibilityModeID, Name) VALUES (3, 'Paid');
INSERT INTO CTEligibilityModes (EligibilityModeID, Name) VALUES (4, 'Timely');
GO
CREATE TABLE CTSalesGroups (
    GroupID         int          IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Name            varchar(64)  NOT NULL,
    UpdaterID       varchar(20)  NOT NULL,
    LastUpdate      datetime     NOT NULL
);
GO
INSERT INTO CTSalesGroups (Name, UpdaterID, LastUpdate) VALUES ('Default', 'admin', CURRENT_TIMESTAMP);
GO
CREATE TABLE CTSalesGroupMembers (
    MemberID        int          IDENTITY(1,1) NOT NULL PRIMARY KEY,
    GroupID         int          NOT NULL,
    SalesRepID      int          NOT NULL,
    EffectiveFrom   int          NOT NULL,
    UpdaterID       varchar(20)  NOT NULL,
    LastUpdate      datetime     NOT NULL
);
GO
CREATE TABLE CTInvoiceEligibilities (
    InvoiceEligibilityID int         IDENTITY(1,1) NOT NULL PRIMARY KEY,
    InvoiceTypeID        int         NOT NULL,
    GroupID              int         NOT NULL,
    EffectiveFrom        int         NOT NULL,
    EligibilityModeID    int         NOT NULL,
    TimelyDays           int         NOT NULL,
    UpdaterID            varchar(20) NOT NULL,
    LastUpdate           datetime    NOT NULL
);
GO
INSERT INTO CTInvoiceEligibilities (InvoiceTypeID, GroupID, EffectiveFrom, EligibilityModeID, TimelyDays, UpdaterID, LastUpdate) VALUES (1, 1, 200501, 2, 0, 'admin', CURRENT_TIMESTAMP);
INSERT INTO CTInvoiceEligibilities (InvoiceTypeID, GroupID, EffectiveFrom, EligibilityModeID, TimelyDays, UpdaterID, LastUpdate) VALUES (2, 1, 200501, 2, 0, 'admin', CURRENT_TIMESTAMP);
INSERT INTO CTInvoiceEligibilities (InvoiceTypeID, GroupID, EffectiveFrom, EligibilityModeID, TimelyDays, UpdaterID, LastUpdate) VALUES (3, 1, 200501, 2, 0, 'admin', CURRENT_TIMESTAMP);
INSERT INTO CTInvoiceEligibilities (InvoiceTypeID, GroupID, EffectiveFrom, EligibilityModeID, TimelyDays, UpdaterID, LastUpdate) VALUES (4, 1, 200501, 2, 0, 'admin', CURRENT_TIMESTAMP);
GO

-- Commission periods, base data and payables ---------------------------------------------------
CREATE TABLE CTCommissionPeriods (
    CommissionPeriod int         NOT NULL PRIMARY KEY,
    StateID          int         NOT NULL,
    UpdaterID        varchar(20) NOT NULL,
    LastUpdate       datetime    NOT NULL
);
GO
CREATE TABLE CTCommissionStates (
    StateID         int          NOT NULL PRIMARY KEY,
    Name            varchar(30)  NOT NULL
);
GO
INSERT INTO CTCommissionStates (StateID, Name) VALUES (1, 'Unknown');
INSERT INTO CTCommissionStates (StateID, Name) VALUES (2, 'Pending');
INSERT INTO CTCommissionStates (StateID, Name) VALUES (3, 'Eligible');
INSERT INTO CTCommissionStates (StateID, Name) VALUES (4, 'OnHold');
INSERT INTO CTCommissionStates (StateID, Name) VALUES (5, 'Expired');
INSERT INTO CTCommissionStates (StateID, Name) VALUES (6, 'Paid');
INSERT INTO CTCommissionStates (StateID, Name) VALUES (7, 'Concluded');
GO
CREATE TABLE CTBaseData (
    BaseDataID       int           IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ActualPeriod     int           NOT NULL,
    InvoiceID        int           NOT NULL,
    DetailOrdinal    int           NOT NULL,
    ApplyToID        int           NULL,
    TransactionType  varchar(30)   NOT NULL,
    CommissionTypeID int           NOT NULL,
    SalesRepID       int           NOT NULL,
    ItemID           int           NULL,
    QualifierID      int           NOT NULL,
    Quantity         decimal(19,4) NOT NULL,
    Revenue          decimal(19,4) NOT NULL,
    Cost             decimal(19,4) NOT NULL,
    OutCost          decimal(19,4) NOT NULL DEFAULT 0,
    StateID          int           NOT NULL,
    UpdaterID        varchar(20)   NOT NULL,
    LastUpdate       datetime      NOT NULL
);
GO
CREATE TABLE CTCommissionPayables (
    PayableID        int           IDENTITY(1,1) NOT NULL PRIMARY KEY,
    BaseDataID       int           NULL,
    ActualPeriod     int           NOT NULL,
    InvoiceID        int           NULL,
    DetailOrdinal    int           NOT NULL,
    SalesRepID       int           NOT NULL,
    ReassignedFromID int           NULL,     -- the rep whose share was moved to SalesRepID
    CommissionTypeID int           NOT NULL,
    PayableTypeID    int           NOT NULL,
    CategoryID       int           NOT NULL,
    Description      varchar(100)  NOT NULL,
    Commissionable   decimal(19,4) NOT NULL,
    Rate             decimal(9,6)  NOT NULL,
    Amount           decimal(19,4) NOT NULL,
    UserEntered      bit           NOT NULL,
    StateID          int           NOT NULL,
    UpdaterID        varchar(20)   NOT NULL,
    LastUpdate       datetime      NOT NULL
);
GO

-- Draws and external activities ----------------------------------------------------------------
CREATE TABLE CTDrawEntries (
    DrawEntryID      int           IDENTITY(1,1) NOT NULL PRIMARY KEY,
    CommissionPeriod int           NOT NULL,
    EntryTypeID      int           NOT NULL,
    SalesRepID       int           NOT NULL,
    Description      varchar(255)  NOT NULL,
    Amount           decimal(19,4) NOT NULL,
    CreatedBy        varchar(20)   NOT NULL,
    Created          datetime      NOT NULL,
    UpdaterID        varchar(20)   NOT NULL,
    LastUpdate       datetime      NOT NULL
);
GO
CREATE TABLE CTDrawNotes (
    SalesRepID       int           NOT NULL PRIMARY KEY,
    Notes            varchar(4000) NOT NULL,
    UpdaterID        varchar(20)   NOT NULL,
    LastUpdate       datetime      NOT NULL
);
GO
CREATE TABLE CTDrawForwards (
    DrawForwardID    int           IDENTITY(1,1) NOT NULL PRIMARY KEY,
    CommissionPeriod int           NOT NULL,
    SalesRepID       int           NOT NULL,
    Amount           decimal(19,4) NOT NULL,
    UpdaterID        varchar(20)   NOT NULL,
    LastUpdate       datetime      NOT NULL
);
GO
CREATE TABLE CTExternalActivities (
    ExternalActivityID int         IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Name             varchar(32)   NOT NULL,
    Units            varchar(15)   NOT NULL,
    InceptionPeriod  int           NOT NULL,
    CutOffPeriod     int           NOT NULL,
    UpdaterID        varchar(20)   NOT NULL,
    LastUpdate       datetime      NOT NULL
);
GO
CREATE TABLE CTExternalActivityData (
    ExternalActivityDataID int     IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ExternalActivityID int         NOT NULL,
    SalesRepID       int           NOT NULL,
    EffectiveDate    datetime      NOT NULL,
    UnitCount        int           NOT NULL,
    CommissionPeriod int           NOT NULL,
    UpdaterID        varchar(20)   NOT NULL,
    LastUpdate       datetime      NOT NULL
);
GO

-- Configuration: invoice modes, category mappings, rate tables, sales rep rates and sales
-- splits. A row applies from its EffectiveFrom period (year * 100 + n) on;
-- for a period the row in force is the latest of its key with EffectiveFrom <= the period.
CREATE TABLE CTInvoiceModes (
    InvoiceModeID    int          IDENTITY(1,1) NOT NULL PRIMARY KEY,
    CommissionTypeID int          NOT NULL,
    GroupID          int          NOT NULL,
    EffectiveFrom    int          NOT NULL,
    CommissionModeID int          NOT NULL,
    UpdaterID        varchar(20)  NOT NULL,
    LastUpdate       datetime     NOT NULL
);
GO
CREATE TABLE CTCategoryMappings (
    CommissionTypeID int          NOT NULL,
    QualifierID      int          NOT NULL,
    EffectiveFrom    int          NOT NULL,
    CategoryID       int          NOT NULL,
    UpdaterID        varchar(20)  NOT NULL,
    LastUpdate       datetime     NOT NULL
);
GO
CREATE TABLE CTRateTables (
    CommissionTypeID int          NOT NULL,
    QualifierID      int          NOT NULL,
    EffectiveFrom    int          NOT NULL,
    Rate             decimal(9,6) NOT NULL,
    SupplyRate       decimal(9,6) NULL,
    UpdaterID        varchar(20)  NOT NULL,
    LastUpdate       datetime     NOT NULL
);
GO
CREATE TABLE CTSalesRepRates (
    SalesRepID       int          NOT NULL,
    CategoryID       int          NOT NULL,
    RateTypeID       int          NOT NULL,
    EffectiveFrom    int          NOT NULL,
    Rate             decimal(9,6) NOT NULL,
    UpdaterID        varchar(20)  NOT NULL,
    LastUpdate       datetime     NOT NULL
);
GO
CREATE TABLE CTSplitMembers (
    LeaderID         int          NOT NULL,
    MemberID         int          NOT NULL,
    EffectiveFrom    int          NOT NULL,
    UpdaterID        varchar(20)  NOT NULL,
    LastUpdate       datetime     NOT NULL
);
GO
CREATE TABLE CTSplitRates (
    LeaderID         int           NOT NULL,
    MemberID         int           NOT NULL,
    CategoryID       int           NOT NULL,
    EffectiveFrom    int           NOT NULL,
    Rate             decimal(19,6) NOT NULL,
    UpdaterID        varchar(20)   NOT NULL,
    LastUpdate       datetime      NOT NULL
);
GO

-- Sales teams, commission rules, contracts and recurring ad hocs --------------------------------
-- Every period column holds year * 100 + n. A row applies from its EffectiveFrom period until a
-- later row with the same key takes over (latest EffectiveFrom <= period); From..To columns hold
-- the first and last period of a range.

-- A sales team: its manager is rewarded, in dollars or as a percentage, when members reach their
-- thresholds of revenue, GP or GPO (CommissionModeID) in a category.
CREATE TABLE CTSalesTeams (
    TeamID           int          IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Name             varchar(50)  NOT NULL,
    ManagerID        int          NOT NULL,
    CommissionModeID int          NOT NULL,
    DollarReward     bit          NOT NULL,
    UpdaterID        varchar(20)  NOT NULL,
    LastUpdate       datetime     NOT NULL
);
GO
CREATE TABLE CTSalesTeamMembers (
    MemberID        int          IDENTITY(1,1) NOT NULL PRIMARY KEY,
    TeamID          int          NOT NULL,
    SalesRepID      int          NOT NULL,
    UpdaterID       varchar(20)  NOT NULL,
    LastUpdate      datetime     NOT NULL
);
GO
CREATE TABLE CTSalesTeamTargets (
    TargetID        int           IDENTITY(1,1) NOT NULL PRIMARY KEY,
    MemberID        int           NOT NULL,
    CategoryID      int           NOT NULL,
    EffectiveFrom   int           NOT NULL,
    Threshold       decimal(19,4) NOT NULL,
    Reward          decimal(19,4) NOT NULL,
    UpdaterID       varchar(20)   NOT NULL,
    LastUpdate      datetime      NOT NULL
);
GO
CREATE TABLE CTCommissionRuleTypes (
    RuleTypeID      int          NOT NULL PRIMARY KEY,
    Name            varchar(30)  NOT NULL
);
GO
INSERT INTO CTCommissionRuleTypes (RuleTypeID, Name) VALUES (1, 'Context eligibility');
INSERT INTO CTCommissionRuleTypes (RuleTypeID, Name) VALUES (2, 'Hurdle');
INSERT INTO CTCommissionRuleTypes (RuleTypeID, Name) VALUES (3, 'Quota');
GO
-- The measure of a context eligibility rule: a query returning SalesRepID and Measure for the
-- commission period @Period.
CREATE TABLE CTCommissionRuleQueries (
    QueryID         int           NOT NULL PRIMARY KEY,
    Name            varchar(50)   NOT NULL,
    QueryText       varchar(1000) NOT NULL
);
GO
INSERT INTO CTCommissionRuleQueries (QueryID, Name, QueryText) VALUES (1, 'Invoices issued', 'SELECT bd.SalesRepID, COUNT(DISTINCT bd.InvoiceID) AS Measure FROM CTBaseData bd WHERE bd.ActualPeriod = @Period AND bd.CommissionTypeID IN (1, 3, 4) GROUP BY bd.SalesRepID');
INSERT INTO CTCommissionRuleQueries (QueryID, Name, QueryText) VALUES (2, 'Customers invoiced', 'SELECT bd.SalesRepID, COUNT(DISTINCT ari.CustomerID) AS Measure FROM CTBaseData bd JOIN ARInvoices ari ON ari.InvoiceID = bd.InvoiceID WHERE bd.ActualPeriod = @Period GROUP BY bd.SalesRepID');
GO
-- A rule measures, per rule period of PeriodTypeID, the sum of revenue, GP or GPO in CategoryID
-- (0: all), an external activity (ExternalActivityID > 0) or its query (QueryID > 0), from
-- EffectiveFrom to EffectiveTo (0: never expires). Hurdle is -1 unless a Hurdle rule.
CREATE TABLE CTCommissionRules (
    RuleID             int           IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Name               varchar(50)   NOT NULL,
    RuleTypeID         int           NOT NULL,
    QueryID            int           NOT NULL,
    ExternalActivityID int           NOT NULL,
    UseSumOfRevenue    bit           NOT NULL,
    UseSumOfGP         bit           NOT NULL,
    UseSumOfGPO        bit           NOT NULL,
    PeriodTypeID       int           NOT NULL,
    CategoryID         int           NOT NULL,
    EffectiveFrom      int           NOT NULL,
    EffectiveTo        int           NOT NULL,
    Hurdle             decimal(19,4) NOT NULL,
    UpdaterID          varchar(20)   NOT NULL,
    LastUpdate         datetime      NOT NULL
);
GO
-- The reps a rule is restricted to; none: every rep.
CREATE TABLE CTCommissionRuleSalesReps (
    RuleID          int          NOT NULL,
    SalesRepID      int          NOT NULL,
    UpdaterID       varchar(20)  NOT NULL,
    LastUpdate      datetime     NOT NULL
);
GO
-- A rule's tiers: reaching Threshold earns Reward of RewardTypeID 1 rate boost (added to the
-- category rate for PeriodCount commission periods), 2 dollars, 3 percentage.
CREATE TABLE CTCommissionRuleRates (
    RuleRateID      int           IDENTITY(1,1) NOT NULL PRIMARY KEY,
    RuleID          int           NOT NULL,
    Threshold       decimal(19,4) NOT NULL,
    RewardTypeID    int           NOT NULL,
    Reward          decimal(19,4) NOT NULL,
    PeriodCount     int           NOT NULL,
    UpdaterID       varchar(20)   NOT NULL,
    LastUpdate      datetime      NOT NULL
);
GO
-- The date a host contract's age counts from, by contract number (major).
CREATE TABLE CTContractBaseDates (
    ContractMajor   varchar(20)  NOT NULL PRIMARY KEY,
    BaseDate        datetime     NOT NULL,
    UpdaterID       varchar(20)  NOT NULL,
    LastUpdate      datetime     NOT NULL
);
GO
-- Contract age rates per host contract code (SCContractCodes): a contract AgeMonths or more months old earns Rate
-- (the row with the largest AgeMonths reached).
CREATE TABLE CTContractAgeTables (
    TableID         int          IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ContractCodeID  int          NOT NULL,
    EffectiveFrom   int          NOT NULL,
    UpdaterID       varchar(20)  NOT NULL,
    LastUpdate      datetime     NOT NULL
);
GO
CREATE TABLE CTContractAgeRates (
    RateID          int          IDENTITY(1,1) NOT NULL PRIMARY KEY,
    TableID         int          NOT NULL,
    AgeMonths       int          NOT NULL,
    Rate            decimal(9,6) NOT NULL,
    UpdaterID       varchar(20)  NOT NULL,
    LastUpdate      datetime     NOT NULL
);
GO
-- From EffectiveDate, a host contract's commission goes to SalesRepID with its rate adjusted by
-- RateAdjustment (-1..1).
CREATE TABLE CTContractReassignments (
    ReassignmentID  int          IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ContractMajor   varchar(20)  NOT NULL,
    EffectiveDate   datetime     NOT NULL,
    SalesRepID      int          NOT NULL,
    RateAdjustment  decimal(9,6) NOT NULL,
    UpdaterID       varchar(20)  NOT NULL,
    LastUpdate      datetime     NOT NULL
);
GO
-- An ad hoc commission paid to a rep in every period from FirstPeriod to LastPeriod.
CREATE TABLE CTRecurringAdHocs (
    RecurringAdHocID int           IDENTITY(1,1) NOT NULL PRIMARY KEY,
    SalesRepID       int           NOT NULL,
    Description      varchar(100)  NOT NULL,
    Commission       decimal(19,4) NOT NULL,
    InvoiceID        int           NULL,
    FirstPeriod      int           NOT NULL,
    LastPeriod       int           NOT NULL,
    UpdaterID        varchar(20)   NOT NULL,
    LastUpdate       datetime      NOT NULL
);
GO

-- List of a sales rep's payables (host list dialog CT_PAYABLES; the list adds "WHERE cp.SalesRepID=n") --
INSERT INTO ListDialogTypes (DialogType, DialogTitle, SelectSQL, IDColumn) VALUES ('CT_PAYABLES', 'Commission payables', 'SELECT cp.PayableID, cp.ActualPeriod, i.InvoiceNumber, ct.Name AS CommissionType, cc.ShortName AS Category, cp.Description, cp.Commissionable, cp.Rate, cp.Amount, s.Name AS Status FROM CTCommissionPayables cp INNER JOIN CTCommissionStates s ON s.StateID = cp.StateID LEFT OUTER JOIN CTCommissionTypes ct ON ct.CommissionTypeID = cp.CommissionTypeID LEFT OUTER JOIN CTCommissionCategories cc ON cc.CategoryID = cp.CategoryID LEFT OUTER JOIN ARInvoices i ON i.InvoiceID = cp.InvoiceID', 'PayableID');
INSERT INTO ListDialogColumns (DialogType, ColumnOrder, FieldName, Title, Width, Format) VALUES ('CT_PAYABLES', 1, 'ActualPeriod', 'Period', 60, NULL);
INSERT INTO ListDialogColumns (DialogType, ColumnOrder, FieldName, Title, Width, Format) VALUES ('CT_PAYABLES', 2, 'InvoiceNumber', 'Invoice', 80, NULL);
INSERT INTO ListDialogColumns (DialogType, ColumnOrder, FieldName, Title, Width, Format) VALUES ('CT_PAYABLES', 3, 'CommissionType', 'Type', 120, NULL);
INSERT INTO ListDialogColumns (DialogType, ColumnOrder, FieldName, Title, Width, Format) VALUES ('CT_PAYABLES', 4, 'Category', 'Category', 60, NULL);
INSERT INTO ListDialogColumns (DialogType, ColumnOrder, FieldName, Title, Width, Format) VALUES ('CT_PAYABLES', 5, 'Description', 'Description', 240, NULL);
INSERT INTO ListDialogColumns (DialogType, ColumnOrder, FieldName, Title, Width, Format) VALUES ('CT_PAYABLES', 6, 'Commissionable', 'Commissionable', 100, 'N2');
INSERT INTO ListDialogColumns (DialogType, ColumnOrder, FieldName, Title, Width, Format) VALUES ('CT_PAYABLES', 7, 'Rate', 'Rate', 60, 'N4');
INSERT INTO ListDialogColumns (DialogType, ColumnOrder, FieldName, Title, Width, Format) VALUES ('CT_PAYABLES', 8, 'Amount', 'Amount', 90, 'N2');
INSERT INTO ListDialogColumns (DialogType, ColumnOrder, FieldName, Title, Width, Format) VALUES ('CT_PAYABLES', 9, 'Status', 'Status', 70, NULL);
GO
