using System;
using System.Windows.Forms;
using DG.DB;

namespace ecmAPP
{
    public partial class ecmContext
    {
        /// <summary>
        /// The oldest commission period the period pickers offer (2005, period 1). The settings in
        /// force from the start are kept from it.
        /// </summary>
        private const int OldestCommissionPeriod = 200501;

        /// <summary>The default sales group, which every rep belongs to until a membership says otherwise.</summary>
        private const int DefaultSalesGroupID = 1;

        /// <summary>
        /// Each rep's group in a period: the latest membership from that period or before, or the
        /// default group (the rule of the status transitions).
        /// </summary>
        private const string RepGroupsQuery =
            "SELECT a.AgentID AS SalesRepID, ISNULL(m.GroupID, [@DefaultGroup]) AS GroupID " +
            "FROM SHAgents a " +
            "LEFT OUTER JOIN (SELECT B1.SalesRepID, B1.GroupID FROM CTSalesGroupMembers B1 " +
            "                 JOIN (SELECT SalesRepID, MAX(EffectiveFrom) AS EffectiveFrom FROM CTSalesGroupMembers " +
            "                       WHERE EffectiveFrom <= [@Period] GROUP BY SalesRepID) B2 " +
            "                 ON B1.SalesRepID = B2.SalesRepID AND B1.EffectiveFrom = B2.EffectiveFrom) m ON a.AgentID = m.SalesRepID";

        #region Sales groups

        /// <summary>
        /// Fills the list with the sales groups, the default group first (Text = name, Tag =
        /// GroupID, second column = the number of reps in the group in the current period).
        /// </summary>
        public static void PopulateSalesGroups(ListView list)
        {
            Results rs;
            SQLString sql = new SQLString();
            sql.Append("SELECT g.GroupID, g.Name, COUNT(r.SalesRepID) AS Members FROM CTSalesGroups g " +
                       "LEFT OUTER JOIN (" + RepGroupsQuery + ") r ON g.GroupID = r.GroupID " +
                       "GROUP BY g.GroupID, g.Name ORDER BY g.GroupID");
            sql.addInt("@Period", CommissionPeriodForDate(DateTime.Now));
            sql.addInt("@DefaultGroup", DefaultSalesGroupID);
            list.Items.Clear();
            if (Connection.ExecuteSQLStringWithRs(sql, out rs))
            {
                for (; rs.HasMoreRecords(); rs.MoveNext())
                {
                    ListViewItem item = list.Items.Add(rs.FieldValueString("Name").Trim());
                    item.Tag = rs.FieldValueInt("GroupID");
                    item.SubItems.Add(rs.FieldValueInt("Members").ToString());
                }
            }
            Connection.CloseResults(rs);
        }

        /// <summary>Fills the combo with the sales groups (ID = GroupID) and selects one.</summary>
        public static void PopulateSalesGroupDropdown(ComboBox combo, int selectedGroupID)
        {
            PopulateDropDown(combo, "SELECT GroupID AS ID, Name FROM CTSalesGroups ORDER BY GroupID", selectedGroupID);
        }

        /// <summary>
        /// Adds a sales group, with the default eligibility (Issued) for every invoice type from
        /// the oldest period.
        /// </summary>
        public static void AddSalesGroup(string name)
        {
            SQLString sql = new SQLString();
            Results rs;
            Connection.BeginTrans("AddSalesGroup");
            try
            {
                sql.Append("INSERT INTO CTSalesGroups (Name, UpdaterID, LastUpdate) VALUES ([@Name], [@User], CURRENT_TIMESTAMP)");
                sql.addString("@Name", name);
                sql.addString("@User", DG.Environment.Common.AppUserName);
                ExecuteNonQuery("Add sales group", sql);
                Connection.GetResults("SELECT @@IDENTITY AS GroupID", out rs);
                int groupID = rs.FieldValueInt("GroupID");
                Connection.CloseResults(rs);

                sql.Reset();
                sql.Append("INSERT INTO CTInvoiceEligibilities (InvoiceTypeID, GroupID, EffectiveFrom, EligibilityModeID, TimelyDays, UpdaterID, LastUpdate) " +
                           "SELECT InvoiceTypeID, [@GroupID], [@From], [@Mode], 0, [@User], CURRENT_TIMESTAMP FROM CTInvoiceTypes");
                sql.addInt("@GroupID", groupID);
                sql.addInt("@From", OldestCommissionPeriod);
                sql.addInt("@Mode", (int)EligibilityMode.Issued);
                sql.addString("@User", DG.Environment.Common.AppUserName);
                ExecuteNonQuery("Add the sales group's eligibilities", sql);
                Connection.CommitTrans("AddSalesGroup");
            }
            catch
            {
                Connection.RollbackTrans("AddSalesGroup");
                throw;
            }
        }

