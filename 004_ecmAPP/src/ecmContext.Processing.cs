/*
 * Fills WinForms lists from the commission tables and runs a commission period's processing and
 * finalizing against the database through the shared Connection. ProcessCommissionPeriod works
 * inside one transaction. It notes the highest base data and payable IDs, inserts fresh base data,
 * and carries reassignments from the older rows to the new ones. It then deletes the older rows,
 * prices the new lines through CreateBaseDataPayables, and does the same carry-over and delete for
 * payables. CreateBaseDataPayables loads the configuration in force through ReadInForce into keyed
 * dictionaries, then calls InsertPayable for each line and split member. FinalizeCommissionPeriod
 * and UnfinalizeCommissionPeriod both go through SetFinalized, which swaps one payable status for
 * another and sets the period's state in its own transaction.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DG.DB;
using DG.Environment;

namespace ecmAPP
{
    public partial class ecmContext
    {
        /// <summary>Fills the combo with the processed commission periods, latest first, after the next period to process.</summary>
        public static void PopulateCommissionPeriodDropDown(ComboBox combo)
        {
            Results rs;
            SQLString sql = new SQLString();
            // A result of 0 is taken to mean no period has been processed yet, so the open entry
            // falls back to the period containing today.
            int last = LastCommissionPeriodProcessed();
            int next = last == 0 ? CommissionPeriodForDate(DateTime.Today) : NextCommissionPeriod(last);

            combo.Items.Clear();
            // The open entry is added before the query runs, so the combo still offers the next
            // period when the query fails or the table is empty.
            combo.Items.Add(new ecmReference(next, next.ToString() + " (" + CommissionPeriodState.Open.ToString() + ")"));
            sql.Append("SELECT CommissionPeriod, StateID FROM CTCommissionPeriods ORDER BY CommissionPeriod DESC");
            if (Connection.ExecuteSQLStringWithRs(sql, out rs))
            {
                for (; rs.HasMoreRecords(); rs.MoveNext())
                {
                    // StateID is cast to CommissionPeriodState, and the enum name goes into the
                    // label, as for the open entry above.
                    combo.Items.Add(new ecmReference(rs.FieldValueInt("CommissionPeriod"), rs.FieldValueString("CommissionPeriod") + " (" + ((CommissionPeriodState)rs.FieldValueInt("StateID")).ToString() + ")"));
                }
            }
            Connection.CloseResults(rs);
        }

        /// <summary>Fills the list with every sales rep and the commission of the period: all payables and the eligible ones (Tag = rep ID).</summary>
        public static void PopulateSalesRepCommissions(ListView list, int commissionPeriod)
        {
            Results rs;
            SQLString sql = new SQLString();
            // The period test sits in the ON clause, not in a WHERE, so reps with no payables in
            // the period still appear. For such a rep, ISNULL makes Commission 0, and the CASE
            // falls to ELSE because a NULL StateID never equals Eligible, so Eligible is 0 too.
            sql.Append("SELECT a.AgentID, a.FirstName, a.LastName, SUM(ISNULL(cp.Amount, 0)) AS Commission," +
                       " SUM(CASE WHEN cp.StateID = [@Eligible] THEN cp.Amount ELSE 0 END) AS Eligible" +
                       " FROM SHAgents a LEFT OUTER JOIN CTCommissionPayables cp ON cp.SalesRepID = a.AgentID AND cp.ActualPeriod = [@Period]" +
                       " GROUP BY a.AgentID, a.FirstName, a.LastName ORDER BY a.LastName, a.FirstName");
            // Supplies the bracketed placeholders in the text above; every query in this file
            // binds its values this way.
            sql.addInt("@Eligible", (int)CommissionStatus.Eligible);
            sql.addInt("@Period", commissionPeriod);
            list.Items.Clear();
            if (Connection.ExecuteSQLStringWithRs(sql, out rs))
            {
                for (; rs.HasMoreRecords(); rs.MoveNext())
                {
                    ListViewItem item = list.Items.Add(SalesRepName(rs));
                    item.SubItems.Add(((currency)rs.FieldValueDecimal("Commission")).ToString());
                    item.SubItems.Add(((currency)rs.FieldValueDecimal("Eligible")).ToString());
                    // Callers read the selected rep back from Tag, not from the displayed name.
                    item.Tag = rs.FieldValueInt("AgentID");
                }
            }
            Connection.CloseResults(rs);
        }

        /// <summary>Fills the list with the period's invoices: number, sales rep, revenue and commission (Tag = invoice ID).</summary>
        public static void PopulatePeriodInvoices(ListView list, int commissionPeriod)
        {
            Results rs;
            SQLString sql = new SQLString();
            // The derived table groups base data by invoice and sales rep, so an invoice with
            // lines for two reps gives two rows. The Commission subquery sums the invoice's
            // payables in the period across all reps. The inner joins drop lines whose invoice or
            // agent row is absent.
            sql.Append("SELECT ari.InvoiceID, ari.InvoiceNumber, a.FirstName, a.LastName, bd.Revenue," +
                       " (SELECT SUM(cp.Amount) FROM CTCommissionPayables cp WHERE cp.InvoiceID = ari.InvoiceID AND cp.ActualPeriod = [@Period]) AS Commission" +
                       " FROM (SELECT InvoiceID, SalesRepID, SUM(Revenue) AS Revenue FROM CTBaseData WHERE ActualPeriod = [@Period] GROUP BY InvoiceID, SalesRepID) bd" +
                       " JOIN ARInvoices ari ON ari.InvoiceID = bd.InvoiceID" +
                       " JOIN SHAgents a ON a.AgentID = bd.SalesRepID" +
                       " ORDER BY ari.InvoiceNumber");
            sql.addInt("@Period", commissionPeriod);
            list.Items.Clear();
            if (Connection.ExecuteSQLStringWithRs(sql, out rs))
            {
                for (; rs.HasMoreRecords(); rs.MoveNext())
                {
                    ListViewItem item = list.Items.Add(rs.FieldValueString("InvoiceNumber").Trim());
                    item.SubItems.Add(SalesRepName(rs));
                    item.SubItems.Add(((currency)rs.FieldValueDecimal("Revenue")).ToString());
                    // Commission is NULL for an invoice with no payables in the period, since SUM
                    // over no rows gives NULL. It is the only column here read with
                    // NZFieldValueDecimal.
                    item.SubItems.Add(((currency)rs.NZFieldValueDecimal("Commission")).ToString());
                    item.Tag = rs.FieldValueInt("InvoiceID");
                }
            }
            Connection.CloseResults(rs);
        }

        #region Processing a commission period

        /// <summary>
        /// Processes a commission period that is not finalized: rebuilds its base data from the
        /// host's invoices (and SO shipments where category mappings use them), makes a payable for
        /// each base data line with a category mapping and for each recurring ad hoc covering the
        /// period, moves the statuses on and records the period as processed. Ad hoc payments
        /// entered by users, lines and split members' shares reassigned to another sales rep and
        /// payables on hold are kept.
        /// </summary>
        public static void ProcessCommissionPeriod(int commissionPeriod, UpdateProgressText progress)
        {
            // A finalized period is rejected before any transaction is opened, so nothing is
            // written.
            if (CommissionPeriodStatus(commissionPeriod) == CommissionPeriodState.Finalized)
            {
                throw new Exception("Commission period " + commissionPeriod.ToString() + " is finalized and cannot be processed again!");
            }

            SQLString sql = new SQLString();

            // Every write up to recording the period runs in this transaction. The status
            // transitions at the end run after the commit, outside it.
            Connection.BeginTrans("ProcessPeriod");
            try
            {
                Results rs;
                // These maxima are read before anything is inserted. The steps below treat rows
                // with higher IDs as this run's rows and rows with IDs at or below them as earlier
                // ones. Example: with the highest BaseDataID at 500, new lines compare above 500
                // and the period's old lines at or below it.
                sql.Append("SELECT (SELECT MAX(BaseDataID) FROM CTBaseData) AS LastID, (SELECT MAX(PayableID) FROM CTCommissionPayables) AS LastPayableID");
                Connection.ExecuteSQLStringWithRs(sql, out rs);
                // On an empty table MAX gives NULL. The same read pattern is checked against 0 in
                // UnfinalizeCommissionPeriod.
                int lastEarlierID = rs.NZFieldValueInt("LastID");
                int lastEarlierPayableID = rs.NZFieldValueInt("LastPayableID");
                Connection.CloseResults(rs);

                // A credit memo on an invoice whose commission is already paid gets the special
                // transaction type that the status transitions look for.
                progress("Reading the period's invoices...");
                sql.Reset();
                // New lines start in the Unknown state and are stamped with the current user. The
                // source query's own parameters come from AddSourcePeriodParameters. The
                // credit-memo test looks for any Paid payable on the invoice the memo applies to.
                sql.Append("INSERT INTO CTBaseData (ActualPeriod, InvoiceID, DetailOrdinal, ApplyToID, TransactionType, CommissionTypeID, SalesRepID, ItemID, QualifierID, Quantity, Revenue, Cost, OutCost, StateID, UpdaterID, LastUpdate)" + Environment.NewLine +
                           "SELECT [@Period], u.InvoiceID, u.DetailOrdinal, u.ApplyToID," + Environment.NewLine +
                           "       CASE WHEN u.CommissionTypeID = [@CreditMemo] AND u.ApplyToID IN (SELECT InvoiceID FROM CTCommissionPayables WHERE StateID = [@Paid]) THEN '**21** CM' ELSE u.TransactionType END," + Environment.NewLine +
                           "       u.CommissionTypeID, u.SalesRepID, u.ItemID, u.QualifierID, u.Quantity, u.Revenue, u.Cost, u.OutCost, [@Unknown], [@UpdaterID], CURRENT_TIMESTAMP" + Environment.NewLine +
                           "FROM (" + UnifiedQueryString(commissionPeriod, UsesSOShipments(commissionPeriod)) + ") u");
                AddSourcePeriodParameters(sql, commissionPeriod);
                sql.addInt("@CreditMemo", (int)CommissionType.StandardCreditMemo);
                sql.addInt("@Paid", (int)CommissionStatus.Paid);
                sql.addInt("@Unknown", (int)CommissionStatus.Unknown);
                sql.addString("@UpdaterID", Common.AppUserName);
                ExecuteNonQuery("Base data", sql);

                // A line reassigned to another sales rep (ReassignInvoice) keeps that rep; then the
                // earlier lines go.
                sql.Reset();
                // Matches a new line to an earlier line of the same period by invoice, detail
                // ordinal and commission type, and copies the earlier rep when they differ.
                // Example: an earlier line moved to rep 7, where the host now says rep 3, comes
                // back as rep 7. This must run before the delete below, which removes the rows it
                // reads.
                sql.Append("UPDATE nb SET nb.SalesRepID = ob.SalesRepID FROM CTBaseData nb" +
                           " JOIN CTBaseData ob ON ob.ActualPeriod = nb.ActualPeriod AND ob.InvoiceID = nb.InvoiceID AND ob.DetailOrdinal = nb.DetailOrdinal AND ob.CommissionTypeID = nb.CommissionTypeID" +
                           " WHERE nb.ActualPeriod = [@Period] AND nb.BaseDataID > [@LastID] AND ob.BaseDataID <= [@LastID] AND nb.SalesRepID <> ob.SalesRepID");
                sql.addInt("@Period", commissionPeriod);
                sql.addInt("@LastID", lastEarlierID);
                ExecuteNonQuery("Keep reassignments", sql);
                sql.Reset();
                // Only the period's own older lines go; lines of other periods with lower IDs
                // stay. CreateBaseDataPayables reads every line of the period without an ID
                // filter, so without this delete the old lines would be priced again.
                sql.Append("DELETE FROM CTBaseData WHERE ActualPeriod = [@Period] AND BaseDataID <= [@LastID]");
                sql.addInt("@Period", commissionPeriod);
                sql.addInt("@LastID", lastEarlierID);
                ExecuteNonQuery("Remove earlier base data", sql);

                progress("Computing the payables...");
                // Inserts the new payables with IDs above lastEarlierPayableID, so the carry-over
                // steps below see them as this run's rows.
                CreateBaseDataPayables(commissionPeriod);

                progress("Adding the recurring ad hocs...");
                sql.Reset();
                // Adds one payable per recurring ad hoc whose FirstPeriod to LastPeriod range
                // includes the period, ends inclusive. It has no base data, detail ordinal 0,
                // category OTH, and Amount taken straight from Commission with a rate of 0. It
                // starts as Eligible, and because UserEntered is 0 the next run replaces it like
                // any computed payable.
                sql.Append("INSERT INTO CTCommissionPayables (BaseDataID, ActualPeriod, InvoiceID, DetailOrdinal, SalesRepID, CommissionTypeID, PayableTypeID, CategoryID, Description, Commissionable, Rate, Amount, UserEntered, StateID, UpdaterID, LastUpdate)" + Environment.NewLine +
                           "SELECT NULL, [@Period], InvoiceID, 0, SalesRepID, [@AdHoc], [@AdHoc], [@Category], Description, 0, 0, Commission, 0, [@Eligible], [@UpdaterID], CURRENT_TIMESTAMP" + Environment.NewLine +
                           "FROM CTRecurringAdHocs WHERE FirstPeriod <= [@Period] AND LastPeriod >= [@Period]");
                sql.addInt("@Period", commissionPeriod);
                sql.addInt("@AdHoc", (int)CommissionType.FirstNonSource);
                sql.addInt("@Category", (int)CommissionCategory.OTH);
                sql.addInt("@Eligible", (int)CommissionStatus.Eligible);
                sql.addString("@UpdaterID", Common.AppUserName);
                ExecuteNonQuery("Recurring ad hocs", sql);

                // A split member's share moved to another rep (ReassignInvoice) moves again and a
                // payable put on hold is on hold again; then the earlier payables go.
                progress("Removing the period's earlier payables...");
                // Pairs a new payable (np) with an earlier one (op) of the same line and type. A
                // NULL invoice compares as 0, so invoice-less payables pair with each other.
                // Earlier user-entered payables are left out of the pairing.
                string earlier = " JOIN CTCommissionPayables op ON op.ActualPeriod = np.ActualPeriod AND ISNULL(op.InvoiceID, 0) = ISNULL(np.InvoiceID, 0)" +
                                 " AND op.DetailOrdinal = np.DetailOrdinal AND op.CommissionTypeID = np.CommissionTypeID AND op.UserEntered = 0";
                string current = " WHERE np.ActualPeriod = [@Period] AND np.PayableID > [@LastID] AND op.PayableID <= [@LastID]";
                sql.Reset();
                // An earlier payable moved away from a rep has ReassignedFromID equal to that rep.
                // Example: a share moved from rep 4 to rep 9 has ReassignedFromID 4 and SalesRepID
                // 9, so the new payable for rep 4 becomes rep 9 with ReassignedFromID 4.
                sql.Append("UPDATE np SET np.ReassignedFromID = op.ReassignedFromID, np.SalesRepID = op.SalesRepID FROM CTCommissionPayables np" +
                           earlier + " AND op.ReassignedFromID = np.SalesRepID" + current);
                sql.addInt("@Period", commissionPeriod);
                sql.addInt("@LastID", lastEarlierPayableID);
                ExecuteNonQuery("Keep moved shares", sql);
                sql.Reset();
                // Runs after the moves so a moved payable already carries the new rep and can
                // match its earlier held counterpart by SalesRepID.
                sql.Append("UPDATE np SET np.StateID = [@OnHold] FROM CTCommissionPayables np" +
                           earlier + " AND op.SalesRepID = np.SalesRepID AND op.StateID = [@OnHold]" + current);
                sql.addInt("@OnHold", (int)CommissionStatus.OnHold);
                sql.addInt("@Period", commissionPeriod);
                sql.addInt("@LastID", lastEarlierPayableID);
                ExecuteNonQuery("Keep holds", sql);
                sql.Reset();
                // The two updates above read these rows, so the delete comes last. User-entered
                // payables survive whatever their ID.
                sql.Append("DELETE FROM CTCommissionPayables WHERE ActualPeriod = [@Period] AND UserEntered = 0 AND PayableID <= [@LastID]");
                sql.addInt("@Period", commissionPeriod);
                sql.addInt("@LastID", lastEarlierPayableID);
                ExecuteNonQuery("Remove payables", sql);

                sql.Reset();
                // Deleting and then inserting records the period as Processed whether or not it
                // had a row before.
                sql.Append("DELETE FROM CTCommissionPeriods WHERE CommissionPeriod = [@Period]");
                sql.addInt("@Period", commissionPeriod);
                ExecuteNonQuery("Record the period", sql);
                sql.Reset();
                sql.Append("INSERT INTO CTCommissionPeriods (CommissionPeriod, StateID, UpdaterID, LastUpdate) VALUES ([@Period], [@State], [@UpdaterID], CURRENT_TIMESTAMP)");
                sql.addInt("@Period", commissionPeriod);
                sql.addInt("@State", (int)CommissionPeriodState.Processed);
                sql.addString("@UpdaterID", Common.AppUserName);
                ExecuteNonQuery("Record the period", sql);

                Connection.CommitTrans("ProcessPeriod");
            }
            catch
            {
                // The whole run is undone, including base data already rebuilt, and the error goes
                // to the caller.
                Connection.RollbackTrans("ProcessPeriod");
                throw;
            }

            progress("Moving the commission statuses on...");
            // If this step fails, the period stays committed as Processed with the new payables in
            // their initial states.
            TransitionCommissionStatuses(commissionPeriod);
        }

        /// <summary>True when a category mapping in force for the period maps SO shipment lines.</summary>
        private static bool UsesSOShipments(int commissionPeriod)
        {
            Results rs;
            SQLString sql = new SQLString();
            // Counts every SO shipment mapping row with EffectiveFrom up to the period, whatever
            // its category, including rows superseded by later ones.
            sql.Append("SELECT COUNT(*) AS Mappings FROM CTCategoryMappings WHERE CommissionTypeID = [@Type] AND EffectiveFrom <= [@Period]");
            sql.addInt("@Type", (int)CommissionType.SOShipment);
            sql.addInt("@Period", commissionPeriod);
            Connection.ExecuteSQLStringWithRs(sql, out rs);
            bool uses = rs.FieldValueInt("Mappings") > 0;
            Connection.CloseResults(rs);
            return uses;
        }

        /// <summary>
        /// The rows of a configuration table in force for a period: for each key, the row with the
        /// latest EffectiveFrom on or before it. Each row is handed to the reader.
        /// </summary>
        private static void ReadInForce(string table, string keyColumns, string valueColumns, int commissionPeriod, Action<Results> read)
        {
            Results rs;
            SQLString sql = new SQLString();
            string match = "";
            // Builds one correlation term per key column. For example, "CommissionTypeID,
            // QualifierID" gives " AND x.CommissionTypeID = t.CommissionTypeID AND x.QualifierID =
            // t.QualifierID".
            foreach (string key in keyColumns.Split(','))
            {
                match += " AND x." + key.Trim() + " = t." + key.Trim();
            }
            // A key with no row on or before the period gets a NULL maximum, which matches
            // nothing, so the key is absent. Rows sharing a key and its latest date are all
            // returned, and the reader decides how to combine them.
            sql.Append("SELECT " + keyColumns + ", " + valueColumns + " FROM " + table + " t WHERE t.EffectiveFrom = " +
                       "(SELECT MAX(x.EffectiveFrom) FROM " + table + " x WHERE x.EffectiveFrom <= [@Period]" + match + ")");
            sql.addInt("@Period", commissionPeriod);
            if (Connection.ExecuteSQLStringWithRs(sql, out rs))
            {
                for (; rs.HasMoreRecords(); rs.MoveNext())
                {
                    read(rs);
                }
            }
            Connection.CloseResults(rs);
        }

        /// <summary>
        /// A payable for each base data line of the period whose commission type and qualifier map
        /// to a category: the invoice mode of the rep's sales group picks the measure (revenue,
        /// gross profit, or gross profit on out cost), the rate table's rate (else the type's
        /// default) times the rep's base and boost rates in the category (else the category's
        /// default) gives the amount, and a split leader shares it with the split's members at
        /// their split rates.
        /// </summary>
        private static void CreateBaseDataPayables(int commissionPeriod)
        {
            // The composite keys below are the IDs joined with "/", for example "12/3" for type 12
            // and qualifier 3. Lookups in the line loop build the same strings.
            Dictionary<int, int> groups = new Dictionary<int, int>();
            Dictionary<string, int> modes = new Dictionary<string, int>();
            Dictionary<string, int> categories = new Dictionary<string, int>();
            Dictionary<string, decimal> typeRates = new Dictionary<string, decimal>();
            Dictionary<string, decimal> repRates = new Dictionary<string, decimal>();
            Dictionary<int, List<int>> splitMembers = new Dictionary<int, List<int>>();
            Dictionary<string, decimal> splitRates = new Dictionary<string, decimal>();
            Dictionary<int, decimal> typeDefaults = new Dictionary<int, decimal>();
            Dictionary<int, decimal> categoryDefaults = new Dictionary<int, decimal>();

            // Maps rep to sales group; a rep missing here falls back to DefaultSalesGroupID later.
            ReadInForce("CTSalesGroupMembers", "SalesRepID", "GroupID", commissionPeriod, rs => groups[rs.FieldValueInt("SalesRepID")] = rs.FieldValueInt("GroupID"));
            ReadInForce("CTInvoiceModes", "CommissionTypeID, GroupID", "CommissionModeID", commissionPeriod,
                        rs => modes[rs.FieldValueInt("CommissionTypeID") + "/" + rs.FieldValueInt("GroupID")] = rs.FieldValueInt("CommissionModeID"));
            ReadInForce("CTCategoryMappings", "CommissionTypeID, QualifierID", "CategoryID", commissionPeriod,
                        rs => categories[rs.FieldValueInt("CommissionTypeID") + "/" + rs.FieldValueInt("QualifierID")] = rs.FieldValueInt("CategoryID"));
            ReadInForce("CTRateTables", "CommissionTypeID, QualifierID", "Rate", commissionPeriod,
                        rs => typeRates[rs.FieldValueInt("CommissionTypeID") + "/" + rs.FieldValueInt("QualifierID")] = rs.FieldValueDecimal("Rate"));
            // RateTypeID is part of the key, so one row per rate type is in force. These rows are
            // summed per rep and category. Example: a base of 0.5 and a boost of 0.1 give a rep
            // rate of 0.6.
            ReadInForce("CTSalesRepRates", "SalesRepID, CategoryID, RateTypeID", "Rate", commissionPeriod, rs =>
            {
                string key = rs.FieldValueInt("SalesRepID") + "/" + rs.FieldValueInt("CategoryID");
                decimal rate;
                repRates.TryGetValue(key, out rate);
                repRates[key] = rate + rs.FieldValueDecimal("Rate");
            });
            // EffectiveFrom is selected only because ReadInForce needs a value column; the
            // leader's list gets each member in force.
            ReadInForce("CTSplitMembers", "LeaderID, MemberID", "EffectiveFrom", commissionPeriod, rs =>
            {
                int leader = rs.FieldValueInt("LeaderID");
                if (!splitMembers.ContainsKey(leader))
                {
                    splitMembers[leader] = new List<int>();
                }
                splitMembers[leader].Add(rs.FieldValueInt("MemberID"));
            });
            ReadInForce("CTSplitRates", "LeaderID, MemberID, CategoryID", "Rate", commissionPeriod,
                        rs => splitRates[rs.FieldValueInt("LeaderID") + "/" + rs.FieldValueInt("MemberID") + "/" + rs.FieldValueInt("CategoryID")] = rs.FieldValueDecimal("Rate"));

            Results rs2;
            // Defaults are read from the whole tables, with no period filter.
            Connection.GetResults("SELECT CommissionTypeID, DefaultRate FROM CTCommissionTypes", out rs2);
            for (; rs2.HasMoreRecords(); rs2.MoveNext())
            {
                typeDefaults[rs2.FieldValueInt("CommissionTypeID")] = rs2.FieldValueDecimal("DefaultRate");
            }
            Connection.CloseResults(rs2);
            Connection.GetResults("SELECT CategoryID, DefaultRate FROM CTCommissionCategories", out rs2);
            for (; rs2.HasMoreRecords(); rs2.MoveNext())
            {
                categoryDefaults[rs2.FieldValueInt("CategoryID")] = rs2.FieldValueDecimal("DefaultRate");
            }
            Connection.CloseResults(rs2);

            SQLString sql = new SQLString();
            // Lines are copied into memory and the results closed before any payable is inserted,
            // so InsertPayable's statements run after this reader is closed.
            sql.Append("SELECT BaseDataID, InvoiceID, DetailOrdinal, CommissionTypeID, SalesRepID, QualifierID, Revenue, Cost, OutCost FROM CTBaseData WHERE ActualPeriod = [@Period] ORDER BY BaseDataID");
            sql.addInt("@Period", commissionPeriod);
            Connection.ExecuteSQLStringWithRs(sql, out rs2);
            List<object[]> lines = new List<object[]>();
            for (; rs2.HasMoreRecords(); rs2.MoveNext())
            {
                // Array layout used by index below and in InsertPayable: 0 BaseDataID, 1
                // InvoiceID, 2 DetailOrdinal, 3 type, 4 rep, 5 qualifier, 6 revenue, 7 cost, 8 out
                // cost.
                lines.Add(new object[] { rs2.FieldValueInt("BaseDataID"), rs2.FieldValueInt("InvoiceID"), rs2.FieldValueInt("DetailOrdinal"), rs2.FieldValueInt("CommissionTypeID"),
                                         rs2.FieldValueInt("SalesRepID"), rs2.FieldValueInt("QualifierID"), rs2.FieldValueDecimal("Revenue"), rs2.FieldValueDecimal("Cost"), rs2.FieldValueDecimal("OutCost") });
            }
            Connection.CloseResults(rs2);

            foreach (object[] line in lines)
            {
                int type = (int)line[3];
                int rep = (int)line[4];
                string typeKey = type + "/" + (int)line[5];
                int category, group, mode;
                // A line whose type and qualifier map to no category gets no payable at all.
                if (!categories.TryGetValue(typeKey, out category))
                {
                    continue;
                }
                if (!groups.TryGetValue(rep, out group))
                {
                    group = DefaultSalesGroupID;
                }
                if (!modes.TryGetValue(type + "/" + group, out mode))
                {
                    mode = (int)CommissionMode.Revenue;
                }
                // Revenue mode uses revenue alone, GP subtracts cost, and GPO subtracts out cost.
                // Example: revenue 1000 and cost 600 under GP give a measure of 400.
                decimal measure = (decimal)line[6] - (mode == (int)CommissionMode.GP ? (decimal)line[7] : mode == (int)CommissionMode.GPO ? (decimal)line[8] : 0m);
                decimal typeRate, repRate;
                // When neither the rate table nor the defaults have an entry, TryGetValue leaves
                // 0. The payable is then still inserted, with an amount of 0.
                if (!typeRates.TryGetValue(typeKey, out typeRate))
                {
                    typeDefaults.TryGetValue(type, out typeRate);
                }
                if (!repRates.TryGetValue(rep + "/" + category, out repRate))
                {
                    categoryDefaults.TryGetValue(category, out repRate);
                }
                // Example: a type rate of 0.05 times a rep rate of 0.6 gives 0.03.
                decimal rate = typeRate * repRate;
                decimal leaderShare = 1m;

                List<int> members;
                // Only the line's own rep is looked up as a leader; members are not checked for
                // splits of their own. A member with no rate or a zero rate in the category gets
                // nothing.
                if (splitMembers.TryGetValue(rep, out members))
                {
                    foreach (int member in members)
                    {
                        decimal split;
                        if (splitRates.TryGetValue(rep + "/" + member + "/" + category, out split) && split != 0m)
                        {
                            InsertPayable(commissionPeriod, line, member, category, measure, rate * split);
                            // Example: two members at 0.25 each leave the leader 0.5 of the rate.
                            // The leader's payable is inserted even when this share is 0.
                            leaderShare -= split;
                        }
                    }
                }
                InsertPayable(commissionPeriod, line, rep, category, measure, rate * leaderShare);
            }
        }

        /// <summary>
        /// Stores one computed payable as Unknown and not user-entered, so
        /// TransitionCommissionStatuses moves it on and the next processing run replaces it. The
        /// amount uses the unrounded rate, and only the stored Rate is cut to six places.
        /// </summary>
        private static void InsertPayable(int commissionPeriod, object[] line, int salesRepID, int categoryID, decimal commissionable, decimal rate)
        {
            SQLString sql = new SQLString();
            sql.Append("INSERT INTO CTCommissionPayables (BaseDataID, ActualPeriod, InvoiceID, DetailOrdinal, SalesRepID, CommissionTypeID, PayableTypeID, CategoryID, Description, Commissionable, Rate, Amount, UserEntered, StateID, UpdaterID, LastUpdate)" +
                       " VALUES ([@BaseDataID], [@Period], [@InvoiceID], [@DetailOrdinal], [@SalesRepID], [@TypeID], [@PayableTypeID], [@CategoryID], '', [@Commissionable], [@Rate], [@Amount], 0, [@Unknown], [@UpdaterID], CURRENT_TIMESTAMP)");
            sql.addInt("@BaseDataID", (int)line[0]);
            sql.addInt("@Period", commissionPeriod);
            sql.addInt("@InvoiceID", (int)line[1]);
            sql.addInt("@DetailOrdinal", (int)line[2]);
            sql.addInt("@SalesRepID", salesRepID);
            sql.addInt("@TypeID", (int)line[3]);
            sql.addInt("@PayableTypeID", (int)CommissionType.FirstNonSource);
            sql.addInt("@CategoryID", categoryID);
            sql.addDecimal("@Commissionable", commissionable);
            sql.addDecimal("@Rate", Math.Round(rate, 6));
            // Rounds half away from zero. Example: 100 × 0.00125 = 0.125 becomes 0.13, where the
            // default banker's rounding would give 0.12.
            sql.addDecimal("@Amount", Math.Round(commissionable * rate, 2, MidpointRounding.AwayFromZero));
            sql.addInt("@Unknown", (int)CommissionStatus.Unknown);
            sql.addString("@UpdaterID", Common.AppUserName);
            ExecuteNonQuery("Payable", sql);
        }

        /// <summary>Finalizes a processed period: its eligible payables are paid and the period becomes read-only.</summary>
        public static void FinalizeCommissionPeriod(int commissionPeriod, out int baseCount, out int otherCount)
        {
            // Open and already finalized periods are both refused. The status swap then turns
            // Eligible payables into Paid.
            if (CommissionPeriodStatus(commissionPeriod) != CommissionPeriodState.Processed)
            {
                throw new Exception("Only a processed commission period can be finalized!");
            }
            SetFinalized(commissionPeriod, CommissionPeriodState.Finalized, CommissionStatus.Eligible, CommissionStatus.Paid, out baseCount, out otherCount);
        }

        /// <summary>Reverses the finalizing of the last finalized period.</summary>
        public static void UnfinalizeCommissionPeriod(int commissionPeriod, out int baseCount, out int otherCount)
        {
            Results rs;
            SQLString sql = new SQLString();
            // The latest finalized period is the only one that may be reopened, which keeps
            // finalized periods contiguous at the older end.
            sql.Append("SELECT MAX(CommissionPeriod) AS Period FROM CTCommissionPeriods WHERE StateID = [@Finalized]");
            sql.addInt("@Finalized", (int)CommissionPeriodState.Finalized);
            Connection.ExecuteSQLStringWithRs(sql, out rs);
            int lastFinalized = rs.NZFieldValueInt("Period");
            Connection.CloseResults(rs);
            // Also refuses when no period is finalized, since the maximum then reads as 0.
            if (lastFinalized == 0 || lastFinalized != commissionPeriod)
            {
                throw new Exception("Only the last finalized commission period can be unfinalized!");
            }
            // Turns every Paid payable of the period back to Eligible and returns the period to
            // Processed.
            SetFinalized(commissionPeriod, CommissionPeriodState.Processed, CommissionStatus.Paid, CommissionStatus.Eligible, out baseCount, out otherCount);
        }

        /// <summary>
        /// Shared by finalizing and unfinalizing; the direction comes from the state and status
        /// arguments.
        /// </summary>
        private static void SetFinalized(int commissionPeriod, CommissionPeriodState state, CommissionStatus from, CommissionStatus to, out int baseCount, out int otherCount)
        {
            Results rs;
            SQLString sql = new SQLString();
            // The counts are read before the transaction, so they describe the period's rows
            // rather than how many changed. BaseCount counts base data lines, and OtherCount
            // counts payables with no base data, such as ad hocs.
            sql.Append("SELECT (SELECT COUNT(*) FROM CTBaseData WHERE ActualPeriod = [@Period]) AS BaseCount," +
                       " (SELECT COUNT(*) FROM CTCommissionPayables WHERE ActualPeriod = [@Period] AND BaseDataID IS NULL) AS OtherCount");
            sql.addInt("@Period", commissionPeriod);
            Connection.ExecuteSQLStringWithRs(sql, out rs);
            baseCount = rs.FieldValueInt("BaseCount");
            otherCount = rs.FieldValueInt("OtherCount");
            Connection.CloseResults(rs);

            Connection.BeginTrans("FinalizePeriod");
            try
            {
                sql.Reset();
                // Only payables in the from status change; those in any other status, such as on
                // hold, keep it.
                sql.Append("UPDATE CTCommissionPayables SET StateID = [@To], UpdaterID = [@UpdaterID], LastUpdate = CURRENT_TIMESTAMP WHERE ActualPeriod = [@Period] AND StateID = [@From]");
                sql.addInt("@To", (int)to);
                sql.addInt("@From", (int)from);
                sql.addInt("@Period", commissionPeriod);
                sql.addString("@UpdaterID", Common.AppUserName);
                ExecuteNonQuery("Payables", sql);
                sql.Reset();
                // Changes an existing period row only. A period with no row gets no new one,
                // although its payables were already updated above.
                sql.Append("UPDATE CTCommissionPeriods SET StateID = [@State], UpdaterID = [@UpdaterID], LastUpdate = CURRENT_TIMESTAMP WHERE CommissionPeriod = [@Period]");
                sql.addInt("@State", (int)state);
                sql.addInt("@Period", commissionPeriod);
                sql.addString("@UpdaterID", Common.AppUserName);
                ExecuteNonQuery("Period", sql);
                Connection.CommitTrans("FinalizePeriod");
            }
            catch
            {
                Connection.RollbackTrans("FinalizePeriod");
                throw;
            }
        }

        #endregion
    }
}
