/*
 * Reads and writes external activities and the unit counts recorded against them for each sales
 * rep, through the shared Connection and parameterised SQLString statements. The Populate methods
 * clear a list or combo and then refill it from a query. Add, update and delete build their
 * statements and pass each to ExecuteNonQuery with a short text. DeleteExternalActivity removes
 * the activity's data rows and then the activity inside one transaction. Every query's Results is
 * closed with Connection.CloseResults once it has been read.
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
        /// Fills the list with the external activities (CTExternalActivities), by name: Text = name,
        /// Tag = activity ID, then units and the from and to periods (Text "YYYYPP", Tag int period).
        /// </summary>
        public static void PopulateExternalActivityList(ListView list)
        {
            Results rs;
            SQLString sql = new SQLString();
            sql.Append("SELECT ExternalActivityID, Name, Units, InceptionPeriod, CutOffPeriod FROM CTExternalActivities ORDER BY Name");
            // Cleared before the query runs, so a failed query leaves the list empty rather than
            // showing old rows.
            list.Items.Clear();
            if (Connection.ExecuteSQLStringWithRs(sql, out rs))
            {
                for (; rs.HasMoreRecords(); rs.MoveNext())
                {
                    ListViewItem item = list.Items.Add(rs.FieldValueString("Name").Trim());
                    item.Tag = rs.FieldValueInt("ExternalActivityID");
                    item.SubItems.Add(rs.FieldValueString("Units").Trim());
                    // Periods are shown as their number and also kept as an int in the sub-item's
                    // Tag, so callers can read them back without parsing the text.
                    item.SubItems.Add(rs.FieldValueInt("InceptionPeriod").ToString()).Tag = rs.FieldValueInt("InceptionPeriod");
                    item.SubItems.Add(rs.FieldValueInt("CutOffPeriod").ToString()).Tag = rs.FieldValueInt("CutOffPeriod");
                }
            }
            // Reached whether the query returned true or false.
            Connection.CloseResults(rs);
        }

        /// <summary>Fills the combo with the external activities (ID = activity ID), by name.</summary>
        public static void PopulateExternalActivityDropDown(ComboBox combo)
        {
            Results rs;
            SQLString sql = new SQLString();
            sql.Append("SELECT ExternalActivityID, Name FROM CTExternalActivities ORDER BY Name");
            combo.Items.Clear();
            if (Connection.ExecuteSQLStringWithRs(sql, out rs))
            {
                for (; rs.HasMoreRecords(); rs.MoveNext())
                {
                    // Each item carries the activity ID together with the trimmed name.
                    combo.Items.Add(new ecmReference(rs.FieldValueInt("ExternalActivityID"), rs.FieldValueString("Name").Trim()));
                }
            }
            Connection.CloseResults(rs);
        }

        /// <summary>Defines an external activity counted in units from the inception to the cut-off period.</summary>
        public static void AddExternalActivity(string name, string units, int inceptionPeriod, int cutOffPeriod)
        {
            SQLString sql = new SQLString();
            sql.Append("INSERT INTO CTExternalActivities (Name, Units, InceptionPeriod, CutOffPeriod, UpdaterID, LastUpdate) " +
                       "VALUES ([@Name], [@Units], [@InceptionPeriod], [@CutOffPeriod], [@UpdaterID], CURRENT_TIMESTAMP)");
            sql.addString("@Name", name.Trim());
            sql.addString("@Units", units.Trim());
            sql.addInt("@InceptionPeriod", inceptionPeriod);
            sql.addInt("@CutOffPeriod", cutOffPeriod);
            // UpdaterID records the application's current user.
            sql.addString("@UpdaterID", Common.AppUserName);
            ExecuteNonQuery("Add external activity", sql);
        }

        /// <summary>
        /// Changes an external activity; a null name or units and a 0 period are left as they are.
        /// </summary>
        public static void UpdateExternalActivity(int externalActivityID, string name, string units, int inceptionPeriod, int cutOffPeriod)
        {
            SQLString sql = new SQLString();
            // The SET always begins with UpdaterID and LastUpdate, so each optional column can
            // append ", X = ..." without tracking commas. A call that changes nothing else still
            // stamps the row.
            sql.Append("UPDATE CTExternalActivities SET UpdaterID = [@UpdaterID], LastUpdate = CURRENT_TIMESTAMP");
            if (name != null)
            {
                sql.Append(", Name = [@Name]");
                sql.addString("@Name", name.Trim());
            }
            if (units != null)
            {
                sql.Append(", Units = [@Units]");
                sql.addString("@Units", units.Trim());
            }
            // Because 0 means unchanged, this method can't set a period to 0.
            if (inceptionPeriod != 0)
            {
                sql.Append(", InceptionPeriod = [@InceptionPeriod]");
                sql.addInt("@InceptionPeriod", inceptionPeriod);
            }
            if (cutOffPeriod != 0)
            {
                sql.Append(", CutOffPeriod = [@CutOffPeriod]");
                sql.addInt("@CutOffPeriod", cutOffPeriod);
            }
            sql.Append(" WHERE ExternalActivityID = [@ID]");
            // @UpdaterID and @ID are added after the text is complete; markers are matched by
            // name.
            sql.addString("@UpdaterID", Common.AppUserName);
            sql.addInt("@ID", externalActivityID);
            ExecuteNonQuery("Update external activity", sql);
        }

        /// <summary>Removes an external activity together with the activity data recorded for it.</summary>
        public static void DeleteExternalActivity(int externalActivityID)
        {
            SQLString sql = new SQLString();
            // Both deletes run inside one transaction, so a failure in either rolls both back.
            Connection.BeginTrans("DeleteExternalActivity");
            try
            {
                sql.Append("DELETE FROM CTExternalActivityData WHERE ExternalActivityID = [@ID]");
                sql.addInt("@ID", externalActivityID);
                ExecuteNonQuery("Delete external activity data", sql);
                // The builder is reset and reused for the second DELETE, which adds @ID again.
                sql.Reset();
                sql.Append("DELETE FROM CTExternalActivities WHERE ExternalActivityID = [@ID]");
                sql.addInt("@ID", externalActivityID);
                ExecuteNonQuery("Delete external activity", sql);
                Connection.CommitTrans("DeleteExternalActivity");
            }
            catch
            {
                Connection.RollbackTrans("DeleteExternalActivity");
                // Rethrown after the rollback, so the caller still sees the failure.
                throw;
            }
        }

        /// <summary>The first and last period with data recorded for the activity; both 0 when there is none.</summary>
        public static void ExternalActivityLimits(int externalActivityID, out int minEntryPeriod, out int maxEntryPeriod)
        {
            Results rs;
            SQLString sql = new SQLString();
            sql.Append("SELECT MIN(CommissionPeriod) AS MinPeriod, MAX(CommissionPeriod) AS MaxPeriod FROM CTExternalActivityData WHERE ExternalActivityID = [@ID]");
            sql.addInt("@ID", externalActivityID);
            // The return value isn't checked. MIN and MAX over no rows give NULL, which the
            // summary above says comes back as 0.
            Connection.ExecuteSQLStringWithRs(sql, out rs);
            minEntryPeriod = rs.NZFieldValueInt("MinPeriod");
            maxEntryPeriod = rs.NZFieldValueInt("MaxPeriod");
            Connection.CloseResults(rs);
        }

        /// <summary>True when any external activity data has been recorded.</summary>
        public static bool ExternalActivityDataEntered()
        {
            Results rs;
            SQLString sql = new SQLString();
            sql.Append("SELECT COUNT(*) AS Entries FROM CTExternalActivityData");
            Connection.ExecuteSQLStringWithRs(sql, out rs);
            // COUNT(*) returns one row; any entry of any activity or sales rep makes this true.
            bool entered = rs.NZFieldValueInt("Entries") > 0;
            Connection.CloseResults(rs);
            return entered;
        }

        /// <summary>The units recorded so far for the sales rep on the activity.</summary>
        public static int TotalExternalActivityVolume(int externalActivityID, int salesRepID)
        {
            Results rs;
            SQLString sql = new SQLString();
            sql.Append("SELECT SUM(UnitCount) AS Total FROM CTExternalActivityData WHERE ExternalActivityID = [@ID] AND SalesRepID = [@SalesRepID]");
            sql.addInt("@ID", externalActivityID);
            sql.addInt("@SalesRepID", salesRepID);
            Connection.ExecuteSQLStringWithRs(sql, out rs);
            // SUM over no rows is NULL, so a sales rep with no entries totals 0.
            int total = rs.NZFieldValueInt("Total");
            Connection.CloseResults(rs);
            return total;
        }

        /// <summary>
        /// Fills the list with the sales rep's data entries for the activity, by date: Text = entry
        /// ID (also the Tag), the effective date (Tag DateTime) and the unit count.
        /// </summary>
        public static void PopulateExternalActivityData(int externalActivityID, int salesRepID, ListView list)
        {
            Results rs;
            SQLString sql = new SQLString();
            sql.Append("SELECT ExternalActivityDataID, EffectiveDate, UnitCount FROM CTExternalActivityData " +
                       "WHERE ExternalActivityID = [@ID] AND SalesRepID = [@SalesRepID] ORDER BY EffectiveDate, ExternalActivityDataID");
            sql.addInt("@ID", externalActivityID);
            sql.addInt("@SalesRepID", salesRepID);
            list.Items.Clear();
            if (Connection.ExecuteSQLStringWithRs(sql, out rs))
            {
                for (; rs.HasMoreRecords(); rs.MoveNext())
                {
                    DateTime effectiveDate = rs.FieldValueDate("EffectiveDate");
                    ListViewItem item = list.Items.Add(rs.FieldValueInt("ExternalActivityDataID").ToString());
                    item.Tag = rs.FieldValueInt("ExternalActivityDataID");
                    // The date is shown in short form, and the whole DateTime is kept in the
                    // sub-item's Tag.
                    item.SubItems.Add(effectiveDate.ToShortDateString()).Tag = effectiveDate;
                    item.SubItems.Add(rs.FieldValueInt("UnitCount").ToString());
                }
            }
            Connection.CloseResults(rs);
        }

        /// <summary>Records units of the activity for the sales rep, dated in the commission period.</summary>
        public static void AddExternalActivityData(int externalActivityID, int salesRepID, DateTime effectiveDate, int unitCount, int commissionPeriod)
        {
            SQLString sql = new SQLString();
            sql.Append("INSERT INTO CTExternalActivityData (ExternalActivityID, SalesRepID, EffectiveDate, UnitCount, CommissionPeriod, UpdaterID, LastUpdate) " +
                       "VALUES ([@ID], [@SalesRepID], [@EffectiveDate], [@UnitCount], [@Period], [@UpdaterID], CURRENT_TIMESTAMP)");
            sql.addInt("@ID", externalActivityID);
            sql.addInt("@SalesRepID", salesRepID);
            // Only the date part is stored; any time of day on effectiveDate is dropped.
            sql.addDate("@EffectiveDate", effectiveDate.Date);
            sql.addInt("@UnitCount", unitCount);
            // The commission period is stored as given and is not derived from effectiveDate.
            sql.addInt("@Period", commissionPeriod);
            sql.addString("@UpdaterID", Common.AppUserName);
            ExecuteNonQuery("Failed to add external activity data", sql);
        }

        /// <summary>Changes the date, unit count and commission period of an activity data entry.</summary>
        public static void UpdateExternalActivityData(int externalActivityDataID, DateTime effectiveDate, int unitCount, int commissionPeriod)
        {
            SQLString sql = new SQLString();
            sql.Append("UPDATE CTExternalActivityData SET EffectiveDate = [@EffectiveDate], UnitCount = [@UnitCount], CommissionPeriod = [@Period], " +
                       "UpdaterID = [@UpdaterID], LastUpdate = CURRENT_TIMESTAMP WHERE ExternalActivityDataID = [@ID]");
            // As when adding, only the date part of effectiveDate is stored.
            sql.addDate("@EffectiveDate", effectiveDate.Date);
            sql.addInt("@UnitCount", unitCount);
            sql.addInt("@Period", commissionPeriod);
            sql.addString("@UpdaterID", Common.AppUserName);
            sql.addInt("@ID", externalActivityDataID);
            ExecuteNonQuery("Failed to update external activity data", sql);
        }
    }
}
