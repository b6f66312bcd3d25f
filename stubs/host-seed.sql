-- Stand-in for the host ERP's databases on SQL Server: the system database CoSystem and one
-- company database (ECMDEMO), with only the host tables that this program reads and a little
-- sample data. Loaded by stubs/db.sh into MariaDB running in MSSQL sql_mode (double quotes
-- quote names, strings take single quotes, [brackets] work for names).
-- The CT* tables are not here: the program creates them itself (ECM_Schema.sql).
-- Running this file drops and recreates both databases.

DROP DATABASE IF EXISTS CoSystem;
DROP DATABASE IF EXISTS ECMDEMO;

CREATE DATABASE CoSystem CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci;
CREATE DATABASE ECMDEMO CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci;

-- =============================================================================================
-- CoSystem: the system database
-- =============================================================================================
USE CoSystem;

-- ---- Companies -------------------------------------------------------------------------------
-- A logon profile names a CompanyID; DBName is the company database to change to.
CREATE TABLE CoDBTypes (
    DBTypeID int NOT NULL PRIMARY KEY,
    DBType   varchar(50) NOT NULL
);
INSERT INTO CoDBTypes (DBTypeID, DBType) VALUES (1, 'Company');

CREATE TABLE CoCompanies (
    CompanyID varchar(20) NOT NULL PRIMARY KEY,
    DBName    varchar(128) NOT NULL,
    DBTypeID  int NOT NULL
);
INSERT INTO CoCompanies (CompanyID, DBName, DBTypeID) VALUES ('DEMO', 'ECMDEMO', 1);

-- ---- Application compatibility ---------------------------------------------------------------
-- AppVersion is the application's major.minor; DBVersion the company database version
-- (CoVersion.Version) that this application version runs on.
CREATE TABLE CoAppCompatibility (
    AppName    varchar(20) NOT NULL,
    AppVersion varchar(10) NOT NULL,
    DBVersion  varchar(10) NOT NULL
);
INSERT INTO CoAppCompatibility (AppName, AppVersion, DBVersion) VALUES ('ECM', '4.5', '21.1');

-- ---- Stand-in function for T-SQL DATEDIFF(day, a, b) (see stubs/TSql.cs) ---------------------
-- Counts day boundaries from a to b, as T-SQL does.
CREATE FUNCTION DateDiffDay(a DATETIME, b DATETIME) RETURNS INT DETERMINISTIC
    RETURN DATEDIFF(b, a);

-- =============================================================================================
-- ECMDEMO: the company database
-- =============================================================================================
USE ECMDEMO;

-- ---- Stand-in function for T-SQL DATEDIFF(day, a, b) (see stubs/TSql.cs) ---------------------
CREATE FUNCTION DateDiffDay(a DATETIME, b DATETIME) RETURNS INT DETERMINISTIC
    RETURN DATEDIFF(b, a);

-- ---- Database version ------------------------------------------------------------------------
CREATE TABLE CoVersion (
    Version varchar(20) NOT NULL
);
INSERT INTO CoVersion (Version) VALUES ('21.1');

-- ---- Users and protected data ----------------------------------------------------------------
CREATE TABLE CoUsers (
    UserID   varchar(20) NOT NULL PRIMARY KEY,
    UserName varchar(60) NOT NULL,
    Active   bit NOT NULL
);
INSERT INTO CoUsers (UserID, UserName, Active) VALUES
    ('ADMIN',  'System Administrator', 1),
    ('JSMITH', 'John Smith',           1),
    ('MOLD',   'Mary Old (left)',      0);

-- CategoryID 1 = password. ValueHash = lowercase hex SHA-256 of the UTF-8 bytes of
-- UPPER(UserID) + ':' + password. Sample passwords: ADMIN 'demo', JSMITH 'smith'.
CREATE TABLE CoProtectedData (
    ObjectKey  varchar(50) NOT NULL,
    CategoryID int NOT NULL,
    ValueHash  varchar(64) NOT NULL,
    PRIMARY KEY (ObjectKey, CategoryID)
);
INSERT INTO CoProtectedData (ObjectKey, CategoryID, ValueHash) VALUES
    ('ADMIN',  1, '4b326434b3ae3e46250efe26b5e5530a4536c66788182da25216e7cd1ffa118b'),
    ('JSMITH', 1, '6583dee6f509392ba3a1c7f2921fb5257217cb7d7fdedcb701da2ef9b6ba0390');