        /// <summary>Renames a sales group.</summary>
        public static void UpdateSalesGroup(int groupID, string name)
        {
            SQLString sql = new SQLString();
            sql.Append("UPDATE CTSalesGroups SET Name = [@Name], UpdaterID = [@User], LastUpdate = CURRENT_TIMESTAMP WHERE GroupID = [@GroupID]");
            sql.addString("@Name", name);
            sql.addString("@User", DG.Environment.Common.AppUserName);
            sql.addInt("@GroupID", groupID);
            ExecuteNonQuery("Update sales group", sql);
        }

        /// <summary>
        /// Deletes a sales group with its eligibilities. A group that member definitions still name
        /// is kept: the reps' groups would be lost.
        /// </summary>
        public static void DeleteSalesGroup(int groupID)
        {
            Results rs;
            SQLString sql = new SQLString();
            sql.Append("SELECT COUNT(*) AS Members FROM CTSalesGroupMembers WHERE GroupID = [@GroupID]");
            sql.addInt("@GroupID", groupID);
            Connection.ExecuteSQLStringWithRs(sql, out rs);
            int members = rs.FieldValueInt("Members");
            Connection.CloseResults(rs);
            if (members > 0)
                throw new Exception("the group is named by " + members.ToString() + " member definition(s); move or remove them first.");

            Connection.BeginTrans("DeleteSalesGroup");
            try
            {
                foreach (string table in new[] { "CTInvoiceEligibilities", "CTSalesGroups" })
                {
                    sql.Reset();
                    sql.Append("DELETE FROM " + table + " WHERE GroupID = [@GroupID]");
                    sql.addInt("@GroupID", groupID);
                    ExecuteNonQuery("Delete sales group", sql);
                }
                Connection.CommitTrans("DeleteSalesGroup");
            }
            catch
            {
                Connection.RollbackTrans("DeleteSalesGroup");
                throw;
            }
        }

        #endregion

        #region Sales group members

        /// <summary>
        /// Fills the list with the rep's member definitions by period (Tag = EffectiveFrom, second
        /// column = group, its Tag = GroupID). A rep without a definition from the oldest period
        /// starts with the default group there.
        /// </summary>
        public static void PopulateSalesRepsInGroups(ListView list, int salesRepID)
        {
            Results rs;
            SQLString sql = new SQLString();
            sql.Append("SELECT m.EffectiveFrom, m.GroupID, g.Name FROM CTSalesGroupMembers m JOIN CTSalesGroups g ON m.GroupID = g.GroupID " +
                       "WHERE m.SalesRepID = [@SalesRepID] ORDER BY m.EffectiveFrom");
            sql.addInt("@SalesRepID", salesRepID);
            list.Items.Clear();
            if (Connection.ExecuteSQLStringWithRs(sql, out rs))
            {
                for (; rs.HasMoreRecords(); rs.MoveNext())
                    list.Items.Add(MemberItem(rs.FieldValueInt("EffectiveFrom"), rs.FieldValueInt("GroupID"), rs.FieldValueString("Name").Trim()));
            }
            Connection.CloseResults(rs);

            if (list.Items.Count == 0 || (int)list.Items[0].Tag > OldestCommissionPeriod)
            {
                sql.Reset();
                sql.Append("SELECT Name FROM CTSalesGroups WHERE GroupID = [@GroupID]");
                sql.addInt("@GroupID", DefaultSalesGroupID);
                string name = Connection.ExecuteSQLStringWithRs(sql, out rs) ? rs.FieldValueString("Name").Trim() : "";
                Connection.CloseResults(rs);
                list.Items.Insert(0, MemberItem(OldestCommissionPeriod, DefaultSalesGroupID, name));
            }
        }

        private static ListViewItem MemberItem(int effectiveFrom, int groupID, string groupName)
        {
            ListViewItem item = new ListViewItem(effectiveFrom.ToString());
            item.Tag = effectiveFrom;
            item.SubItems.Add(groupName).Tag = groupID;
            return item;
        }

