/*
 * Reads and edits the commission setup tables through the shared Connection: commission
 * categories, types and their qualifiers, invoice modes, category mappings, rate tables and sales
 * rep rates, plus a read-only list of one period's invoices taken from the base data. Each
 * Populate method clears a ListView or combo and fills it row by row, putting display text in Text
 * and sub-items and the record's key in Tag. The screens hand those keys back to the Add, Update
 * and Delete methods. Rows keyed by an EffectiveFrom period are added through InsertEffectiveRow,
 * and updates and deletes go through ExecuteNonQuery. QualifierQuery is the single map from a
 * commission type to the source of its qualifier values, shared by CommissionTypeQualifier and
 * PopulateCommissionTypeQualifierList.
 */
using System;
using System.Windows.Forms;
using DG.DB;

namespace ecmAPP
{
    public partial class ecmContext
    {
        #region Commission categories and types

        /// <summary>Fills the list with the commission categories (Text = name, short name, Tag = category ID).</summary>
        public static void PopulateComissionCategoriesList(ListView list)
        {
            // The result set is declared here so that CloseResults further down can take it
            // whether or not the query succeeded.
            Results rs;
            SQLString sql = new SQLString();
            sql.Append("SELECT CategoryID, Name, ShortName FROM CTCommissionCategories ORDER BY CategoryID");
            // The list is cleared before the query runs, so a failed query leaves it empty rather
            // than still showing rows from an earlier fill.
            list.Items.Clear();
            if (Connection.ExecuteSQLStringWithRs(sql, out rs))
            {
                // Each pass reads the current record, then MoveNext advances; the loop ends when
                // HasMoreRecords reports no record left.
                for (; rs.HasMoreRecords(); rs.MoveNext())
                {
                    // Trim drops any leading and trailing spaces stored with the names.
                    ListViewItem item = list.Items.Add(rs.FieldValueString("Name").Trim());
                    item.SubItems.Add(rs.FieldValueString("ShortName").Trim());
                    // The category ID in Tag is the key that UpdateCommissionCategory takes back.
                    item.Tag = rs.FieldValueInt("CategoryID");
                }
            }
            // CloseResults is called after the if, so it runs on both the success and the failure
            // path.
            Connection.CloseResults(rs);
        }

        /// <summary>Renames a commission category.</summary>
        public static void UpdateCommissionCategory(int categoryID, string longName, string shortName)
        {
            SQLString sql = new SQLString();
            // The [@...] tokens are bound by name through the add calls that follow.
            sql.Append("UPDATE CTCommissionCategories SET Name = [@Name], ShortName = [@ShortName] WHERE CategoryID = [@CategoryID]");
            sql.addString("@Name", longName);
            sql.addString("@ShortName", shortName);
            sql.addInt("@CategoryID", categoryID);
            // The first argument describes the action to ExecuteNonQuery.
            ExecuteNonQuery("Update commission category", sql);
        }

        /// <summary>
        /// Fills the list with the commission types (Text = name, Tag = type ID): all of them, or
        /// the source types (below FirstNonSource) less voided invoices.
        /// </summary>
        public static void PopulateCommissionTypeList(ListView list, CommissionTypeSelection selection)
        {
            Results rs;
            SQLString sql = new SQLString();
            sql.Append("SELECT CommissionTypeID, Name FROM CTCommissionTypes");
            // Only SourceLessVoids narrows the list: types numbered below FirstNonSource, minus
            // VoidedInvoice. Any other selection value lists every type.
            if (selection == CommissionTypeSelection.SourceLessVoids)
            {
                sql.Append(" WHERE CommissionTypeID < [@FirstNonSource] AND CommissionTypeID <> [@Voided]");
                sql.addInt("@FirstNonSource", (int)CommissionType.FirstNonSource);
                sql.addInt("@Voided", (int)CommissionType.VoidedInvoice);
            }
            // The ORDER BY is appended after the optional WHERE, because SQL requires it to come
            // last.
            sql.Append(" ORDER BY CommissionTypeID");
            list.Items.Clear();
            if (Connection.ExecuteSQLStringWithRs(sql, out rs))
            {
                for (; rs.HasMoreRecords(); rs.MoveNext())
                {
                    // Items.Add returns the new item, so its Tag is set in the same statement.
                    list.Items.Add(rs.FieldValueString("Name").Trim()).Tag = rs.FieldValueInt("CommissionTypeID");
                }
            }
            Connection.CloseResults(rs);
        }

