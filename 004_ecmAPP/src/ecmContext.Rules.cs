/*
 * Manages commission rules in the database and fills the WinForms controls that edit them: type
 * and query dropdowns, a rule list whose items carry ecmCommissionRule objects, the reps a rule is
 * limited to, and each rule's threshold rate table. Writes made of several statements run inside a
 * named transaction, which is rolled back and the exception rethrown on failure. Rate rows are
 * identified by rule and threshold. A shared helper turns three reward arguments into one reward
 * type and value. The period-count cap on rates comes from comparing the configured commission
 * period type with the rule's period type.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DG.DB;
using DG.Environment;

namespace ecmAPP
{
    public partial class ecmContext
    {
        public static void PopulateRuleTypesDropDown(ComboBox combo)
        {
            PopulateDropDown(combo, "SELECT RuleTypeID AS ID, Name FROM CTCommissionRuleTypes ORDER BY RuleTypeID", -1);
        }

        /// <summary>The queries a context eligibility rule can measure by.</summary>
        public static void PopulateRuleQueriesDropDown(ComboBox combo)
        {
            PopulateDropDown(combo, "SELECT QueryID AS ID, Name FROM CTCommissionRuleQueries ORDER BY Name", -1);
        }

        /// <summary>Fills the list with the rules (Text = name, Tag = ecmCommissionRule) and their types.</summary>
        public static void PopulateCommissionRuleList(ListView list)
        {
            Results rs;
            SQLString sql = new SQLString();
            // The inner join with CTCommissionRuleTypes lists only rules whose RuleTypeID has a
            // type row. Rows come back ordered by rule name.
            sql.Append("SELECT r.*, t.Name AS TypeName FROM CTCommissionRules r JOIN CTCommissionRuleTypes t ON t.RuleTypeID = r.RuleTypeID ORDER BY r.Name");
            list.Items.Clear();
            if (Connection.ExecuteSQLStringWithRs(sql, out rs))
            {
                for (; rs.HasMoreRecords(); rs.MoveNext())
                {
                    // Every column the editor needs is copied into the rule object, and the
                    // RuleTypeID integer is cast straight to RuleType.
                    ecmCommissionRule rule = new ecmCommissionRule
                    {
                        ID = rs.FieldValueInt("RuleID"),
                        Name = rs.FieldValueString("Name").Trim(),
                        Type = (RuleType)rs.FieldValueInt("RuleTypeID"),
                        SQLID = rs.FieldValueInt("QueryID"),
                        ExternalActivityID = rs.FieldValueInt("ExternalActivityID"),
                        UseSumOfRevenue = rs.FieldValueBool("UseSumOfRevenue"),
                        UseSumOfGP = rs.FieldValueBool("UseSumOfGP"),
                        UseSumOfGPO = rs.FieldValueBool("UseSumOfGPO"),
                        PeriodTypeID = rs.FieldValueInt("PeriodTypeID"),
                        CategoryID = rs.FieldValueInt("CategoryID"),
                        EffectiveFrom = rs.FieldValueInt("EffectiveFrom"),
                        EffectiveTo = rs.FieldValueInt("EffectiveTo"),
                        Hurdle = rs.FieldValueDouble("Hurdle")
                    };
                    ListViewItem item = list.Items.Add(rule.Name);
                    item.SubItems.Add(rs.FieldValueString("TypeName").Trim());
                    // The item's Tag carries the whole rule, so reading a selected item gives
                    // every stored column and not just the name and type shown.
                    item.Tag = rule;
                }
            }
            Connection.CloseResults(rs);
        }

        /// <summary>
        /// Adds a rule. Without a query (clauseID below 1) or an external activity (activityID 0)
        /// those stay 0; cutOffPeriod 0 is never expiring; hurdle is -1 for other than Hurdle rules.
        /// </summary>
        public static void AddCommissionRule(RuleType type, string name, int clauseID, int activityID, bool useSumOfRevenue, bool useSumOfGP, bool useSumOfGPO,
                                             int periodTypeID, int categoryID, int inceptionPeriod, int cutOffPeriod, double hurdle)
        {
            SQLString sql = new SQLString();
            sql.Append("INSERT INTO CTCommissionRules (Name, RuleTypeID, QueryID, ExternalActivityID, UseSumOfRevenue, UseSumOfGP, UseSumOfGPO, PeriodTypeID, CategoryID," +
                       " EffectiveFrom, EffectiveTo, Hurdle, UpdaterID, LastUpdate) VALUES ([@Name], [@RuleTypeID], [@QueryID], [@ActivityID], [@Revenue], [@GP], [@GPO]," +
                       " [@PeriodTypeID], [@CategoryID], [@From], [@To], [@Hurdle], [@UpdaterID], CURRENT_TIMESTAMP)");
            sql.addString("@Name", name);
            sql.addInt("@RuleTypeID", (int)type);
            // Any clauseID below 1 is stored as 0, so -1 becomes 0 and 0 stays 0. A positive ID
            // such as 7 is stored as 7.
            sql.addInt("@QueryID", Math.Max(0, clauseID));
            sql.addInt("@ActivityID", activityID);
            sql.addBool("@Revenue", useSumOfRevenue);
            sql.addBool("@GP", useSumOfGP);
            sql.addBool("@GPO", useSumOfGPO);
            sql.addInt("@PeriodTypeID", periodTypeID);
            sql.addInt("@CategoryID", categoryID);
            sql.addInt("@From", inceptionPeriod);
            sql.addInt("@To", cutOffPeriod);
            sql.addDouble("@Hurdle", hurdle);
            sql.addString("@UpdaterID", Common.AppUserName);
            ExecuteNonQuery("Add commission rule", sql);
        }

        /// <summary>
        /// Updates a rule; a null name keeps it. A new period type caps the boost period counts of
        /// the rule's rates at the commission periods of its rule period.
        /// </summary>
        public static void UpdateCommissionRule(int ruleID, string name, int periodTypeID, int effectiveFrom, int effectiveTo, int categoryID, int sqlID, int externalActivityID,
                                                bool useSumOfRevenue, bool useSumOfGP, bool useSumOfGPO, double hurdle, bool periodTypeChanged)
        {
            SQLString sql = new SQLString();
            // The rule update and the optional rate cap commit together. If either statement
            // throws, both are rolled back and the exception is rethrown to the caller.
            Connection.BeginTrans("UpdateCommissionRule");
            try
            {
                // When name is null the Name assignment is left out of the SET list, so the stored
                // name stays unchanged.
                sql.Append("UPDATE CTCommissionRules SET " + (name != null ? "Name = [@Name], " : "") +
                           "PeriodTypeID = [@PeriodTypeID], EffectiveFrom = [@From], EffectiveTo = [@To], CategoryID = [@CategoryID], QueryID = [@QueryID]," +
                           " ExternalActivityID = [@ActivityID], UseSumOfRevenue = [@Revenue], UseSumOfGP = [@GP], UseSumOfGPO = [@GPO], Hurdle = [@Hurdle]," +
                           " UpdaterID = [@UpdaterID], LastUpdate = CURRENT_TIMESTAMP WHERE RuleID = [@RuleID]");
                sql.addString("@Name", name);
                sql.addInt("@PeriodTypeID", periodTypeID);
                sql.addInt("@From", effectiveFrom);
                sql.addInt("@To", effectiveTo);
                sql.addInt("@CategoryID", categoryID);
                sql.addInt("@QueryID", Math.Max(0, sqlID));
                sql.addInt("@ActivityID", externalActivityID);
                sql.addBool("@Revenue", useSumOfRevenue);
                sql.addBool("@GP", useSumOfGP);
                sql.addBool("@GPO", useSumOfGPO);
                sql.addDouble("@Hurdle", hurdle);
                sql.addString("@UpdaterID", Common.AppUserName);
                sql.addInt("@RuleID", ruleID);
                ExecuteNonQuery("Update commission rule", sql);
                if (periodTypeChanged)
                {
                    sql.Reset();
                    // Only rates whose PeriodCount exceeds the new limit are lowered, and smaller
                    // counts stay as they are. For example, with weekly commission periods and a
                    // TwoWeekly rule, 52/26 gives 2, so a count of 5 becomes 2 and a count of 1 is
                    // kept.
                    sql.Append("UPDATE CTCommissionRuleRates SET PeriodCount = [@Periods] WHERE RuleID = [@RuleID] AND PeriodCount > [@Periods]");
                    sql.addInt("@Periods", CommissionPeriodsInRulePeriod(periodTypeID));
                    sql.addInt("@RuleID", ruleID);
                    ExecuteNonQuery("Update commission rule rates", sql);
                }
                Connection.CommitTrans("UpdateCommissionRule");
            }
            catch
            {
                Connection.RollbackTrans("UpdateCommissionRule");
                throw;
            }
        }

        /// <summary>Deletes a rule with its rates and sales reps.</summary>
        public static void DeleteCommissionRule(int ruleID)
        {
            SQLString sql = new SQLString();
            Connection.BeginTrans("DeleteCommissionRule");
            try
            {
                // The rule row is deleted last, after the rate and rep rows that name its RuleID.
                // All three deletes share one transaction, so a failure part way leaves the rule
                // intact.
                foreach (string table in new[] { "CTCommissionRuleRates", "CTCommissionRuleSalesReps", "CTCommissionRules" })
                {
                    sql.Reset();
                    sql.Append("DELETE FROM " + table + " WHERE RuleID = [@RuleID]");
                    sql.addInt("@RuleID", ruleID);
                    ExecuteNonQuery("Delete commission rule", sql);
                }
                Connection.CommitTrans("DeleteCommissionRule");
            }
            catch
            {
                Connection.RollbackTrans("DeleteCommissionRule");
                throw;
            }
        }

        /// <summary>Selects in the list the sales reps the rule is restricted to, and only those.</summary>
        public static void IndicateCommissionRuleSalesReps(int ruleID, ListView list)
        {
            Results rs;
            // The rep IDs are first collected into a list so the result set can be closed before
            // the list view is walked.
            List<int> reps = new List<int>();
            SQLString sql = new SQLString();
            sql.Append("SELECT SalesRepID FROM CTCommissionRuleSalesReps WHERE RuleID = [@RuleID]");
            sql.addInt("@RuleID", ruleID);
            if (Connection.ExecuteSQLStringWithRs(sql, out rs))
            {
                for (; rs.HasMoreRecords(); rs.MoveNext())
                    reps.Add(rs.FieldValueInt("SalesRepID"));
            }
            Connection.CloseResults(rs);
            // Each item's Tag must be an int rep ID, or the cast throws. Items not found are
            // explicitly deselected, so earlier selections do not linger. With no rows for the
            // rule, every item ends up unselected.
            foreach (ListViewItem item in list.Items)
                item.Selected = reps.Contains((int)item.Tag);
        }

        /// <summary>Restricts the rule to the sales reps given; none: the rule applies to every rep.</summary>
        public static void UpdateCommissionRuleSalesReps(int ruleID, List<int> salesRepIDs)
        {
            SQLString sql = new SQLString();
            Connection.BeginTrans("UpdateCommissionRuleSalesReps");
            try
            {
                // The rep set is replaced as a whole by deleting every existing row and then
                // inserting one row per ID. An empty salesRepIDs therefore leaves the rule with no
                // rep rows. Both steps share the transaction.
                sql.Append("DELETE FROM CTCommissionRuleSalesReps WHERE RuleID = [@RuleID]");
                sql.addInt("@RuleID", ruleID);
                ExecuteNonQuery("Update rule sales people", sql);
                foreach (int repID in salesRepIDs)
                {
                    sql.Reset();
                    sql.Append("INSERT INTO CTCommissionRuleSalesReps (RuleID, SalesRepID, UpdaterID, LastUpdate) VALUES ([@RuleID], [@SalesRepID], [@UpdaterID], CURRENT_TIMESTAMP)");
                    sql.addInt("@RuleID", ruleID);
                    sql.addInt("@SalesRepID", repID);
                    sql.addString("@UpdaterID", Common.AppUserName);
                    ExecuteNonQuery("Update rule sales people", sql);
                }
                Connection.CommitTrans("UpdateCommissionRuleSalesReps");
            }
            catch
            {
                Connection.RollbackTrans("UpdateCommissionRuleSalesReps");
                throw;
            }
        }

        #region Rule rates

        /// <summary>
        /// Weekly counts 52 periods a year and TwoWeekly counts 26. Any other period type counts
        /// 12.
        /// </summary>
        private static int PeriodsPerYear(PeriodType periodType)
        {
            switch (periodType)
            {
                case PeriodType.Weekly:
                    return 52;
                case PeriodType.TwoWeekly:
                    return 26;
                default:
                    return 12;
            }
        }

        /// <summary>The number of commission periods in one period of a rule's period type (at least 1).</summary>
        public static int CommissionPeriodsInRulePeriod(int periodTypeID)
        {
            // The division is on integers and truncates. With weekly commission periods and a
            // 12-per-year rule period, 52/12 gives 4. With 12-per-year commission periods and a
            // weekly rule, 12/52 gives 0, which Math.Max raises to 1.
            return Math.Max(1, PeriodsPerYear(ecmConfiguration.Instance.CommissionPeriodType) / PeriodsPerYear((PeriodType)periodTypeID));
        }

        /// <summary>
        /// This array is indexed by RewardTypeID. Index 0 is an empty name, and 1 to 3 are the
        /// three reward types, so stored IDs must lie from 0 to 3.
        /// </summary>
        private static readonly string[] RewardTypeNames = { "", "Rate Boost", "Dollar", "Percentage" };

        /// <summary>
        /// Fills the rule's rate list by threshold: Tag = threshold, SubItems[1] the reward type
        /// (Tag 1 rate boost, 2 dollar, 3 percentage), [2] the reward, for Quota rules [3] the boost
        /// period count (Tag).
        /// </summary>
        public static void PopulateCommissionRuleRateList(ListView list, int ruleID, RuleType ruleType)
        {
            Results rs;
            SQLString sql = new SQLString();
            sql.Append("SELECT Threshold, RewardTypeID, Reward, PeriodCount FROM CTCommissionRuleRates WHERE RuleID = [@RuleID] ORDER BY Threshold");
            sql.addInt("@RuleID", ruleID);
            list.Items.Clear();
            if (Connection.ExecuteSQLStringWithRs(sql, out rs))
            {
                for (; rs.HasMoreRecords(); rs.MoveNext())
                {
                    double threshold = rs.FieldValueDouble("Threshold");
                    int rewardType = rs.FieldValueInt("RewardTypeID");
                    // The "0.00##" format shows two to four decimals, so 1.5 shows as "1.50" and
                    // 1.23456 as "1.2346". The Tag keeps the exact double, which is what the
                    // update and delete methods match on.
                    ListViewItem item = list.Items.Add(threshold.ToString("0.00##"));
                    item.Tag = threshold;
                    item.SubItems.Add(RewardTypeNames[rewardType]).Tag = rewardType;
                    // Dollar rewards (type 2) show exactly two decimals, for example 50 as
                    // "50.00". Other types show one to four, for example 0.5 as "0.5".
                    item.SubItems.Add(rs.FieldValueDouble("Reward").ToString(rewardType == 2 ? "0.00" : "0.0###"));
                    // Only Quota rules get a fourth column holding the boost period count, so the
                    // number of sub-items depends on ruleType.
                    if (ruleType == RuleType.Quota)
                        item.SubItems.Add(rs.FieldValueString("PeriodCount")).Tag = rs.FieldValueInt("PeriodCount");
                }
            }
            Connection.CloseResults(rs);
        }

        /// <summary>The reward type and value of a rate entry: the one reward that is not -1.</summary>
        private static SQLString RuleRateSQL(string statement, int ruleID, double threshold, double rateReward, double dollarReward, double percentReward, int periodCount)
        {
            SQLString sql = new SQLString();
            sql.Append(statement);
            sql.addInt("@RuleID", ruleID);
            sql.addDouble("@Threshold", threshold);
            // The first reward that is 0 or more wins, in the order rate, dollar, percentage. With
            // rate -1, dollar 50 and percent -1, the type is 2 and the reward is 50. If all three
            // are -1, the type falls through to 3 with a reward of -1.
            sql.addInt("@RewardTypeID", rateReward >= 0 ? 1 : (dollarReward >= 0 ? 2 : 3));
            // The stored reward follows the same precedence as the type just above, so the two
            // always come from the same argument.
            sql.addDouble("@Reward", rateReward >= 0 ? rateReward : (dollarReward >= 0 ? dollarReward : percentReward));
            sql.addInt("@PeriodCount", periodCount);
            sql.addString("@UpdaterID", Common.AppUserName);
            return sql;
        }

        /// <summary>Adds a rate entry; one per threshold.</summary>
        public static void AddCommissionRuleRateEntry(int ruleID, double threshold, double rateReward, double dollarReward, double percentReward, int periodCount)
        {
            // This INSERT ... SELECT with WHERE NOT EXISTS inserts no row when the rule already
            // has that exact threshold. The match is an exact equality on the double value.
            SQLString sql = RuleRateSQL("INSERT INTO CTCommissionRuleRates (RuleID, Threshold, RewardTypeID, Reward, PeriodCount, UpdaterID, LastUpdate)" +
                                        " SELECT [@RuleID], [@Threshold], [@RewardTypeID], [@Reward], [@PeriodCount], [@UpdaterID], CURRENT_TIMESTAMP" +
                                        " WHERE NOT EXISTS (SELECT * FROM CTCommissionRuleRates WHERE RuleID = [@RuleID] AND Threshold = [@Threshold])",
                                        ruleID, threshold, rateReward, dollarReward, percentReward, periodCount);
            // A returned row count of 0 means the NOT EXISTS check blocked the insert, and that is
            // reported as a duplicate threshold.
            if (Connection.ExecuteSQLString(sql) == 0)
                throw new Exception("There already is an entry for this threshold!");
        }

        public static void UpdateCommissionRuleRateEntry(int ruleID, double threshold, double rateReward, double dollarReward, double percentReward, int periodCount)
        {
            // The threshold only selects the row here and is not changed. Moving an entry to
            // another threshold takes a delete followed by an add.
            ExecuteNonQuery("Update rule rate", RuleRateSQL("UPDATE CTCommissionRuleRates SET RewardTypeID = [@RewardTypeID], Reward = [@Reward], PeriodCount = [@PeriodCount]," +
                                                            " UpdaterID = [@UpdaterID], LastUpdate = CURRENT_TIMESTAMP WHERE RuleID = [@RuleID] AND Threshold = [@Threshold]",
                                                            ruleID, threshold, rateReward, dollarReward, percentReward, periodCount));
        }

        public static void DeleteCommissionRuleRateEntry(int ruleID, double threshold)
        {
            SQLString sql = new SQLString();
            // The threshold is matched exactly, so callers should pass the double kept in the list
            // item's Tag rather than the rounded text.
            sql.Append("DELETE FROM CTCommissionRuleRates WHERE RuleID = [@RuleID] AND Threshold = [@Threshold]");
            sql.addInt("@RuleID", ruleID);
            sql.addDouble("@Threshold", threshold);
            ExecuteNonQuery("Delete rule rate", sql);
        }

        #endregion
    }
}