        /// <summary>Puts the rep in the group from the period on (replacing the rep's definition for that period).</summary>
        public static void SetSalesGroupMember(int groupID, int salesRepID, int effectiveFrom)
        {
            ReplaceSalesGroupMember(0, groupID, salesRepID, effectiveFrom);
        }

        /// <summary>Moves the rep's definition for the period from one group to another.</summary>
        public static void ChangeSalesGroupMember(int oldGroupID, int newGroupID, int salesRepID, int effectiveFrom)
        {
            ReplaceSalesGroupMember(oldGroupID, newGroupID, salesRepID, effectiveFrom);
        }

        /// <summary>Removes the rep's definition for the period (the rep falls back to the one before).</summary>
        public static void DeleteSalesGroupMember(int groupID, int salesRepID, int effectiveFrom)
        {
            SQLString sql = new SQLString();
            sql.Append("DELETE FROM CTSalesGroupMembers WHERE GroupID = [@GroupID] AND SalesRepID = [@SalesRepID] AND EffectiveFrom = [@From]");
            sql.addInt("@GroupID", groupID);
            sql.addInt("@SalesRepID", salesRepID);
            sql.addInt("@From", effectiveFrom);
            ExecuteNonQuery("Delete sales group member", sql);
        }

        /// <summary>
        /// One definition per rep and period: removes the rep's definition for the period (of
        /// oldGroupID only, when not 0) and adds the new one.
        /// </summary>
        private static void ReplaceSalesGroupMember(int oldGroupID, int newGroupID, int salesRepID, int effectiveFrom)
        {
            SQLString sql = new SQLString();
            Connection.BeginTrans("SetSalesGroupMember");
            try
            {
                sql.Append("DELETE FROM CTSalesGroupMembers WHERE SalesRepID = [@SalesRepID] AND EffectiveFrom = [@From]" +
                           (oldGroupID != 0 ? " AND GroupID = [@GroupID]" : ""));
                sql.addInt("@SalesRepID", salesRepID);
                sql.addInt("@From", effectiveFrom);
                sql.addInt("@GroupID", oldGroupID);
                ExecuteNonQuery("Replace sales group member", sql);

                sql.Reset();
                sql.Append("INSERT INTO CTSalesGroupMembers (GroupID, SalesRepID, EffectiveFrom, UpdaterID, LastUpdate) VALUES ([@GroupID], [@SalesRepID], [@From], [@User], CURRENT_TIMESTAMP)");
                sql.addInt("@GroupID", newGroupID);
                sql.addInt("@SalesRepID", salesRepID);
                sql.addInt("@From", effectiveFrom);
                sql.addString("@User", DG.Environment.Common.AppUserName);
                ExecuteNonQuery("Add sales group member", sql);
                Connection.CommitTrans("SetSalesGroupMember");
            }
            catch
            {
                Connection.RollbackTrans("SetSalesGroupMember");
                throw;
            }
        }

        #endregion

        #region Invoice eligibility

        /// <summary>Fills the list with the invoice types (Text = name, Tag = InvoiceTypeID).</summary>
        public static void PopulateInvoiceTypes(ListView list)
        {
            Results rs;
            SQLString sql = new SQLString();
            sql.Append("SELECT InvoiceTypeID, Name FROM CTInvoiceTypes ORDER BY InvoiceTypeID");
            list.Items.Clear();
            if (Connection.ExecuteSQLStringWithRs(sql, out rs))
            {
                for (; rs.HasMoreRecords(); rs.MoveNext())
                    list.Items.Add(rs.FieldValueString("Name").Trim()).Tag = rs.FieldValueInt("InvoiceTypeID");
            }
            Connection.CloseResults(rs);
        }

        /// <summary>Fills the combo with the eligibility modes (ID = EligibilityModeID) and selects one.</summary>
        public static void PopulateEligibilityModeDropDown(ComboBox combo, int selectedModeID)
        {
            PopulateDropDown(combo, "SELECT EligibilityModeID AS ID, Name FROM CTEligibilityModes ORDER BY EligibilityModeID", selectedModeID);
        }

