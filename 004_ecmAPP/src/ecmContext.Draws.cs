/*
 * Reads and writes a sales rep's draw data by commission period: free-text notes, the balance
 * carried forward, draw entries by entry type, and the period's commission payable total. Notes
 * and forwarded balances are saved as upserts: an UPDATE runs first, and an INSERT follows only
 * when the UPDATE touched no row. The sum queries always return one row, with a NULL total when
 * nothing matches. The list filler puts the entry ID and amount in Tags for later updates and
 * deletes.
 */
using System;
using System.Windows.Forms;
using DG.DB;
using DG.Environment;

namespace ecmAPP
{
    public partial class ecmContext
    {
        /// <summary>Shows the sales rep's draw notes (CTDrawNotes); blank when there are none.</summary>
        public static void PopulateDrawNotes(int salesRepID, TextBox notes)
        {
            Results rs;
            SQLString sql = new SQLString();
            sql.Append("SELECT Notes FROM CTDrawNotes WHERE SalesRepID = [@SalesRepID]");
            sql.addInt("@SalesRepID", salesRepID);
            // The field is read only when the query returns true; otherwise the box is blanked.
            notes.Text = Connection.ExecuteSQLStringWithRs(sql, out rs) ? rs.FieldValueString("Notes") : "";
            Connection.CloseResults(rs);
        }

        /// <summary>Saves the sales rep's draw notes.</summary>
        public static void UpdateDrawNotes(int salesRepID, string notes)
        {
            SQLString sql = new SQLString();
            sql.Append("UPDATE CTDrawNotes SET Notes = [@Notes], UpdaterID = [@UpdaterID], LastUpdate = CURRENT_TIMESTAMP WHERE SalesRepID = [@SalesRepID]");
            sql.addString("@Notes", notes);
            sql.addString("@UpdaterID", Common.AppUserName);
            sql.addInt("@SalesRepID", salesRepID);
            // A row count of 0 means the rep has no notes row yet, so one is inserted with the
            // same values.
            if (Connection.ExecuteSQLString(sql) == 0)
            {
                // After Reset, every parameter of the INSERT is bound again.
                sql.Reset();
                sql.Append("INSERT INTO CTDrawNotes (SalesRepID, Notes, UpdaterID, LastUpdate) VALUES ([@SalesRepID], [@Notes], [@UpdaterID], CURRENT_TIMESTAMP)");
                sql.addInt("@SalesRepID", salesRepID);
                sql.addString("@Notes", notes);
                sql.addString("@UpdaterID", Common.AppUserName);
                ExecuteNonQuery("Add draw notes", sql);
            }
        }

        /// <summary>The draw balance the sales rep carried forward out of the period (CTDrawForwards); 0 when none is kept.</summary>
        public static currency DrawForwardedAmount(int commissionPeriod, int salesRepID)
        {
            Results rs;
            SQLString sql = new SQLString();
            // With no matching rows, SUM still returns one row with a NULL Amount, so the query
            // result isn't checked before reading.
            sql.Append("SELECT SUM(Amount) AS Amount FROM CTDrawForwards WHERE CommissionPeriod = [@Period] AND SalesRepID = [@SalesRepID]");
            sql.addInt("@Period", commissionPeriod);
            sql.addInt("@SalesRepID", salesRepID);
            Connection.ExecuteSQLStringWithRs(sql, out rs);
            currency amount = rs.NZFieldValueDecimal("Amount");
            Connection.CloseResults(rs);
            return amount;
        }

        /// <summary>Keeps the draw balance the sales rep carries forward out of the period.</summary>
        public static void UpdateForwardedDraw(int commissionPeriod, int salesRepID, currency amount)
        {
            SQLString sql = new SQLString();
            sql.Append("UPDATE CTDrawForwards SET Amount = [@Amount], UpdaterID = [@UpdaterID], LastUpdate = CURRENT_TIMESTAMP " +
                       "WHERE CommissionPeriod = [@Period] AND SalesRepID = [@SalesRepID]");
            // The currency value is cast to decimal for binding.
            sql.addDecimal("@Amount", (decimal)amount);
            sql.addString("@UpdaterID", Common.AppUserName);
            sql.addInt("@Period", commissionPeriod);
            sql.addInt("@SalesRepID", salesRepID);
            // Same upsert as the notes: a first save for this period and rep inserts the row.
            if (Connection.ExecuteSQLString(sql) == 0)
            {
                sql.Reset();
                sql.Append("INSERT INTO CTDrawForwards (CommissionPeriod, SalesRepID, Amount, UpdaterID, LastUpdate) " +
                           "VALUES ([@Period], [@SalesRepID], [@Amount], [@UpdaterID], CURRENT_TIMESTAMP)");
                sql.addInt("@Period", commissionPeriod);
                sql.addInt("@SalesRepID", salesRepID);
                sql.addDecimal("@Amount", (decimal)amount);
                sql.addString("@UpdaterID", Common.AppUserName);
                ExecuteNonQuery("Add forwarded draw balance", sql);
            }
        }