        /// <summary>
        /// The qualifier of a commission type's lines: the item category for the invoice, credit
        /// memo, void and shipment types, the contract code for contract invoices; any other type
        /// has a single qualifier (ID 1) named as the type, and no dictionary of values.
        /// </summary>
        public static void CommissionTypeQualifier(int commissionTypeID, out string qualifierName, out bool qualifierHasDictionary)
        {
            // A type has a dictionary exactly when QualifierQuery returns a query for it, which is
            // the same test PopulateCommissionTypeQualifierList depends on.
            qualifierHasDictionary = QualifierQuery(commissionTypeID) != null;
            // ContractInvoice is tested first because it also has a dictionary and would otherwise
            // be named "Item category".
            if (commissionTypeID == (int)CommissionType.ContractInvoice)
            {
                qualifierName = "Contract code";
            }
            else if (qualifierHasDictionary)
            {
                qualifierName = "Item category";
            }
            else
            {
                Results rs;
                SQLString sql = new SQLString();
                sql.Append("SELECT Name FROM CTCommissionTypes WHERE CommissionTypeID = [@TypeID]");
                sql.addInt("@TypeID", commissionTypeID);
                // When the lookup query fails, the qualifier is named "All".
                qualifierName = Connection.ExecuteSQLStringWithRs(sql, out rs) ? rs.FieldValueString("Name").Trim() : "All";
                Connection.CloseResults(rs);
            }
        }

        /// <summary>The host query of a type's qualifier values (QualifierID, Name, Supply), null when it has none.</summary>
        private static string QualifierQuery(int commissionTypeID)
        {
            // The int is cast to the enum; an ID matching none of the cases reaches default and
            // gets null.
            switch ((CommissionType)commissionTypeID)
            {
                case CommissionType.SalesInvoice:
                case CommissionType.StandardCreditMemo:
                case CommissionType.ServiceInvoice:
                case CommissionType.VoidedInvoice:
                case CommissionType.SOShipment:
                    // The five item-based types share the ICCategories query, whose Supply column
                    // is the constant 0, so an item category never carries a supply rate.
                    return "SELECT CategoryID AS QualifierID, Description AS Name, 0 AS Supply FROM ICCategories ORDER BY Description";
                case CommissionType.ContractInvoice:
                    // Only contract codes take Supply from a stored column (IncludesSupplies).
                    return "SELECT ContractCodeID AS QualifierID, Description AS Name, IncludesSupplies AS Supply FROM SCContractCodes ORDER BY Description";
                default:
                    return null;
            }
        }

        /// <summary>
        /// Fills the list with a type's qualifier values (Text = name, Tag = qualifier ID, a hidden
        /// sub-item "1" when the value also carries a supply rate, else "0").
        /// </summary>
        public static void PopulateCommissionTypeQualifierList(ListView list, int commissionTypeID)
        {
            Results rs;
            list.Items.Clear();
            // The query comes from QualifierQuery, so the type decides whether item categories or
            // contract codes are listed.
            if (Connection.GetResults(QualifierQuery(commissionTypeID), out rs))
            {
                for (; rs.HasMoreRecords(); rs.MoveNext())
                {
                    ListViewItem item = list.Items.Add(rs.FieldValueString("Name").Trim());
                    // This sub-item holds "1" when the Supply column is true, otherwise "0". For
                    // item categories it is always "0".
                    item.SubItems.Add(rs.FieldValueBool("Supply") ? "1" : "0");
                    // Tag holds the qualifier ID, the key the mapping and rate methods take.
                    item.Tag = rs.FieldValueInt("QualifierID");
                }
            }
            Connection.CloseResults(rs);
        }

