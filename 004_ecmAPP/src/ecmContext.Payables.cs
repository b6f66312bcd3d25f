using System;
using System.Collections;
using System.Windows.Forms;
using DG.DB;
using DG.Environment;

namespace ecmAPP
{
    public partial class ecmContext
    {
        #region Ad hoc payments

        /// <summary>The host's number of an invoice, "" when there is no such invoice.</summary>
        public static string InvoiceNumberForInvoiceID(int invoiceID)
        {
            Results rs;
            SQLString sql = new SQLString();
            sql.Append("SELECT InvoiceNumber FROM ARInvoices WHERE InvoiceID = [@InvoiceID]");
            sql.addInt("@InvoiceID", invoiceID);
            string invoiceNumber = Connection.ExecuteSQLStringWithRs(sql, out rs) ? rs.FieldValueString("InvoiceNumber").Trim() : "";
            Connection.CloseResults(rs);
            return invoiceNumber;
        }

        /// <summary>
        /// Fills the list with the non-source payables (ad hoc payments and awards) of a period, or
        /// with those of one invoice in it when invoiceID is above 0. Text = payable ID, Tag = payable
        /// ID; SubItems: sequence, sales person (Tag = rep ID), description, amount (Tag = currency),
        /// invoice number (Tag = invoice ID, 0 for none), user entered (Tag = bool).
        /// </summary>
        public static void PopulateAdHocList(ListView list, int commissionPeriod, int invoiceID)
        {
            Results rs;
            SQLString sql = new SQLString();
            sql.Append("SELECT cp.PayableID, cp.SalesRepID, ag.FirstName, ag.LastName, cp.Description, cp.Amount," +
                       " ISNULL(cp.InvoiceID, 0) AS InvoiceID, ISNULL(ari.InvoiceNumber, '') AS InvoiceNumber, cp.UserEntered" +
                       " FROM CTCommissionPayables cp" +
                       " LEFT OUTER JOIN SHAgents ag ON ag.AgentID = cp.SalesRepID" +
                       " LEFT OUTER JOIN ARInvoices ari ON ari.InvoiceID = cp.InvoiceID" +
                       " WHERE cp.ActualPeriod = [@Period] AND cp.CommissionTypeID >= [@FirstNonSource]");
            if (invoiceID > 0)
            {
                sql.Append(" AND cp.InvoiceID = [@InvoiceID]");
                sql.addInt("@InvoiceID", invoiceID);
            }
            sql.Append(" ORDER BY cp.PayableID");
            sql.addInt("@Period", commissionPeriod);
            sql.addInt("@FirstNonSource", (int)CommissionType.FirstNonSource);

            list.Items.Clear();
            if (Connection.ExecuteSQLStringWithRs(sql, out rs))
            {
                for (int sequence = 1; rs.HasMoreRecords(); rs.MoveNext(), sequence++)
                {
                    ListViewItem item = list.Items.Add(rs.FieldValueString("PayableID"));
                    item.Tag = rs.FieldValueInt("PayableID");
                    item.SubItems.Add(sequence.ToString());
                    item.SubItems.Add(SalesRepName(rs)).Tag = rs.FieldValueInt("SalesRepID");
                    item.SubItems.Add(rs.FieldValueString("Description"));
                    currency amount = rs.FieldValueDecimal("Amount");
                    item.SubItems.Add(amount.ToString()).Tag = amount;
                    item.SubItems.Add(rs.FieldValueString("InvoiceNumber").Trim()).Tag = rs.FieldValueInt("InvoiceID");
                    bool userEntered = rs.FieldValueBool("UserEntered");
                    item.SubItems.Add(userEntered ? "Yes" : "No").Tag = userEntered;
                }
            }
            Connection.CloseResults(rs);
        }

        /// <summary>Refuses a change to the ad hoc payments of a finalized period.</summary>
        private static void CheckAdHocPeriodOpen(int commissionPeriod)
        {
            if (CommissionPeriodStatus(commissionPeriod) == CommissionPeriodState.Finalized)
            {
                throw new InvalidOperationException("Commission period " + commissionPeriod.ToString() + " is finalized: its ad hoc commission payments cannot be changed.");
            }
        }

