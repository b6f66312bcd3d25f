using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DG.DB;

namespace ecmAPP
{
    public partial class ecmContext
    {
        /// <summary>
        /// The period references kept by the configuration tables (table, column), which move
        /// with a change of the period frequency.
        /// </summary>
        private static readonly string[][] PeriodReferences =
        {
            new[] { "CTSalesGroupMembers", "EffectiveFrom" },
            new[] { "CTInvoiceEligibilities", "EffectiveFrom" },
            new[] { "CTInvoiceModes", "EffectiveFrom" },
            new[] { "CTCategoryMappings", "EffectiveFrom" },
            new[] { "CTRateTables", "EffectiveFrom" },
            new[] { "CTSalesRepRates", "EffectiveFrom" },
            new[] { "CTSplitMembers", "EffectiveFrom" },
            new[] { "CTSplitRates", "EffectiveFrom" },
            new[] { "CTSalesTeamTargets", "EffectiveFrom" },
            new[] { "CTCommissionRules", "EffectiveFrom" },
            new[] { "CTCommissionRules", "EffectiveTo" },
            new[] { "CTContractAgeTables", "EffectiveFrom" },
            new[] { "CTRecurringAdHocs", "FirstPeriod" },
            new[] { "CTRecurringAdHocs", "LastPeriod" },
            new[] { "CTDrawEntries", "CommissionPeriod" },
            new[] { "CTDrawForwards", "CommissionPeriod" },
            new[] { "CTExternalActivities", "InceptionPeriod" },
            new[] { "CTExternalActivities", "CutOffPeriod" },
            new[] { "CTExternalActivityData", "CommissionPeriod" }
        };

        /// <summary>
        /// The configuration tables that keep several entries per key, each effective from its own
        /// period (table, key columns). A lower frequency could give two entries of one key the
        /// same period, so such entries block the change (CountMultiplePeriodEntries).
        /// </summary>
        private static readonly string[][] MultiplePeriodEntryTables =
        {
            new[] { "CTSalesGroupMembers", "SalesRepID" },
            new[] { "CTInvoiceEligibilities", "InvoiceTypeID, GroupID" },
            new[] { "CTInvoiceModes", "CommissionTypeID, GroupID" },
            new[] { "CTCategoryMappings", "CommissionTypeID, QualifierID" },
            new[] { "CTRateTables", "CommissionTypeID, QualifierID" },
            new[] { "CTSalesRepRates", "SalesRepID, CategoryID, RateTypeID" },
            new[] { "CTSplitRates", "LeaderID, MemberID, CategoryID" },
            new[] { "CTSalesTeamTargets", "MemberID, CategoryID" },
            new[] { "CTContractAgeTables", "ContractCodeID" }
        };

        /// <summary>
        /// Places commission periods (year * 100 + n, n from 1) on the calendar. Monthly periods
        /// are the months. Week periods (7 or 14 days) start on the year's first period day set by
        /// the week start mode and the first day of the week; without rolling periods the last
        /// period of a year runs up to the next year's first period, with rolling periods the
        /// periods run on across years in steps of their length from the first period of 2000.
        /// </summary>
        private struct PeriodCalendar
        {
            public PeriodType Type;
            public WeekStartMode Mode;
            public DayOfWeek FirstDay;
            public bool Rolling;

            public static PeriodCalendar Current
            {
                get
                {
                    ecmConfiguration config = ecmConfiguration.Instance;
                    return new PeriodCalendar { Type = config.CommissionPeriodType, Mode = config.CommissionWeekMode, FirstDay = config.StartingWeekDay, Rolling = config.UsesRollingPeriods };
                }
            }

            private bool InWeeks
            {
                get { return Type == PeriodType.Weekly || Type == PeriodType.TwoWeekly; }
            }

            private int Length
            {
                get { return Type == PeriodType.TwoWeekly ? 14 : 7; }
            }

            private DateTime YearStart(int year)
            {
                DateTime firstOfYear = new DateTime(year, 1, 1);
                int offset = ((int)FirstDay - (int)firstOfYear.DayOfWeek + 7) % 7;
                switch (Mode)
                {
                    case WeekStartMode.FirstFullWeek:
                        return firstOfYear.AddDays(offset);
                    case WeekStartMode.FirstPartialWeek:
                        return offset == 0 ? firstOfYear : firstOfYear.AddDays(offset - 7);
                    default:
                        return firstOfYear;
                }
            }

            private DateTime FirstStart(int year)
            {
                DateTime start = YearStart(year);
                if (Rolling)
                {
                    DateTime anchor = YearStart(2000);
                    start = anchor.AddDays(Math.Floor((start - anchor).TotalDays / Length) * Length);
                }
                return start;
            }

            public int Count(int year)
            {
                if (!InWeeks)
                    return 12;
                return Math.Max(1, (int)((FirstStart(year + 1) - FirstStart(year)).TotalDays / Length));
            }

