/*
 * Maintains sales teams, their members, and each member's threshold and reward per commission
 * category from an effective period, across CTSalesTeams, CTSalesTeamMembers and
 * CTSalesTeamTargets. The Populate methods fill ListViews whose Tags carry the IDs and raw values
 * that callers pass back into the add, update and delete methods. Inserts are guarded by NOT
 * EXISTS, so a duplicate affects no rows, and writes stamp the app user and the current time.
 * Deletions of a team or member go through DeleteSalesTeamRows, which removes targets, then
 * memberships, then optionally the team, inside one transaction.
 */
using System;
using System.Windows.Forms;
using DG.DB;
using DG.Environment;

namespace ecmAPP
{
    public partial class ecmContext
    {
        /// <summary>The captions of the commission modes, as the sales team tab shows them.</summary>
        private static readonly string[] CommissionModeCaptions = { "", "Revenue", "Gross profit", "Gross Profit outcost" };

        /// <summary>
        /// Fills the list with the sales teams: Text = name, Tag = team ID; Manager (Tag = rep ID,
        /// 0 none); Team type and Reference (Tag = commission mode); Reward type (Tag = dollars).
        /// </summary>
        public static void PopulateSalesTeamList(ListView list)
        {
            Results rs;
            SQLString sql = new SQLString();
            sql.Append("SELECT t.TeamID, t.Name, t.ManagerID, t.CommissionModeID, t.DollarReward, a.FirstName, a.LastName" +
                       " FROM CTSalesTeams t LEFT OUTER JOIN SHAgents a ON a.AgentID = t.ManagerID ORDER BY t.Name");
            list.Items.Clear();
            if (Connection.ExecuteSQLStringWithRs(sql, out rs))
            {
                for (; rs.HasMoreRecords(); rs.MoveNext())
                {
                    // The mode indexes CommissionModeCaptions, so modes 0 to 3 map to its four
                    // captions; mode 2, for example, shows Gross profit in the Reference column.
                    int mode = rs.FieldValueInt("CommissionModeID");
                    bool dollars = rs.FieldValueBool("DollarReward");
                    ListViewItem item = list.Items.Add(rs.FieldValueString("Name").Trim());
                    item.Tag = rs.FieldValueInt("TeamID");
                    // The LEFT OUTER JOIN keeps teams whose ManagerID matches no agent. Their
                    // LastName is null, so the column shows blank while Tag still holds ManagerID.
                    item.SubItems.Add(rs.IsNull("LastName") ? "" : SalesRepName(rs)).Tag = rs.FieldValueInt("ManagerID");
                    item.SubItems.Add(((CommissionMode)mode).ToString()).Tag = mode;
                    item.SubItems.Add(CommissionModeCaptions[mode]).Tag = mode;
                    // Tag holds the bool itself: true for a dollar reward, false for a percentage.
                    item.SubItems.Add(dollars ? "Dollars" : "Percentage").Tag = dollars;
                }
            }
            Connection.CloseResults(rs);
        }

        /// <summary>Adds a sales team (frmTeamDefinition); managerID 0 is none yet. Team names are unique.</summary>
        public static void AddSalesTeam(string name, int managerID, int commissionMode, bool dollarMode)
        {
            SQLString sql = new SQLString();
            // Name uniqueness is enforced here: when a team with the same name exists, nothing is
            // inserted and the zero row count below raises the error.
            sql.Append("INSERT INTO CTSalesTeams (Name, ManagerID, CommissionModeID, DollarReward, UpdaterID, LastUpdate)" +
                       " SELECT [@Name], [@ManagerID], [@ModeID], [@Dollars], [@UpdaterID], CURRENT_TIMESTAMP WHERE NOT EXISTS (SELECT * FROM CTSalesTeams WHERE Name = [@Name])");
            sql.addString("@Name", name);
            sql.addInt("@ManagerID", managerID);
            sql.addInt("@ModeID", commissionMode);
            sql.addBool("@Dollars", dollarMode);
            sql.addString("@UpdaterID", Common.AppUserName);
            if (Connection.ExecuteSQLString(sql) == 0)
                throw new Exception("There already is a sales team named " + name + "!");
        }

        public static void UpdateSalesTeamDetails(int teamID, int managerID, int commissionMode, bool dollarMode)
        {
            SQLString sql = new SQLString();
            // The team's name is not touched; only manager, mode and reward type change for the
            // given TeamID.
            sql.Append("UPDATE CTSalesTeams SET ManagerID = [@ManagerID], CommissionModeID = [@ModeID], DollarReward = [@Dollars], UpdaterID = [@UpdaterID]," +
                       " LastUpdate = CURRENT_TIMESTAMP WHERE TeamID = [@TeamID]");
            sql.addInt("@ManagerID", managerID);
            sql.addInt("@ModeID", commissionMode);
            sql.addBool("@Dollars", dollarMode);
            sql.addString("@UpdaterID", Common.AppUserName);
            sql.addInt("@TeamID", teamID);
            ExecuteNonQuery("Update sales team", sql);
        }