        /// <summary>Fills the combo with the commission modes (ID = mode) and selects one.</summary>
        public static void PopulateCommissionModeDropDown(ComboBox combo, int selectedID)
        {
            combo.Items.Clear();
            // Enum.GetValues returns the modes in order of their underlying values, so the combo
            // lists them in that order.
            foreach (CommissionMode mode in Enum.GetValues(typeof(CommissionMode)))
            {
                // Each entry pairs the mode's int value with its enum name.
                combo.Items.Add(new ecmReference((int)mode, mode.ToString()));
            }
            // The selection is made only after the combo is filled, so the entry for selectedID is
            // present to be picked.
            Program.SelectDropDownItem(selectedID, combo);
        }

        /// <summary>Runs an INSERT ... WHERE NOT EXISTS; no row inserted means the key has a row for the period.</summary>
        private static void InsertEffectiveRow(string description, SQLString sql)
        {
            // The updater is bound here, so each caller's INSERT text only needs to name
            // [@UpdaterID] and leave the binding to this method.
            sql.addString("@UpdaterID", DG.Environment.Common.AppUserName);
            // The return value is compared with 0 as the count of inserted rows; 0 means the NOT
            // EXISTS found a row with the same key and period. For example, adding an invoice mode
            // for a type, group and period that already have one inserts nothing and throws "There
            // is already an invoice mode effective from that period!".
            if (Connection.ExecuteSQLString(sql) == 0)
                throw new Exception("There is already " + description + " effective from that period!");
        }

        #endregion

        #region Invoice modes

        /// <summary>
        /// Fills the list with the invoice modes of a commission type and sales group (Text =
        /// period, Tag = record ID; Mode with Tag = mode ID), by period.
        /// </summary>
        public static void PopulateInvoiceModes(ListView list, int commissionTypeID, int salesGroupID)
        {
            Results rs;
            SQLString sql = new SQLString();
            // Ordering by EffectiveFrom lists the modes from the earliest period to the latest.
            sql.Append("SELECT InvoiceModeID, EffectiveFrom, CommissionModeID FROM CTInvoiceModes WHERE CommissionTypeID = [@TypeID] AND GroupID = [@GroupID] ORDER BY EffectiveFrom");
            sql.addInt("@TypeID", commissionTypeID);
            sql.addInt("@GroupID", salesGroupID);
            list.Items.Clear();
            if (Connection.ExecuteSQLStringWithRs(sql, out rs))
            {
                for (; rs.HasMoreRecords(); rs.MoveNext())
                {
                    // Unlike the mapping and rate lists, Tag here is the InvoiceModeID rather than
                    // the period, because UpdateInvoiceMode and DeleteInvoiceMode find the row by
                    // that ID.
                    ListViewItem item = list.Items.Add(rs.FieldValueString("EffectiveFrom"));
                    item.Tag = rs.FieldValueInt("InvoiceModeID");
                    int mode = rs.FieldValueInt("CommissionModeID");
                    // The mode shows as its enum name, or as the plain number when no member has
                    // that value; Tag keeps the int.
                    item.SubItems.Add(((CommissionMode)mode).ToString()).Tag = mode;
                }
            }
            Connection.CloseResults(rs);
        }

        /// <summary>
        /// Adds an invoice mode from a period. The guarded INSERT ... SELECT inserts nothing when
        /// the type, group and period already have a row; each token used twice is bound once.
        /// </summary>
        public static void AddInvoiceMode(int commissionTypeID, int salesGroupID, int effectiveFrom, int modeID)
        {
            SQLString sql = new SQLString();
            sql.Append("INSERT INTO CTInvoiceModes (CommissionTypeID, GroupID, EffectiveFrom, CommissionModeID, UpdaterID, LastUpdate) " +
                       "SELECT [@TypeID], [@GroupID], [@Period], [@ModeID], [@UpdaterID], CURRENT_TIMESTAMP " +
                       "WHERE NOT EXISTS (SELECT * FROM CTInvoiceModes WHERE CommissionTypeID = [@TypeID] AND GroupID = [@GroupID] AND EffectiveFrom = [@Period])");
            sql.addInt("@TypeID", commissionTypeID);
            sql.addInt("@GroupID", salesGroupID);
            sql.addInt("@Period", effectiveFrom);
            sql.addInt("@ModeID", modeID);
            InsertEffectiveRow("an invoice mode", sql);
        }