-- ---- Branches --------------------------------------------------------------------------------
-- The main branch's external name is shown as the company name.
CREATE TABLE GLBranches (
    BranchID           int NOT NULL PRIMARY KEY,
    Branch             varchar(20) NOT NULL,
    BranchNameExternal varchar(100) NOT NULL,
    MainBranch         bit NOT NULL
);
INSERT INTO GLBranches (BranchID, Branch, BranchNameExternal, MainBranch) VALUES
    (1, 'MAIN',  'Demo Office Systems',       1),
    (2, 'NORTH', 'Demo Office Systems North', 0);

-- ---- Sales reps ------------------------------------------------------------------------------
CREATE TABLE SHAgents (
    AgentID   int NOT NULL PRIMARY KEY,
    Agent     varchar(20) NOT NULL,
    FirstName varchar(30) NOT NULL,
    LastName  varchar(30) NOT NULL,
    Active    bit NOT NULL,
    BranchID  int NOT NULL
);
INSERT INTO SHAgents (AgentID, Agent, FirstName, LastName, Active, BranchID) VALUES
    (1, 'JDOE',  'Jane',  'Doe',  1, 1),
    (2, 'BLEE',  'Bob',   'Lee',  1, 1),
    (3, 'CWONG', 'Carla', 'Wong', 1, 2);

-- ---- Items and categories --------------------------------------------------------------------
CREATE TABLE ICCategories (
    CategoryID  int NOT NULL PRIMARY KEY,
    Category    varchar(20) NOT NULL,
    Description varchar(100) NOT NULL
);
INSERT INTO ICCategories (CategoryID, Category, Description) VALUES
    (1, 'HW',  'Hardware'),
    (2, 'SUP', 'Supplies'),
    (3, 'SVC', 'Service');

-- ItemTypeID: 1 stock item, 2 service/labour (sample values). OutCost: the cost that gross
-- profit on out cost (GPO) counts, where the dealer sets one.
CREATE TABLE ICItems (
    ItemID      int NOT NULL PRIMARY KEY,
    Item        varchar(30) NOT NULL,
    Description varchar(100) NOT NULL,
    CategoryID  int NOT NULL,
    ItemTypeID  int NOT NULL,
    OutCost     decimal(19,4) NULL
);
INSERT INTO ICItems (ItemID, Item, Description, CategoryID, ItemTypeID, OutCost) VALUES
    (1, 'MFP-C300',    'Colour MFP, 30 ppm',         1, 1, 4000.00),
    (2, 'PRN-M40',     'Mono laser printer, 40 ppm', 1, 1, 1000.00),
    (3, 'TNR-C300-K',  'Black toner for MFP-C300',   2, 1, NULL),
    (4, 'PAPER-A4',    'Copy paper A4, box',         2, 1, NULL),
    (5, 'SVC-INSTALL', 'Installation and set-up',    3, 2, NULL),
    (6, 'SVC-LABOUR',  'Service labour, per hour',   3, 2, NULL);

-- ---- Customers -------------------------------------------------------------------------------
CREATE TABLE ARCustomers (
    CustomerID     int NOT NULL PRIMARY KEY,
    CustomerNumber varchar(20) NOT NULL,
    CustomerName   varchar(100) NOT NULL
);
INSERT INTO ARCustomers (CustomerID, CustomerNumber, CustomerName) VALUES
    (1, 'C1001', 'Acme Dental'),
    (2, 'C1002', 'Birch and Co Accountants'),
    (3, 'C1003', 'Cedar Valley School');