        /// <summary>
        /// Adds an ad hoc payment: a user-entered payable of the first non-source type with no base
        /// data (no commissionable amount or rate, as a recurring ad hoc's), Eligible, in the
        /// category given. invoiceID -1 (or 0) means no invoice.
        /// </summary>
        public static void CreateAdHocCommissionPayment(int commissionPeriod, int salesRepID, string description, currency amount, CommissionCategory category, int invoiceID)
        {
            CheckAdHocPeriodOpen(commissionPeriod);
            SQLString sql = new SQLString();
            sql.Append("INSERT INTO CTCommissionPayables (BaseDataID, ActualPeriod, InvoiceID, DetailOrdinal, SalesRepID, CommissionTypeID," +
                       " PayableTypeID, CategoryID, Description, Commissionable, Rate, Amount, UserEntered, StateID, UpdaterID, LastUpdate)" +
                       " VALUES (NULL, [@Period], " + (invoiceID > 0 ? "[@InvoiceID]" : "NULL") + ", 0, [@SalesRepID], [@Type], [@Type], [@CategoryID]," +
                       " [@Description], 0, 0, [@Amount], 1, [@StateID], [@UpdaterID], CURRENT_TIMESTAMP)");
            sql.addInt("@Period", commissionPeriod);
            sql.addInt("@InvoiceID", invoiceID);
            sql.addInt("@SalesRepID", salesRepID);
            sql.addInt("@Type", (int)CommissionType.FirstNonSource);
            sql.addInt("@CategoryID", (int)category);
            sql.addString("@Description", description);
            sql.addDecimal("@Amount", (decimal)amount);
            sql.addInt("@StateID", (int)CommissionStatus.Eligible);
            sql.addString("@UpdaterID", Common.AppUserName);
            Connection.ExecuteSQLString(sql);
        }

        /// <summary>Changes the rep, description, amount and invoice (-1 or 0: none) of an ad hoc payment.</summary>
        public static void UpdateAdHocCommissionPayment(int payableID, int salesRepID, string description, currency amount, int commissionPeriod, int invoiceID)
        {
            CheckAdHocPeriodOpen(commissionPeriod);
            SQLString sql = new SQLString();
            sql.Append("UPDATE CTCommissionPayables SET SalesRepID = [@SalesRepID], Description = [@Description]," +
                       " Amount = [@Amount], InvoiceID = " + (invoiceID > 0 ? "[@InvoiceID]" : "NULL") + "," +
                       " UpdaterID = [@UpdaterID], LastUpdate = CURRENT_TIMESTAMP" +
                       " WHERE PayableID = [@PayableID] AND UserEntered = 1");
            sql.addInt("@SalesRepID", salesRepID);
            sql.addString("@Description", description);
            sql.addDecimal("@Amount", (decimal)amount);
            sql.addInt("@InvoiceID", invoiceID);
            sql.addString("@UpdaterID", Common.AppUserName);
            sql.addInt("@PayableID", payableID);
            if (Connection.ExecuteSQLString(sql) == 0)
            {
                throw new InvalidOperationException("The ad hoc commission payment no longer exists.");
            }
        }

        /// <summary>Deletes an ad hoc payment.</summary>
        public static void DeleteAdHocCommissionPayment(int payableID, int commissionPeriod)
        {
            CheckAdHocPeriodOpen(commissionPeriod);
            SQLString sql = new SQLString();
            sql.Append("DELETE FROM CTCommissionPayables WHERE PayableID = [@PayableID] AND UserEntered = 1");
            sql.addInt("@PayableID", payableID);
            Connection.ExecuteSQLString(sql);
        }

