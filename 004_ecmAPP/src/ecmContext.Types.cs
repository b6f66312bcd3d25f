namespace ecmAPP
{
    public partial class ecmContext
    {
        public enum SchemaStatus
        {
            OK,
            NotInstalled,
            OutOfDate
        }

        /// <summary>State of a payable or base data row (CTCommissionStates).</summary>
        public enum CommissionStatus
        {
            Unknown = 1,
            Pending = 2,
            Eligible = 3,
            OnHold = 4,
            Expired = 5,
            Paid = 6,
            Concluded = 7
        }

        /// <summary>When an invoice's commission becomes payable (CTEligibilityModes).</summary>
        public enum EligibilityMode
        {
            None = 1,
            Issued = 2,
            Paid = 3,
            Timely = 4
        }

        /// <summary>Invoice types that eligibility rules are kept for (CTInvoiceTypes).</summary>
        public enum InvoiceType
        {
            Sales = 1,
            Service = 2,
            Contract = 3,
            Other = 4
        }

        /// <summary>
        /// Commission types (CTCommissionTypes): the source types below FirstNonSource come from the
        /// host's transactions; FirstNonSource and above are entered or awarded.
        /// </summary>
        public enum CommissionType
        {
            SalesInvoice = 1,
            StandardCreditMemo = 2,
            ServiceInvoice = 3,
            ContractInvoice = 4,
            VoidedInvoice = 5,
            SOShipment = 6,
            FirstNonSource = 20
        }

        /// <summary>Commission period frequencies (CTPeriodTypes); a larger ID is a lower frequency.</summary>
        public enum PeriodType
        {
            Weekly = 1,
            TwoWeekly = 2,
            Monthly = 3
        }

        /// <summary>How the first week period of a year is placed (CTWeekStartModes).</summary>
        public enum WeekStartMode
        {
            FirstFullWeek = 1,
            FirstPartialWeek = 2,
            FirstDayOfYear = 3
        }

        /// <summary>Commission categories (CTCommissionCategories), as frmSchemaLoad labels them.</summary>
        public enum CommissionCategory
        {
            HW = 1,
            SUP = 2,
            SVC = 3,
            CTR = 4,
            SFTW = 5,
            CONS = 6,
            OTH = 7,
            OTH2 = 8,
            OTH3 = 9,
            OTH4 = 10
        }

        /// <summary>State of a commission period (CTCommissionPeriods.StateID); Open when not processed.</summary>
        public enum CommissionPeriodState
        {
            Open = 0,
            Processed = 1,
            Finalized = 2
        }

        /// <summary>Which commission types a list shows: all of them, or the source types less voids.</summary>
        public enum CommissionTypeSelection
        {
            SourceAndAwards,
            SourceLessVoids
        }

        /// <summary>What an invoice mode takes as the commissionable amount (CTInvoiceModes.CommissionModeID).</summary>
        public enum CommissionMode
        {
            Revenue = 1,
            GP = 2,
            GPO = 3
        }

        /// <summary>Kinds of sales rep rates (CTSalesRepRates.RateTypeID); Boost rates come from the rules.</summary>
        public enum SalesRateTypes
        {
            Base = 1,
            Boost = 2
        }

        /// <summary>Commission rule types (CTCommissionRuleTypes).</summary>
        public enum RuleType
        {
            ContextEligibility = 1,
            Hurdle = 2,
            Quota = 3
        }

        /// <summary>
        /// Rows of a sales rep's draw reconciliation; Draw, Reconciliation and NonRecoverable are
        /// the entered ones (CTDrawEntries.EntryTypeID).
        /// </summary>
        public enum DrawEntryType
        {
            Unspecified = 0,
            BeginningBalance = 1,
            Draw = 2,
            Commission = 3,
            Reconciliation = 4,
            NonRecoverable = 5
        }
    }
}