-- ---- Invoices and credit memos ---------------------------------------------------------------
-- TypeID 1 sales invoice, 2 credit memo (negative amounts; ApplyToID names the invoice it
-- credits), 3 service invoice, 4 contract invoice.
-- AgentID is the sales rep. DatePeriod is year*100+month. VoidID is not NULL on a voided
-- invoice. Due = Amount less receipts and credit memos applied.
-- ContractID names the contract (SCContracts) that a contract invoice bills.
CREATE TABLE ARInvoices (
    InvoiceID     int NOT NULL PRIMARY KEY,
    InvoiceNumber varchar(20) NOT NULL,
    CustomerID    int NOT NULL,
    BranchID      int NOT NULL,
    AgentID       int NOT NULL,
    Date          datetime NOT NULL,
    DatePeriod    int NOT NULL,
    Amount        decimal(19,4) NOT NULL,
    Due           decimal(19,4) NOT NULL,
    VoidID        int NULL,
    ApplyToID     int NULL,
    TypeID        int NOT NULL,
    ContractID    int NULL
);
INSERT INTO ARInvoices (InvoiceID, InvoiceNumber, CustomerID, BranchID, AgentID, Date, DatePeriod, Amount, Due, VoidID, ApplyToID, TypeID) VALUES
    (1, 'INV-1001', 1, 1, 1, '2026-11-05', 202611,  5400.00,    0.00, NULL, NULL, 1), -- paid 28 Nov
    (2, 'INV-1002', 2, 1, 2, '2026-11-12', 202611,   320.00,    0.00, NULL, NULL, 1), -- credited 110, paid 210 on 20 Dec
    (3, 'INV-1003', 3, 2, 3, '2026-11-20', 202611,  1250.00,    0.00,    1, NULL, 1), -- voided
    (4, 'INV-1004', 1, 1, 1, '2026-12-03', 202612,   820.00,  320.00, NULL, NULL, 1), -- 500 paid 30 Dec
    (5, 'INV-1005', 2, 1, 2, '2026-12-15', 202612,  3100.00, 3100.00, NULL, NULL, 1), -- open
    (6, 'INV-1006', 3, 2, 3, '2026-12-18', 202612,   470.00,    0.00, NULL, NULL, 1), -- paid 10 Jan
    (7, 'CM-1007',  2, 1, 2, '2026-12-22', 202612,  -110.00,    0.00, NULL,    2, 2), -- credit memo on INV-1002
    (8, 'INV-1008', 1, 1, 1, '2027-01-08', 202701,  1070.00, 1070.00, NULL, NULL, 3), -- open, service
    (9, 'INV-1009', 3, 2, 3, '2027-01-14', 202701,   550.00,    0.00, NULL, NULL, 1); -- paid from cash on account
INSERT INTO ARInvoices (InvoiceID, InvoiceNumber, CustomerID, BranchID, AgentID, Date, DatePeriod, Amount, Due, VoidID, ApplyToID, TypeID, ContractID) VALUES
    (10, 'INV-1010', 1, 1, 1, '2027-01-04', 202701,   180.00,  180.00, NULL, NULL, 4, 2), -- open, contract CT-2001
    (11, 'INV-1011', 2, 1, 2, '2027-01-04', 202701,   450.00,  450.00, NULL, NULL, 4, 3); -- open, contract CT-2002

CREATE TABLE ARInvoiceDetails (
    InvoiceDetailID int NOT NULL PRIMARY KEY,
    InvoiceID       int NOT NULL,
    DetailOrdinal   int NOT NULL,
    ItemID          int NOT NULL,
    Description     varchar(100) NOT NULL,
    Quantity        decimal(19,4) NOT NULL,
    Price           decimal(19,4) NOT NULL,
    Cost            decimal(19,4) NOT NULL,
    Amount          decimal(19,4) NOT NULL
);
INSERT INTO ARInvoiceDetails (InvoiceDetailID, InvoiceID, DetailOrdinal, ItemID, Description, Quantity, Price, Cost, Amount) VALUES
    ( 1, 1, 1, 1, 'Colour MFP, 30 ppm',          1, 4800.00, 3600.00, 4800.00),
    ( 2, 1, 2, 5, 'Installation and set-up',     1,  600.00,  250.00,  600.00),
    ( 3, 2, 1, 3, 'Black toner for MFP-C300',    2,  110.00,   70.00,  220.00),
    ( 4, 2, 2, 4, 'Copy paper A4, box',          4,   25.00,   16.00,  100.00),
    ( 5, 3, 1, 2, 'Mono laser printer, 40 ppm',  1, 1250.00,  900.00, 1250.00),
    ( 6, 4, 1, 6, 'Service labour, per hour',    4,   95.00,   40.00,  380.00),
    ( 7, 4, 2, 3, 'Black toner for MFP-C300',    4,  110.00,   70.00,  440.00),
    ( 8, 5, 1, 2, 'Mono laser printer, 40 ppm',  2, 1250.00,  900.00, 2500.00),
    ( 9, 5, 2, 5, 'Installation and set-up',     1,  600.00,  250.00,  600.00),
    (10, 6, 1, 4, 'Copy paper A4, box',         10,   25.00,   16.00,  250.00),
    (11, 6, 2, 3, 'Black toner for MFP-C300',    2,  110.00,   70.00,  220.00),
    (12, 7, 1, 3, 'Black toner for MFP-C300',   -1,  110.00,   70.00, -110.00),
    (13, 8, 1, 6, 'Service labour, per hour',    6,   95.00,   40.00,  570.00),
    (14, 8, 2, 4, 'Copy paper A4, box',         20,   25.00,   16.00,  500.00),
    (15, 9, 1, 3, 'Black toner for MFP-C300',    5,  110.00,   70.00,  550.00),
    (16, 10, 1, 6, 'Contract CT-2001, January',  1,  180.00,    0.00,  180.00),
    (17, 11, 1, 6, 'Contract CT-2002, January',  1,  450.00,    0.00,  450.00);