        /// <summary>Fills the list with the host's lines of an invoice: description, item, S/N (none kept), cost, revenue.</summary>
        public static void PopulateCreditDebitDetails(ListView list, int invoiceID)
        {
            Results rs;
            SQLString sql = new SQLString();
            sql.Append("SELECT ard.Description, ISNULL(ici.Item, '') AS Item, ard.Cost * ard.Quantity AS Cost, ard.Amount" +
                       " FROM ARInvoiceDetails ard" +
                       " LEFT OUTER JOIN ICItems ici ON ici.ItemID = ard.ItemID" +
                       " WHERE ard.InvoiceID = [@InvoiceID] ORDER BY ard.DetailOrdinal");
            sql.addInt("@InvoiceID", invoiceID);
            list.Items.Clear();
            if (Connection.ExecuteSQLStringWithRs(sql, out rs))
            {
                for (; rs.HasMoreRecords(); rs.MoveNext())
                {
                    ListViewItem item = list.Items.Add(rs.FieldValueString("Description").Trim());
                    item.SubItems.Add(rs.FieldValueString("Item").Trim());
                    item.SubItems.Add("");
                    item.SubItems.Add(((currency)rs.FieldValueDecimal("Cost")).ToString());
                    item.SubItems.Add(((currency)rs.FieldValueDecimal("Amount")).ToString());
                }
            }
            Connection.CloseResults(rs);
        }

        /// <summary>
        /// Fills the list with the payables of the invoice that a credit or debit memo applies to
        /// (the host's ApplyToID): status, sales person, type, commissionable, amount.
        /// </summary>
        public static void PopulatePayablesForOriginalInvoice(ListView list, int invoiceID)
        {
            Results rs;
            SQLString sql = new SQLString();
            sql.Append("SELECT cs.Name AS Status, ag.FirstName, ag.LastName, ct.Name AS Type, cp.Commissionable, cp.Amount" +
                       " FROM ARInvoices ari" +
                       " JOIN CTCommissionPayables cp ON cp.InvoiceID = ari.ApplyToID" +
                       " LEFT OUTER JOIN CTCommissionStates cs ON cs.StateID = cp.StateID" +
                       " LEFT OUTER JOIN SHAgents ag ON ag.AgentID = cp.SalesRepID" +
                       " LEFT OUTER JOIN CTCommissionTypes ct ON ct.CommissionTypeID = cp.CommissionTypeID" +
                       " WHERE ari.InvoiceID = [@InvoiceID] ORDER BY cp.DetailOrdinal, cp.PayableID");
            sql.addInt("@InvoiceID", invoiceID);
            list.Items.Clear();
            if (Connection.ExecuteSQLStringWithRs(sql, out rs))
            {
                for (; rs.HasMoreRecords(); rs.MoveNext())
                {
                    ListViewItem item = list.Items.Add(rs.FieldValueString("Status").Trim());
                    item.SubItems.Add(SalesRepName(rs));
                    item.SubItems.Add(rs.FieldValueString("Type").Trim());
                    item.SubItems.Add(((currency)rs.FieldValueDecimal("Commissionable")).ToString());
                    item.SubItems.Add(((currency)rs.FieldValueDecimal("Amount")).ToString());
                }
            }
            Connection.CloseResults(rs);
        }

        #endregion

        #region Payables

        /// <summary>
        /// A rep's payables of a period: paid (credit) and still to be paid (debit: neither paid,
        /// expired nor concluded).
        /// </summary>
        public static void PayablesTotal(int salesRepID, int commissionPeriod, out currency credit, out currency debit)
        {
            Results rs;
            SQLString sql = new SQLString();
            sql.Append("SELECT SUM(CASE WHEN StateID = [@Paid] THEN Amount ELSE 0 END) AS Credit," +
                       " SUM(CASE WHEN StateID IN ([@Paid], [@Expired], [@Concluded]) THEN 0 ELSE Amount END) AS Debit" +
                       " FROM CTCommissionPayables WHERE SalesRepID = [@SalesRepID] AND ActualPeriod = [@Period]");
            sql.addInt("@Paid", (int)CommissionStatus.Paid);
            sql.addInt("@Expired", (int)CommissionStatus.Expired);
            sql.addInt("@Concluded", (int)CommissionStatus.Concluded);
            sql.addInt("@SalesRepID", salesRepID);
            sql.addInt("@Period", commissionPeriod);
            Connection.ExecuteSQLStringWithRs(sql, out rs);
            credit = rs.NZFieldValueDecimal("Credit");
            debit = rs.NZFieldValueDecimal("Debit");
            Connection.CloseResults(rs);
        }

