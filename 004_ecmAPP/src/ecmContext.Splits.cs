using System;
using System.Windows.Forms;
using DG.DB;
using DG.Environment;

namespace ecmAPP
{
    public partial class ecmContext
    {
        /// <summary>
        /// Fills the list with the sales reps a query returns (AgentID, FirstName, LastName and the
        /// Tag field), Text = name as PopulateSalesReps shows it.
        /// </summary>
        private static void PopulateSalesRepItems(ListView list, SQLString sql, string tagField)
        {
            Results rs;
            list.Items.Clear();
            if (Connection.ExecuteSQLStringWithRs(sql, out rs))
            {
                for (; rs.HasMoreRecords(); rs.MoveNext())
                {
                    ListViewItem item = list.Items.Add(rs.FieldValueString("FirstName").Trim() + " " + rs.FieldValueString("LastName").Trim());
                    item.Tag = rs.FieldValueInt(tagField);
                }
            }
            Connection.CloseResults(rs);
        }

        /// <summary>True when the query returns a row.</summary>
        private static bool RecordExists(SQLString sql)
        {
            Results rs;
            bool exists = Connection.ExecuteSQLStringWithRs(sql, out rs);
            Connection.CloseResults(rs);
            return exists;
        }

        /// <summary>Fills the list with the sales reps that can join the leader's split (Tag = rep ID).</summary>
        public static void PopulateNewSplitMembersList(ListView list, int teamID)
        {
            SQLString sql = new SQLString();
            sql.Append("SELECT AgentID, FirstName, LastName FROM SHAgents WHERE AgentID <> [@LeaderID]" +
                       " AND AgentID NOT IN (SELECT MemberID FROM CTSalesSplits WHERE LeaderID = [@LeaderID]) ORDER BY LastName, FirstName");
            sql.addInt("@LeaderID", teamID);
            PopulateSalesRepItems(list, sql, "AgentID");
        }

        /// <summary>
        /// Adds a member to the leader's split from a period, with a split rate of 0 in every
        /// commission category until the actual splits are entered.
        /// </summary>
        public static void AddSplitForMember(int teamID, int memberID, int effectivePeriod)
        {
            SQLString sql = new SQLString();
            sql.Append("SELECT SplitID FROM CTSalesSplits WHERE LeaderID = [@LeaderID] AND MemberID = [@MemberID]");
            sql.addInt("@LeaderID", teamID);
            sql.addInt("@MemberID", memberID);
            if (RecordExists(sql))
                throw new Exception("The sales person is already a member of this split!");

            sql.Reset();
            sql.Append("INSERT INTO CTSalesSplits (LeaderID, MemberID, CategoryID, EffectiveFrom, Rate, UpdaterID, LastUpdate)" +
                       " SELECT [@LeaderID], [@MemberID], CategoryID, [@Period], 0, [@UpdaterID], CURRENT_TIMESTAMP FROM CTCommissionCategories");
            sql.addInt("@LeaderID", teamID);
            sql.addInt("@MemberID", memberID);
            sql.addInt("@Period", effectivePeriod);
            sql.addString("@UpdaterID", Common.AppUserName);
            ExecuteNonQuery("Add split member", sql);
        }

        private static SQLString SplitRecordSQL(string statement, int teamID, int memberID, int categoryID, int effectivePeriod)
        {
            SQLString sql = new SQLString();
            sql.Append(statement + " WHERE LeaderID = [@LeaderID] AND MemberID = [@MemberID] AND CategoryID = [@CategoryID] AND EffectiveFrom = [@Period]");
            sql.addInt("@LeaderID", teamID);
            sql.addInt("@MemberID", memberID);
            sql.addInt("@CategoryID", categoryID);
            sql.addInt("@Period", effectivePeriod);
            sql.addString("@UpdaterID", Common.AppUserName);
            return sql;
        }

        public static void DeleteSplitRecord(int teamID, int memberID, int categoryID, int effectivePeriod)
        {
            ExecuteNonQuery("Delete split rate", SplitRecordSQL("DELETE FROM CTSalesSplits", teamID, memberID, categoryID, effectivePeriod));
        }

        /// <summary>A member's split rate in a category from a period; one per category and period.</summary>
        public static void AddTeamSplitRecord(int teamID, int memberID, int categoryID, int effectivePeriod, double rate)
        {
            if (RecordExists(SplitRecordSQL("SELECT SplitID FROM CTSalesSplits", teamID, memberID, categoryID, effectivePeriod)))
                throw new Exception("A split rate for this category and period already exists!");
            SQLString sql = new SQLString();
            sql.Append("INSERT INTO CTSalesSplits (LeaderID, MemberID, CategoryID, EffectiveFrom, Rate, UpdaterID, LastUpdate)" +
                       " VALUES ([@LeaderID], [@MemberID], [@CategoryID], [@Period], [@Rate], [@UpdaterID], CURRENT_TIMESTAMP)");
            sql.addInt("@LeaderID", teamID);
            sql.addInt("@MemberID", memberID);
            sql.addInt("@CategoryID", categoryID);
            sql.addInt("@Period", effectivePeriod);
            sql.addDouble("@Rate", rate);
            sql.addString("@UpdaterID", Common.AppUserName);
            ExecuteNonQuery("Add split rate", sql);
        }

        public static void UpdateSplitRecord(int teamID, int memberID, int categoryID, int effectivePeriod, double rate)
        {
            SQLString sql = SplitRecordSQL("UPDATE CTSalesSplits SET Rate = [@Rate], UpdaterID = [@UpdaterID], LastUpdate = CURRENT_TIMESTAMP",
                                           teamID, memberID, categoryID, effectivePeriod);
            sql.addDouble("@Rate", rate);
            ExecuteNonQuery("Update split rate", sql);
        }
    }
}