        /// <summary>Removes team members (all of the team's, or one) with their thresholds, and then the team itself if asked.</summary>
        private static void DeleteSalesTeamRows(int teamID, int memberID, bool team)
        {
            // A memberID above 0 narrows every statement to that member. Zero or less selects all
            // of the team's members, as DeleteSalesTeam does by passing 0.
            string members = "TeamID = [@TeamID]" + (memberID > 0 ? " AND MemberID = [@MemberID]" : "");
            SQLString sql = new SQLString();
            Connection.BeginTrans("DeleteSalesTeam");
            try
            {
                // Targets go first because their subquery finds members through
                // CTSalesTeamMembers; deleting memberships first would leave that subquery empty
                // and the targets in place. The team row, when asked for, goes last.
                foreach (string statement in new[] { "DELETE FROM CTSalesTeamTargets WHERE MemberID IN (SELECT MemberID FROM CTSalesTeamMembers WHERE " + members + ")",
                                                      "DELETE FROM CTSalesTeamMembers WHERE " + members,
                                                      team ? "DELETE FROM CTSalesTeams WHERE TeamID = [@TeamID]" : null })
                {
                    // The third entry is null when only members are removed.
                    if (statement == null)
                        continue;
                    // One SQLString is reused, so it is reset and both parameters are bound again
                    // for each statement, whether or not the statement uses @MemberID.
                    sql.Reset();
                    sql.Append(statement);
                    sql.addInt("@TeamID", teamID);
                    sql.addInt("@MemberID", memberID);
                    ExecuteNonQuery("Delete sales team", sql);
                }
                Connection.CommitTrans("DeleteSalesTeam");
            }
            catch
            {
                // Rolling back undoes any statements already run, so a failure leaves targets,
                // members and team as they were; the exception then reaches the caller.
                Connection.RollbackTrans("DeleteSalesTeam");
                throw;
            }
        }

        /// <summary>Deletes a team with its members and their thresholds.</summary>
        public static void DeleteSalesTeam(int teamID)
        {
            DeleteSalesTeamRows(teamID, 0, true);
        }

        /// <summary>Fills the list with the team's members (Text = name, Tag = member ID).</summary>
        public static void PopulateSalesTeamMembersList(ListView list, int teamID)
        {
            PopulateSalesTeamMembersList(list, teamID, false);
        }

        /// <summary>As above; with candidates, the sales reps that can join the team (Tag = rep ID).</summary>
        public static void PopulateSalesTeamMembersList(ListView list, int teamID, bool candidates)
        {
            SQLString sql = new SQLString();
            // Candidates exclude the team's manager and reps already in the team, matched on their
            // agent IDs.
            if (candidates)
                sql.Append("SELECT a.AgentID AS RepID, a.FirstName, a.LastName FROM SHAgents a WHERE a.AgentID NOT IN (SELECT ManagerID FROM CTSalesTeams WHERE TeamID = [@TeamID])" +
                           " AND a.AgentID NOT IN (SELECT SalesRepID FROM CTSalesTeamMembers WHERE TeamID = [@TeamID]) ORDER BY a.LastName, a.FirstName");
            else
                sql.Append("SELECT m.MemberID AS RepID, a.FirstName, a.LastName FROM CTSalesTeamMembers m JOIN SHAgents a ON a.AgentID = m.SalesRepID" +
                           " WHERE m.TeamID = [@TeamID] ORDER BY a.LastName, a.FirstName");
            sql.addInt("@TeamID", teamID);
            // In the member list, Tag is the membership's MemberID, not the agent ID;
            // DeleteSalesTeamMember and PopulateSalesTeamMemberDetailsList filter on MemberID.
            // Candidate Tags are agent IDs, which is what AddSalesTeamMember takes.
            PopulateRepList(list, sql);
        }

        /// <summary>Adds a sales rep to the team.</summary>
        public static void AddSalesTeamMember(int teamID, int memberID)
        {
            SQLString sql = new SQLString();
            // memberID here is the rep's agent ID, stored as SalesRepID. A rep already in the team
            // inserts nothing, and the zero row count raises the error.
            sql.Append("INSERT INTO CTSalesTeamMembers (TeamID, SalesRepID, UpdaterID, LastUpdate) SELECT [@TeamID], [@SalesRepID], [@UpdaterID], CURRENT_TIMESTAMP" +
                       " WHERE NOT EXISTS (SELECT * FROM CTSalesTeamMembers WHERE TeamID = [@TeamID] AND SalesRepID = [@SalesRepID])");
            sql.addInt("@TeamID", teamID);
            sql.addInt("@SalesRepID", memberID);
            sql.addString("@UpdaterID", Common.AppUserName);
            if (Connection.ExecuteSQLString(sql) == 0)
                throw new Exception("The sales person is already a member of this team!");
        }