        /// <summary>
        /// The total of the sales rep's entries of one type in the period. Draws are entered as
        /// positive amounts and advanced against commission, so their total counts negative.
        /// </summary>
        public static currency DrawEntryTypeTotal(int commissionPeriod, int salesRepID, DrawEntryType entryType)
        {
            Results rs;
            SQLString sql = new SQLString();
            // The total covers one rep, one period and one entry type.
            sql.Append("SELECT SUM(Amount) AS Amount FROM CTDrawEntries WHERE CommissionPeriod = [@Period] AND SalesRepID = [@SalesRepID] AND EntryTypeID = [@EntryTypeID]");
            sql.addInt("@Period", commissionPeriod);
            sql.addInt("@SalesRepID", salesRepID);
            sql.addInt("@EntryTypeID", (int)entryType);
            Connection.ExecuteSQLStringWithRs(sql, out rs);
            decimal total = rs.NZFieldValueDecimal("Amount");
            Connection.CloseResults(rs);
            // For example, draws of 500 and 250 sum to 750 and return -750; totals of every other
            // type keep their sign.
            return entryType == DrawEntryType.Draw ? -total : total;
        }

        /// <summary>The total of the sales rep's commission payables of the period (CTCommissionPayables).</summary>
        public static currency SalesRepCommissions(int commissionPeriod, int salesRepID)
        {
            Results rs;
            SQLString sql = new SQLString();
            // Payables are matched on ActualPeriod, and every state counts toward the total.
            sql.Append("SELECT SUM(Amount) AS Amount FROM CTCommissionPayables WHERE ActualPeriod = [@Period] AND SalesRepID = [@SalesRepID]");
            sql.addInt("@Period", commissionPeriod);
            sql.addInt("@SalesRepID", salesRepID);
            Connection.ExecuteSQLStringWithRs(sql, out rs);
            currency amount = rs.NZFieldValueDecimal("Amount");
            Connection.CloseResults(rs);
            return amount;
        }

        /// <summary>
        /// Fills the list with the sales rep's entries of one type in the period: Text =
        /// description, Tag = entry ID, then who created it, when, and the amount (Tag currency).
        /// </summary>
        public static void PopulateDrawEntriesList(ListView list, int commissionPeriod, int salesRepID, DrawEntryType entryType)
        {
            Results rs;
            SQLString sql = new SQLString();
            sql.Append("SELECT DrawEntryID, Description, CreatedBy, Created, Amount FROM CTDrawEntries " +
                       "WHERE CommissionPeriod = [@Period] AND SalesRepID = [@SalesRepID] AND EntryTypeID = [@EntryTypeID] ORDER BY Created, DrawEntryID");
            sql.addInt("@Period", commissionPeriod);
            sql.addInt("@SalesRepID", salesRepID);
            sql.addInt("@EntryTypeID", (int)entryType);
            list.Items.Clear();
            if (Connection.ExecuteSQLStringWithRs(sql, out rs))
            {
                for (; rs.HasMoreRecords(); rs.MoveNext())
                {
                    // The Tag keeps the currency amount so callers can use it without parsing the
                    // displayed text.
                    currency amount = rs.FieldValueDecimal("Amount");
                    ListViewItem item = list.Items.Add(rs.FieldValueString("Description"));
                    item.Tag = rs.FieldValueInt("DrawEntryID");
                    item.SubItems.Add(rs.FieldValueString("CreatedBy").Trim());
                    // The creation time uses the default DateTime text, which follows the current
                    // culture.
                    item.SubItems.Add(rs.FieldValueDate("Created").ToString());
                    item.SubItems.Add(amount.ToString()).Tag = amount;
                }
            }
            Connection.CloseResults(rs);
        }

        /// <summary>Adds an entry (entry type as DrawEntryType) for the sales rep in the period.</summary>
        public static void AddDrawEntry(int commissionPeriod, int entryType, int salesRepID, string description, double amount)
        {
            SQLString sql = new SQLString();
            sql.Append("INSERT INTO CTDrawEntries (CommissionPeriod, EntryTypeID, SalesRepID, Description, Amount, CreatedBy, Created, UpdaterID, LastUpdate) " +
                       "VALUES ([@Period], [@EntryTypeID], [@SalesRepID], [@Description], [@Amount], [@UpdaterID], CURRENT_TIMESTAMP, [@UpdaterID], CURRENT_TIMESTAMP)");
            sql.addInt("@Period", commissionPeriod);
            sql.addInt("@EntryTypeID", entryType);
            sql.addInt("@SalesRepID", salesRepID);
            sql.addString("@Description", description);
            // The amount is bound as a double, and the caller gives draws as positive amounts.
            sql.addDouble("@Amount", amount);
            sql.addString("@UpdaterID", Common.AppUserName);
            ExecuteNonQuery("Add draw entry", sql);
        }

        /// <summary>Changes the description and amount of an entry.</summary>
        public static void UpdateDrawEntry(int drawEntryID, string description, double amount)
        {
            SQLString sql = new SQLString();
            // Only the description and amount change; the period, type, rep, CreatedBy and Created
            // stay as they were.
            sql.Append("UPDATE CTDrawEntries SET Description = [@Description], Amount = [@Amount], UpdaterID = [@UpdaterID], LastUpdate = CURRENT_TIMESTAMP " +
                       "WHERE DrawEntryID = [@ID]");
            sql.addString("@Description", description);
            sql.addDouble("@Amount", amount);
            sql.addString("@UpdaterID", Common.AppUserName);
            sql.addInt("@ID", drawEntryID);
            ExecuteNonQuery("Update draw entry", sql);
        }

        public static void DeleteDrawEntry(int drawEntryID)
        {
            SQLString sql = new SQLString();
            sql.Append("DELETE FROM CTDrawEntries WHERE DrawEntryID = [@ID]");
            sql.addInt("@ID", drawEntryID);
            ExecuteNonQuery("Delete draw entry", sql);
        }
    }
}
