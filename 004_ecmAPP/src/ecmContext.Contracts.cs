/*
 * Keeps three contract settings: one contractual base date per contract major, age-rate tables per
 * contract code with their rates by age, and sales-rep reassignments of contracts. Each area has a
 * filler that clears a ListView and adds one row per record. The row puts the display text in Text
 * and sub-item text, and the raw value (date, ID, period, rate) in the matching Tag so callers
 * don't parse the text. Writes bind their values as SQLString parameters and stamp UpdaterID with
 * Common.AppUserName and LastUpdate with CURRENT_TIMESTAMP. Before writing, age tables and age
 * rates are checked for duplicates, and a transaction deletes a table together with its rates.
 */
using System;
using System.Windows.Forms;
using DG.DB;
using DG.Environment;

namespace ecmAPP
{
    public partial class ecmContext
    {
        #region Contract base dates

        /// <summary>Fills the list with the contract numbers (majors) and their contractual dates (Tag = date).</summary>
        public static void PopulateContractBaseDateList(ListView list)
        {
            Results rs;
            SQLString sql = new SQLString();
            sql.Append("SELECT ContractMajor, BaseDate FROM CTContractBaseDates ORDER BY ContractMajor");
            list.Items.Clear();
            // The list is cleared before the query, so it stays empty when the query gives no
            // rows.
            if (Connection.ExecuteSQLStringWithRs(sql, out rs))
            {
                for (; rs.HasMoreRecords(); rs.MoveNext())
                {
                    DateTime date = rs.FieldValueDate("BaseDate");
                    // The Tag keeps the DateTime itself, because the sub-item shows only the
                    // culture's short date text.
                    list.Items.Add(rs.FieldValueString("ContractMajor").Trim()).SubItems.Add(date.ToShortDateString()).Tag = date;
                }
            }
            // The results are closed on both paths, including when the query returned nothing.
            Connection.CloseResults(rs);
        }

        /// <summary>
        /// Throws unless the host has contracts with this number (major); for a new contractual
        /// date (forBaseDate) also when the major already has one.
        /// </summary>
        public static void ValidateContractMajor(string major, bool forBaseDate)
        {
            Results rs;
            SQLString sql = new SQLString();
            // One statement returns both counts. The outer COUNT(*) always yields one row, even
            // for an unknown major, and the scalar subquery counts base dates for the same major.
            // For example, a major with 3 contracts and one base date reads Contracts 3, BaseDates
            // 1.
            sql.Append("SELECT COUNT(*) AS Contracts, (SELECT COUNT(*) FROM CTContractBaseDates WHERE ContractMajor = [@Major]) AS BaseDates FROM SCContracts WHERE ContractMajor = [@Major]");
            sql.addString("@Major", major.Trim());
            // The return value is not checked because the COUNT query always produces a row to
            // read.
            Connection.ExecuteSQLStringWithRs(sql, out rs);
            int contracts = rs.FieldValueInt("Contracts"), baseDates = rs.FieldValueInt("BaseDates");
            Connection.CloseResults(rs);
            // The no-contract check runs first, so an unknown major reports that error even when
            // forBaseDate is set.
            if (contracts == 0)
                throw new Exception("There is no contract number (major) [" + major + "]!");
            if (forBaseDate && baseDates > 0)
                throw new Exception("Contract number (major) [" + major + "] already has a contractual date!");
        }

        /// <summary>
        /// Shared by create and update. Both statements use all three bound values, and the caller
        /// picks the statement text and the description passed on to ExecuteNonQuery.
        /// </summary>
        private static void ExecuteContractBaseDate(string description, string statement, string major, DateTime date)
        {
            SQLString sql = new SQLString();
            sql.Append(statement);
            sql.addString("@Major", major.Trim());
            // Only the date part is bound, so any time of day on the picked value is dropped
            // before saving.
            sql.addDate("@Date", date.Date);
            sql.addString("@UpdaterID", Common.AppUserName);
            ExecuteNonQuery(description, sql);
        }

        public static void CreateContractBaseDateRecord(string major, DateTime date)
        {
            // This insert makes no duplicate check of its own. ValidateContractMajor with
            // forBaseDate true is the check that refuses a major that already has a date.
            ExecuteContractBaseDate("Add contractual date", "INSERT INTO CTContractBaseDates (ContractMajor, BaseDate, UpdaterID, LastUpdate) VALUES ([@Major], [@Date], [@UpdaterID], CURRENT_TIMESTAMP)", major, date);
        }

        public static void UpdateContractBaseDateRecord(string major, DateTime date)
        {
            // Matches by major alone, so every base-date row of that major is given the new date.
            ExecuteContractBaseDate("Update contractual date", "UPDATE CTContractBaseDates SET BaseDate = [@Date], UpdaterID = [@UpdaterID], LastUpdate = CURRENT_TIMESTAMP WHERE ContractMajor = [@Major]", major, date);
        }

