using System;
using System.Windows.Forms;
using DG.DB;

namespace ecmAPP
{
    public partial class ecmContext
    {
        /// <summary>Fills the list with the sales reps a query returns (Text = name, Tag = its RepID column).</summary>
        private static void PopulateRepList(ListView list, SQLString sql)
        {
            Results rs;
            list.Items.Clear();
            if (Connection.ExecuteSQLStringWithRs(sql, out rs))
            {
                for (; rs.HasMoreRecords(); rs.MoveNext())
                {
                    list.Items.Add(SalesRepName(rs)).Tag = rs.FieldValueInt("RepID");
                }
            }
            Connection.CloseResults(rs);
        }

        /// <summary>Fills the list with the sales splits, each named by its leader (Tag = leader ID).</summary>
        public static void PopulateSplitTeamList(ListView list)
        {
            SQLString sql = new SQLString();
            sql.Append("SELECT a.AgentID AS RepID, a.FirstName, a.LastName FROM SHAgents a WHERE a.AgentID IN (SELECT LeaderID FROM CTSplitMembers) ORDER BY a.LastName, a.FirstName");
            PopulateRepList(list, sql);
        }

        /// <summary>Fills the list with the sales reps that can lead a new split: those not leading one (Tag = rep ID).</summary>
        public static void PopulateSplitLeadersList(ListView list)
        {
            SQLString sql = new SQLString();
            sql.Append("SELECT a.AgentID AS RepID, a.FirstName, a.LastName FROM SHAgents a WHERE a.AgentID NOT IN (SELECT LeaderID FROM CTSplitMembers) ORDER BY a.LastName, a.FirstName");
            PopulateRepList(list, sql);
        }

        /// <summary>Fills the list with the members of a leader's split (Tag = member ID).</summary>
        public static void PopulateSplitMembersList(ListView list, int leaderID)
        {
            SQLString sql = new SQLString();
            sql.Append("SELECT a.AgentID AS RepID, a.FirstName, a.LastName FROM SHAgents a JOIN CTSplitMembers s ON s.MemberID = a.AgentID WHERE s.LeaderID = [@LeaderID] ORDER BY a.LastName, a.FirstName");
            sql.addInt("@LeaderID", leaderID);
            PopulateRepList(list, sql);
        }

        /// <summary>
        /// Fills the list with a split member's rates (Text = period; Category with Tag = category
        /// ID; Rate with its double in Tag), by period and category.
        /// </summary>
        public static void PopulateSplitMemberRates(ListView list, int leaderID, int memberID)
        {
            Results rs;
            SQLString sql = new SQLString();
            sql.Append("SELECT s.EffectiveFrom, s.CategoryID, c.Name, s.Rate FROM CTSplitRates s JOIN CTCommissionCategories c ON s.CategoryID = c.CategoryID " +
                       "WHERE s.LeaderID = [@LeaderID] AND s.MemberID = [@MemberID] ORDER BY s.EffectiveFrom, s.CategoryID");
            sql.addInt("@LeaderID", leaderID);
            sql.addInt("@MemberID", memberID);
            list.Items.Clear();
            if (Connection.ExecuteSQLStringWithRs(sql, out rs))
            {
                for (; rs.HasMoreRecords(); rs.MoveNext())
                {
                    ListViewItem item = list.Items.Add(rs.FieldValueString("EffectiveFrom"));
                    item.Tag = rs.FieldValueInt("EffectiveFrom");
                    item.SubItems.Add(rs.FieldValueString("Name").Trim()).Tag = rs.FieldValueInt("CategoryID");
                    double rate = rs.FieldValueDouble("Rate");
                    item.SubItems.Add(rate.ToString()).Tag = rate;
                }
            }
            Connection.CloseResults(rs);
        }

        /// <summary>Removes a split: its members and their rates.</summary>
        public static void DeleteSplitTeam(int leaderID)
        {
            DeleteSplitRows(leaderID, null);
        }

        /// <summary>Removes a member and its rates from a split; the split ends with its last member.</summary>
        public static void DeleteSplitMember(int leaderID, int memberID)
        {
            DeleteSplitRows(leaderID, memberID);
        }

        private static void DeleteSplitRows(int leaderID, int? memberID)
        {
            SQLString sql = new SQLString();
            Connection.BeginTrans("DeleteSplit");
            try
            {
                foreach (string table in new[] { "CTSplitRates", "CTSplitMembers" })
                {
                    sql.Reset();
                    sql.Append("DELETE FROM " + table + " WHERE LeaderID = [@LeaderID]");
                    sql.addInt("@LeaderID", leaderID);
                    if (memberID.HasValue)
                    {
                        sql.Append(" AND MemberID = [@MemberID]");
                        sql.addInt("@MemberID", memberID.Value);
                    }
                    ExecuteNonQuery("Delete split", sql);
                }
                Connection.CommitTrans("DeleteSplit");
            }
            catch
            {
                Connection.RollbackTrans("DeleteSplit");
                throw;
            }
        }
    }
}