        /// <summary>The state of a payable; Unknown when there is no such payable.</summary>
        public static CommissionStatus CommissionPayableStatus(int payableID)
        {
            Results rs;
            SQLString sql = new SQLString();
            sql.Append("SELECT StateID FROM CTCommissionPayables WHERE PayableID = [@PayableID]");
            sql.addInt("@PayableID", payableID);
            CommissionStatus status = Connection.ExecuteSQLStringWithRs(sql, out rs) ? (CommissionStatus)rs.FieldValueInt("StateID") : CommissionStatus.Unknown;
            Connection.CloseResults(rs);
            return status;
        }

        /// <summary>Sets the state of a payable (on hold, eligible).</summary>
        public static void SetPayableStatus(int payableID, CommissionStatus status)
        {
            SQLString sql = new SQLString();
            sql.Append("UPDATE CTCommissionPayables SET StateID = [@StateID], UpdaterID = [@UpdaterID], LastUpdate = CURRENT_TIMESTAMP" +
                       " WHERE PayableID = [@PayableID]");
            sql.addInt("@StateID", (int)status);
            sql.addString("@UpdaterID", Common.AppUserName);
            sql.addInt("@PayableID", payableID);
            if (Connection.ExecuteSQLString(sql) == 0)
            {
                throw new InvalidOperationException("There is no payable " + payableID.ToString() + ".");
            }
        }

        /// <summary>
        /// A payable's UserEntered (bool), Description (string), PayableAmount (currency) and
        /// InvoiceID (int, 0 for none).
        /// </summary>
        public static Hashtable PayableDetails(int payableID)
        {
            Results rs;
            SQLString sql = new SQLString();
            sql.Append("SELECT UserEntered, Description, Amount, ISNULL(InvoiceID, 0) AS InvoiceID FROM CTCommissionPayables WHERE PayableID = [@PayableID]");
            sql.addInt("@PayableID", payableID);
            Hashtable details = new Hashtable();
            if (Connection.ExecuteSQLStringWithRs(sql, out rs))
            {
                details["UserEntered"] = rs.FieldValueBool("UserEntered");
                details["Description"] = rs.FieldValueString("Description");
                details["PayableAmount"] = (currency)rs.FieldValueDecimal("Amount");
                details["InvoiceID"] = rs.FieldValueInt("InvoiceID");
            }
            Connection.CloseResults(rs);
            return details;
        }

        #endregion

        #region Invoice reassignment

        /// <summary>The condition on payables (alias cp) that may move to another rep: system generated and not paid.</summary>
        private const string ReassignableCondition = "cp.InvoiceID = [@InvoiceID] AND cp.UserEntered = 0 AND cp.StateID <> [@Paid]";

        /// <summary>True when the invoice has payables that can move to another rep.</summary>
        public static bool InvoiceHasReassignables(int invoiceID)
        {
            return SalesPeopleForInvoice(invoiceID, out int salesRepID, out string salesRepName) > 0;
        }

        /// <summary>The reps of the invoice's reassignable payables (SalesRepID, FirstName, LastName), by name.</summary>
        private static bool SalesRepsForInvoice(int invoiceID, out Results rs)
        {
            SQLString sql = new SQLString();
            sql.Append("SELECT DISTINCT cp.SalesRepID, ag.FirstName, ag.LastName FROM CTCommissionPayables cp" +
                       " JOIN SHAgents ag ON ag.AgentID = cp.SalesRepID" +
                       " WHERE " + ReassignableCondition + " ORDER BY ag.LastName, ag.FirstName");
            sql.addInt("@InvoiceID", invoiceID);
            sql.addInt("@Paid", (int)CommissionStatus.Paid);
            return Connection.ExecuteSQLStringWithRs(sql, out rs);
        }