        public static void DeleteContractBaseDateRecord(string major)
        {
            SQLString sql = new SQLString();
            sql.Append("DELETE FROM CTContractBaseDates WHERE ContractMajor = [@Major]");
            sql.addString("@Major", major.Trim());
            ExecuteNonQuery("Delete contractual date", sql);
        }

        #endregion

        #region Contract age rates

        /// <summary>
        /// Fills the list with the contract age tables by contract type: Tag = table ID, Effective
        /// from (Tag = period), and a hidden third sub-item with the contract code ID in Tag.
        /// </summary>
        public static void PopulateContractAgeTablesList(ListView list)
        {
            Results rs;
            SQLString sql = new SQLString();
            // The inner join lists only tables whose contract code exists in SCContractCodes. Rows
            // are sorted by code description, then by period.
            sql.Append("SELECT t.TableID, t.ContractCodeID, t.EffectiveFrom, c.Description FROM CTContractAgeTables t JOIN SCContractCodes c ON c.ContractCodeID = t.ContractCodeID" +
                       " ORDER BY c.Description, t.EffectiveFrom");
            list.Items.Clear();
            if (Connection.ExecuteSQLStringWithRs(sql, out rs))
            {
                for (; rs.HasMoreRecords(); rs.MoveNext())
                {
                    ListViewItem item = list.Items.Add(rs.FieldValueString("Description").Trim());
                    item.Tag = rs.FieldValueInt("TableID");
                    // EffectiveFrom is shown as text, and its integer period value is kept in the
                    // Tag.
                    item.SubItems.Add(rs.FieldValueString("EffectiveFrom")).Tag = rs.FieldValueInt("EffectiveFrom");
                    // The sub-item text is empty, so the column shows nothing, but its Tag carries
                    // the table's contract code ID with the row.
                    item.SubItems.Add("").Tag = rs.FieldValueInt("ContractCodeID");
                }
            }
            Connection.CloseResults(rs);
        }

        /// <summary>Fills the list with the host's contract codes (Tag = contract code ID).</summary>
        public static void PopulateContractCodesList(ListView list)
        {
            Results rs;
            list.Items.Clear();
            // This query has no parameters, so a plain string goes to GetResults instead of a
            // SQLString.
            if (Connection.GetResults("SELECT ContractCodeID, Description FROM SCContractCodes ORDER BY Description", out rs))
            {
                for (; rs.HasMoreRecords(); rs.MoveNext())
                    list.Items.Add(rs.FieldValueString("Description").Trim()).Tag = rs.FieldValueInt("ContractCodeID");
            }
            Connection.CloseResults(rs);
        }

        /// <summary>A contract type's age table from a period; one per contract type and period.</summary>
        public static void AddContractAgeTable(int contractCodeID, int startPeriod)
        {
            SQLString sql = new SQLString();
            // INSERT…SELECT with NOT EXISTS adds no row when this contract code already has a
            // table from this period. For example, code 5 with an existing table at period 202301
            // inserts nothing when 202301 is asked again.
            sql.Append("INSERT INTO CTContractAgeTables (ContractCodeID, EffectiveFrom, UpdaterID, LastUpdate) SELECT [@CodeID], [@Period], [@UpdaterID], CURRENT_TIMESTAMP" +
                       " WHERE NOT EXISTS (SELECT * FROM CTContractAgeTables WHERE ContractCodeID = [@CodeID] AND EffectiveFrom = [@Period])");
            sql.addInt("@CodeID", contractCodeID);
            sql.addInt("@Period", startPeriod);
            // The description names the kind of row for InsertEffectiveRow. On a duplicate, the
            // statement itself leaves the table unchanged.
            InsertEffectiveRow("an age table for this contract type", sql);
        }

        public static void UpdateContractAgeTable(int tableID, int contractCodeID, int startPeriod)
        {
            SQLString sql = new SQLString();
            // The table's own ID is excluded, so saving a table with its current period is not
            // seen as a clash. For example, table 7 at 202301 saved again at 202301 finds no other
            // row.
            sql.Append("SELECT TableID FROM CTContractAgeTables WHERE ContractCodeID = [@CodeID] AND EffectiveFrom = [@Period] AND TableID <> [@TableID]");
            sql.addInt("@CodeID", contractCodeID);
            sql.addInt("@Period", startPeriod);
            sql.addInt("@TableID", tableID);
            Results rs;
            // A true result is treated as finding another table with the same code and period.
            bool taken = Connection.ExecuteSQLStringWithRs(sql, out rs);
            Connection.CloseResults(rs);
            if (taken)
                throw new Exception("There is already an age table for this contract type effective from that period!");
            // The same SQLString is reused after Reset, and every value the UPDATE uses is bound
            // again.
            sql.Reset();
            // Only the period changes; contractCodeID is used only by the clash check above.
            sql.Append("UPDATE CTContractAgeTables SET EffectiveFrom = [@Period], UpdaterID = [@UpdaterID], LastUpdate = CURRENT_TIMESTAMP WHERE TableID = [@TableID]");
            sql.addInt("@Period", startPeriod);
            sql.addString("@UpdaterID", Common.AppUserName);
            sql.addInt("@TableID", tableID);
            ExecuteNonQuery("Update contract age table", sql);
        }