        /// <summary>
        /// Fills the list with the eligibilities of an invoice type and group by period (Text =
        /// EffectiveFrom, Tag = record ID; second column the mode, its Tag = EligibilityModeID;
        /// third the Timely days, its Tag = days).
        /// </summary>
        public static void PopulateInvoiceEligibilities(int invoiceTypeID, int groupID, ListView list)
        {
            Results rs;
            SQLString sql = new SQLString();
            sql.Append("SELECT e.InvoiceEligibilityID, e.EffectiveFrom, e.EligibilityModeID, m.Name, e.TimelyDays " +
                       "FROM CTInvoiceEligibilities e JOIN CTEligibilityModes m ON e.EligibilityModeID = m.EligibilityModeID " +
                       "WHERE e.InvoiceTypeID = [@InvoiceTypeID] AND e.GroupID = [@GroupID] ORDER BY e.EffectiveFrom");
            sql.addInt("@InvoiceTypeID", invoiceTypeID);
            sql.addInt("@GroupID", groupID);
            list.Items.Clear();
            if (Connection.ExecuteSQLStringWithRs(sql, out rs))
            {
                for (; rs.HasMoreRecords(); rs.MoveNext())
                {
                    int days = rs.FieldValueInt("TimelyDays");
                    ListViewItem item = list.Items.Add(rs.FieldValueInt("EffectiveFrom").ToString());
                    item.Tag = rs.FieldValueInt("InvoiceEligibilityID");
                    item.SubItems.Add(rs.FieldValueString("Name").Trim()).Tag = rs.FieldValueInt("EligibilityModeID");
                    item.SubItems.Add(days > 0 ? days.ToString() : "").Tag = days;
                }
            }
            Connection.CloseResults(rs);
        }

        /// <summary>
        /// Sets the eligibility of an invoice type and group from the period on (replacing the one
        /// for that period).
        /// </summary>
        public static void AddInvoiceEligibility(int invoiceTypeID, int groupID, int effectiveFrom, int eligibilityModeID, int timelyDays)
        {
            SQLString sql = new SQLString();
            Connection.BeginTrans("AddInvoiceEligibility");
            try
            {
                sql.Append("DELETE FROM CTInvoiceEligibilities WHERE InvoiceTypeID = [@InvoiceTypeID] AND GroupID = [@GroupID] AND EffectiveFrom = [@From]");
                sql.addInt("@InvoiceTypeID", invoiceTypeID);
                sql.addInt("@GroupID", groupID);
                sql.addInt("@From", effectiveFrom);
                ExecuteNonQuery("Replace invoice eligibility", sql);

                sql.Reset();
                sql.Append("INSERT INTO CTInvoiceEligibilities (InvoiceTypeID, GroupID, EffectiveFrom, EligibilityModeID, TimelyDays, UpdaterID, LastUpdate) " +
                           "VALUES ([@InvoiceTypeID], [@GroupID], [@From], [@Mode], [@Days], [@User], CURRENT_TIMESTAMP)");
                sql.addInt("@InvoiceTypeID", invoiceTypeID);
                sql.addInt("@GroupID", groupID);
                sql.addInt("@From", effectiveFrom);
                sql.addInt("@Mode", eligibilityModeID);
                sql.addInt("@Days", timelyDays);
                sql.addString("@User", DG.Environment.Common.AppUserName);
                ExecuteNonQuery("Add invoice eligibility", sql);
                Connection.CommitTrans("AddInvoiceEligibility");
            }
            catch
            {
                Connection.RollbackTrans("AddInvoiceEligibility");
                throw;
            }
        }

        /// <summary>Changes the mode and Timely days of an eligibility record.</summary>
        public static void UpdateInvoiceEligibility(int eligibilityID, int eligibilityModeID, int timelyDays)
        {
            SQLString sql = new SQLString();
            sql.Append("UPDATE CTInvoiceEligibilities SET EligibilityModeID = [@Mode], TimelyDays = [@Days], UpdaterID = [@User], LastUpdate = CURRENT_TIMESTAMP " +
                       "WHERE InvoiceEligibilityID = [@ID]");
            sql.addInt("@Mode", eligibilityModeID);
            sql.addInt("@Days", timelyDays);
            sql.addString("@User", DG.Environment.Common.AppUserName);
            sql.addInt("@ID", eligibilityID);
            ExecuteNonQuery("Update invoice eligibility", sql);
        }

        /// <summary>Deletes an eligibility record.</summary>
        public static void DeleteInvoiceEligibility(int eligibilityID)
        {
            SQLString sql = new SQLString();
            sql.Append("DELETE FROM CTInvoiceEligibilities WHERE InvoiceEligibilityID = [@ID]");
            sql.addInt("@ID", eligibilityID);
            ExecuteNonQuery("Delete invoice eligibility", sql);
        }

        #endregion
    }
}