        /// <summary>
        /// Finds the row by its ID, so unlike the mapping and rate updates it can also move the
        /// row's EffectiveFrom period.
        /// </summary>
        public static void UpdateInvoiceMode(int invoiceModeID, int effectiveFrom, int modeID)
        {
            SQLString sql = new SQLString();
            sql.Append("UPDATE CTInvoiceModes SET EffectiveFrom = [@Period], CommissionModeID = [@ModeID], UpdaterID = [@UpdaterID], LastUpdate = CURRENT_TIMESTAMP WHERE InvoiceModeID = [@ID]");
            sql.addInt("@Period", effectiveFrom);
            sql.addInt("@ModeID", modeID);
            // This UPDATE does not go through InsertEffectiveRow, so it binds the updater itself.
            sql.addString("@UpdaterID", DG.Environment.Common.AppUserName);
            sql.addInt("@ID", invoiceModeID);
            ExecuteNonQuery("Update invoice mode", sql);
        }

        /// <summary>
        /// Deletes one invoice mode by its record ID.
        /// </summary>
        public static void DeleteInvoiceMode(int invoiceModeID)
        {
            SQLString sql = new SQLString();
            sql.Append("DELETE FROM CTInvoiceModes WHERE InvoiceModeID = [@ID]");
            sql.addInt("@ID", invoiceModeID);
            ExecuteNonQuery("Delete invoice mode", sql);
        }

        #endregion

        #region Category mappings

        /// <summary>
        /// Fills the list with the category mappings of a commission type and qualifier (Text and
        /// Tag = period; Category with Tag = category ID), by period.
        /// </summary>
        public static void PopulateCommissionMappings(int commissionTypeID, int qualifierID, ListView list)
        {
            Results rs;
            SQLString sql = new SQLString();
            // The inner join with CTCommissionCategories leaves out any mapping whose CategoryID
            // has no matching category row.
            sql.Append("SELECT m.EffectiveFrom, m.CategoryID, c.Name FROM CTCategoryMappings m JOIN CTCommissionCategories c ON m.CategoryID = c.CategoryID " +
                       "WHERE m.CommissionTypeID = [@TypeID] AND m.QualifierID = [@QualifierID] ORDER BY m.EffectiveFrom");
            sql.addInt("@TypeID", commissionTypeID);
            sql.addInt("@QualifierID", qualifierID);
            list.Items.Clear();
            if (Connection.ExecuteSQLStringWithRs(sql, out rs))
            {
                for (; rs.HasMoreRecords(); rs.MoveNext())
                {
                    ListViewItem item = list.Items.Add(rs.FieldValueString("EffectiveFrom"));
                    // Together with the type and qualifier, the period kept in Tag identifies the
                    // row for the update and delete methods below.
                    item.Tag = rs.FieldValueInt("EffectiveFrom");
                    item.SubItems.Add(rs.FieldValueString("Name").Trim()).Tag = rs.FieldValueInt("CategoryID");
                }
            }
            Connection.CloseResults(rs);
        }