        /// <summary>Deletes an age table with its rates.</summary>
        public static void DeleteContractAgeTable(int tableID)
        {
            SQLString sql = new SQLString();
            // The deletes run in one transaction, so a table and its rates are removed together or
            // not at all.
            Connection.BeginTrans("DeleteContractAgeTable");
            try
            {
                // Rates go first, then the table itself, so no step removes a table while its
                // rates still exist.
                foreach (string table in new[] { "CTContractAgeRates", "CTContractAgeTables" })
                {
                    sql.Reset();
                    sql.Append("DELETE FROM " + table + " WHERE TableID = [@TableID]");
                    sql.addInt("@TableID", tableID);
                    ExecuteNonQuery("Delete contract age table", sql);
                }
                Connection.CommitTrans("DeleteContractAgeTable");
            }
            catch
            {
                // After rolling back, the original exception is rethrown unchanged for the caller.
                Connection.RollbackTrans("DeleteContractAgeTable");
                throw;
            }
        }

        /// <summary>Fills the list with a table's rates by age: Text = age in months, Tag = rate ID; Rate (Tag = rate).</summary>
        public static void PopulateContractAgeRatesList(ListView list, int tableID)
        {
            Results rs;
            SQLString sql = new SQLString();
            sql.Append("SELECT RateID, AgeMonths, Rate FROM CTContractAgeRates WHERE TableID = [@TableID] ORDER BY AgeMonths");
            sql.addInt("@TableID", tableID);
            list.Items.Clear();
            if (Connection.ExecuteSQLStringWithRs(sql, out rs))
            {
                for (; rs.HasMoreRecords(); rs.MoveNext())
                {
                    ListViewItem item = list.Items.Add(rs.FieldValueString("AgeMonths"));
                    item.Tag = rs.FieldValueInt("RateID");
                    double rate = rs.FieldValueDouble("Rate");
                    // Four decimals are shown while the Tag keeps the full double. For example,
                    // 0.12345 shows as "0.1235" with Tag 0.12345.
                    item.SubItems.Add(rate.ToString("0.0000")).Tag = rate;
                }
            }
            Connection.CloseResults(rs);
        }

        /// <summary>Adds or (rateID above 0) updates a rate of a table; one per age.</summary>
        private static void SaveContractAgeRate(int rateID, int tableID, int ageMonths, double rate)
        {
            SQLString sql = new SQLString();
            // A positive rateID selects UPDATE and anything else INSERT. The UPDATE never moves a
            // rate to another table.
            if (rateID > 0)
                sql.Append("UPDATE CTContractAgeRates SET AgeMonths = [@Age], Rate = [@Rate], UpdaterID = [@UpdaterID], LastUpdate = CURRENT_TIMESTAMP WHERE RateID = [@RateID]");
            else
                sql.Append("INSERT INTO CTContractAgeRates (TableID, AgeMonths, Rate, UpdaterID, LastUpdate) VALUES ([@TableID], [@Age], [@Rate], [@UpdaterID], CURRENT_TIMESTAMP)");
            // Every value is bound on both paths: the INSERT uses @TableID but not @RateID, and
            // the UPDATE the reverse.
            sql.addInt("@RateID", rateID);
            sql.addInt("@TableID", tableID);
            sql.addInt("@Age", ageMonths);
            sql.addDouble("@Rate", rate);
            sql.addString("@UpdaterID", Common.AppUserName);

            SQLString check = new SQLString();
            // A new rate has rateID 0, so the exclusion skips no real row and any rate at that age
            // clashes. For example, with rate 40 already at age 12 in table 3, adding age 12 is
            // refused, while updating rate 40 itself is not.
            check.Append("SELECT RateID FROM CTContractAgeRates WHERE TableID = [@TableID] AND AgeMonths = [@Age] AND RateID <> [@RateID]");
            check.addInt("@TableID", tableID);
            check.addInt("@Age", ageMonths);
            check.addInt("@RateID", rateID);
            Results rs;
            bool taken = Connection.ExecuteSQLStringWithRs(check, out rs);
            Connection.CloseResults(rs);
            // The duplicate check runs before the write, so nothing is stored when the age is
            // already taken.
            if (taken)
                throw new Exception("There is already a rate for an age of " + ageMonths.ToString() + " months!");
            ExecuteNonQuery("Save contract age rate", sql);
        }