            public void Dates(int period, out DateTime start, out DateTime end)
            {
                int year = period / 100;
                int n = period % 100;
                if (year < 1900 || n < 1 || n > Count(year))
                    throw new ArgumentOutOfRangeException("period", period, "Not a commission period!");
                if (!InWeeks)
                {
                    start = new DateTime(year, n, 1);
                    end = start.AddMonths(1).AddDays(-1.0);
                    return;
                }
                start = FirstStart(year).AddDays((n - 1) * Length);
                end = (n == Count(year)) ? FirstStart(year + 1).AddDays(-1.0) : start.AddDays(Length - 1);
            }

            public int PeriodFor(DateTime date)
            {
                date = date.Date;
                if (!InWeeks)
                    return date.Year * 100 + date.Month;
                int year = date.Year + 1;
                while (FirstStart(year) > date)
                    year--;
                return year * 100 + Math.Min(Count(year), (int)((date - FirstStart(year)).TotalDays / Length) + 1);
            }
        }

        /// <summary>The commission period that holds the date.</summary>
        public static int CommissionPeriodForDate(DateTime date)
        {
            return PeriodCalendar.Current.PeriodFor(date);
        }

        /// <summary>First and last day of a commission period.</summary>
        public static void DatesForCommissionPeriod(int commissionPeriod, out DateTime start, out DateTime end)
        {
            PeriodCalendar.Current.Dates(commissionPeriod, out start, out end);
        }

        /// <summary>First and last day of a commission period, both moved on by the pay period bias in days.</summary>
        public static void DatesForCommissionPeriod(int commissionPeriod, int payPeriodBias, out DateTime start, out DateTime end)
        {
            DatesForCommissionPeriod(commissionPeriod, out start, out end);
            start = start.AddDays(payPeriodBias);
            end = end.AddDays(payPeriodBias);
        }

        public static int NextCommissionPeriod(int commissionPeriod)
        {
            int year = commissionPeriod / 100;
            return (commissionPeriod % 100 < PeriodCalendar.Current.Count(year)) ? commissionPeriod + 1 : (year + 1) * 100 + 1;
        }

        public static int PreviousCommissionPeriod(int commissionPeriod)
        {
            int year = commissionPeriod / 100;
            return (commissionPeriod % 100 > 1) ? commissionPeriod - 1 : (year - 1) * 100 + PeriodCalendar.Current.Count(year - 1);
        }

        /// <summary>
        /// Fills the combo with the periods of the year (ID = n, in order from 1), each named by its
        /// number and start, short enough for the forms' period boxes ("3: Mar", "12: Mar 15").
        /// </summary>
        public static void PopulatePeriodDropDown(ComboBox combo, int year)
        {
            PeriodCalendar calendar = PeriodCalendar.Current;
            combo.Items.Clear();
            for (int n = 1; n <= calendar.Count(year); n++)
            {
                DateTime start, end;
                calendar.Dates(year * 100 + n, out start, out end);
                combo.Items.Add(new ecmReference(n, n.ToString() + ": " + start.ToString(calendar.Type == PeriodType.Monthly ? "MMM" : "MMM d")));
            }
        }

        /// <summary>The state of a commission period: Open until it is processed.</summary>
        public static CommissionPeriodState CommissionPeriodStatus(int commissionPeriod)
        {
            Results rs;
            SQLString sql = new SQLString();
            sql.Append("SELECT StateID FROM CTCommissionPeriods WHERE CommissionPeriod = [@Period]");
            sql.addInt("@Period", commissionPeriod);
            CommissionPeriodState state = Connection.ExecuteSQLStringWithRs(sql, out rs) ? (CommissionPeriodState)rs.FieldValueInt("StateID") : CommissionPeriodState.Open;
            Connection.CloseResults(rs);
            return state;
        }

        /// <summary>
        /// Moves every stored period reference to the period of the new frequency that holds the
        /// old period's first day, within the same year (period 1 of a year stays period 1 when
        /// that day falls in the last period of the year before). Runs inside the caller's
        /// transaction.
        /// </summary>
        public static void AdjustPeriodTypeReferences(PeriodType oldPeriod, PeriodType newPeriod, WeekStartMode oldMode, WeekStartMode newMode, DayOfWeek oldStart, DayOfWeek newStart)
        {
            bool rolling = ecmConfiguration.Instance.UsesRollingPeriods;
            PeriodCalendar from = new PeriodCalendar { Type = oldPeriod, Mode = oldMode, FirstDay = oldStart, Rolling = rolling };
            PeriodCalendar to = new PeriodCalendar { Type = newPeriod, Mode = newMode, FirstDay = newStart, Rolling = rolling };
            SQLString sql = new SQLString();
            Results rs;

            foreach (string[] reference in PeriodReferences)
            {
                List<int> periods = new List<int>();
                sql.Reset();
                sql.Append("SELECT DISTINCT " + reference[1] + " AS Period FROM " + reference[0] + " WHERE " + reference[1] + " > 0");
                if (Connection.ExecuteSQLStringWithRs(sql, out rs))
                {
                    for (; rs.HasMoreRecords(); rs.MoveNext())
                        periods.Add(rs.FieldValueInt("Period"));
                }
                Connection.CloseResults(rs);

                // Moved through negative values, so a new period never meets an old one not yet moved.
                foreach (int period in periods)
                {
                    DateTime start, end;
                    from.Dates(period, out start, out end);
                    int moved = Math.Max(to.PeriodFor(start), period / 100 * 100 + 1);
                    sql.Reset();
                    sql.Append("UPDATE " + reference[0] + " SET " + reference[1] + " = [@NewPeriod] WHERE " + reference[1] + " = [@OldPeriod]");
                    sql.addInt("@NewPeriod", -moved);
                    sql.addInt("@OldPeriod", period);
                    ExecuteNonQuery("Adjust period references", sql);
                }
                sql.Reset();
                sql.Append("UPDATE " + reference[0] + " SET " + reference[1] + " = -" + reference[1] + " WHERE " + reference[1] + " < 0");
                ExecuteNonQuery("Adjust period references", sql);
            }
        }