        /// <summary>
        /// Adds a mapping of a type's qualifier to a commission category from a period. A second
        /// row for the same type, qualifier and period is refused through InsertEffectiveRow.
        /// </summary>
        public static void AddCommissionTypeMappingRecord(int commissionTypeID, int qualifierID, int effectiveFrom, int categoryID)
        {
            SQLString sql = new SQLString();
            sql.Append("INSERT INTO CTCategoryMappings (CommissionTypeID, QualifierID, EffectiveFrom, CategoryID, UpdaterID, LastUpdate) " +
                       "SELECT [@TypeID], [@QualifierID], [@Period], [@CategoryID], [@UpdaterID], CURRENT_TIMESTAMP " +
                       "WHERE NOT EXISTS (SELECT * FROM CTCategoryMappings WHERE CommissionTypeID = [@TypeID] AND QualifierID = [@QualifierID] AND EffectiveFrom = [@Period])");
            sql.addInt("@TypeID", commissionTypeID);
            sql.addInt("@QualifierID", qualifierID);
            sql.addInt("@Period", effectiveFrom);
            sql.addInt("@CategoryID", categoryID);
            InsertEffectiveRow("a category mapping", sql);
        }

        /// <summary>
        /// The row is found by type, qualifier and period, so only its category can change here;
        /// changing the period takes a delete and an add.
        /// </summary>
        public static void UpdateCommissionTypeMappingRecord(int commissionTypeID, int qualifierID, int effectiveFrom, int categoryID)
        {
            SQLString sql = new SQLString();
            sql.Append("UPDATE CTCategoryMappings SET CategoryID = [@CategoryID], UpdaterID = [@UpdaterID], LastUpdate = CURRENT_TIMESTAMP " +
                       "WHERE CommissionTypeID = [@TypeID] AND QualifierID = [@QualifierID] AND EffectiveFrom = [@Period]");
            sql.addInt("@CategoryID", categoryID);
            sql.addString("@UpdaterID", DG.Environment.Common.AppUserName);
            sql.addInt("@TypeID", commissionTypeID);
            sql.addInt("@QualifierID", qualifierID);
            sql.addInt("@Period", effectiveFrom);
            ExecuteNonQuery("Update category mapping", sql);
        }

        /// <summary>
        /// Deletes the mapping with this type, qualifier and period.
        /// </summary>
        public static void DeleteCommissionTypeMappingRecord(int commissionTypeID, int qualifierID, int effectiveFrom)
        {
            SQLString sql = new SQLString();
            sql.Append("DELETE FROM CTCategoryMappings WHERE CommissionTypeID = [@TypeID] AND QualifierID = [@QualifierID] AND EffectiveFrom = [@Period]");
            sql.addInt("@TypeID", commissionTypeID);
            sql.addInt("@QualifierID", qualifierID);
            sql.addInt("@Period", effectiveFrom);
            ExecuteNonQuery("Delete category mapping", sql);
        }

        #endregion

        #region Rate tables

        /// <summary>
        /// Fills the list with the rates of a commission type and qualifier (Text and Tag = period;
        /// Rate and Supply rate, each with its double in Tag, 0 for no supply rate), by period.
        /// </summary>
        public static void PopulateRateTables(int commissionTypeID, int qualifierID, ListView list)
        {
            Results rs;
            SQLString sql = new SQLString();
            sql.Append("SELECT EffectiveFrom, Rate, SupplyRate FROM CTRateTables WHERE CommissionTypeID = [@TypeID] AND QualifierID = [@QualifierID] ORDER BY EffectiveFrom");
            sql.addInt("@TypeID", commissionTypeID);
            sql.addInt("@QualifierID", qualifierID);
            list.Items.Clear();
            if (Connection.ExecuteSQLStringWithRs(sql, out rs))
            {
                for (; rs.HasMoreRecords(); rs.MoveNext())
                {
                    ListViewItem item = list.Items.Add(rs.FieldValueString("EffectiveFrom"));
                    item.Tag = rs.FieldValueInt("EffectiveFrom");
                    double rate = rs.FieldValueDouble("Rate");
                    item.SubItems.Add(rate.ToString()).Tag = rate;
                    // A NULL SupplyRate is shown as blank text but tagged 0.0, so the Tag alone
                    // cannot tell a missing supply rate from a stored 0; the text can.
                    double supplyRate = rs.IsNull("SupplyRate") ? 0.0 : rs.FieldValueDouble("SupplyRate");
                    item.SubItems.Add(rs.IsNull("SupplyRate") ? "" : supplyRate.ToString()).Tag = supplyRate;
                }
            }
            Connection.CloseResults(rs);
        }