        /// <summary>
        /// The number of reps that the invoice's reassignable payables belong to; the first one's ID
        /// and name (0 and "" when none).
        /// </summary>
        public static int SalesPeopleForInvoice(int invoiceID, out int salesRepID, out string salesRepName)
        {
            Results rs;
            salesRepID = 0;
            salesRepName = "";
            if (SalesRepsForInvoice(invoiceID, out rs))
            {
                salesRepID = rs.FieldValueInt("SalesRepID");
                salesRepName = SalesRepName(rs);
            }
            int count = rs._InternalRs.Tables[0].Rows.Count;
            Connection.CloseResults(rs);
            return count;
        }

        /// <summary>Fills the combo with the reps of the invoice's reassignable payables.</summary>
        public static void PopulateSalesRepsDropDown(ComboBox combo, int invoiceID)
        {
            PopulateSalesRepsDropDown(combo, invoiceID, false);
        }

        /// <summary>
        /// Fills the combo with reps (ID = rep ID, Name = "First Last"): those of the invoice's
        /// reassignable payables, or every rep when invoiceID is 0; with includeAll, first an entry
        /// with ID 0 for all sales reps.
        /// </summary>
        public static void PopulateSalesRepsDropDown(ComboBox combo, int invoiceID, bool includeAll)
        {
            Results rs;
            bool found;
            if (invoiceID > 0)
            {
                found = SalesRepsForInvoice(invoiceID, out rs);
            }
            else
            {
                SQLString sql = new SQLString();
                sql.Append("SELECT AgentID AS SalesRepID, FirstName, LastName FROM SHAgents ORDER BY LastName, FirstName");
                found = Connection.ExecuteSQLStringWithRs(sql, out rs);
            }
            combo.Items.Clear();
            if (includeAll)
            {
                combo.Items.Add(new ecmReference(0, "All sales reps"));
            }
            for (; found && rs.HasMoreRecords(); rs.MoveNext())
            {
                combo.Items.Add(new ecmReference(rs.FieldValueInt("SalesRepID"), SalesRepName(rs)));
            }
            Connection.CloseResults(rs);
        }

        /// <summary>
        /// Moves the invoice's reassignable payables of a period, and the base data lines that the rep
        /// leads, from one rep to another; a payable keeps the rep whose share it was
        /// (ReassignedFromID). The period is then to be processed again for the amounts.
        /// </summary>
        public static void ReassignInvoice(int invoiceID, int fromSalesRepID, int toSalesRepID, int commissionPeriod)
        {
            SQLString sql = new SQLString();
            Connection.BeginTrans("ReassignInvoice");
            try
            {
                sql.Append("UPDATE bd SET bd.SalesRepID = [@ToID], bd.UpdaterID = [@UpdaterID], bd.LastUpdate = CURRENT_TIMESTAMP" +
                           " FROM CTBaseData bd JOIN CTCommissionPayables cp ON cp.BaseDataID = bd.BaseDataID" +
                           " WHERE " + ReassignableCondition + " AND cp.SalesRepID = [@FromID] AND bd.SalesRepID = [@FromID] AND cp.ActualPeriod = [@Period]");
                AddReassignParameters(sql, invoiceID, fromSalesRepID, toSalesRepID, commissionPeriod);
                Connection.ExecuteSQLString(sql);

                sql.Reset();
                sql.Append("UPDATE cp SET cp.ReassignedFromID = ISNULL(cp.ReassignedFromID, cp.SalesRepID), cp.SalesRepID = [@ToID], cp.UpdaterID = [@UpdaterID], cp.LastUpdate = CURRENT_TIMESTAMP" +
                           " FROM CTCommissionPayables cp" +
                           " WHERE " + ReassignableCondition + " AND cp.SalesRepID = [@FromID] AND cp.ActualPeriod = [@Period]");
                AddReassignParameters(sql, invoiceID, fromSalesRepID, toSalesRepID, commissionPeriod);
                if (Connection.ExecuteSQLString(sql) == 0)
                {
                    throw new InvalidOperationException("Invoice " + InvoiceNumberForInvoiceID(invoiceID) + " has no unpaid payables of that sales person in commission period " + commissionPeriod.ToString() + ".");
                }
                Connection.CommitTrans("ReassignInvoice");
            }
            catch
            {
                Connection.RollbackTrans("ReassignInvoice");
                throw;
            }
        }