-- ---- Receipts --------------------------------------------------------------------------------
-- A receipt that applies earlier cash on account names that receipt in AppliedID; the cash on
-- account itself has no detail lines.
CREATE TABLE ARReceipts (
    ReceiptID     int NOT NULL PRIMARY KEY,
    ReceiptNumber varchar(20) NOT NULL,
    CustomerID    int NOT NULL,
    Date          datetime NOT NULL,
    DatePeriod    int NOT NULL,
    Amount        decimal(19,4) NOT NULL,
    AppliedID     int NULL
);
INSERT INTO ARReceipts (ReceiptID, ReceiptNumber, CustomerID, Date, DatePeriod, Amount, AppliedID) VALUES
    (1, 'R-5001', 1, '2026-11-28', 202611, 5400.00, NULL),
    (2, 'R-5002', 2, '2026-12-20', 202612,  210.00, NULL),
    (3, 'R-5003', 1, '2026-12-30', 202612,  500.00, NULL),
    (4, 'R-5004', 3, '2027-01-10', 202701,  470.00, NULL),
    (5, 'R-5005', 3, '2027-01-12', 202701,  550.00, NULL), -- cash on account
    (6, 'R-5006', 3, '2027-01-20', 202701,  550.00,    5); -- applies R-5005 to INV-1009

CREATE TABLE ARReceiptDetails (
    ReceiptDetailID int NOT NULL PRIMARY KEY,
    ReceiptID       int NOT NULL,
    InvoiceID       int NOT NULL,
    Amount          decimal(19,4) NOT NULL
);
INSERT INTO ARReceiptDetails (ReceiptDetailID, ReceiptID, InvoiceID, Amount) VALUES
    (1, 1, 1, 5400.00),
    (2, 2, 2,  210.00),
    (3, 3, 4,  500.00),
    (4, 4, 6,  470.00),
    (5, 6, 9,  550.00);

-- ---- Sales order shipments -------------------------------------------------------------------
-- A shipment names the invoice that bills it (InvoiceID), NULL while it is not billed yet.
CREATE TABLE SOShipments (
    ShipmentID     int NOT NULL PRIMARY KEY,
    ShipmentNumber varchar(20) NOT NULL,
    CustomerID     int NOT NULL,
    AgentID        int NOT NULL,
    Date           datetime NOT NULL,
    InvoiceID      int NULL
);
INSERT INTO SOShipments (ShipmentID, ShipmentNumber, CustomerID, AgentID, Date, InvoiceID) VALUES
    (1, 'SH-3001', 2, 2, '2026-12-12', 5),    -- billed by INV-1005
    (2, 'SH-3002', 1, 1, '2027-01-05', NULL); -- not billed yet