        /// <summary>Adds a rate from a period; supplyRate is the supply rate as text, null when the qualifier has none.</summary>
        public static void AddRateTableRecord(int commissionTypeID, int qualifierID, int effectiveFrom, double rate, string supplyRate)
        {
            SQLString sql = new SQLString();
            sql.Append("INSERT INTO CTRateTables (CommissionTypeID, QualifierID, EffectiveFrom, Rate, SupplyRate, UpdaterID, LastUpdate) " +
                       "SELECT [@TypeID], [@QualifierID], [@Period], [@Rate], [@SupplyRate], [@UpdaterID], CURRENT_TIMESTAMP " +
                       "WHERE NOT EXISTS (SELECT * FROM CTRateTables WHERE CommissionTypeID = [@TypeID] AND QualifierID = [@QualifierID] AND EffectiveFrom = [@Period])");
            // RateTableParameters binds the key and both rates; InsertEffectiveRow then adds the
            // updater and refuses a duplicate period.
            RateTableParameters(sql, commissionTypeID, qualifierID, effectiveFrom, rate, supplyRate);
            InsertEffectiveRow("a rate", sql);
        }

        /// <summary>
        /// Changes the rates of the row with this type, qualifier and period; the period itself
        /// cannot change.
        /// </summary>
        public static void UpdateRateTableRecord(int commissionTypeID, int qualifierID, int effectiveFrom, double rate, string supplyRate)
        {
            SQLString sql = new SQLString();
            sql.Append("UPDATE CTRateTables SET Rate = [@Rate], SupplyRate = [@SupplyRate], UpdaterID = [@UpdaterID], LastUpdate = CURRENT_TIMESTAMP " +
                       "WHERE CommissionTypeID = [@TypeID] AND QualifierID = [@QualifierID] AND EffectiveFrom = [@Period]");
            RateTableParameters(sql, commissionTypeID, qualifierID, effectiveFrom, rate, supplyRate);
            // The updater is bound here because RateTableParameters is shared with the insert,
            // where InsertEffectiveRow binds it.
            sql.addString("@UpdaterID", DG.Environment.Common.AppUserName);
            ExecuteNonQuery("Update rate", sql);
        }

        /// <summary>
        /// Binds the key columns and both rates for the insert and the update of a rate table row.
        /// </summary>
        private static void RateTableParameters(SQLString sql, int commissionTypeID, int qualifierID, int effectiveFrom, double rate, string supplyRate)
        {
            sql.addInt("@TypeID", commissionTypeID);
            sql.addInt("@QualifierID", qualifierID);
            sql.addInt("@Period", effectiveFrom);
            sql.addDouble("@Rate", rate);
            // A null supplyRate is passed to addString as null and is not parsed. Any other text
            // goes through Double.Parse, which uses the current culture and throws FormatException
            // on text that is not a number, such as "".
            if (supplyRate == null)
                sql.addString("@SupplyRate", null);
            else
                sql.addDouble("@SupplyRate", Double.Parse(supplyRate));
        }

        /// <summary>
        /// Deletes the rate row with this type, qualifier and period.
        /// </summary>
        public static void DeleteRateTableRecord(int commissionTypeID, int qualifierID, int effectiveFrom)
        {
            SQLString sql = new SQLString();
            sql.Append("DELETE FROM CTRateTables WHERE CommissionTypeID = [@TypeID] AND QualifierID = [@QualifierID] AND EffectiveFrom = [@Period]");
            sql.addInt("@TypeID", commissionTypeID);
            sql.addInt("@QualifierID", qualifierID);
            sql.addInt("@Period", effectiveFrom);
            ExecuteNonQuery("Delete rate", sql);
        }

        #endregion

        #region Sales rep rates

