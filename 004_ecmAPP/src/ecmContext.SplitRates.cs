/*
 * Maintains sales splits keyed by a leader's rep ID: which reps belong to a leader's split
 * (CTSplitMembers) and each member's rate per commission category from an effective period
 * (CTSplitRates). Rate statements are built by SplitRateSQL around the shared SplitRateKey, so
 * delete, insert and update all address the same row. Failures surface through ExecuteNonQuery
 * with the step's description.
 */
using System;
using System.Windows.Forms;
using DG.DB;
using DG.Environment;

namespace ecmAPP
{
    public partial class ecmContext
    {
        /// <summary>Fills the list with the sales reps that can join the leader's split (Tag = rep ID).</summary>
        public static void PopulateNewSplitMembersList(ListView list, int teamID)
        {
            SQLString sql = new SQLString();
            // Candidates exclude the leader and anyone already in the leader's split. The one
            // @LeaderID binding fills both placeholders.
            sql.Append("SELECT a.AgentID AS RepID, a.FirstName, a.LastName FROM SHAgents a WHERE a.AgentID <> [@LeaderID]" +
                       " AND a.AgentID NOT IN (SELECT MemberID FROM CTSplitMembers WHERE LeaderID = [@LeaderID]) ORDER BY a.LastName, a.FirstName");
            sql.addInt("@LeaderID", teamID);
            PopulateRepList(list, sql);
        }

        /// <summary>Adds a member to the leader's split (a new split with its first member) from a period.</summary>
        public static void AddSplitForMember(int teamID, int memberID, int effectivePeriod)
        {
            SQLString sql = new SQLString();
            // The NOT EXISTS guard makes a repeat of the same leader and member insert nothing, so
            // zero affected rows below means a duplicate. For example, adding member 9 to leader 5
            // twice throws on the second call.
            sql.Append("INSERT INTO CTSplitMembers (LeaderID, MemberID, EffectiveFrom, UpdaterID, LastUpdate) SELECT [@LeaderID], [@MemberID], [@Period], [@UpdaterID], CURRENT_TIMESTAMP" +
                       " WHERE NOT EXISTS (SELECT * FROM CTSplitMembers WHERE LeaderID = [@LeaderID] AND MemberID = [@MemberID])");
            sql.addInt("@LeaderID", teamID);
            sql.addInt("@MemberID", memberID);
            sql.addInt("@Period", effectivePeriod);
            sql.addString("@UpdaterID", Common.AppUserName);
            if (Connection.ExecuteSQLString(sql) == 0)
                throw new Exception("The sales person is already a member of this split!");
        }

        private static SQLString SplitRateSQL(string statement, int teamID, int memberID, int categoryID, int effectivePeriod)
        {
            SQLString sql = new SQLString();
            sql.Append(statement);
            sql.addInt("@LeaderID", teamID);
            sql.addInt("@MemberID", memberID);
            sql.addInt("@CategoryID", categoryID);
            sql.addInt("@Period", effectivePeriod);
            return sql;
        }

        private const string SplitRateKey = "LeaderID = [@LeaderID] AND MemberID = [@MemberID] AND CategoryID = [@CategoryID] AND EffectiveFrom = [@Period]";

        public static void DeleteSplitRecord(int teamID, int memberID, int categoryID, int effectivePeriod)
        {
            // A key that matches no row deletes nothing and raises no error.
            ExecuteNonQuery("Delete split rate", SplitRateSQL("DELETE FROM CTSplitRates WHERE " + SplitRateKey, teamID, memberID, categoryID, effectivePeriod));
        }

        /// <summary>A member's split rate in a category from a period; one per category and period.</summary>
        public static void AddTeamSplitRecord(int teamID, int memberID, int categoryID, int effectivePeriod, double rate)
        {
            // Inserts only when no row has the same leader, member, category and period, so one
            // rate per key is kept.
            SQLString sql = SplitRateSQL("INSERT INTO CTSplitRates (LeaderID, MemberID, CategoryID, EffectiveFrom, Rate, UpdaterID, LastUpdate)" +
                                         " SELECT [@LeaderID], [@MemberID], [@CategoryID], [@Period], [@Rate], [@UpdaterID], CURRENT_TIMESTAMP" +
                                         " WHERE NOT EXISTS (SELECT * FROM CTSplitRates WHERE " + SplitRateKey + ")", teamID, memberID, categoryID, effectivePeriod);
            sql.addDouble("@Rate", rate);
            InsertEffectiveRow("a split rate for this category", sql);
        }

        public static void UpdateSplitRecord(int teamID, int memberID, int categoryID, int effectivePeriod, double rate)
        {
            // Changes only the rate and audit fields of the row the key matches. The key itself
            // cannot be changed this way, and a key with no match updates nothing.
            SQLString sql = SplitRateSQL("UPDATE CTSplitRates SET Rate = [@Rate], UpdaterID = [@UpdaterID], LastUpdate = CURRENT_TIMESTAMP WHERE " + SplitRateKey,
                                         teamID, memberID, categoryID, effectivePeriod);
            sql.addDouble("@Rate", rate);
            sql.addString("@UpdaterID", Common.AppUserName);
            ExecuteNonQuery("Update split rate", sql);
        }
    }
}
