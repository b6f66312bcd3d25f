/*
 * Reads and writes the recurring ad hoc commission rows. One method fills a list view with them
 * and keeps the typed values in Tags, and three small public methods add, update or delete a row.
 * Create and update both go through one private save method. It picks INSERT or UPDATE from the ID
 * and stamps the current app user and server time. The -1 invoice Tag the list writes is a value
 * the save method treats as no invoice.
 */
using System;
using System.Windows.Forms;
using DG.DB;
using DG.Environment;

namespace ecmAPP
{
    public partial class ecmContext
    {
        /// <summary>
        /// Fills the list with the recurring ad hocs: Text and Tag = ID; Description; Sales person
        /// (Tag = rep ID); Commission (Tag = currency); First and Last period (Tag = period);
        /// Invoice reference (Tag = invoice ID, -1 none).
        /// </summary>
        public static void PopulateRecurringAdHocsList(ListView list)
        {
            Results rs;
            SQLString sql = new SQLString();
            // The inner join with SHAgents leaves out any ad hoc whose SalesRepID has no agent
            // row. The left outer join keeps ad hocs without an invoice, whose InvoiceNumber and
            // InvoiceID come back null.
            sql.Append("SELECT r.*, a.FirstName, a.LastName, i.InvoiceNumber FROM CTRecurringAdHocs r JOIN SHAgents a ON a.AgentID = r.SalesRepID" +
                       " LEFT OUTER JOIN ARInvoices i ON i.InvoiceID = r.InvoiceID ORDER BY r.RecurringAdHocID");
            // The list is cleared before the query runs, so a query that returns no rows leaves it
            // empty rather than showing earlier items.
            list.Items.Clear();
            if (Connection.ExecuteSQLStringWithRs(sql, out rs))
            {
                for (; rs.HasMoreRecords(); rs.MoveNext())
                {
                    ListViewItem item = list.Items.Add(rs.FieldValueString("RecurringAdHocID"));
                    item.Tag = rs.FieldValueInt("RecurringAdHocID");
                    item.SubItems.Add(rs.FieldValueString("Description"));
                    // The visible text is the trimmed "First Last" name, while the Tag keeps the
                    // rep ID for saving back.
                    item.SubItems.Add(SalesRepName(rs)).Tag = rs.FieldValueInt("SalesRepID");
                    currency commission = rs.FieldValueDecimal("Commission");
                    item.SubItems.Add(commission.ToString()).Tag = commission;
                    item.SubItems.Add(rs.FieldValueString("FirstPeriod")).Tag = rs.FieldValueInt("FirstPeriod");
                    item.SubItems.Add(rs.FieldValueString("LastPeriod")).Tag = rs.FieldValueInt("LastPeriod");
                    // Without a matched invoice the text is empty and the Tag is -1.
                    // SaveRecurringAdHoc sends any invoice ID of 0 or below as null, so the value
                    // round-trips.
                    item.SubItems.Add(rs.IsNull("InvoiceNumber") ? "" : rs.FieldValueString("InvoiceNumber").Trim()).Tag = rs.IsNull("InvoiceID") ? -1 : rs.FieldValueInt("InvoiceID");
                }
            }
            Connection.CloseResults(rs);
        }

        /// <summary>Adds (id 0) or updates a recurring ad hoc; invoice ID -1 is none.</summary>
        private static void SaveRecurringAdHoc(int id, int salesRepID, string description, currency commission, int invoiceID, int firstPeriod, int lastPeriod)
        {
            SQLString sql = new SQLString();
            // Any id above 0 updates that row. An id of 0, as CreateRecurringAdHocRecord passes,
            // or a negative id inserts a new row instead.
            if (id > 0)
                sql.Append("UPDATE CTRecurringAdHocs SET SalesRepID = [@SalesRepID], Description = [@Description], Commission = [@Commission], InvoiceID = [@InvoiceID]," +
                           " FirstPeriod = [@First], LastPeriod = [@Last], UpdaterID = [@UpdaterID], LastUpdate = CURRENT_TIMESTAMP WHERE RecurringAdHocID = [@ID]");
            else
                sql.Append("INSERT INTO CTRecurringAdHocs (SalesRepID, Description, Commission, InvoiceID, FirstPeriod, LastPeriod, UpdaterID, LastUpdate)" +
                           " VALUES ([@SalesRepID], [@Description], [@Commission], [@InvoiceID], [@First], [@Last], [@UpdaterID], CURRENT_TIMESTAMP)");
            sql.addInt("@ID", id);
            sql.addInt("@SalesRepID", salesRepID);
            sql.addString("@Description", description);
            sql.addDecimal("@Commission", (decimal)commission);
            // Invoice IDs of 0 or below, including the -1 the list uses for none, take the string
            // overload with null instead of an int.
            if (invoiceID > 0)
                sql.addInt("@InvoiceID", invoiceID);
            else
                sql.addString("@InvoiceID", null);
            sql.addInt("@First", firstPeriod);
            sql.addInt("@Last", lastPeriod);
            // Each save records the current application user. LastUpdate is set to
            // CURRENT_TIMESTAMP inside the SQL.
            sql.addString("@UpdaterID", Common.AppUserName);
            ExecuteNonQuery("Save recurring ad hoc", sql);
        }

        public static void CreateRecurringAdHocRecord(int salesRepID, string description, currency commission, int invoiceID, int firstPeriod, int lastPeriod)
        {
            SaveRecurringAdHoc(0, salesRepID, description, commission, invoiceID, firstPeriod, lastPeriod);
        }

        public static void UpdateRecurringAdHocRecord(int id, int salesRepID, string description, currency commission, int invoiceID, int firstPeriod, int lastPeriod)
        {
            SaveRecurringAdHoc(id, salesRepID, description, commission, invoiceID, firstPeriod, lastPeriod);
        }

        public static void DeleteRecurringAdHocRecord(int id)
        {
            SQLString sql = new SQLString();
            sql.Append("DELETE FROM CTRecurringAdHocs WHERE RecurringAdHocID = [@ID]");
            sql.addInt("@ID", id);
            ExecuteNonQuery("Delete recurring ad hoc", sql);
        }
    }
}