        /// <summary>Fills the list with the commission categories that a sales rep's rates are kept in (Tag = category ID).</summary>
        public static void PopulateSalesRepCategoryList(ListView list, int salesRepID)
        {
            Results rs;
            SQLString sql = new SQLString();
            // Every commission category is listed, ordered by ID.
            sql.Append("SELECT CategoryID, Name FROM CTCommissionCategories ORDER BY CategoryID");
            list.Items.Clear();
            if (Connection.ExecuteSQLStringWithRs(sql, out rs))
            {
                for (; rs.HasMoreRecords(); rs.MoveNext())
                {
                    list.Items.Add(rs.FieldValueString("Name").Trim()).Tag = rs.FieldValueInt("CategoryID");
                }
            }
            Connection.CloseResults(rs);
        }

        /// <summary>
        /// Fills the list with a sales rep's rates in a category (Text and Tag = period; Type with
        /// Tag = SalesRateTypes; Rate with its double in Tag), by period.
        /// </summary>
        public static void PopulateSalesRepRates(ListView list, int salesRepID, int categoryID)
        {
            Results rs;
            SQLString sql = new SQLString();
            // Ordering by period and then by rate type keeps the rate types of one period next to
            // each other.
            sql.Append("SELECT EffectiveFrom, RateTypeID, Rate FROM CTSalesRepRates WHERE SalesRepID = [@RepID] AND CategoryID = [@CategoryID] ORDER BY EffectiveFrom, RateTypeID");
            sql.addInt("@RepID", salesRepID);
            sql.addInt("@CategoryID", categoryID);
            list.Items.Clear();
            if (Connection.ExecuteSQLStringWithRs(sql, out rs))
            {
                for (; rs.HasMoreRecords(); rs.MoveNext())
                {
                    ListViewItem item = list.Items.Add(rs.FieldValueString("EffectiveFrom"));
                    item.Tag = rs.FieldValueInt("EffectiveFrom");
                    int rateType = rs.FieldValueInt("RateTypeID");
                    // The Type column shows the SalesRateTypes name, and its Tag keeps the int
                    // that the update and delete methods take as rateTypeID.
                    item.SubItems.Add(((SalesRateTypes)rateType).ToString()).Tag = rateType;
                    double rate = rs.FieldValueDouble("Rate");
                    item.SubItems.Add(rate.ToString()).Tag = rate;
                }
            }
            Connection.CloseResults(rs);
        }

        /// <summary>Adds a Base rate from a period (Boost rates come from the rules).</summary>
        public static void AddSalesRepRateRecord(int salesRepID, int categoryID, int effectiveFrom, double rate)
        {
            SQLString sql = new SQLString();
            sql.Append("INSERT INTO CTSalesRepRates (SalesRepID, CategoryID, RateTypeID, EffectiveFrom, Rate, UpdaterID, LastUpdate) " +
                       "SELECT [@RepID], [@CategoryID], [@RateTypeID], [@Period], [@Rate], [@UpdaterID], CURRENT_TIMESTAMP " +
                       "WHERE NOT EXISTS (SELECT * FROM CTSalesRepRates WHERE SalesRepID = [@RepID] AND CategoryID = [@CategoryID] AND RateTypeID = [@RateTypeID] AND EffectiveFrom = [@Period])");
            // The rate type is fixed to Base. Because the NOT EXISTS key includes RateTypeID, a
            // Base row can still be added for a period that already holds a row of another type.
            SalesRepRateParameters(sql, salesRepID, categoryID, (int)SalesRateTypes.Base, effectiveFrom);
            sql.addDouble("@Rate", rate);
            InsertEffectiveRow("a base rate", sql);
        }