CREATE TABLE SOShipmentDetails (
    ShipmentDetailID int NOT NULL PRIMARY KEY,
    ShipmentID       int NOT NULL,
    DetailOrdinal    int NOT NULL,
    ItemID           int NOT NULL,
    Quantity         decimal(19,4) NOT NULL,
    Price            decimal(19,4) NOT NULL,
    Cost             decimal(19,4) NOT NULL,
    Amount           decimal(19,4) NOT NULL
);
INSERT INTO SOShipmentDetails (ShipmentDetailID, ShipmentID, DetailOrdinal, ItemID, Quantity, Price, Cost, Amount) VALUES
    (1, 1, 1, 2, 2, 1250.00, 900.00, 2500.00),
    (2, 1, 2, 5, 1,  600.00, 250.00,  600.00),
    (3, 2, 1, 1, 1, 4800.00, 3600.00, 4800.00);

-- ---- Contract codes (the qualifiers of contract invoices) ------------------------------------
-- IncludesSupplies: the contract covers supplies, so its invoices also carry a supply commission.
CREATE TABLE SCContractCodes (
    ContractCodeID   int NOT NULL PRIMARY KEY,
    ContractCode     varchar(20) NOT NULL,
    Description      varchar(100) NOT NULL,
    IncludesSupplies bit NOT NULL
);
INSERT INTO SCContractCodes (ContractCodeID, ContractCode, Description, IncludesSupplies) VALUES
    (1, 'SVC',   'Service only',                   0),
    (2, 'ALLIN', 'All-inclusive, supplies included', 1);

-- ---- Service contracts (contract dates, ages and reassignments) ------------------------------
-- A contract number (major) is kept through renewals; each renewal is a new minor. The contract
-- code (SCContractCodes) is the contract's type.
CREATE TABLE SCContracts (
    ContractID     int NOT NULL PRIMARY KEY,
    ContractMajor  varchar(20) NOT NULL,
    ContractMinor  int NOT NULL,
    CustomerID     int NOT NULL,
    ContractCodeID int NOT NULL,
    AgentID        int NOT NULL,
    StartDate      datetime NOT NULL,
    ExpirationDate datetime NOT NULL
);
INSERT INTO SCContracts (ContractID, ContractMajor, ContractMinor, CustomerID, ContractCodeID, AgentID, StartDate, ExpirationDate) VALUES
    (1, 'CT-2001', 1, 1, 1, 1, '2024-03-01', '2025-02-28'),
    (2, 'CT-2001', 2, 1, 1, 1, '2025-03-01', '2027-02-28'), -- renewal
    (3, 'CT-2002', 1, 2, 2, 2, '2026-06-01', '2027-05-31'),
    (4, 'CT-2003', 1, 3, 1, 3, '2026-11-01', '2029-10-31');

-- ---- List dialogs ----------------------------------------------------------------------------
-- A list dialog type (ListDialogTypes) lists the rows of SelectSQL: the ID column (IDColumn)
-- first, then the display columns in the order of ListDialogColumns (FieldName = the select's
-- column name, Width in pixels, Format a .NET format string, NULL for as is). SelectSQL has no
-- WHERE or ORDER BY: a dialog group's detail adds its AdditionalWhere ("WHERE ...").
-- A dialog group (ListDialogGroups) offers several list dialogs (ListDialogGroupDetails); a
-- detail with a SecuredObjectID is shown only to users with rights to that object (CoUserRights).
CREATE TABLE ListDialogTypes (
    DialogType        varchar(50) NOT NULL PRIMARY KEY,
    DialogTitle       varchar(100) NOT NULL,
    SelectSQL         varchar(4000) NOT NULL,
    IDColumn          varchar(64) NOT NULL,
    IsProcType        bit NOT NULL DEFAULT 0,
    InterfaceObjectID int NULL
);
INSERT INTO ListDialogTypes (DialogType, DialogTitle, SelectSQL, IDColumn) VALUES
    ('AR_INVOICES', 'Invoices', 'SELECT i.InvoiceID, i.InvoiceNumber, c.CustomerName, i.Date, i.Amount, i.Due FROM ARInvoices i INNER JOIN ARCustomers c ON c.CustomerID = i.CustomerID', 'InvoiceID'),
    ('AR_RECEIPTS', 'Receipts', 'SELECT r.ReceiptID, r.ReceiptNumber, c.CustomerName, r.Date, r.Amount FROM ARReceipts r INNER JOIN ARCustomers c ON c.CustomerID = r.CustomerID', 'ReceiptID');