        public static void AddContractAgeRate(int tableID, int ageMonths, double rate)
        {
            // A rateID of 0 selects the INSERT branch of SaveContractAgeRate.
            SaveContractAgeRate(0, tableID, ageMonths, rate);
        }

        public static void UpdateContractAgeRate(int rateID, int tableID, int ageMonths, double rate)
        {
            // When updating, tableID is used only to scope the duplicate-age check.
            SaveContractAgeRate(rateID, tableID, ageMonths, rate);
        }

        public static void DeleteContractAgeRate(int rateID)
        {
            SQLString sql = new SQLString();
            sql.Append("DELETE FROM CTContractAgeRates WHERE RateID = [@RateID]");
            sql.addInt("@RateID", rateID);
            ExecuteNonQuery("Delete contract age rate", sql);
        }

        #endregion

        #region Contract reassignments

        /// <summary>
        /// Fills the list with the contract reassignments by contract and date: Text = major, Tag =
        /// ID; Effective From (Tag = date), Sales Person (Tag = rep ID), Rate (Tag = adjustment).
        /// </summary>
        public static void PopulateContractReassignmentsList(ListView list)
        {
            Results rs;
            SQLString sql = new SQLString();
            // The inner join lists only reassignments whose SalesRepID has a row in SHAgents. Rows
            // are sorted by major, then by date.
            sql.Append("SELECT r.ReassignmentID, r.ContractMajor, r.EffectiveDate, r.SalesRepID, r.RateAdjustment, a.FirstName, a.LastName" +
                       " FROM CTContractReassignments r JOIN SHAgents a ON a.AgentID = r.SalesRepID ORDER BY r.ContractMajor, r.EffectiveDate");
            list.Items.Clear();
            if (Connection.ExecuteSQLStringWithRs(sql, out rs))
            {
                for (; rs.HasMoreRecords(); rs.MoveNext())
                {
                    ListViewItem item = list.Items.Add(rs.FieldValueString("ContractMajor").Trim());
                    item.Tag = rs.FieldValueInt("ReassignmentID");
                    DateTime date = rs.FieldValueDate("EffectiveDate");
                    item.SubItems.Add(date.ToShortDateString()).Tag = date;
                    item.SubItems.Add(SalesRepName(rs)).Tag = rs.FieldValueInt("SalesRepID");
                    double rate = rs.FieldValueDouble("RateAdjustment");
                    // Four decimals are shown while the Tag keeps the full adjustment value.
                    item.SubItems.Add(rate.ToString("0.0000")).Tag = rate;
                }
            }
            Connection.CloseResults(rs);
        }

        private static void ExecuteContractReassignment(string description, string statement, int id, string major, DateTime effective, double rate, int salesRepID)
        {
            SQLString sql = new SQLString();
            sql.Append(statement);
            sql.addInt("@ID", id);
            sql.addString("@Major", major);
            // Only the date part of the effective date is stored.
            sql.addDate("@Date", effective.Date);
            sql.addDouble("@Rate", rate);
            sql.addInt("@SalesRepID", salesRepID);
            sql.addString("@UpdaterID", Common.AppUserName);
            ExecuteNonQuery(description, sql);
        }

        public static void CreateContractReassignmentRecord(string major, DateTime effective, double rate, int salesRepID)
        {
            // The major is trimmed here by the caller, and the ID 0 is not used by the INSERT.
            ExecuteContractReassignment("Add contract reassignment", "INSERT INTO CTContractReassignments (ContractMajor, EffectiveDate, SalesRepID, RateAdjustment, UpdaterID, LastUpdate)" +
                                        " VALUES ([@Major], [@Date], [@SalesRepID], [@Rate], [@UpdaterID], CURRENT_TIMESTAMP)", 0, major.Trim(), effective, rate, salesRepID);
        }

        public static void UpdateContractReassignment(int id, DateTime effective, double rate, int salesRepID)
        {
            // An empty major is passed because the UPDATE never changes ContractMajor, so a
            // reassignment stays on its contract.
            ExecuteContractReassignment("Update contract reassignment", "UPDATE CTContractReassignments SET EffectiveDate = [@Date], SalesRepID = [@SalesRepID], RateAdjustment = [@Rate]," +
                                        " UpdaterID = [@UpdaterID], LastUpdate = CURRENT_TIMESTAMP WHERE ReassignmentID = [@ID]", id, "", effective, rate, salesRepID);
        }

        public static void DeleteContractReassignment(int id)
        {
            SQLString sql = new SQLString();
            sql.Append("DELETE FROM CTContractReassignments WHERE ReassignmentID = [@ID]");
            sql.addInt("@ID", id);
            ExecuteNonQuery("Delete contract reassignment", sql);
        }

        #endregion
    }
}