        /// <summary>
        /// Takes any rate type, so rows of every type listed by PopulateSalesRepRates can be
        /// changed here; only Rate changes.
        /// </summary>
        public static void UpdateSalesRepRateRecord(int salesRepID, int categoryID, int rateTypeID, int effectiveFrom, double rate)
        {
            SQLString sql = new SQLString();
            sql.Append("UPDATE CTSalesRepRates SET Rate = [@Rate], UpdaterID = [@UpdaterID], LastUpdate = CURRENT_TIMESTAMP " +
                       "WHERE SalesRepID = [@RepID] AND CategoryID = [@CategoryID] AND RateTypeID = [@RateTypeID] AND EffectiveFrom = [@Period]");
            SalesRepRateParameters(sql, salesRepID, categoryID, rateTypeID, effectiveFrom);
            sql.addDouble("@Rate", rate);
            sql.addString("@UpdaterID", DG.Environment.Common.AppUserName);
            ExecuteNonQuery("Update sales rep rate", sql);
        }

        /// <summary>
        /// Deletes a single row, found by rep, category, rate type and period.
        /// </summary>
        public static void DeleteSalesRepRateRecord(int salesRepID, int categoryID, int rateTypeID, int effectiveFrom)
        {
            SQLString sql = new SQLString();
            sql.Append("DELETE FROM CTSalesRepRates WHERE SalesRepID = [@RepID] AND CategoryID = [@CategoryID] AND RateTypeID = [@RateTypeID] AND EffectiveFrom = [@Period]");
            SalesRepRateParameters(sql, salesRepID, categoryID, rateTypeID, effectiveFrom);
            ExecuteNonQuery("Delete sales rep rate", sql);
        }

        /// <summary>
        /// Binds the four key columns shared by the sales rep rate insert, update and delete.
        /// </summary>
        private static void SalesRepRateParameters(SQLString sql, int salesRepID, int categoryID, int rateTypeID, int effectiveFrom)
        {
            sql.addInt("@RepID", salesRepID);
            sql.addInt("@CategoryID", categoryID);
            sql.addInt("@RateTypeID", rateTypeID);
            sql.addInt("@Period", effectiveFrom);
        }

        #endregion

        #region Invoice commission reps

        /// <summary>
        /// Fills the list with the invoices of a commission period's base data, one row per
        /// invoice and sales rep (Text = invoice number, Tag = invoice ID; Date, Customer, Sales rep).
        /// </summary>
        public static void PopulateInvoiceCommissionReps(ListView list, int commissionPeriod)
        {
            Results rs;
            SQLString sql = new SQLString();
            // DISTINCT collapses an invoice's many base-data lines into one row for each invoice
            // and rep. Because of the inner join with ARInvoices, base-data rows whose InvoiceID
            // matches no invoice are left out. The left join keeps rows whose rep has no SHAgents
            // record.
            sql.Append("SELECT DISTINCT bd.InvoiceID, ari.InvoiceNumber, ari.Date, c.CustomerName, a.FirstName, a.LastName " +
                       "FROM CTBaseData bd JOIN ARInvoices ari ON ari.InvoiceID = bd.InvoiceID JOIN ARCustomers c ON c.CustomerID = ari.CustomerID " +
                       "LEFT OUTER JOIN SHAgents a ON a.AgentID = bd.SalesRepID WHERE bd.ActualPeriod = [@Period] ORDER BY ari.InvoiceNumber, a.LastName, a.FirstName");
            sql.addInt("@Period", commissionPeriod);
            list.Items.Clear();
            if (Connection.ExecuteSQLStringWithRs(sql, out rs))
            {
                for (; rs.HasMoreRecords(); rs.MoveNext())
                {
                    ListViewItem item = list.Items.Add(rs.FieldValueString("InvoiceNumber").Trim());
                    item.Tag = rs.FieldValueInt("InvoiceID");
                    // ToShortDateString formats the date in the current culture.
                    item.SubItems.Add(rs.FieldValueDate("Date").ToShortDateString());
                    item.SubItems.Add(rs.FieldValueString("CustomerName").Trim());
                    // A NULL LastName means the left join found no agent, so "(none)" is shown.
                    // Otherwise SalesRepName builds the name from the current record.
                    item.SubItems.Add(rs.IsNull("LastName") ? "(none)" : SalesRepName(rs));
                }
            }
            Connection.CloseResults(rs);
        }

        #endregion
    }
}