CREATE TABLE ListDialogColumns (
    DialogType  varchar(50) NOT NULL,
    ColumnOrder int NOT NULL,
    FieldName   varchar(64) NOT NULL,
    Title       varchar(100) NOT NULL,
    Width       int NOT NULL,
    Format      varchar(20) NULL,
    PRIMARY KEY (DialogType, ColumnOrder)
);
INSERT INTO ListDialogColumns (DialogType, ColumnOrder, FieldName, Title, Width, Format) VALUES
    ('AR_INVOICES', 1, 'InvoiceNumber', 'Invoice',  90, NULL),
    ('AR_INVOICES', 2, 'CustomerName',  'Customer', 200, NULL),
    ('AR_INVOICES', 3, 'Date',          'Date',     80, 'd'),
    ('AR_INVOICES', 4, 'Amount',        'Amount',   90, 'N2'),
    ('AR_INVOICES', 5, 'Due',           'Due',      90, 'N2'),
    ('AR_RECEIPTS', 1, 'ReceiptNumber', 'Receipt',  90, NULL),
    ('AR_RECEIPTS', 2, 'CustomerName',  'Customer', 200, NULL),
    ('AR_RECEIPTS', 3, 'Date',          'Date',     80, 'd'),
    ('AR_RECEIPTS', 4, 'Amount',        'Amount',   90, 'N2');

CREATE TABLE ListDialogGroups (
    GroupID             int NOT NULL PRIMARY KEY,
    GroupName           varchar(50) NOT NULL,
    AdditionalWhereDesc varchar(100) NOT NULL DEFAULT ''
);
INSERT INTO ListDialogGroups (GroupID, GroupName) VALUES (1, 'AR');

CREATE TABLE ListDialogGroupDetails (
    GroupDetailID              int NOT NULL PRIMARY KEY,
    GroupID                    int NOT NULL,
    DialogType                 varchar(50) NOT NULL,
    Description                varchar(100) NOT NULL DEFAULT '',
    AdditionalWhere            varchar(1000) NOT NULL DEFAULT '',
    AdditionalWhere2           varchar(1000) NOT NULL DEFAULT '',
    DefaultFilter              varchar(1000) NOT NULL DEFAULT '',
    ReferenceColPosition       int NULL,
    TransactionTypeColPosition int NULL,
    SecuredObjectID            varchar(50) NOT NULL DEFAULT ''
);
INSERT INTO ListDialogGroupDetails (GroupDetailID, GroupID, DialogType, Description, AdditionalWhere, SecuredObjectID) VALUES
    (1, 1, 'AR_INVOICES', '',              '',                 ''),
    (2, 1, 'AR_INVOICES', 'Open invoices', 'WHERE i.Due <> 0', ''),
    (3, 1, 'AR_RECEIPTS', '',              '',                 'ARReceipts');

-- ---- Rights ----------------------------------------------------------------------------------
-- A user's right level on a secured object: 1 view, 2 save with approval, 3 save without
-- approval. No row: no rights.
CREATE TABLE CoUserRights (
    UserID          varchar(20) NOT NULL,
    SecuredObjectID varchar(50) NOT NULL,
    RightLevel      int NOT NULL,
    PRIMARY KEY (UserID, SecuredObjectID)
);
INSERT INTO CoUserRights (UserID, SecuredObjectID, RightLevel) VALUES
    ('ADMIN',  'ARReceipts',    3),
    ('ADMIN',  'CoExportLists', 3),
    ('JSMITH', 'ARReceipts',    1);