        /// <summary>Fills the combo with the period frequencies (ID = PeriodTypeID) and selects one.</summary>
        public static void PopulateFrequencyDropdown(ComboBox combo, int selectedFrequencyID)
        {
            PopulateDropDown(combo, "SELECT PeriodTypeID AS ID, Name FROM CTPeriodTypes ORDER BY PeriodTypeID", selectedFrequencyID);
        }

        /// <summary>Fills the combo with the week start modes (ID = WeekStartModeID) and selects one.</summary>
        public static void PopulateWeekStartModeDropDown(ComboBox combo, int selectedWeekStartModeID)
        {
            PopulateDropDown(combo, "SELECT WeekStartModeID AS ID, Name FROM CTWeekStartModes ORDER BY WeekStartModeID", selectedWeekStartModeID);
        }

        /// <summary>
        /// Fills the combo with the days of the week (ID = DayOfWeek, Sunday 0) and selects the
        /// stored first day, which counts from 1 (the caller saves ID + 1).
        /// </summary>
        public static void PopulateWeekDayDropDown(ComboBox combo, int firstWeekDay)
        {
            combo.Items.Clear();
            for (int day = 0; day < 7; day++)
                combo.Items.Add(new ecmReference(day, ((DayOfWeek)day).ToString()));
            Program.SelectDropDownItem(firstWeekDay - 1, combo);
        }

        /// <summary>Fills the combo with the rows (ID, Name) of the query and selects one by ID.</summary>
        private static void PopulateDropDown(ComboBox combo, string query, int selectedID)
        {
            Results rs;
            SQLString sql = new SQLString();
            sql.Append(query);
            combo.Items.Clear();
            if (Connection.ExecuteSQLStringWithRs(sql, out rs))
            {
                for (; rs.HasMoreRecords(); rs.MoveNext())
                    combo.Items.Add(new ecmReference(rs.FieldValueInt("ID"), rs.FieldValueString("Name").Trim()));
            }
            Connection.CloseResults(rs);
            Program.SelectDropDownItem(selectedID, combo);
        }

        /// <summary>
        /// The number of keys that have more than one entry in the tables of
        /// MultiplePeriodEntryTables; tablesAffected names the tables that have such keys.
        /// </summary>
        public static int CountMultiplePeriodEntries(out string tablesAffected)
        {
            int total = 0;
            tablesAffected = "";
            foreach (string[] table in MultiplePeriodEntryTables)
            {
                Results rs;
                SQLString sql = new SQLString();
                sql.Append("SELECT COUNT(*) AS Entries FROM (SELECT " + table[1] + " FROM " + table[0] + " GROUP BY " + table[1] + " HAVING COUNT(*) > 1) m");
                Connection.ExecuteSQLStringWithRs(sql, out rs);
                int count = rs.NZFieldValueInt("Entries");
                Connection.CloseResults(rs);
                if (count > 0)
                    tablesAffected += (tablesAffected.Length > 0 ? ", " : "") + table[0];
                total += count;
            }
            return total;
        }

        /// <summary>The number of commission periods that have been processed, in any state.</summary>
        public static int NumberOfCommissionPeriodsProcessed()
        {
            return CountCommissionPeriods("Periods");
        }

        /// <summary>The number of processed commission periods that are not back to Open.</summary>
        public static int NumberOfActiveCommissionPeriodsProcessed()
        {
            return CountCommissionPeriods("Active");
        }

        private static int CountCommissionPeriods(string column)
        {
            Results rs;
            SQLString sql = new SQLString();
            sql.Append("SELECT COUNT(*) AS Periods, SUM(CASE WHEN StateID <> [@Open] THEN 1 ELSE 0 END) AS Active FROM CTCommissionPeriods");
            sql.addInt("@Open", (int)CommissionPeriodState.Open);
            Connection.ExecuteSQLStringWithRs(sql, out rs);
            int count = rs.NZFieldValueInt(column);
            Connection.CloseResults(rs);
            return count;
        }
    }
}