        private static void AddReassignParameters(SQLString sql, int invoiceID, int fromSalesRepID, int toSalesRepID, int commissionPeriod)
        {
            sql.addInt("@InvoiceID", invoiceID);
            sql.addInt("@Paid", (int)CommissionStatus.Paid);
            sql.addInt("@FromID", fromSalesRepID);
            sql.addInt("@ToID", toSalesRepID);
            sql.addInt("@Period", commissionPeriod);
            sql.addString("@UpdaterID", Common.AppUserName);
        }

        #endregion

        #region Missing mappings

        /// <summary>
        /// The query of the (commission type, qualifier) pairs of a period's source lines, as
        /// processing reads them, that no category mapping covers by the period; the qualifier
        /// named as the contract code for contract invoices, else as the item category.
        /// </summary>
        private static SQLString MissingCategoryMappingsQuery(int commissionPeriod)
        {
            SQLString sql = new SQLString();
            sql.Append("SELECT q.CommissionTypeID, q.QualifierID, ct.Name AS TypeName, ISNULL(scc.Description, ISNULL(icc.Description, '')) AS QualifierName" + Environment.NewLine +
                       "FROM (" + UnifiedQueryString(commissionPeriod, UsesSOShipments(commissionPeriod), "CommissionTypeID, QualifierID") + ") q" + Environment.NewLine +
                       "LEFT OUTER JOIN ICCategories icc ON icc.CategoryID = q.QualifierID AND q.CommissionTypeID <> [@Contract]" + Environment.NewLine +
                       "LEFT OUTER JOIN SCContractCodes scc ON scc.ContractCodeID = q.QualifierID AND q.CommissionTypeID = [@Contract]" + Environment.NewLine +
                       "LEFT OUTER JOIN CTCommissionTypes ct ON ct.CommissionTypeID = q.CommissionTypeID" + Environment.NewLine +
                       "WHERE NOT EXISTS (SELECT * FROM CTCategoryMappings m WHERE m.CommissionTypeID = q.CommissionTypeID" +
                       " AND m.QualifierID = q.QualifierID AND m.EffectiveFrom <= [@Period])" + Environment.NewLine +
                       "ORDER BY ct.Name, QualifierName");
            sql.addInt("@Contract", (int)CommissionType.ContractInvoice);
            AddSourcePeriodParameters(sql, commissionPeriod);
            return sql;
        }

        /// <summary>The query of the sales reps of a period's source lines that have no base rate by the period.</summary>
        private static SQLString MissingSalesRepsQuery(int commissionPeriod)
        {
            SQLString sql = new SQLString();
            sql.Append("SELECT q.SalesRepID, ag.FirstName, ag.LastName" + Environment.NewLine +
                       "FROM (" + UnifiedQueryString(commissionPeriod, UsesSOShipments(commissionPeriod), "SalesRepID") + ") q" + Environment.NewLine +
                       "LEFT OUTER JOIN SHAgents ag ON ag.AgentID = q.SalesRepID" + Environment.NewLine +
                       "WHERE NOT EXISTS (SELECT * FROM CTSalesRepRates r WHERE r.SalesRepID = q.SalesRepID" +
                       " AND r.RateTypeID = [@Base] AND r.EffectiveFrom <= [@Period])" + Environment.NewLine +
                       "ORDER BY ag.LastName, ag.FirstName");
            sql.addInt("@Base", (int)SalesRateTypes.Base);
            AddSourcePeriodParameters(sql, commissionPeriod);
            return sql;
        }

        private static int RowCount(SQLString sql)
        {
            Results rs;
            Connection.ExecuteSQLStringWithRs(sql, out rs);
            int count = rs._InternalRs.Tables[0].Rows.Count;
            Connection.CloseResults(rs);
            return count;
        }