-- ---- Lookup filters --------------------------------------------------------------------------
-- The filters a lookup control type offers (CtlLookUpCtrlTypeFilters; FilterString is the SQL
-- condition, Complex when it holds replace matches). A form's lookup (FormID, LookupName) takes
-- a filter on in CtlLookUpCtrlTypeFormFilters; its replace matches are filled from another
-- lookup of the form (CtlLookUpCtrlTypeFormFilterDpds).
CREATE TABLE CtlLookUpCtrlTypeFilters (
    TypeFilterID   int NOT NULL PRIMARY KEY,
    LookupCtrlType varchar(50) NOT NULL,
    FilterName     varchar(50) NOT NULL,
    DisplayName    varchar(100) NOT NULL,
    FilterString   varchar(1000) NOT NULL,
    Complex        bit NOT NULL,
    CodeDependent  bit NOT NULL,
    StaticFilter   bit NULL
);
INSERT INTO CtlLookUpCtrlTypeFilters (TypeFilterID, LookupCtrlType, FilterName, DisplayName, FilterString, Complex, CodeDependent, StaticFilter) VALUES
    (1, 'AR_INVOICE_NUMBER', 'OPEN',     'Open invoices',              'Due <> 0',                 0, 0, 1),
    (2, 'AR_INVOICE_NUMBER', 'SALESREP', 'Invoices of the sales rep',  'AgentID = [@SalesRepID]',  1, 0, NULL),
    (3, 'AR_RECEIPT_NUMBER', 'OPEN',     'Receipts on account',        'AppliedID IS NULL',        0, 0, NULL);

CREATE TABLE CtlLookUpCtrlTypeFormFilters (
    TypeFormFilterID int NOT NULL PRIMARY KEY,
    TypeFilterID     int NOT NULL,
    FormID           int NOT NULL,
    LookupName       varchar(50) NOT NULL
);
INSERT INTO CtlLookUpCtrlTypeFormFilters (TypeFormFilterID, TypeFilterID, FormID, LookupName) VALUES
    (1, 2, 1, 'lkupInvoice');

CREATE TABLE CtlLookUpCtrlTypeFormFilterDpds (
    TypeFormFilterID         int NOT NULL,
    ReplaceMatch             varchar(50) NOT NULL,
    DependentLookup          varchar(50) NOT NULL,
    DependentFormID          int NOT NULL,
    DependentLookupFieldName varchar(50) NOT NULL,
    Required                 bit NOT NULL
);
INSERT INTO CtlLookUpCtrlTypeFormFilterDpds (TypeFormFilterID, ReplaceMatch, DependentLookup, DependentFormID, DependentLookupFieldName, Required) VALUES
    (1, '[@SalesRepID]', 'lkupSalesRep', 1, 'AgentID', 1);

-- The filters of a lookup control type, with the form filter ID (0 when the form's lookup has
-- not taken the filter on).
CREATE PROCEDURE CtlGetLookUpCtrlTypeFormFilters(IN pLookupCtrlType varchar(50), IN pFormID int, IN pLookupName varchar(50))
    SELECT f.TypeFilterID, IFNULL(ff.TypeFormFilterID, 0) AS TypeFormFilterID, f.FilterName, f.DisplayName,
           f.FilterString, f.Complex, f.CodeDependent, f.StaticFilter
    FROM CtlLookUpCtrlTypeFilters f
    LEFT OUTER JOIN CtlLookUpCtrlTypeFormFilters ff ON ff.TypeFilterID = f.TypeFilterID AND ff.FormID = pFormID AND ff.LookupName = pLookupName
    WHERE f.LookupCtrlType = pLookupCtrlType
    ORDER BY f.TypeFilterID;

-- The replace matches of a form filter and the lookups that fill them.
CREATE PROCEDURE CtlGetLookUpCtrlTypeFormFilterDpds(IN pTypeFormFilterID int)
    SELECT ReplaceMatch, DependentLookup, DependentFormID, DependentLookupFieldName, Required
    FROM CtlLookUpCtrlTypeFormFilterDpds
    WHERE TypeFormFilterID = pTypeFormFilterID;

-- ---- Lookup definitions (DG.DB.Utils.ControlBL.CoLookupCtrlType) ----------------------------
-- A lookup box finds the row of TableName whose CodeField equals what the user types and
-- reports its IDField.
CREATE TABLE CtlLookUpCtrlTypes (
    LookupCtrlType varchar(50)  NOT NULL PRIMARY KEY,
    TableName      varchar(128) NOT NULL,
    CodeField      varchar(128) NOT NULL,
    IDField        varchar(128) NOT NULL
);
INSERT INTO CtlLookUpCtrlTypes (LookupCtrlType, TableName, CodeField, IDField) VALUES
    ('AR_INVOICE_NUMBER', 'ARInvoices', 'InvoiceNumber', 'InvoiceID');