        /// <summary>Removes a member (member ID) from the team, with its thresholds.</summary>
        public static void DeleteSalesTeamMember(int teamID, int memberID)
        {
            DeleteSalesTeamRows(teamID, memberID, false);
        }

        /// <summary>
        /// Fills the list with a member's thresholds and rewards by period and category (Text and
        /// Tag = period; Category, Threshold and Reward with their values in Tag).
        /// </summary>
        public static void PopulateSalesTeamMemberDetailsList(ListView list, int memberID)
        {
            Results rs;
            SQLString sql = new SQLString();
            sql.Append("SELECT t.EffectiveFrom, t.CategoryID, c.Name, t.Threshold, t.Reward FROM CTSalesTeamTargets t JOIN CTCommissionCategories c ON c.CategoryID = t.CategoryID" +
                       " WHERE t.MemberID = [@MemberID] ORDER BY t.EffectiveFrom, t.CategoryID");
            sql.addInt("@MemberID", memberID);
            list.Items.Clear();
            if (Connection.ExecuteSQLStringWithRs(sql, out rs))
            {
                for (; rs.HasMoreRecords(); rs.MoveNext())
                {
                    ListViewItem item = list.Items.Add(rs.FieldValueString("EffectiveFrom"));
                    item.Tag = rs.FieldValueInt("EffectiveFrom");
                    item.SubItems.Add(rs.FieldValueString("Name").Trim()).Tag = rs.FieldValueInt("CategoryID");
                    double threshold = rs.FieldValueDouble("Threshold"), reward = rs.FieldValueDouble("Reward");
                    // The text is formatted with two decimals and group separators while Tag keeps
                    // the unrounded double; 1234.567 shows as 1,234.57 under a culture using those
                    // separators.
                    item.SubItems.Add(threshold.ToString("N2")).Tag = threshold;
                    item.SubItems.Add(reward.ToString("N2")).Tag = reward;
                }
            }
            Connection.CloseResults(rs);
        }

        private static SQLString TeamTargetSQL(string statement, int memberID, int period, int categoryID)
        {
            SQLString sql = new SQLString();
            sql.Append(statement);
            sql.addInt("@MemberID", memberID);
            sql.addInt("@Period", period);
            sql.addInt("@CategoryID", categoryID);
            sql.addString("@UpdaterID", Common.AppUserName);
            return sql;
        }

        /// <summary>
        /// Identifies one target row per member, effective period and category; the insert guard
        /// and the update and delete filters all use this key.
        /// </summary>
        private const string TeamTargetKey = "MemberID = [@MemberID] AND EffectiveFrom = [@Period] AND CategoryID = [@CategoryID]";

        public static void DeleteSalesTeamMemberDetails(int memberID, int period, int categoryID)
        {
            // A key with no row deletes nothing and raises no error.
            ExecuteNonQuery("Delete team member threshold", TeamTargetSQL("DELETE FROM CTSalesTeamTargets WHERE " + TeamTargetKey, memberID, period, categoryID));
        }

        /// <summary>A member's threshold and reward in a category from a period; one per category and period.</summary>
        public static void AddSalesTeamMemberDetails(int memberID, int period, int categoryID, double threshold, double reward)
        {
            // A second target for the same member, period and category is not inserted; the
            // statement and a description go to InsertEffectiveRow.
            SQLString sql = TeamTargetSQL("INSERT INTO CTSalesTeamTargets (MemberID, CategoryID, EffectiveFrom, Threshold, Reward, UpdaterID, LastUpdate)" +
                                          " SELECT [@MemberID], [@CategoryID], [@Period], [@Threshold], [@Reward], [@UpdaterID], CURRENT_TIMESTAMP" +
                                          " WHERE NOT EXISTS (SELECT * FROM CTSalesTeamTargets WHERE " + TeamTargetKey + ")", memberID, period, categoryID);
            sql.addDouble("@Threshold", threshold);
            sql.addDouble("@Reward", reward);
            InsertEffectiveRow("a threshold for this category", sql);
        }

        public static void UpdateSalesTeamMemberDetails(int memberID, int period, int categoryID, double threshold, double reward)
        {
            // Only threshold, reward and audit fields change; period and category form the key, so
            // they cannot be changed here.
            SQLString sql = TeamTargetSQL("UPDATE CTSalesTeamTargets SET Threshold = [@Threshold], Reward = [@Reward], UpdaterID = [@UpdaterID], LastUpdate = CURRENT_TIMESTAMP WHERE " + TeamTargetKey,
                                          memberID, period, categoryID);
            sql.addDouble("@Threshold", threshold);
            sql.addDouble("@Reward", reward);
            ExecuteNonQuery("Update team member threshold", sql);
        }
    }
}