        /// <summary>How many category mappings and sales rep rates a period's source lines miss.</summary>
        public static void GetMissingMappingCounts(int commissionPeriod, out int missingCategoryMappings, out int missingSalesReps)
        {
            missingCategoryMappings = RowCount(MissingCategoryMappingsQuery(commissionPeriod));
            missingSalesReps = RowCount(MissingSalesRepsQuery(commissionPeriod));
        }

        /// <summary>Fills the list with the missing category mappings ("type: item category or contract code").</summary>
        public static void PopulateMissingCategoryMappings(int commissionPeriod, ListView list)
        {
            Results rs;
            list.Items.Clear();
            if (Connection.ExecuteSQLStringWithRs(MissingCategoryMappingsQuery(commissionPeriod), out rs))
            {
                for (; rs.HasMoreRecords(); rs.MoveNext())
                {
                    list.Items.Add(rs.FieldValueString("TypeName").Trim() + ": " + rs.FieldValueString("QualifierName").Trim());
                }
            }
            Connection.CloseResults(rs);
        }

        /// <summary>Fills the list with the sales reps that have no rates.</summary>
        public static void PopulateMissingSalesReps(int commissionPeriod, ListView list)
        {
            Results rs;
            list.Items.Clear();
            if (Connection.ExecuteSQLStringWithRs(MissingSalesRepsQuery(commissionPeriod), out rs))
            {
                for (; rs.HasMoreRecords(); rs.MoveNext())
                {
                    list.Items.Add(SalesRepName(rs));
                }
            }
            Connection.CloseResults(rs);
        }

        /// <summary>
        /// From the period on, maps each missing (type, qualifier) to the category, with the
        /// category rate as its rate where it has none, and gives each missing sales rep the sales
        /// rep rate as base rate in every category.
        /// </summary>
        public static void AddMissingCategoryMappingsAndRates(int commissionPeriod, int categoryID, double categoryRate, double salesRepRate)
        {
            Results rs;
            Connection.BeginTrans("MissingMappings");
            try
            {
                Connection.ExecuteSQLStringWithRs(MissingCategoryMappingsQuery(commissionPeriod), out rs);
                for (; rs.HasMoreRecords(); rs.MoveNext())
                {
                    int typeID = rs.FieldValueInt("CommissionTypeID");
                    int qualifierID = rs.FieldValueInt("QualifierID");
                    AddCommissionTypeMappingRecord(typeID, qualifierID, commissionPeriod, categoryID);
                    SQLString sql = new SQLString();
                    sql.Append("SELECT EffectiveFrom FROM CTRateTables WHERE CommissionTypeID = [@TypeID] AND QualifierID = [@QualifierID] AND EffectiveFrom <= [@Period]");
                    sql.addInt("@TypeID", typeID);
                    sql.addInt("@QualifierID", qualifierID);
                    sql.addInt("@Period", commissionPeriod);
                    if (RowCount(sql) == 0)
                    {
                        AddRateTableRecord(typeID, qualifierID, commissionPeriod, categoryRate, null);
                    }
                }
                Connection.CloseResults(rs);

                Connection.ExecuteSQLStringWithRs(MissingSalesRepsQuery(commissionPeriod), out rs);
                for (; rs.HasMoreRecords(); rs.MoveNext())
                {
                    Results categories;
                    SQLString sql = new SQLString();
                    sql.Append("SELECT CategoryID FROM CTCommissionCategories ORDER BY CategoryID");
                    Connection.ExecuteSQLStringWithRs(sql, out categories);
                    for (; categories.HasMoreRecords(); categories.MoveNext())
                    {
                        AddSalesRepRateRecord(rs.FieldValueInt("SalesRepID"), categories.FieldValueInt("CategoryID"), commissionPeriod, salesRepRate);
                    }
                    Connection.CloseResults(categories);
                }
                Connection.CloseResults(rs);
                Connection.CommitTrans("MissingMappings");
            }
            catch
            {
                Connection.RollbackTrans("MissingMappings");
                throw;
            }
        }

        #endregion
    }
}
